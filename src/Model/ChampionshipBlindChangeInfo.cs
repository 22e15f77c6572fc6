/*
 * Decodes a blind increase during a match: the new small and big blinds as two four-byte values.
 * The read index is then set to the body start plus bodyLen so that any unread bytes are skipped.
 */
namespace Model
{
    /// <summary>
    /// 比赛涨盲
    /// </summary>
    public class ChampionshipBlindChangeInfo
    {
        public SocketHeader header;
        public uint smallBlind;
        public uint bigBlind;

        public static ChampionshipBlindChangeInfo DecodeChampionshipBlindChangeInfo(ByteBuffer buffer)
        {
            ChampionshipBlindChangeInfo info = new ChampionshipBlindChangeInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int start = buffer.readIndex;
            info.smallBlind = buffer.ReadUint();
            info.bigBlind = buffer.ReadUint();
            buffer.readIndex = start + info.header.bodyLen;
            return info;
        }
    }
}
