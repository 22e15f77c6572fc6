/*
 * Holds recharge promotion values; RechargePromotion shows the min and max prize as percentages.
 */
using UnityEngine;

public class RechargePromotionManager : ActivityBaseManager
{
    public long minPrize { get; set; }
    public long maxPrize { get; set; }
    public int type { get; set; }
    public long startRecharge { get; set; }
}
