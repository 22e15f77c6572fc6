/*
 * Decodes an auto buy-in. After the header come the user id (4 bytes), the table chips (4 bytes)
 * and the game chips (8 bytes), 16 body bytes in all.
 */
namespace Model
{
    /// <summary>
    /// 自动买入
    /// </summary>
    public class AutoBuyInInfo
    {
        public SocketHeader header;
        public uint userId;
        /// <summary>
        /// 买入后桌上的筹码
        /// </summary>
        public uint bankroll;
        /// <summary>
        /// 买入后玩家的游戏币
        /// </summary>
        public ulong gameChips;

        public static AutoBuyInInfo DecodeAutoBuyInInfo(ByteBuffer buffer)
        {
            AutoBuyInInfo info = new AutoBuyInInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int readIndex = buffer.readIndex;
            info.userId = buffer.ReadUint();
            info.bankroll = buffer.ReadUint();
            info.gameChips = buffer.ReadUlong();
            // Jumping to the body start plus bodyLen skips any trailing bytes this decoder does
            // not read, leaving the buffer at the next message.
            buffer.readIndex = readIndex + info.header.bodyLen;
            return info;
        }
    }
}
