/*
 * Decodes the championship winner broadcast: uid, a one-byte uType, competitionType as four bytes
 * cast to int, the eight-byte bonus, then length-prefixed nickName and facebookId strings. The
 * strings vary in length, so the end of the body is found through bodyLen, not a fixed size.
 */
namespace Model
{
    /// <summary>
    /// 锦标赛冠军广播
    /// </summary>
    public class CompetitionResultBroadcastInfo
    {
        public SocketHeader header;
        public uint uid;
        public byte uType;
        public int competitionType;
        public ulong bonus;
        public string nickName;
        public string facebookId;

        public static CompetitionResultBroadcastInfo DecodeCompetitionResultBroadcastInfo(ByteBuffer buffer)
        {
            CompetitionResultBroadcastInfo info = new CompetitionResultBroadcastInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int start = buffer.readIndex;
            info.uid = buffer.ReadUint();
            info.uType = buffer.ReadByte();
            info.competitionType = (int)buffer.ReadUint();
            info.bonus = buffer.ReadUlong();
            info.nickName = buffer.ReadString(buffer.ReadUshort());
            info.facebookId = buffer.ReadString(buffer.ReadUshort());
            buffer.readIndex = start + info.header.bodyLen;
            return info;
        }
    }
}
