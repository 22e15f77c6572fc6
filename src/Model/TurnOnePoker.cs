/*
 * Decodes one dealt community card, a single byte after the header. PacketDataManager uses this
 * decoder for two cmds, 16396 and 16397.
 */
namespace Model
{
    /// <summary>
    /// 转牌、河牌
    /// </summary>
    public class TurnOnePoker
    {
        public SocketHeader header;
        public byte card;

        public static TurnOnePoker DecodeTurnOnePoker(ByteBuffer buffer)
        {
            TurnOnePoker info = new TurnOnePoker();
            info.header = SocketDecode.DecodeHeader(buffer);
            int readIndex = buffer.readIndex;
            info.card = buffer.ReadByte();
            buffer.readIndex = readIndex + info.header.bodyLen;
            return info;
        }
    }
}
