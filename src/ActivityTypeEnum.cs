/*
 * The combo of a slot win message (SlotWinMssageInfo.comoType): Combo is three red sevens,
 * Gift three bars, as Model.SlotComboType numbers them.
 */
public enum ActivityTypeEnum
{
    Combo = 1,
    Gift = 2,
}
