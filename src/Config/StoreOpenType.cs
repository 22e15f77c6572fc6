/*
 * Store tabs to open: chips, coins or props, numbered 0 to 2.
 */
namespace Config
{
    public enum StoreOpenType
    {
        kStoreOpenTypeChips = 0,
        kStoreOpenTypeCoins = 1,
        kStoreOpenTypeProps = 2,
    }
}
