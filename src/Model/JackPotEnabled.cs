/*
 * Decodes the jackpot-enabled message. After the header a single four-byte roomId is read, then
 * the read index moves to the body start plus bodyLen.
 */
namespace Model
{
    /// <summary>
    /// 16588: the championship room whose jackpot is on.
    /// </summary>
    public class JackPotEnabled
    {
        public SocketHeader header;
        public uint roomId;

        public static JackPotEnabled DecodeJackPotEnabled(ByteBuffer buffer)
        {
            JackPotEnabled info = new JackPotEnabled();
            info.header = SocketDecode.DecodeHeader(buffer);
            int index = buffer.readIndex;
            info.roomId = buffer.ReadUint();
            buffer.readIndex = index + info.header.bodyLen;
            return info;
        }
    }
}
