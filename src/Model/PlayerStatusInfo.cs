/*
 * Holds one seated player's status as read from the server and raises a change notification when
 * selected fields are set through their properties. DecodePlayerStatusInfo fills the public fields
 * directly in wire order, so decoding never triggers the handler. Listeners attach to
 * playerStatusChangedHandler and receive a PlayerStatusType naming which field changed.
 */
namespace Model
{
    public class PlayerStatusInfo
    {

        public delegate void PlayerStatusChanged(PlayerStatusType type);
        /// <summary>
        /// Null until a listener attaches; PlayerStatusChange checks for null, so the setters work
        /// without one.
        /// </summary>
        public PlayerStatusChanged playerStatusChangedHandler;

        public byte seatNo;
        
		public byte status;

            public byte gender;
            public byte vipFlag;
            public ushort currentProp;
            public uint bankRoll;
            public ulong totleMoney;
            public uint userId;
            public byte uType;
            public byte icon;
            public uint win;
            public uint lose;
            public uint discard;
            public uint exp;
            public ushort nickNameLen;

            public string nickName;
            public ushort facebookNameLen;
            public string facebookName;
            public ushort cityLen;
            public string city;
            public ushort otherLen;
            public string other;

		public byte Status
		{
			get{ return status;}
			// Any status assignment is reported with the fold type, whatever value is written.
			set
			{
				status = value;
				PlayerStatusChange(PlayerStatusType.kPlayerStatusTypeFold);
			}
		}

		public byte VipFlag
		{
			get{ return vipFlag;}
			set
			{
				vipFlag = value;
				PlayerStatusChange(PlayerStatusType.kPlayerStatusTypeVipFlag);
			}
		}

		public ushort CurrentProp
		{
			get{ return currentProp;}
			set
			{
				currentProp = value;
				PlayerStatusChange(PlayerStatusType.kPlayerStatusTypeProp);
			}
		}

		public uint BankRoll
		{
			get{ return bankRoll;}
			// Setters notify even when the new value equals the old one.
			set
			{
				bankRoll = value;
				PlayerStatusChange(PlayerStatusType.kPlayerStatusTypeBankRoll);
			}
		}

		public ulong TotleMoney
		{
			get{ return totleMoney;}
			set
			{
				totleMoney = value;
				PlayerStatusChange(PlayerStatusType.kPlayerStatusTypeTotleMoney);
			}
		}

        /// <summary>
        /// Reads the fields in a fixed wire order, and each string is read with the ushort length
        /// that comes just before it. Reordering any line shifts every later field.
        /// </summary>
        public static PlayerStatusInfo DecodePlayerStatusInfo(ByteBuffer buffer){
            PlayerStatusInfo playerStatus = new PlayerStatusInfo();
            playerStatus.seatNo = buffer.ReadByte();
            playerStatus.status = buffer.ReadByte();
            playerStatus.gender = buffer.ReadByte();
            playerStatus.vipFlag = buffer.ReadByte();
            playerStatus.currentProp = buffer.ReadUshort();
            playerStatus.bankRoll = buffer.ReadUint();
            playerStatus.totleMoney = buffer.ReadUlong();
            playerStatus.userId = buffer.ReadUint();
            playerStatus.uType = buffer.ReadByte();
            playerStatus.icon = buffer.ReadByte();
            playerStatus.win = buffer.ReadUint();
            playerStatus.lose = buffer.ReadUint();
            playerStatus.discard = buffer.ReadUint();
            playerStatus.exp = buffer.ReadUint();
            playerStatus.nickNameLen = buffer.ReadUshort();
            playerStatus.nickName = buffer.ReadString(playerStatus.nickNameLen);
            playerStatus.facebookNameLen = buffer.ReadUshort();
            playerStatus.facebookName = buffer.ReadString(playerStatus.facebookNameLen);
            playerStatus.cityLen = buffer.ReadUshort();
            playerStatus.city = buffer.ReadString(playerStatus.cityLen);
            playerStatus.otherLen = buffer.ReadUshort();
            playerStatus.other = buffer.ReadString(playerStatus.otherLen);
            return playerStatus;
        }

        public static bool IsFacebookPlayer(PlayerStatusInfo info)
        {
            // uType 0 marks a Facebook login; any other value returns false.
            return info.uType == 0;
        }

        /// <summary>
        /// All property setters share this method, and it invokes the handler synchronously on the
        /// caller's thread.
        /// </summary>
        void PlayerStatusChange(PlayerStatusType type)
        {
            if (playerStatusChangedHandler != null)
            {
                playerStatusChangedHandler(type);
            }
        }
    }
}
