namespace Model
{
    /// <summary>
    /// 16437: the jackpot buy flags, for every hand (type) and for the current hand (currentType).
    /// </summary>
    public class BuyJackPotInfo
    {
        public SocketHeader header;
        public int type;
        public int currentType;

        public static BuyJackPotInfo DecodeBuyJackPotInfo(ByteBuffer buffer)
        {
            BuyJackPotInfo info = new BuyJackPotInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int index = buffer.readIndex;
            info.type = buffer.ReadByte();
            info.currentType = buffer.ReadByte();
            buffer.readIndex = index + info.header.bodyLen;
            return info;
        }
    }
}
