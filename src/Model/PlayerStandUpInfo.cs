/*
 * Decodes a player standing up: after the header come the user id (uint), the seat number (byte)
 * and the chips left (ulong), in that order. Setting readIndex to the body's start plus bodyLen
 * skips any bytes beyond these three.
 */
namespace Model
{
    /// <summary>
    /// 玩家站起
    /// </summary>
    public class PlayerStandUpInfo
    {
        public SocketHeader header;
        public uint userId;
        public byte seatNo;
        /// <summary>
        /// 站起后玩家的游戏币
        /// </summary>
        public ulong gameChips;

        public static PlayerStandUpInfo DecodePlayerStandUpInfo(ByteBuffer buffer)
        {
            PlayerStandUpInfo info = new PlayerStandUpInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int readIndex = buffer.readIndex;
            info.userId = buffer.ReadUint();
            info.seatNo = buffer.ReadByte();
            info.gameChips = buffer.ReadUlong();
            buffer.readIndex = readIndex + info.header.bodyLen;
            return info;
        }
    }
}
