/*
 * Tracks the first-recharge chest offer: its activity, chest id and award list, with the countdown
 * kept in an ActivityBaseManager. When the countdown ends, ActivityEnd removes the activity from
 * ActivityManager and reports it through specialActivityEndRefresh. A first-charge result for a
 * live offer reads the chest id, rebuilds the awards, marks the player as paid, zeroes the
 * countdown and adds the award popup, which ShowFirstRechargeAwardView fills.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 首充宝箱活动: the chest offered until the player's first recharge, and its countdown.
/// </summary>
public class FirstRechargeChestMananger : Singleton<FirstRechargeChestMananger>
{
    public int chestId;
    public long startChips;
    public ActivityBase activity;
    public List<XMLConfig.ChestTreasure> awardList = new List<XMLConfig.ChestTreasure>();
    private ActivityBaseManager abm = new ActivityBaseManager();

    public long LeftTime
    {
        get
        {
            return abm.LeftTime;
        }
        set
        {
            // Any countdown scheduled for abm is discarded before the new value is set, so an old
            // countdown does not keep running.
            Singleton<ScheduledDispatcher>.Instance.Discard(abm);
            abm.LeftTime = value;
        }
    }

    public FirstRechargeChestMananger()
    {
        abm.countdownEndDlegate = ActivityEnd;
    }

    private void ActivityEnd()
    {
        if (activity != null)
        {
            Singleton<ActivityManager>.Instance.RemoveActivity(activity.id);
            if (Singleton<ActivityManager>.Instance.specialActivityEndRefresh != null)
            {
                Singleton<ActivityManager>.Instance.specialActivityEndRefresh(activity.id);
            }
            // Clearing activity makes a second end do nothing.
            activity = null;
        }
    }

    public void ParseFirstRechargeAward()
    {
        awardList.Clear();
        foreach (XMLConfig.Prop prop in Singleton<XMLResourceConfig>.Instance.chestTreasureList)
        {
            XMLConfig.ChestTreasure treasure = prop as XMLConfig.ChestTreasure;
            // Keeps only chest treasures with the current chestId; other props and other chests
            // are skipped.
            if (treasure != null && treasure.chestId == chestId)
            {
                awardList.Add(treasure);
            }
        }
    }

    /// <summary>
    /// 首充结果: the first paid order ends the offer and brings the chest's awards.
    /// </summary>
    public void FirstChargeResult(IDictionary dataHash, List<ActivityBase> specialActivitys)
    {
        // Ignores the result unless the offer is still set and appears in the given special
        // activity list.
        if (activity == null || specialActivitys == null || !specialActivitys.Contains(activity))
        {
            return;
        }
        if (dataHash.Contains("chest_id"))
        {
            chestId = Convert.ToInt32(dataHash["chest_id"].ToString());
        }
        ParseFirstRechargeAward();
        Singleton<Player>.Instance.UserEx.isPay = 1;
        LeftTime = 0;

        PopupInfo info = new PopupInfo();
        info.isQueue = false;
        info.type = PopupType.FirstRechargeAward;
        info.ResetApplyScenes_NoInLogin();
        Singleton<PopupsManager>.Instance.Add(info);
    }

    /// <summary>
    /// 首充奖励框：宝箱的奖励
    /// </summary>
    public void ShowFirstRechargeAwardView(PopupInfo info)
    {
        // Each award line passes tId * amount to ParseAwardType (for example, tId 2 and amount 5
        // give 10), and the lines are joined with newlines.
        List<string> awards = awardList.ConvertAll(a => Singleton<ActivityManager>.Instance.ParseAwardType(a.objectType, a.tId, a.tId * a.amount));
        Singleton<BoxMangager>.Instance.CreateConfirmBoxOneOkButton(string.Join("\n", awards), LocalizeString.LocalizeStringKey("first_recharge_successful"), false, PopupType.FirstRechargeAward, null, info);
    }
}
