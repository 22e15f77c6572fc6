/*
 * Holds the big slot ranking activity's state for the views: the ranking list, the pot, the
 * player's points, rank and award, and the remaining time. AMFDataCache hands the ranking reply to
 * ParseRanking, which rebuilds the list and then calls loadMainRankingList. CountDown takes the
 * remaining time and ends the activity once it reaches zero. ShowBigSlotRankingAwardView builds
 * the award popup from myRank and myAward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 大老虎机排行活动: the ranking, the point table, the pot and the activity's countdown.
/// </summary>
public class BigSlotRankActivityManager : Singleton<BigSlotRankActivityManager>
{
    public const string awardBundleName = "bigslotrankingaward";
    public const string awardAssetName = "BigSlotRankingAward";

    public ActivityBaseManager abm = new ActivityBaseManager();
    public long countDown;
    public long activityEndDate;
    public bool haveBigSlotRankingActivity;
    public bool isEnterBigSlotView;

    public List<BigSlotRankItemModel> bigSlotRankList = new List<BigSlotRankItemModel>();
    public List<BigSlotRankItemModel.PointsModel> pointsList = new List<BigSlotRankItemModel.PointsModel>();
    public int prizePlayerNum;
    public ulong bonus;
    public int userPoint;
    public int myRank;
    public int myAward;

    public Action loadMainRankingList;
    public Action loadSlotRankingList;

    public void CountDown(long leftTime)
    {
        countDown = leftTime;
        if (leftTime <= 0)
        {
            haveBigSlotRankingActivity = false;
            Singleton<ActivityManager>.Instance.RemoveActivity((int)ActivityType.kActivityTypeBigSlotRanking);
        }
    }

    /// <summary>The reply of bigSlotMachineActivityRank: the list, the pot and the player's points.</summary>
    public void ParseRanking(IDictionary data)
    {
        if (data == null)
        {
            return;
        }
        bonus = Convert.ToUInt64(data["bonus"]);
        userPoint = Convert.ToInt32(data["user_point"]);
        bigSlotRankList.Clear();
        // A missing rank list leaves bigSlotRankList empty; unlike the slot machine ranking, each
        // row's own ranking field is used here.
        foreach (IDictionary row in (data["rank"] as IList) ?? new ArrayList())
        {
            BigSlotRankItemModel item = new BigSlotRankItemModel();
            item.ranking = Convert.ToInt32(row["ranking"]);
            item.uid = Convert.ToString(row["uid"]);
            item.utype = Convert.ToString(row["utype"]);
            item.username = Convert.ToString(row["username"]);
            item.nickname = Convert.ToString(row["nickname"]);
            item.point = Convert.ToInt64(row["point"]);
            item.bonus = Convert.ToInt64(row["bonus"]);
            bigSlotRankList.Add(item);
        }
        if (loadMainRankingList != null)
        {
            loadMainRankingList();
        }
    }

    public void ShowBigSlotRankingAwardView()
    {
        PopupInfo info = new PopupInfo();
        // The popup is not queued, and its dismiss type is set to button.
        info.isQueue = false;
        info.dimissType = PopupInfo.DimissType.kDimissTypeButton;
        info.type = PopupType.ShowBigSlotRankingAward;
        info.ResetApplyScenes_NoInLogin();
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(awardAssetName, awardBundleName, delegate (AssetLoadRequest requester)
        {
            // Nothing is shown if the bundle or its asset fails to load.
            if (requester != null)
            {
                UnityEngine.Object asset = requester.GetObject(awardAssetName);
                if (asset != null)
                {
                    GameObject go = UnityEngine.Object.Instantiate(asset) as GameObject;
                    // The Rank and Award texts take myRank and myAward as they stand when the
                    // bundle finishes loading.
                    GameObjectUtility.ReplaceTextContent(go, "Rank", myRank.ToString());
                    GameObjectUtility.ReplaceTextContent(go, "Award", NumberFormatter.ValueToStringAddCommaMoney((ulong)myAward, true));
                    GameObjectUtility.GameObjectChildBindingButtonOnClick(go, "Sure", delegate ()
                    {
                        // Sure removes this popup from PopupsManager.
                        Singleton<PopupsManager>.Instance.Remove(go);
                    });
                    Singleton<PopupsManager>.Instance.Add(go, info);
                }
            }
        });
    }
}
