/// <summary>
/// Plain data holder with three public get/set auto-properties and no behaviour.
/// </summary>
public class StoreData
{
    public long firstGetMoney { set; get; }
    public int dayMoney { set; get; }
    public int sellGold { set; get; }
}
