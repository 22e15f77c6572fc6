/*
 * Decodes the socket login success message. It reads the header, then the player's profile through
 * PlayerInfo.DecodePlayerInfo. The read index is then set to the body start plus bodyLen, so the
 * next message starts at the right byte.
 */
namespace Model
{
    public class LoginSocketServerSucceseInfo
    {
        public SocketHeader header;
        public PlayerInfo player;

        public static LoginSocketServerSucceseInfo DecodeLogin(ByteBuffer buffer)
        {
            LoginSocketServerSucceseInfo login = new LoginSocketServerSucceseInfo();

            login.header = SocketDecode.DecodeHeader(buffer);
            int bodyIndex = buffer.readIndex;
            //解析主体  
            login.player = PlayerInfo.DecodePlayerInfo(buffer);
            buffer.readIndex = bodyIndex + login.header.bodyLen;
            return login;
        }
    }
}
