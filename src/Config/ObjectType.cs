/*
 * Kinds of goods numbered from 1: chips, coins, interactive items, props, experience cards, VIP.
 */
namespace Config
{
    public enum ObjectType
    {
        kObjectTypeChip = 1,
        kObjectTypeCoin = 2,
        kObjectTypeInteractive = 3,
        kObjectTypeProp = 4,
        kObjectTypeExpCard = 5,
        kObjectTypeVIP = 6,
    }
}
