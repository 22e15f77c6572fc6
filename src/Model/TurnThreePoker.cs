/*
 * Decodes the flop: three card bytes after the header, read in order into card1, card2 and card3.
 * readIndex then moves to the body's end, so any extra bytes are skipped.
 */
namespace Model
{
    /// <summary>
    /// 翻牌
    /// </summary>
    public class TurnThreePoker
    {
        public SocketHeader header;
        public byte card1;
        public byte card2;
        public byte card3;

        public static TurnThreePoker DecodeTurnThreePoker(ByteBuffer buffer)
        {
            TurnThreePoker info = new TurnThreePoker();
            info.header = SocketDecode.DecodeHeader(buffer);
            int readIndex = buffer.readIndex;
            info.card1 = buffer.ReadByte();
            info.card2 = buffer.ReadByte();
            info.card3 = buffer.ReadByte();
            buffer.readIndex = readIndex + info.header.bodyLen;
            return info;
        }
    }
}
