/*
 * Reads one player's 25-byte showdown record with no header of its own. The order is user id,
 * seat, two hole cards, hand type, highlight bits, winnings, chips left and added experience. The
 * read index is left just past the record for the caller.
 */
namespace Model
{
    /// <summary>
    /// 比牌结果中的一个玩家
    /// </summary>
    public class CompareCardTypePlayerInfo
    {
        public uint userId;
        public byte seatNo;
        public byte card1;
        public byte card2;
        /// <summary>
        /// 牌型（Config.PokerType，0为高牌）
        /// </summary>
        public byte cardType;
        /// <summary>
        /// 组成最大牌型的牌：位0、1为手牌，位2到6为公共牌
        /// </summary>
        public int highLightPokers;
        /// <summary>
        /// 赢得的筹码
        /// </summary>
        public ulong winChips;
        /// <summary>
        /// 结算后剩余的筹码
        /// </summary>
        public uint bankRoll;
        public int addExp;

        /// <summary>
        /// A player counts as a winner only when winChips is above 0.
        /// </summary>
        public static bool IsWiner(CompareCardTypePlayerInfo info)
        {
            return info.winChips > 0;
        }

        public static CompareCardTypePlayerInfo DecodeCompareCardTypePlayerInfo(ByteBuffer buffer)
        {
            CompareCardTypePlayerInfo info = new CompareCardTypePlayerInfo();
            info.userId = buffer.ReadUint();
            info.seatNo = buffer.ReadByte();
            info.card1 = buffer.ReadByte();
            info.card2 = buffer.ReadByte();
            info.cardType = buffer.ReadByte();
            // Only one byte is read, which holds bits 0 to 6. For example, 7 (binary 0000111)
            // marks both hole cards and the first community card.
            info.highLightPokers = buffer.ReadByte();
            info.winChips = buffer.ReadUlong();
            info.bankRoll = buffer.ReadUint();
            info.addExp = (int)buffer.ReadUint();
            return info;
        }
    }
}
