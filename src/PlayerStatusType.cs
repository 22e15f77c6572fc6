/// <summary>
/// Kinds of player status fields, numbered from 0 in declaration order.
/// </summary>
public enum PlayerStatusType
{
    kPlayerStatusTypeFold = 0,
    kPlayerStatusTypeVipFlag = 1,
    kPlayerStatusTypeProp = 2,
    kPlayerStatusTypeBankRoll = 3,
    kPlayerStatusTypeTotleMoney = 4,
}
