/*
 * Decodes a hand that ended with no showdown: the winner's id, a one-byte player count with that
 * many records from DiscompareCardTypePlayerInfo, then a one-byte pot count and eight-byte pot
 * amounts. The read index ends at the body start plus bodyLen.
 */
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// 其他玩家都弃牌，不比牌结束：赢家、玩家和各个底池
    /// </summary>
    public class DiscompareCardTypeInfo
    {
        public SocketHeader header;
        public uint winnerId;
        public List<DiscompareCardTypePlayerInfo> players = new List<DiscompareCardTypePlayerInfo>();
        public List<ulong> pools = new List<ulong>();

        public static DiscompareCardTypeInfo DecodeDiscompareCardTypeInfo(ByteBuffer buffer)
        {
            DiscompareCardTypeInfo info = new DiscompareCardTypeInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int readIndex = buffer.readIndex;
            info.winnerId = buffer.ReadUint();
            byte playerCounts = buffer.ReadByte();
            for (int i = 0; i < playerCounts; i++)
            {
                // These records carry no cards or hand type. Each is 21 bytes, and the pot count
                // follows the last one directly.
                info.players.Add(DiscompareCardTypePlayerInfo.DecodeDiscompareCardTypePlayerInfo(buffer));
            }
            byte poolCounts = buffer.ReadByte();
            for (int i = 0; i < poolCounts; i++)
            {
                info.pools.Add(buffer.ReadUlong());
            }
            buffer.readIndex = readIndex + info.header.bodyLen;
            return info;
        }
    }
}
