/*
 * Decodes the final place and prize of a championship. Two four-byte unsigned values are cast to
 * int for ranking and award_money, and the read index is then placed at the body start plus
 * bodyLen.
 */
namespace Model
{
    /// <summary>
    /// 锦标赛结束时的名次和奖金
    /// </summary>
    public class ChampionshipRankingInfo
    {
        public SocketHeader header;
        public int ranking;
        public int award_money;

        public static ChampionshipRankingInfo DecodeChampionshipRankingInfo(ByteBuffer buffer)
        {
            ChampionshipRankingInfo info = new ChampionshipRankingInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int start = buffer.readIndex;
            info.ranking = (int)buffer.ReadUint();
            info.award_money = (int)buffer.ReadUint();
            buffer.readIndex = start + info.header.bodyLen;
            return info;
        }
    }
}
