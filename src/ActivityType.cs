/*
 * Activity ids as the activity list sends them. ActivityManager and the activity pages name the
 * same activities differently, so several names share one id.
 */
public enum ActivityType
{
    UnKnown = 0,
    kActivityTypeNull = 0,
    kActivityTypeFirstRecharge = 1,
    kActivityTypePlayLottery = 2,
    kActivityTypeRechargeLottery = 3,
    kActivityTypeRecharge = 3,
    kActivityTypeTimePlay = 4,
    kActivityTypeHandReaward = 5,
    kActivityTypeFreeChips = 6,
    kActivityTypeFirstRechargeChest = 7,
    kActivityTypeChristmasActivity = 27,
    kActivityTypeFirstBuy = 27,
    kActivitySPChristmas = 27,
    kActivityTypeChristmasRecharge = 28,
    kActivityTypeFirstCharge = 28,
    kActivityTypeBigSlotRanking = 29,
    kActivityTypeRankWeekSlot = 29,
    kActivityTypeSlotMachineRanking = 30,
    kActivityTypeRankSlot = 30,
    kActivityTypeGuessCards = 31,
    kActivityEaster = 32,
    kActivityTypeHappyEaster = 32,
    kActivityTypeDoubleRecharge = 33,
    kActivityTypeDoubleCharge = 33,
    kActivityChallengeFourKing = 1000,
    kActivityTypeChallengeFourKing = 1000,
    kActivityChallenge = 1000,
}
