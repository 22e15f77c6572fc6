/*
 * Holds one player's chip-in message and decodes it from a byte buffer. The decoder reads the
 * header and then a fixed field order: the type byte, the status byte and four uints. It then sets
 * the read position from the header's body length, so extra or missing body bytes do not shift the
 * next message.
 */
namespace Model
{
    /// <summary>
    /// 玩家下注信息(换池不适用,换池时下面几个值应该为0)
    /// </summary>
    public class PlayerChipInInfo
    {
        /// <summary>
        /// 包头
        /// </summary>
        public SocketHeader header;
        /// <summary>
        /// 下注类型
        /// </summary>
        public byte chipInType;
        /// <summary>
        /// 玩家的状态
        /// </summary>
        public byte userStatus;
        /// <summary>
        /// 玩家ID
        /// </summary>
        public uint userId;
        /// <summary>
        /// 玩家剩余筹码
        /// </summary>
        public uint bankRollLeft;
        /// <summary>
        /// 玩家当前下注额
        /// </summary>
        public uint chipInValue;
        /// <summary>
        /// 当前玩家下注总值
        /// </summary>
        public uint totleChipInValue;

        public static PlayerChipInInfo DecodePlayerChipInInfo(ByteBuffer buffer)
        {
            PlayerChipInInfo info = new PlayerChipInInfo();
            // 包头信息
            info.header = SocketDecode.DecodeHeader(buffer);
            // Records the body start after the header, so the skip below is measured from the
            // body.
            int readIndex = buffer.readIndex;
            info.chipInType = buffer.ReadByte();
            info.userStatus = buffer.ReadByte();
            info.userId = buffer.ReadUint();
            info.bankRollLeft = buffer.ReadUint();
            info.chipInValue = buffer.ReadUint();
            info.totleChipInValue = buffer.ReadUint();
            // With the body starting at 20 and a bodyLen of 18, readIndex ends at 38 whatever the
            // reads consumed.
            buffer.readIndex = readIndex + info.header.bodyLen;
            return info;
        }
    }
}
