/*
 * Holds the slot-machine ranking activity's shared state: the ranking and award lists, countdown
 * and point values, and a multicast delegate that views subscribe to for list reloads. Opening the
 * view takes two steps. The parameterless ShowSlotMachineRankingView queues a popup request, and
 * the overload taking PopupInfo loads the prefab from its asset bundle and hands the new instance
 * to PopupsManager.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


/// <summary>
/// One ranking row; ranking is zero-based, and the cell adds 1 for display.
/// </summary>
public class SlotMachineRankingItem
{
    public string playerName;
    public long points;
    public int userId;
    public int ranking;
}

public class SlotMachineRankingManager : Singleton<SlotMachineRankingManager>
{
    public const string assetBundleName = "slotmachineranking";
    public const string assetName = "SlotMachineRanking";

    public const string resultAssetBundleName = "slotmachinerankingresult";
    public const string resultAssetName = "SlotMachineRankingResult";

    public List<SlotMachineRankingItem> rankingList = new List<SlotMachineRankingItem>();
    public List<SlotMachineRankingAwardItem> awardList = new List<SlotMachineRankingAwardItem>();

    public ActivityBaseManager abm = new ActivityBaseManager();

    public string gotRankingAwardFlag = "SlotMachineRankingAward_{0}";

    /// <summary>
    /// 0 means the activity is running; any other value gives the ranking cell its stopped look.
    /// </summary>
    public int isActivityStop = 0;
    public long remainSecond = 0;
    public int awardPoint = 0;
    public long userPoint = 0;
    public long userPointAward = 0;
    public long userRankAward = 0;
    public long pointAward = 0;
    public long startTime = 0;

    public delegate void LoadRankingList();
    public LoadRankingList loadRankingList;

    public void CountDown(long leftTime)
    {
        remainSecond = leftTime;
    }

    public static void ShowSlotMachineRankingView()
    {
        PopupInfo info = new PopupInfo();
        info.type = PopupType.SlotMachineRanking;
        info.ResetApplyScenes_NoInLogin();
        Singleton<PopupsManager>.Instance.Add(info);
    }

    public static void ShowSlotMachineRankingView(PopupInfo info)
    {
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(assetName, assetBundleName, delegate(AssetLoadRequest requester)
        {
            // A null request or a missing prefab means nothing is shown.
            if (requester != null)
            {
                UnityEngine.Object prefabObject = requester.GetObject(SlotMachineRankingManager.assetName);
                if (prefabObject != null)
                {
                    GameObject view = UnityEngine.Object.Instantiate(prefabObject) as GameObject;
                    Singleton<PopupsManager>.Instance.Add(view, info);
                }
            }
        });
    }
}
