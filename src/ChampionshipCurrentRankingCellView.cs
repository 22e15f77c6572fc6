/*
 * Fills one row of the current championship ranking with the player's name, formatted chip balance
 * and a place icon chosen from rank, which counts from zero.
 */
using UnityEngine;
using UnityEngine.UI;
using Model;

public class ChampionshipCurrentRankingCellView : MonoBehaviour
{

    public int rank;
    public ChampionshipRankListInfo.ChampionshipRankListPlayerInfo info;

    public Image rankImage;
    public Text playerName;
    public Text chips;
    public Text rankText;
    // Use this for initialization
    void Start()
    {

        // Without player info the row keeps its prefab contents.
        if (info == null)
        {
            return;
        }

        playerName.text = info.name_data;
        chips.text = NumberFormatter.ValueToStringAddCommaMoney(info.balance_in_game);

        // Ranks 0 to 2 each get their own icon from the competition_award_icon bundle; any other
        // rank, e.g. 5, shares one icon and writes rank + 1, here "6", into rankText, which the
        // top three leave untouched.
        switch (rank)
        {
            case 0:

                GameObjectUtility.LoadImgTextures(rankImage, "competiton_first_icon", "competition_award_icon", this);

                break;
            case 1:
                GameObjectUtility.LoadImgTextures(rankImage, "competiton_second_icon", "competition_award_icon", this);
                break;
            case 2:
                GameObjectUtility.LoadImgTextures(rankImage, "competiton_third_icon", "competition_award_icon", this);
                break;
            default:
                GameObjectUtility.LoadImgTextures(rankImage, "competiton_forth_icon", "competition_award_icon", this);
                rankText.text = (rank + 1) + string.Empty;
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
