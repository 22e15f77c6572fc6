/*
 * Small Christmas award popup. In Start it asks ChristmasActivityManager to rebuild smallAwardList
 * from the stored award info, then shows only the first entry's icon and details through
 * ActivityManager. It also sets a localized prize caption and passes false to the back-button
 * delegate. OnDestroy passes true to that delegate and unloads this popup's bundle.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ChristmasActivitySmallAward : MonoBehaviour
{

    public Button CloseBtn;

    public Text AwardDes;
    List<XMLConfig.ChestTreasure> awardList;
    ChristmasActivityAwardInfo awardInfo;

    string awardStr;

    public Image AwardIcon;
    public Text AwardDetails;
    string iconPath;
    string amountString;

    void Start()
    {
        // Must run before the list is read; it refreshes smallAwardList from
        // awardInfo.smallGiftID.
        Singleton<ChristmasActivityManager>.Instance.ParseSmallAward();

        // Holds a reference to the manager's list, not a copy, so any later Parse call changes
        // what this field sees.
        awardList = Singleton<ChristmasActivityManager>.Instance.smallAwardList;
        awardInfo = Singleton<ChristmasActivityManager>.Instance.awardInfo;

        awardStr = LocalizeString.LocalizeStringKey("christmas_activity_prize");

        // Only the first treasure is displayed; with an empty list, or with no icon, the icon and
        // details are left as authored.
        if (AwardIcon != null && awardList !=null && awardList.Count > 0)
        {
            RefreshCell(awardList[0]);
        }

        if (AwardDes != null)
        {
            AwardDes.text = awardStr;
            GameObjectUtility.ThaiTextFont(AwardDes);
        }

        if (Singleton<ActivityManager>.Instance.backBtnStatusDelegate != null)
        {
            Singleton<ActivityManager>.Instance.backBtnStatusDelegate(false);
        }
    }

    public void CloseBtnClick()
    {
        Singleton<PopupsManager>.Instance.Remove(gameObject);
    }
    void OnDestroy()
    {
        if (Singleton<ActivityManager>.Instance.backBtnStatusDelegate != null)
        {
            Singleton<ActivityManager>.Instance.backBtnStatusDelegate(true);
        }
        MonoBehaviorSingleton<AssetManager>.Instance.Unload("christmasactivitysmallaward");
    }

    public void RefreshCell(XMLConfig.ChestTreasure item)
    {
        // ActivityManager fills both the icon and the detail text from the treasure row.
        Singleton<ActivityManager>.Instance.ParseAwardAndSetImgTxt(item, AwardIcon, AwardDetails);
    }
}
