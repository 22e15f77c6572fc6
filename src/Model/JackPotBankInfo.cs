/*
 * Decodes the jackpot pot message. After the header a single four-byte pot value is read, then the
 * read index moves to the body start plus bodyLen.
 */
namespace Model
{
    /// <summary>
    /// 16439: the jackpot's pot.
    /// </summary>
    public class JackPotBankInfo
    {
        public SocketHeader header;
        public uint pot;

        public static JackPotBankInfo DecodeJackPotBankInfo(ByteBuffer buffer)
        {
            JackPotBankInfo info = new JackPotBankInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int index = buffer.readIndex;
            info.pot = buffer.ReadUint();
            buffer.readIndex = index + info.header.bodyLen;
            return info;
        }
    }
}
