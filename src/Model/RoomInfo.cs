/*
 * Reads a room's full state, field by field in wire order, from the body of an enter-room or
 * reconnect reply. Unlike the message classes, it reads no header and does not jump to a body end.
 * It consumes exactly its fields and leaves readIndex after the last bet, so the caller that owns
 * the header sets the final position.
 */
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// 房间状态（进入房间、重连时）
    /// </summary>
    public class RoomInfo
    {
        public class BetInfo
        {
            public byte seatNo;
            public ulong betValue;
        }

        public uint roomId;
        public byte roomType;
        public byte fastRoomFlag;
        public byte maxPlayers;
        public uint smallBlind;
        public uint bigBlind;
        public uint minBuyIn;
        /// <summary>
        /// 1: 牌局进行中
        /// </summary>
        public byte state;
        public byte dealer;
        public byte timerPosition;
        public ActionValueInfo avInfo;
        public ulong poolValue;
        public byte cardFlag;
        public byte card1;
        public byte card2;
        public byte cardCounts;
        /// <summary>
        /// The lists start empty, so a count byte of zero leaves them empty rather than null.
        /// </summary>
        public List<byte> cardDatas = new List<byte>();
        public List<PlayerStatusInfo> players = new List<PlayerStatusInfo>();
        public List<BetInfo> bets = new List<BetInfo>();

        public static RoomInfo DecodeRoomInfo(ByteBuffer buffer)
        {
            RoomInfo info = new RoomInfo();
            info.roomId = buffer.ReadUint();
            info.roomType = buffer.ReadByte();
            info.fastRoomFlag = buffer.ReadByte();
            info.maxPlayers = buffer.ReadByte();
            info.smallBlind = buffer.ReadUint();
            info.bigBlind = buffer.ReadUint();
            info.minBuyIn = buffer.ReadUint();
            info.state = buffer.ReadByte();
            info.dealer = buffer.ReadByte();
            // Only the timer seat and the action values are kept from the decoded ActionInfo; the
            // rest of it is read and dropped.
            ActionInfo action = ActionInfo.DecodeActionInfo(buffer);
            info.timerPosition = action.timerNo;
            info.avInfo = action.avInfo;
            info.poolValue = buffer.ReadUlong();
            info.cardFlag = buffer.ReadByte();
            info.card1 = buffer.ReadByte();
            info.card2 = buffer.ReadByte();
            info.cardCounts = buffer.ReadByte();
            // Each count in the variable part is a single byte, so each list holds at most 255
            // entries; a cardCounts of 3 reads three card bytes.
            for (int i = 0; i < info.cardCounts; i++)
            {
                info.cardDatas.Add(buffer.ReadByte());
            }
            byte playerCounts = buffer.ReadByte();
            for (int i = 0; i < playerCounts; i++)
            {
                info.players.Add(PlayerStatusInfo.DecodePlayerStatusInfo(buffer));
            }
            byte betCounts = buffer.ReadByte();
            // Each bet is a seat byte followed by a ulong amount.
            for (int i = 0; i < betCounts; i++)
            {
                BetInfo bet = new BetInfo();
                bet.seatNo = buffer.ReadByte();
                bet.betValue = buffer.ReadUlong();
                info.bets.Add(bet);
            }
            return info;
        }
    }
}
