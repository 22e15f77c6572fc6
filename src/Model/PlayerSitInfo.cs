/*
 * Decodes a player sitting down: the body holds one PlayerStatusInfo, read after the header. The
 * reader then jumps to the body's end, skipping any bytes it does not read.
 */
namespace Model
{
    /// <summary>
    /// 玩家坐下
    /// </summary>
    public class PlayerSitInfo
    {
        public SocketHeader header;
        public PlayerStatusInfo playerInfo;

        public static PlayerSitInfo DecodePlayerSitInfo(ByteBuffer buffer)
        {
            PlayerSitInfo info = new PlayerSitInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int readIndex = buffer.readIndex;
            info.playerInfo = PlayerStatusInfo.DecodePlayerStatusInfo(buffer);
            buffer.readIndex = readIndex + info.header.bodyLen;
            return info;
        }
    }
}
