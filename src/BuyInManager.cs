/// <summary>
/// 买入：在座位上以房间的最小买入重新坐下
/// </summary>
public class BuyInManager : Singleton<BuyInManager>
{
    public void ShowBuyInView(byte seatNo)
    {
        // Sits at seatNo at once with the room's minimum buy-in, under BuyInType value 0.
        Singleton<RoomManager>.Instance.Sitdown((Config.BuyInType)0, seatNo, Singleton<RoomDataCenter>.Instance.minBuyIn.Value);
    }
}
