/*
 * Holds the state for the Christmas recharge activity. ChristmasRechargeResult copies the server's
 * recharge fields into the properties. When the activity is listed and flagged active, it
 * refreshes the activity decoration and queues the award popup, which ChristmasRechargeAward then
 * reads from these properties. isRecharged makes the first-recharge message appear once;
 * ChristmasRechargeLeftTime clears it and removes the activity when the time runs out. The popup
 * is queued first, and the overload that takes the PopupInfo then loads and adds the prefab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
/// <summary>
/// 圣诞充值
/// </summary>
public class ChristmasRechargeManager : Singleton<ChristmasRechargeManager>
{
    public int isRecharged = 0;//Recharged表示领取过圣诞大礼，不再提示
    /// <summary>
    /// Shared timer object; ChristmasRecharge discards it from ScheduledDispatcher and zeroes
    /// LeftTime when that panel closes.
    /// </summary>
    public ActivityBaseManager abm = new ActivityBaseManager(); //用于同步服务器时间

    /// <summary>
    /// Properties keep their previous values when a result arrives without the matching key.
    /// </summary>
    public int rechargeTimes { get; set; } //Recharged表示充值传来的充值次数
    public long rechargeChips { get; set; } //Recharged表示充值传来的钻石数量
    public long rechargeCoins { get; set; } //Recharged表示充值传来的金币数量
    public int orderOneFreeActive { get; set; } //Recharged表示状态
    public int orderOneFreeActiveTimes { get; set; } //Recharged表示可领取次数
    public long orderOneFreeActiveAward { get; set; } //Recharged表示可领取奖品

    public void Init()
    {
    }

    /// <summary>
    /// Acts only when the time reaches zero or below. It resets isRecharged, removes the activity
    /// and passes false to the decoration delegate; positive times do nothing.
    /// </summary>
    public void ChristmasRechargeLeftTime(long time)
    {
        if (time <= 0)
        {
            Singleton<ChristmasRechargeManager>.Instance.isRecharged = 0;
            Singleton<ActivityManager>.Instance.RemoveActivity(ActivityType.kActivityTypeChristmasRecharge);
            if (Singleton<ActivityManager>.Instance.activityDecorateRefreshDelegate != null)
            {
                Singleton<ActivityManager>.Instance.activityDecorateRefreshDelegate(false);
            }
        }
    }

    public void ShowChristmasRechargeAwardView()
    {
        PopupInfo info = new PopupInfo();
        info.isQueue = false;
        info.dimissType = PopupInfo.DimissType.kDimissTypeButton;
        info.type = PopupType.ChristmasRechargeAward;
        info.ResetApplyScenes_NoInLogin();
        Singleton<PopupsManager>.Instance.Add(info);
    }
    public void ShowChristmasRechargeAwardView(PopupInfo info)
    {
        // Loads the "christmasrechargeaward" bundle and adds the instance with the queued info; a
        // null requester or a missing asset shows nothing.
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("ChristmasRechargeAward", "christmasrechargeaward", delegate (AssetLoadRequest requester)
        {
            if (requester != null)
            {
                UnityEngine.Object ChristmasRechargeAwardAsset = requester.GetObject("ChristmasRechargeAward");
                if (ChristmasRechargeAwardAsset != null)
                {
                    GameObject ChristmasRechargeAwardGo = UnityEngine.Object.Instantiate(ChristmasRechargeAwardAsset) as GameObject;

                    Singleton<PopupsManager>.Instance.Add(ChristmasRechargeAwardGo, info);
                }
            }
        });
    }
    /// <summary>
    /// Each key that is present is parsed from its string form, and other keys are ignored.
    /// long.Parse and int.Parse throw on a value that is not numeric, which stops the update
    /// partway through.
    /// </summary>
    public void ChristmasRechargeResult(IDictionary dataDict, List<ActivityBase> commonActivitys)
    {
        foreach (string key in dataDict.Keys)
        {
            if (key.Equals("gamemoney"))
            {
                rechargeChips = long.Parse(dataDict[key].ToString());
            }
            else if (key.Equals("order_one_free_active_times"))
            {
                orderOneFreeActiveTimes = int.Parse(dataDict[key].ToString());
            }
            else if (key.Equals("gamegold"))
            {
                rechargeCoins = long.Parse(dataDict[key].ToString());
            }
            else if (key.Equals("order_one_free_active_award"))
            {
                orderOneFreeActiveAward = long.Parse(dataDict[key].ToString());
            }
            else if (key.Equals("order_one_free_active"))
            {
                orderOneFreeActive = int.Parse(dataDict[key].ToString());
            }
        }
        if (commonActivitys != null && commonActivitys.Count > 0)
        {
            for (int i = 0; i < commonActivitys.Count; i++)
            {
                // Only the first ChristmasRecharge entry is checked. The break runs whether or not
                // the popup is shown.
                if (commonActivitys[i].id == (int)ActivityType.kActivityTypeChristmasRecharge)
                {
                    if (orderOneFreeActive == 1)
                    {
                        // The decoration refresh runs only before the first message has been
                        // shown, but the award popup is queued every time orderOneFreeActive is 1.
                        if (isRecharged == 0)
                        {
                            if (Singleton<ActivityManager>.Instance.activityDecorateRefreshDelegate != null)
                            {
                                Singleton<ActivityManager>.Instance.activityDecorateRefreshDelegate(true);
                            }
                        }

                        ShowChristmasRechargeAwardView();
                    }
                    break;
                }
            }
        }
    }
}
