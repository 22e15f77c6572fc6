/*
 * Decodes the reply for a player who logs in while still seated in a room: after the header it
 * reads a PlayerInfo and then a RoomInfo, then sets readIndex to the body's start plus bodyLen, so
 * bytes neither of them reads are skipped.
 */
namespace Model
{
    /// <summary>
    /// 登录时玩家仍在房间中：玩家信息和房间状态
    /// </summary>
    public class PlayerLoginAndEnterRoomInfo
    {
        public SocketHeader header;
        public PlayerInfo playerInfo;
        public RoomInfo roomInfo;

        public static PlayerLoginAndEnterRoomInfo DecodePlayerLoginAndEnterRoomInfo(ByteBuffer buffer)
        {
            PlayerLoginAndEnterRoomInfo info = new PlayerLoginAndEnterRoomInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int readIndex = buffer.readIndex;
            info.playerInfo = PlayerInfo.DecodePlayerInfo(buffer);
            info.roomInfo = RoomInfo.DecodeRoomInfo(buffer);
            buffer.readIndex = readIndex + info.header.bodyLen;
            return info;
        }
    }
}
