/*
 * Decodes the reply to leaving a room: after the header come a ulong of the player's remaining
 * chips and one byte for exitFlag. The reader then jumps to the end of the body, skipping any
 * bytes this class does not read.
 */
namespace Model
{
    /// <summary>
    /// 退出房间
    /// </summary>
    public class PlayerOutRoomInfo
    {
        public SocketHeader header;
        /// <summary>
        /// 退出后玩家的游戏币
        /// </summary>
        public ulong gameChips;
        /// <summary>
        /// 0: 离开房间，1: 换房间
        /// </summary>
        public int exitFlag;

        public static PlayerOutRoomInfo DecodePlayerOutRoomInfo(ByteBuffer buffer)
        {
            PlayerOutRoomInfo info = new PlayerOutRoomInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int readIndex = buffer.readIndex;
            info.gameChips = buffer.ReadUlong();
            info.exitFlag = buffer.ReadByte();
            buffer.readIndex = readIndex + info.header.bodyLen;
            return info;
        }
    }
}
