/*
 * Decodes a showdown result: a one-byte player count, that many records read by
 * CompareCardTypePlayerInfo, then a one-byte pot count and that many eight-byte pot amounts.
 */
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// 比牌结果：玩家和各个底池
    /// </summary>
    public class CompareCardTypeInfo
    {
        public SocketHeader header;
        public List<CompareCardTypePlayerInfo> players = new List<CompareCardTypePlayerInfo>();
        public List<ulong> pools = new List<ulong>();

        public static CompareCardTypeInfo DecodeCompareCardTypeInfo(ByteBuffer buffer)
        {
            CompareCardTypeInfo info = new CompareCardTypeInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int readIndex = buffer.readIndex;
            byte playerCounts = buffer.ReadByte();
            for (int i = 0; i < playerCounts; i++)
            {
                // Each player record is 25 bytes with no header, and the pot count is read right
                // after the last one.
                info.players.Add(CompareCardTypePlayerInfo.DecodeCompareCardTypePlayerInfo(buffer));
            }
            byte poolCounts = buffer.ReadByte();
            for (int i = 0; i < poolCounts; i++)
            {
                info.pools.Add(buffer.ReadUlong());
            }
            // bodyLen sets the end of the message, whatever the loops actually read.
            buffer.readIndex = readIndex + info.header.bodyLen;
            return info;
        }
    }
}
