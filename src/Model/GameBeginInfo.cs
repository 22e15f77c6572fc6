/*
 * Decodes the start of a hand. After the header it reads the dealer, small blind and big blind
 * seats, the two blind amounts, the player's two hole cards, happyIsBuy and happySyncMoney. Next
 * comes a one-byte count of seated players, each with a seat and chips. Last comes the first
 * action, read by ActionInfo.DecodeActionInfo. The reads must follow the body's byte layout
 * exactly, because every field is located only by the fields before it.
 */
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// 游戏开始：庄家、盲注、坐下的玩家、我的手牌、第一个行动
    /// </summary>
    public class GameBeginInfo
    {
        /// <summary>
        /// One seated player takes five bytes: a one-byte seat number and a four-byte bankroll.
        /// </summary>
        public class SitInfo
        {
            public byte seatNo;
            /// <summary>
            /// 下盲注后剩余的筹码
            /// </summary>
            public uint bankRoll;
        }

        public SocketHeader header;
        public byte dealerSeatNo;
        /// <summary>
        /// 小盲注的座位号
        /// </summary>
        public byte isSmallBlind;
        /// <summary>
        /// 大盲注的座位号
        /// </summary>
        public byte isBigBlind;
        public ulong currentSmallBlind;
        public ulong currentBigBlind;
        public byte card1;
        public byte card2;
        public int happyIsBuy;
        public ulong happySyncMoney;
        public List<SitInfo> players = new List<SitInfo>();
        public ActionInfo acInfo;

        public static GameBeginInfo DecodeGameBeginInfo(ByteBuffer buffer)
        {
            GameBeginInfo info = new GameBeginInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int readIndex = buffer.readIndex;
            info.dealerSeatNo = buffer.ReadByte();
            info.isSmallBlind = buffer.ReadByte();
            info.isBigBlind = buffer.ReadByte();
            info.currentSmallBlind = buffer.ReadUlong();
            info.currentBigBlind = buffer.ReadUlong();
            info.card1 = buffer.ReadByte();
            info.card2 = buffer.ReadByte();
            info.happyIsBuy = (int)buffer.ReadUint();
            info.happySyncMoney = buffer.ReadUlong();
            // With a count of 0 the loop is skipped, and the action record follows happySyncMoney
            // directly.
            byte playerCounts = buffer.ReadByte();
            for (int i = 0; i < playerCounts; i++)
            {
                SitInfo sit = new SitInfo();
                sit.seatNo = buffer.ReadByte();
                sit.bankRoll = buffer.ReadUint();
                info.players.Add(sit);
            }
            // The action record is read only after all seat entries, so it depends on the seat
            // count being right.
            info.acInfo = ActionInfo.DecodeActionInfo(buffer);
            // Resetting from bodyLen skips any bytes ActionInfo leaves unread.
            buffer.readIndex = readIndex + info.header.bodyLen;
            return info;
        }
    }
}
