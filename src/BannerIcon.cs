/*
 * Shows the winner's avatar on a banner. It casts the banner's userData to the payload type
 * implied by its BannerType and passes that winner's fields to a child PlayerIcon.
 */
using UnityEngine;

public class BannerIcon : MonoBehaviour {
    PlayerIcon playerIcon;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void RefreshIcon(Banner banner)
    {
        // Looked up once and cached. If IconMask/PlayerIcon is missing, FindChild returns null and
        // reading its gameObject throws.
        if (null == playerIcon)
        {
            playerIcon = this.transform.FindChild("IconMask/PlayerIcon").gameObject.GetComponent<PlayerIcon>();
        }

        // An inactive icon is left as it is, and banner types not listed below are ignored.
        if (gameObject.activeSelf)
        {
			if(banner.type==BannerType.kBannerTypeJackpot){
				Model.JackPotPrizeInfo prize = (Model.JackPotPrizeInfo) (banner.userData);
				playerIcon.RefreshPlayerIcon(prize.gender,prize.uid,prize.utype,prize.facebookId);
			}
			else if(banner.type==BannerType.kBannerTypeSlot){
				Model.SlotWinMssageInfo prize = (Model.SlotWinMssageInfo) (banner.userData);
                // The first argument is a fixed 1 here, while the jackpot branch passes
                // prize.gender. The same holds for the competition branch.
                playerIcon.RefreshPlayerIcon(1,prize.uid, prize.utype,prize.facebookId);
			}
			else if(banner.type==BannerType.kBannerTypeCompetition){
				Model.CompetitionResultBroadcastInfo prize = (Model.CompetitionResultBroadcastInfo) (banner.userData);
                playerIcon.RefreshPlayerIcon(1,prize.uid, prize.uType,prize.facebookId);
			}
        }
    }
}
