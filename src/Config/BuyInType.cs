/*
 * Enum type for buy-in kinds, kept in the Config namespace.
 */
namespace Config
{
    public enum BuyInType
    {
    }
}
