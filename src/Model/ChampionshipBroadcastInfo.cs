/*
 * Decodes the start countdown broadcast: a one-byte field_type, left_minute read as four unsigned
 * bytes and cast to int, and a two-byte field_id. The cast makes values above int.MaxValue
 * negative. The read index ends at the body start plus bodyLen.
 */
namespace Model
{
    /// <summary>
    /// 锦标赛开赛倒计时广播
    /// </summary>
    public class ChampionshipBroadcastInfo
    {
        public SocketHeader header;
        public byte field_type;
        public int left_minute;
        public ushort field_id;

        public static ChampionshipBroadcastInfo DecodeChampionshipBroadcastInfo(ByteBuffer buffer)
        {
            ChampionshipBroadcastInfo info = new ChampionshipBroadcastInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int start = buffer.readIndex;
            info.field_type = buffer.ReadByte();
            info.left_minute = (int)buffer.ReadUint();
            info.field_id = buffer.ReadUshort();
            buffer.readIndex = start + info.header.bodyLen;
            return info;
        }
    }
}
