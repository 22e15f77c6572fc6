/*
 * Fills one leaderboard row from a TopRankData entry in Start: nickname, first-place count, player
 * photo and a rank badge. rank is zero-based: 0, 1 and 2 load the first, second and third icons,
 * and any other value loads the fourth icon and writes rank + 1 as text, so rank 3 shows "4". info
 * and rank must be set after Instantiate and before Start runs. With info null the row stays
 * empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeeklyGeneralRankingCellView : MonoBehaviour
{
	public int rank;
	public ChampionshipRankData.TopRankData info;
	public GameObject photo;
	public Image rankImage;
	public Text name;
    public Text victories;
    public Text rankText;
    
    void Start()
    {
        if (info == null)
            return;

        GameObjectUtility.ThaiTextFont(name);
		
		name.text = info.nickname;
        victories.text = info.rank_1;

        // byte.Parse and uint.Parse throw on empty or non-numeric utype and uid, and byte.Parse
        // also throws on values above 255.
        byte userType = byte.Parse(info.utype);
        uint userId = uint.Parse(info.uid);
        string userName = info.username;

        photo.GetComponent<LoadPhoto>().RefreshPlayerPhoto(userType, userId, userName, 0);

        switch (rank)
        {
	        case 0:
	            GameObjectUtility.LoadImgTextures(rankImage, "competiton_first_icon", "competition_award_icon", this);		//前三名

	            break;
	        case 1:
	            GameObjectUtility.LoadImgTextures(rankImage, "competiton_second_icon", "competition_award_icon", this);		//前三名

	            break;
	        case 2:
	            GameObjectUtility.LoadImgTextures(rankImage, "competiton_third_icon", "competition_award_icon", this);		//前三名

	            break;
	        default:
	            GameObjectUtility.LoadImgTextures(rankImage, "competiton_forth_icon", "competition_award_icon", this);

	            rankText.text = (rank+1) + string.Empty;
	            break;
        }
    }

    void Update()
    {
    }
}
