/*
 * Tracks the Christmas activity from server packets and opens its award popups. The constructor
 * subscribes SocketDataDecodeCompleted to PacketDataManager, so packets reach this singleton as
 * soon as it is first created. Command 16596 stores the activity info and forwards it to
 * christmasActivityRefresh. Command 16597 stores the award info, shows the small or big award
 * popup, and asks the server for fresh activity data. Each popup is opened in two steps: first a
 * PopupInfo is queued, then the overload that takes that PopupInfo loads the prefab and hands the
 * instance back to PopupsManager. ParseBigAward and ParseSmallAward read the stored award info, so
 * they give correct lists only after a 16597 packet has arrived.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
/// <summary>
/// 圣诞活动管理
/// </summary>
public class ChristmasActivityManager : Singleton<ChristmasActivityManager>
{
    public const string assetBundleName = "christmasactivity";
    public const string assetName = "ChristmasActivity";
    /// <summary>
    /// Subscribers get the same ChristmasActivityInfo that was just stored in activityInfo.
    /// </summary>
    public delegate void ChristmasActivityRefresh(ChristmasActivityInfo activityInfo);
    public ChristmasActivityManager.ChristmasActivityRefresh christmasActivityRefresh;
    public ChristmasActivityInfo activityInfo;

    public ChristmasActivityAwardInfo awardInfo;
    public List<XMLConfig.ChestTreasure> bigAwardList = new List<XMLConfig.ChestTreasure>();
    public List<XMLConfig.ChestTreasure> smallAwardList = new List<XMLConfig.ChestTreasure>();

    public ChristmasActivityManager()
    {
        // Subscribing here in the constructor, not in Init, means packets are handled from the
        // first time Instance is touched.
        Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod += this.SocketDataDecodeCompleted;
    }

    public void Init()
    {

    }

    public void SocketDataDecodeCompleted(ushort cmd, object objectStruct)
    {
        switch (cmd)
        {
            // Nothing is stored unless ActivityManager reports the Christmas activity as visible
            // and it is also present in commonActivitys.
            case 16596:
                ActivityType activity = ActivityType.kActivityTypeChristmasActivity;
                if (Singleton<ActivityManager>.Instance.IsVisibleActivity((int)activity))
                {
                    int count = Singleton<ActivityManager>.Instance.commonActivitys.Count;
                    // The loop does not stop at the first match, so if the id appears twice the
                    // info is assigned twice and the callback fires once for each entry.
                    for (int i = count - 1; i >= 0; i--)
                    {
                        if ((int)activity == Singleton<ActivityManager>.Instance.commonActivitys[i].id)
                        {
                            this.activityInfo = (ChristmasActivityInfo)objectStruct;
                            if (this.christmasActivityRefresh != null)
                            {
                                this.christmasActivityRefresh(activityInfo);
                            }
                        }
                    }
                }
                break;
            case 16597:
                // Stored before the activity check, so ParseBigAward and ParseSmallAward see the
                // new gift ids even when no popup opens.
                this.awardInfo = (ChristmasActivityAwardInfo)objectStruct;

                List<ActivityBase> activities = Singleton<ActivityManager>.Instance.commonActivitys;
                if (activities != null && activities.Count > 0)
                {
                    for (int i = 0; i < activities.Count; i++)
                    {
                        if (activities[i].id == (int)ActivityType.kActivityTypeChristmasActivity)
                        {
                            // Type 1 opens the small-award popup and type 2 the big one; any other
                            // type opens nothing but still sends the data request below.
                            if (this.awardInfo.type == 1)
                            {
                                ShowChristmasActivitySmallAwardView();

                            }
                            else if (awardInfo.type == 2)
                            {
                                ShowChristmasActivityBigAwardView();
                            }
                            // Runs only when the Christmas activity is in the list; the break
                            // keeps it to a single request per packet.
                            MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(ChristmasActivityData.ReqActivityData());
                            break;
                        }
                    }
                }

                break;
        }
    }

    /// <summary>
    /// Queues the popup by type only; it is not shown here.
    /// </summary>
    public void ShowChristmasActivityBigAwardView()
    {
        PopupInfo info = new PopupInfo();
        info.isQueue = false;
        info.dimissType = PopupInfo.DimissType.kDimissTypeButton;
        info.type = PopupType.ChristmasActivityBigAward;
        info.ResetApplyScenes_NoInLogin();
        Singleton<PopupsManager>.Instance.Add(info);
    }
    /// <summary>
    /// Loads the prefab from the "christmasactivitybigaward" bundle. The instance is added with the
    /// same info that was queued; a null requester or a missing asset ends the call with no popup.
    /// </summary>
    public void ShowChristmasActivityBigAwardView(PopupInfo info)
    {
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("ChristmasActivityBigAward", "christmasactivitybigaward", delegate (AssetLoadRequest requester)
        {
            if (requester != null)
            {
                UnityEngine.Object ChristmasActivityAwardAsset = requester.GetObject("ChristmasActivityBigAward");
                if (ChristmasActivityAwardAsset != null)
                {
                    GameObject ChristmasActivityAwardGo = UnityEngine.Object.Instantiate(ChristmasActivityAwardAsset) as GameObject;
                    Singleton<PopupsManager>.Instance.Add(ChristmasActivityAwardGo,info);
                }
            }
        });
    }
    /// <summary>
    /// Mirrors the big-award queueing, with the small-award popup type.
    /// </summary>
    public void ShowChristmasActivitySmallAwardView()
    {
        PopupInfo info = new PopupInfo();
        info.dimissType = PopupInfo.DimissType.kDimissTypeButton;
        info.isQueue = false;
        info.type = PopupType.ChristmasActivitySmallAward;
        info.ResetApplyScenes_NoInLogin();
        Singleton<PopupsManager>.Instance.Add(info);
    }
    /// <summary>
    /// Same load-and-add pattern as the big award, using the "christmasactivitysmallaward" bundle
    /// and asset.
    /// </summary>
    public void ShowChristmasActivitySmallAwardView(PopupInfo info)
    {
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("ChristmasActivitySmallAward", "christmasactivitysmallaward", delegate (AssetLoadRequest requester)
        {
            if (requester != null)
            {
                UnityEngine.Object ChristmasActivityAwardAsset = requester.GetObject("ChristmasActivitySmallAward");
                if (ChristmasActivityAwardAsset != null)
                {
                    GameObject ChristmasActivityAwardGo = UnityEngine.Object.Instantiate(ChristmasActivityAwardAsset) as GameObject;
                    Singleton<PopupsManager>.Instance.Add(ChristmasActivityAwardGo,info);
                }
            }
        });
    }

    /// <summary>
    /// Rebuilds bigAwardList from every chest-treasure config row whose chestId equals
    /// awardInfo.bigGiftID. For example, with bigGiftID 7 and rows whose chestIds are 7, 3 and 7,
    /// the list ends with two rows.
    /// </summary>
    public void ParseBigAward()
    {
        int bigAwardId = 0;
        List<XMLConfig.Prop> xmlContentList = Singleton<XMLResourceConfig>.Instance.chestTreasureList;
        bigAwardId = awardInfo.bigGiftID;

        XMLConfig.Chest chest = Singleton<ActivityManager>.Instance.FindChest(bigAwardId);
        // The list is cleared before the chest lookup, so an unknown chest id leaves it empty
        // rather than holding the previous award.
        this.bigAwardList.Clear();
        if (chest != null)
        {
            for (int i = 0; i < xmlContentList.Count; i++)
            {
                XMLConfig.ChestTreasure xmlContent = xmlContentList[i] as XMLConfig.ChestTreasure;
                if (xmlContent.chestId == bigAwardId)
                {
                    this.bigAwardList.Add(xmlContent);
                }
            }
        }
    }

    /// <summary>
    /// Same filter as ParseBigAward, keyed on smallGiftID and filling smallAwardList.
    /// </summary>
    public void ParseSmallAward()
    {
        int smallAwardId = 0;
        List<XMLConfig.Prop> xmlContentList = Singleton<XMLResourceConfig>.Instance.chestTreasureList;
        smallAwardId = awardInfo.smallGiftID;

        XMLConfig.Chest chest = Singleton<ActivityManager>.Instance.FindChest(smallAwardId);
        this.smallAwardList.Clear();
        if (chest != null)
        {
            for (int i = 0; i < xmlContentList.Count; i++)
            {
                XMLConfig.ChestTreasure xmlContent = xmlContentList[i] as XMLConfig.ChestTreasure;
                if (xmlContent.chestId == smallAwardId)
                {
                    smallAwardList.Add(xmlContent);
                }
            }
        }
    }
}
