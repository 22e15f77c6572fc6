/*
 * Decodes a sit-and-go finish: after the header come two uint values, the rank and the prize
 * money, each cast to int. The reader then jumps to the end of the body.
 */
namespace Model
{
    /// <summary>
    /// 坐满即玩结束时的名次和奖金
    /// </summary>
    public class SitAndGoRankingInfo
    {
        public SocketHeader header;
        public int rank;
        public int money;

        public static SitAndGoRankingInfo DecodeSitAndGoRankingInfo(ByteBuffer buffer)
        {
            SitAndGoRankingInfo info = new SitAndGoRankingInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int start = buffer.readIndex;
            info.rank = (int)buffer.ReadUint();
            info.money = (int)buffer.ReadUint();
            buffer.readIndex = start + info.header.bodyLen;
            return info;
        }
    }
}
