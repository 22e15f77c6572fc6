/*
 * Applies a recharge's chip total only while the double recharge activity, id 33, is listed in
 * ActivityManager.commonActivitys.
 */
using System.Collections;

/// <summary>
/// 双倍充值活动: a recharge during the activity brings the doubled chips.
/// </summary>
public class ActivityDoubleRecharge : Singleton<ActivityDoubleRecharge>
{
    public void DoubleChargeResult(IDictionary dataHash)
    {
        bool isOpen = false;
        foreach (ActivityBase m in Singleton<ActivityManager>.Instance.commonActivitys)
        {
            if (m.id == (int)ActivityType.kActivityTypeDoubleRecharge)
            {
                isOpen = true;
                break;
            }
        }
        // The reply must also have double_active "1" and a gamemoney; the chips are then set to
        // gamemoney, not added to it.
        if (isOpen && dataHash.Contains("double_active") && dataHash["double_active"].ToString() == "1" && dataHash.Contains("gamemoney"))
        {
            Singleton<Player>.Instance.GameChips = ulong.Parse(dataHash["gamemoney"].ToString());
        }
    }
}
