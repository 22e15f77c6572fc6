/*
 * Decodes a championship sign-up result. After the header it reads a two-byte field_id and a
 * four-byte apply_num, then moves the read index to the body's end as given by bodyLen.
 */
namespace Model
{
    /// <summary>
    /// 锦标赛报名结果
    /// </summary>
    public class ChampionshipApplyInfo
    {
        public SocketHeader header;
        public ushort field_id;
        public uint apply_num;

        public static ChampionshipApplyInfo DecodeChampionshipApplyInfo(ByteBuffer buffer)
        {
            ChampionshipApplyInfo info = new ChampionshipApplyInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int start = buffer.readIndex;
            info.field_id = buffer.ReadUshort();
            info.apply_num = buffer.ReadUint();
            buffer.readIndex = start + info.header.bodyLen;
            return info;
        }
    }
}
