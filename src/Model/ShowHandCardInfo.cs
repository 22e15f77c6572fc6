/*
 * Carries one player's two revealed cards, decoded as header, user ID and two card bytes. The read
 * position is then moved to the end of the body given by the header.
 */
namespace Model
{
    /// <summary>
    /// 玩家亮手牌信息
    /// </summary>
   public class ShowHandCardInfo
    {
       /// <summary>
       /// 包头
       /// </summary>
        public SocketHeader header;
       /// <summary>
       /// 用户ID
       /// </summary>
        public uint userId;
       /// <summary>
       /// 第一张牌
       /// </summary>
        public byte card1;
       /// <summary>
       /// 第二张牌
       /// </summary>
        public byte card2;

        public static ShowHandCardInfo DecodeShowHandCardInfo(ByteBuffer buffer)
        {
            ShowHandCardInfo info = new ShowHandCardInfo();
           // 包头信息
            info.header = SocketDecode.DecodeHeader(buffer);
            int readIndex = buffer.readIndex;
            info.userId = buffer.ReadUint();
            info.card1 = buffer.ReadByte();
            // card1 and card2 stay as raw bytes; nothing here converts them to suit or rank.
            info.card2 = buffer.ReadByte();
            buffer.readIndex = readIndex + info.header.bodyLen;
            return info;
        }
    }
}
