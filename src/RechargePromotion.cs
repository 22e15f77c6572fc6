/*
 * Builds the recharge promotion panel. Awake loads the background image from asset and bundle
 * names held by ActivityManager. Start writes the percentage range, the rule text, the title and
 * the button label from rechargePromotionManager and the localized strings. It also looks up the
 * recharge activity's dates. The get-chips button opens the store on its chips tab.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RechargePromotion : MonoBehaviour 
{
    private Button                      RechargeBtn;
    private List<ActivityBase>          activities;
    private Image                       bgImg;
    private string                      rechargeBtnPath = "GetChipBtn";

    void Awake()
	{
        if(bgImg == null)
        {
            bgImg = gameObject.GetComponent<Image>();
			GameObjectUtility.LoadImgTextures(bgImg, 
			Singleton<ActivityManager>.Instance.rechargeLotteryAssetsName, 
			Singleton<ActivityManager>.Instance.rechargeLotteryBundleName, 
			this);
        }
    }

	// Use this for initialization
	void Start () 
    {
        // Prize values are divided by 100 before percent formatting, so a minPrize of 5 is passed
        // in as 0.05.
        string minPercentage = NumberFormatter.ValueToStringWithPercent(Singleton<ActivityManager>.Instance.rechargePromotionManager.minPrize / 100.0f);
        string maxPercentage = NumberFormatter.ValueToStringWithPercent(Singleton<ActivityManager>.Instance.rechargePromotionManager.maxPrize / 100.0f);   
        string minRechargeGold  = NumberFormatter.ValueToStringAddCommaMoney((ulong)Singleton<ActivityManager>.Instance.rechargePromotionManager.startRecharge, true); 

        // This produces a range such as "+min~max" built from the two formatted percentages.
        GameObjectUtility.ReplaceTextContent("PromotionArea", "+" + minPercentage + "~" + maxPercentage);
        // The localized pattern receives, in order, the minimum recharge amount, then the min and
        // max percentages.
        GameObjectUtility.ReplaceTextContent("ActivityRule", string.Format(LocalizeString.LocalizeStringKey("recharging_promotion_des"), minRechargeGold, minPercentage, maxPercentage));
        GameObjectUtility.ReplaceTextContent("ActivityTitle", LocalizeString.LocalizeStringKey("recharging_promotion"));
        GameObjectUtility.ReplaceTextContent("GetChipBtn/GetChipBtnTxt", LocalizeString.LocalizeStringKey("recharging_promotion_get_chips"));

        // GameObject.Find searches the whole scene by these names, so the lookup depends on these
        // objects being active and uniquely named.
        GameObjectUtility.ThaiTextFont(GameObject.Find("ActivityTitle").GetComponent<Text>(), null);
        GameObjectUtility.ThaiTextFont(GameObject.Find("GetChipBtn/GetChipBtnTxt").GetComponent<Text>(), null);
        GameObjectUtility.ThaiTextFont(GameObject.Find("ActivityRule").GetComponent<Text>(), null);

        string dateString = string.Empty;
        activities = Singleton<ActivityManager>.Instance.commonActivitys;
        if(activities != null && activities.Count > 0)
        {
            // Only the first activity whose id equals the recharge type is used.
            for(int i = 0; i < activities.Count; i ++)
            {
                if(activities[i].id == (int)ActivityType.kActivityTypeRecharge)
                {
                    dateString   = LocalizeTime.TimeFormatYMD(activities[i].startDate) + "-" + LocalizeTime.TimeFormatYMD(activities[i].endDate);
			        break;
                }
            }
        }

        // If no recharge activity exists, the date label is set to an empty string.
        GameObjectUtility.ReplaceTextContent("ActivityDate", dateString);
        RechargeBtn = GameObjectUtility.GameObjectBindingButtonOnClick(gameObject, rechargeBtnPath, RechargeBtnClick);
	}

    void RechargeBtnClick()
    {
		Singleton<StoreManager>.Instance.ShowStoreView(false, null, Config.StoreOpenType.kStoreOpenTypeChips);
    }

    public void ClickUp()
    {
    }
}
