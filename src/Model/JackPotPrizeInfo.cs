/*
 * Decodes a jackpot win: uid, the eight-byte prize, a one-byte winType, a length-prefixed
 * nickName, one-byte gender and utype, then a length-prefixed facebookId. Both strings vary in
 * length, so the end of the body is taken from bodyLen.
 */
namespace Model
{
    /// <summary>
    /// SC_WIN_JACKPOT_INFO_ON_ROOM: a player won the jackpot.
    /// </summary>
    public class JackPotPrizeInfo
    {
        public SocketHeader header;
        public uint uid;
        public ulong prize;
        public int winType;
        public string nickName;
        public byte gender;
        public byte utype;
        public string facebookId;

        public static JackPotPrizeInfo DecodeJackPotPrizeInfo(ByteBuffer buffer)
        {
            JackPotPrizeInfo info = new JackPotPrizeInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int index = buffer.readIndex;
            info.uid = buffer.ReadUint();
            info.prize = buffer.ReadUlong();
            // winType is read as a single byte although it is held in an int, so it ranges from 0
            // to 255.
            info.winType = buffer.ReadByte();
            info.nickName = buffer.ReadString(buffer.ReadUshort());
            info.gender = buffer.ReadByte();
            info.utype = buffer.ReadByte();
            info.facebookId = buffer.ReadString(buffer.ReadUshort());
            buffer.readIndex = index + info.header.bodyLen;
            return info;
        }
    }
}
