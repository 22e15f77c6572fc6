/*
 * Integer-backed enums for the game model: backpack item kinds, slot-machine symbols, combos and
 * levels, socket error codes and VIP card state. Each member has an explicit value, so a raw
 * integer can be cast straight to the matching member.
 */
namespace Model
{
    public enum BackpackPropType
    {
        kBackpackPropTypeVIP = 1,
        kBackpackPropTypeExp = 2,
        kBackpackPropTypeOtherProp = 3,
        kBackpackPropTypeExpression = 4,
        kBackpackPropTypePackage = 5,
        kBackpackPropTypeLoudspeaker = 6,
    }

    /// <summary>
    /// Values 1 to 7 line up with the same-named symbols in SlotType; values 8 to 10 have no
    /// SlotType counterpart.
    /// </summary>
    public enum SlotComboType
    {
        SLOT_MACHINE_TYPE_3RED7 = 1,
        SLOT_MACHINE_TYPE_3BAR = 2,
        SLOT_MACHINE_TYPE_3APPLE = 3,
        SLOT_MACHINE_TYPE_3BELL = 4,
        SLOT_MACHINE_TYPE_3GRAPE = 5,
        SLOT_MACHINE_TYPE_3ORANGE = 6,
        SLOT_MACHINE_TYPE_3LEECHEE = 7,
        SLOT_MACHINE_TYPE_2LEECHEE = 8,
        SLOT_MACHINE_TYPE_1LEECHEE = 9,
        SLOT_MACHINE_TYPE_NULL = 10,
    }

    /// <summary>
    /// Slot_Default is 0, so a default-initialized SlotLevel field holds Slot_Default.
    /// </summary>
    public enum SlotLevel
    {
        Slot_Default = 0,
        Slot_Two_hundred = 1,
        Slot_Two_thousand = 2,
        Slot_Twenty_thousand = 3,
        Slot_TwoHundred_thousand = 4,
        Slot_Two_million = 5,
    }

    public enum SlotType
    {
        SLOT_MACHINE_TYPE_RED7 = 1,
        SLOT_MACHINE_TYPE_BAR = 2,
        SLOT_MACHINE_TYPE_APPLE = 3,
        SLOT_MACHINE_TYPE_BELL = 4,
        SLOT_MACHINE_TYPE_GRAPE = 5,
        SLOT_MACHINE_TYPE_ORANGE = 6,
        SLOT_MACHINE_TYPE_LEECHEE = 7,
    }

    /// <summary>
    /// Values are not contiguous (10 and 19 to 21, among others, are skipped), so casting an
    /// unlisted integer gives an unnamed value rather than an error.
    /// </summary>
    public enum SocketErrorCode
    {
        kSeatHavePlayer = 1,
        kBuyInChipsError = 2,
        kSearchRoomIdError = 3,
        kRoomSeatNoUpLimited = 4,
        kPlayerIsSit = 5,
        kPlayerOpenSessionAtOtherDevice = 6,
        kTokenError = 7,
        kServerCloseSocket = 8,
        kBuyObjectCoinNoEnough = 9,
        kBuyObjectArgsError = 11,
        kChangePropError = 12,
        kAddFriendIdError = 13,
        kTwoPlayerAreFriedns = 14,
        kSendChipsUserIdError = 15,
        kSendChipsCountsError = 16,
        kSendChipsOtherLimited = 17,
        kEnterRoomFail = 18,
        kQuickStartError = 22,
        kChipsError = 23,
        kNormalStartError = 24,
        kSameIPSitdownError = 47,
        kSameIPEnterSitAndGoRoomError = 56,
    }

    /// <summary>
    /// Zero is kVIPStateNoVipCard, which an unset VIPState field therefore takes.
    /// </summary>
    public enum VIPState
    {
        kVIPStateNoVipCard = 0,
        kVIPStateVipCardNoActivate = 1,
        kVIPStateVip = 2,
    }
}
