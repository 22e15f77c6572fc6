/*
 * Reads a player profile with no header of its own, leaving the read index just past it. First
 * comes a fixed 49-byte block of ids, chip and coin balances, experience, level, game counts and
 * flags, then a 12-byte bestWinCards text. Nickname, city and email follow, each as a two-byte
 * length and then that many bytes. The login decoder reads it from inside a message body.
 */
namespace Model
{
    public class PlayerInfo
    {
        public uint userId;
        public byte userType;
        public byte sex;
        public byte logo;
        public ulong gameChips;
        public ulong gameCoins;
        public uint exp;
        public ushort level;
        public uint lose;
        public uint win;
        public uint discard;
        public byte vipFlag;
        public ushort currentProp;
        public byte doubleExpTime;
        public uint maxWinChips;
        public string bestWinCards;
        public ushort nickNameLen;
        public string nickName;
        public ushort cityLen;
        public string city;
        public ushort emailLen;
        public string email;

        public static PlayerInfo DecodePlayerInfo(ByteBuffer buffer)
        {
            PlayerInfo info = new PlayerInfo();
            info.userId = buffer.ReadUint();
            info.userType = buffer.ReadByte();
            info.sex = buffer.ReadByte();
            info.logo = buffer.ReadByte();
            info.gameChips = buffer.ReadUlong();
            info.gameCoins = buffer.ReadUlong();
            info.exp = buffer.ReadUint();
            info.level = buffer.ReadUshort();
            info.lose = buffer.ReadUint();
            info.win = buffer.ReadUint();
            info.discard = buffer.ReadUint();
            info.vipFlag = buffer.ReadByte();
            info.currentProp = buffer.ReadUshort();
            info.doubleExpTime = buffer.ReadByte();
            info.maxWinChips = buffer.ReadUint();
            // bestWinCards has a fixed size of 12 bytes and no length prefix, unlike the three
            // strings after it.
            info.bestWinCards = buffer.ReadString(12);
            // Each length is kept in its own field and also used for the read: a nickNameLen of 6
            // reads the next 6 bytes as nickName.
            info.nickNameLen = buffer.ReadUshort();
            info.nickName = buffer.ReadString(info.nickNameLen);
            info.cityLen = buffer.ReadUshort();
            info.city = buffer.ReadString(info.cityLen);
            info.emailLen = buffer.ReadUshort();
            info.email = buffer.ReadString(info.emailLen);
            // The chip balance is passed to AmfLog.LogChipsException with this decoder's name
            // after all fields are read, just before the profile is returned.
            AmfLog.LogChipsException("DecodePlayerInfo", info.gameChips);
            return info;
        }
    }
}
