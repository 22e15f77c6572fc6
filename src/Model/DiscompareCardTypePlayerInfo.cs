/*
 * Reads one player's 21-byte record for a hand won with no showdown: user id, seat, winnings,
 * chips left and added experience. There is no header, and the read index is left just past the
 * record.
 */
namespace Model
{
    /// <summary>
    /// 不比牌结束时的一个玩家
    /// </summary>
    public class DiscompareCardTypePlayerInfo
    {
        public uint userId;
        public byte seatNo;
        /// <summary>
        /// 赢得的筹码
        /// </summary>
        public ulong winChips;
        /// <summary>
        /// 结算后剩余的筹码
        /// </summary>
        public uint bankRoll;
        public int addExp;

        public static DiscompareCardTypePlayerInfo DecodeDiscompareCardTypePlayerInfo(ByteBuffer buffer)
        {
            DiscompareCardTypePlayerInfo info = new DiscompareCardTypePlayerInfo();
            info.userId = buffer.ReadUint();
            info.seatNo = buffer.ReadByte();
            info.winChips = buffer.ReadUlong();
            info.bankRoll = buffer.ReadUint();
            // addExp is read as unsigned and cast to int, so values above int.MaxValue come out
            // negative.
            info.addExp = (int)buffer.ReadUint();
            return info;
        }
    }
}
