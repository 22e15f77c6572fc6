/*
 * Level-up event decoded from a socket packet: which player leveled up, their new total
 * experience, the rewards for this level and the next, and their balances after the upgrade.
 */
using UnityEngine;


namespace Model
{
    public class LevelUpInfo
    {
        public SocketHeader header;

        /// <summary>
        /// 经验值
        /// </summary>
        public uint exp;

        /// <summary>
        /// 发送者座位号
        /// </summary>
        public byte seatNo;

        /// <summary>
        /// 奖励游戏币
        /// </summary>
        public uint awardChips;

        /// <summary>
        /// Coin reward for this level; LevelUpView shows the coin panel only when it is non-zero.
        /// </summary>
        public uint awardCoin;

        /// <summary>
        /// 升级玩家的ID
        /// </summary>
        public uint userId;

        /// <summary>
        /// 下一级玩家奖励的现金（大家乐）
        /// </summary>
        public uint nextLevelAwardChips;

        /// <summary>
        /// Coin reward for the next level; ShowLevelUpTip picks its banner template by this value.
        /// </summary>
        public uint nextLevelAwardCoins;

        /// <summary>
        /// 升级后的现金余额
        /// </summary>
        public ulong gameChips;

        /// <summary>
        /// 升级后的金币余额
        /// </summary>
        public uint gameCoins;

        /// <summary>
        /// Reads the fields in wire order, exp, seatNo, awardChips, awardCoin, userId,
        /// nextLevelAwardChips, nextLevelAwardCoins, gameChips, gameCoins. It then moves readIndex
        /// to the body end given by header.bodyLen, so any unread bytes are skipped.
        /// </summary>
        public static LevelUpInfo DecodeLevelUpInfo(ByteBuffer buffer)
        {
            LevelUpInfo info = new LevelUpInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int bufferIndex = buffer.readIndex;
            info.exp = buffer.ReadUint();
            info.seatNo = buffer.ReadByte();
            info.awardChips = buffer.ReadUint();
            info.awardCoin = buffer.ReadUint();
            info.userId = buffer.ReadUint();
            info.nextLevelAwardChips = buffer.ReadUint();
            info.nextLevelAwardCoins = buffer.ReadUint();
            info.gameChips = buffer.ReadUlong();
            info.gameCoins = buffer.ReadUint();
            buffer.readIndex = bufferIndex + info.header.bodyLen;
            return info;
        }
    }
}
