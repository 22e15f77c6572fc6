/*
 * Compared with activity ids: FIRSTRECHARGE_CHEST is ActivityType.kActivityTypeFirstRechargeChest.
 */
public enum ActivityKind
{
    FIRSTRECHARGE_CHEST = 7,
}
