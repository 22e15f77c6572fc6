/*
 * Fills one row of past weekly championship winners in Start: nickname, prize, player count, date,
 * photo and rank badge. Unlike the leaderboard row, ranking comes from the data as a one-based
 * string: 1, 2 and 3 load the top three icons, and anything else loads the fourth icon and shows
 * the ranking string as is. bonus, game_timestamp, uid and ranking go through Parse and throw on
 * non-numeric text. info must be set before Start, and a null info leaves the row empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeeklyLastResultCellView : MonoBehaviour
{
	public WeeklyChampionshipListData info;
	public GameObject photo;
	public Image rankImage;
	public Text rankText;
	public Text name;
    public Text prizes;
    public Text players;
    public Text date;
    
    void Start()
    {
        if (info == null)
            return;

		name.text = info.nickname;
        prizes.text = NumberFormatter.ValueToStringAddCommaMoney(ulong.Parse(info.bonus), true);
        players.text = info.game_players;
        date.text = LocalizeTime.TimeFormatMDHM(long.Parse(info.game_timestamp));

        byte userType = 0;
        // A null or empty utype becomes user type 0 instead of reaching byte.Parse.
        if (info.utype != null)
        {           
            userType = string.IsNullOrEmpty(info.utype) ? (byte)0 : byte.Parse(info.utype);
        }    
        uint userId = uint.Parse(info.uid);
        string userName = info.username;
        
        photo.GetComponent<LoadPhoto>().RefreshPlayerPhoto(userType, userId, userName, 0);
        
        int rank = int.Parse(info.ranking);
        switch (rank)
        {
	        case 1:
	            GameObjectUtility.LoadImgTextures(rankImage, "competiton_first_icon", "competition_award_icon", this);		//前三名

	            break;
	        case 2:
	            GameObjectUtility.LoadImgTextures(rankImage, "competiton_second_icon", "competition_award_icon", this);		//前三名

	            break;
	        case 3:
	            GameObjectUtility.LoadImgTextures(rankImage, "competiton_third_icon", "competition_award_icon", this);		//前三名

	            break;
	        default:
	            GameObjectUtility.LoadImgTextures(rankImage, "competiton_forth_icon", "competition_award_icon", this);

	            rankText.text = info.ranking;
	            break;
        }
    }

    void Update()
    {
    }
}
