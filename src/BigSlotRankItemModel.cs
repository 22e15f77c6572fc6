/// <summary>
/// 大老虎机排行活动的一行
/// </summary>
public class BigSlotRankItemModel
{
    public int ranking;
    public string uid;
    public string utype;
    public string username;
    public string nickname;
    public long point;
    public long bonus;

    /// <summary>
    /// 积分表的一行: 名次 high~low 得 point
    /// </summary>
    public class PointsModel
    {
        public short high;
        public short low;
        public short point;
    }
}
