/*
 * Christmas recharge activity panel. Awake starts loading four optional images from the
 * "christmasrechargetextures" bundle. Start localizes the rules button label and writes the
 * activity's start–end dates, taken from the first ChristmasRecharge entry in commonActivitys. The
 * rules popup uses the same two-step flow as the other popups: the parameterless
 * ChristmasRechargeRule queues a PopupInfo, and the overload that takes the PopupInfo loads and
 * adds the prefab. OnDestroy cancels the recharge manager's scheduled timer and sets its LeftTime
 * to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ChristmasRecharge : MonoBehaviour
{
    public Button RechargeBtn;
    /// <summary>
    /// Static, so the rule-loading methods can reach it without an instance; they toggle it while
    /// the bundle loads.
    /// </summary>
    public static Button RulesBtn;

    public Text DateTxt;
    public Text RuleBtnTxt;

    public Image TitleImg;
    public Image LeftImg;
    public Image RightImg;
    public Image RechargeBtnImg;

    List<ActivityBase> activities;
    /// <summary>
    /// Asset names for the four images; all come from the single bundle in ImgBundleName.
    /// </summary>
    string TitleImgAssetsName = "christmas_recharge_title";
    string ImgBundleName = "christmasrechargetextures";
    string LeftImgAssetsName = "christmas_recharge_left";
    string RightImgAssetsName = "christmas_recharge_right";
    string RechargeBtnImgAssetsName = "christmas_recharge_btn_txt";

    void Awake()
    {
        if (TitleImg != null)
        {
            // The component is passed along with each call; every image slot is optional and
            // skipped when null.
            GameObjectUtility.LoadImgTextures(TitleImg, TitleImgAssetsName, ImgBundleName,this);
        }
        if (LeftImg != null)
        {
            GameObjectUtility.LoadImgTextures(LeftImg, LeftImgAssetsName, ImgBundleName, this);
        }
        if (RightImg != null)
        {
            GameObjectUtility.LoadImgTextures(RightImg, RightImgAssetsName, ImgBundleName, this);
        }
        if(RechargeBtnImg != null)
        {
            GameObjectUtility.LoadImgTextures(RechargeBtnImg, RechargeBtnImgAssetsName, ImgBundleName, this);
        }
        
    }

    void Start()
    {
        if (RuleBtnTxt != null)
        {
            RuleBtnTxt.text = LocalizeString.LocalizeStringKey("christmas_recharge_rules_btn");
            GameObjectUtility.ThaiTextFont(RuleBtnTxt);
        }
        
        // When no matching activity exists, DateTxt keeps its authored text; this empty value is
        // never written.
        string showDateRange = string.Empty;
        activities = Singleton<ActivityManager>.Instance.commonActivitys;
        if (activities != null && activities.Count > 0)
        {
            for (int i = 0; i < activities.Count; i++)
            {
                if (activities[i].id == (int)ActivityType.kActivityTypeChristmasRecharge)
                {
                    // Each date is formatted as month and day and joined with " ~ ". The break
                    // uses only the first matching entry.
                    showDateRange = LocalizeTime.TimeFormatMD(activities[i].startDate) + " ~ " + LocalizeTime.TimeFormatMD(activities[i].endDate);
                    if (DateTxt != null)
                    {
                        DateTxt.text = showDateRange;
                    }
                    break;
                }
            }
        }
    }

    public void RulesBtnClick()
    {
        ChristmasRechargeRule();
    }

    /// <summary>
    /// The button is disabled while the bundle loads so repeated clicks don't start extra loads. It
    /// is re-enabled at the top of the callback, before the requester check, so a failed load still
    /// restores it.
    /// </summary>
    public static void ChristmasRechargeRule(PopupInfo info)
    {
        if (RulesBtn != null)
        {
            RulesBtn.enabled = false;
        }

        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("ChristmasRechargeRule", "christmasrechargerule", delegate (AssetLoadRequest requester)
        {
            if (RulesBtn != null)
            {
                RulesBtn.enabled = true;
            }
            if (requester != null)
            {
                UnityEngine.Object ChristmasRechargeRuleAsset = requester.GetObject("ChristmasRechargeRule");
                if (ChristmasRechargeRuleAsset != null)
                {
                    GameObject ChristmasRechargeRuleGo = UnityEngine.Object.Instantiate(ChristmasRechargeRuleAsset) as GameObject;

                    Singleton<PopupsManager>.Instance.Add(ChristmasRechargeRuleGo, info);
                }
            }
        });
    }
    public static void ChristmasRechargeRule()
    {
        PopupInfo info = new PopupInfo();
        info.isQueue = false;
        info.type = PopupType.ChristmasRechargeRule;
        info.ResetApplyScenes_NoInLogin();
        Singleton<PopupsManager>.Instance.Add(info);
    }

    public void RechargeBtnClick()
    {
        // Opens the store on the chips tab, with no background object.
        Singleton<StoreManager>.Instance.ShowStoreView(false,null, Config.StoreOpenType.kStoreOpenTypeChips);
    }

    public void ClickUp()
    {
    }

    void OnDestroy()
    {
        // abm belongs to ChristmasRechargeManager and is shared, so closing this panel stops the
        // shared timer for everyone and zeroes its remaining time.
        Singleton<ScheduledDispatcher>.Instance.Discard(Singleton<ChristmasRechargeManager>.Instance.abm);
        Singleton<ChristmasRechargeManager>.Instance.abm.LeftTime = 0;
    }

}
