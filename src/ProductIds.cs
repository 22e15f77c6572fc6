/// <summary>
/// 商店的充值商品：筹码和金币各六档，同一档位价格相同（productPrices，美元）。
/// deleChipsAmounts/deleCoinsAmounts 是原数量（划线显示），chipsAmounts/coinsAmounts 是实得数量。
/// </summary>
public class ProductIds : Singleton<ProductIds>
{
    /// <summary>
    /// The six tiers line up by index across every array here. For example, index 2 is price "9.99"
    /// and id chips_3, with 1200000 chips given against 1000000 shown struck out.
    /// </summary>
    public static string[] productPrices = { "0.99", "4.99", "9.99", "19.99", "49.99", "99.99" };

    public static ulong[] deleChipsAmounts = { 100000, 500000, 1000000, 2000000, 5000000, 10000000 };

    public static ulong[] chipsAmounts = { 100000, 550000, 1200000, 2600000, 7000000, 15000000 };

    public static ulong[] deleCoinsAmounts = { 10, 50, 100, 200, 500, 1000 };

    public static ulong[] coinsAmounts = { 10, 55, 120, 260, 700, 1500 };

    private static readonly string[] chipIds = { "chips_1", "chips_2", "chips_3", "chips_4", "chips_5", "chips_6" };

    private static readonly string[] coinIds = { "coins_1", "coins_2", "coins_3", "coins_4", "coins_5", "coins_6" };

    /// <summary>
    /// Returns the shared static array itself, so a caller that writes into it changes the ids for
    /// every later caller.
    /// </summary>
    public string[] chipProductIds()
    {
        return chipIds;
    }

    public string[] coinProductIds()
    {
        return coinIds;
    }
}
