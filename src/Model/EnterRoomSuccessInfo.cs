/*
 * Decodes a room-entry success message by reading the header and passing the body to
 * RoomInfo.DecodeRoomInfo. The read index is then set to the body start plus bodyLen, so however
 * much RoomInfo reads, the next message is not shifted.
 */
namespace Model
{
    /// <summary>
    /// 进入房间成功（快速开始、进入指定房间）
    /// </summary>
    public class EnterRoomSuccessInfo
    {
        public SocketHeader header;
        public RoomInfo roomInfo;

        public static EnterRoomSuccessInfo DecodeEnterRoomSuccessInfo(ByteBuffer buffer)
        {
            EnterRoomSuccessInfo info = new EnterRoomSuccessInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int readIndex = buffer.readIndex;
            info.roomInfo = RoomInfo.DecodeRoomInfo(buffer);
            buffer.readIndex = readIndex + info.header.bodyLen;
            return info;
        }
    }
}
