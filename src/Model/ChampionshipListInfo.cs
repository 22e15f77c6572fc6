/*
 * Decodes a list of championships. After the header come listType, the eight-byte server time tm
 * and a one-byte count. Then comes one fixed 26-byte record per championship: a 4-byte field_id, a
 * 1-byte field_type, an 8-byte start_time, an 8-byte fee, a 4-byte player_num and a 1-byte flag.
 * The read index is finally set to the body start plus bodyLen.
 */
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// 锦标赛列表（1 每日赛，2 周赛）
    /// </summary>
    public class ChampionshipListInfo
    {
        public SocketHeader header;
        public byte listType;
        /// <summary>
        /// 服务器时间（秒）
        /// </summary>
        public long tm;
        public List<ChampionshipInfo> championshipInfos = new List<ChampionshipInfo>();

        /// <summary>
        /// One championship record. The loop below fills its fields in this declared order, which
        /// must match the byte order of the body.
        /// </summary>
        public class ChampionshipInfo
        {
            public uint field_id;
            public byte field_type;
            public long start_time;
            public ulong fee;
            public uint player_num;
            public bool isRegisted;
        }

        public static ChampionshipListInfo DecodeChampionshipListInfo(ByteBuffer buffer)
        {
            ChampionshipListInfo info = new ChampionshipListInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int start = buffer.readIndex;
            info.listType = buffer.ReadByte();
            // The unsigned eight-byte value is cast to long; start_time below is read the same
            // way.
            info.tm = (long)buffer.ReadUlong();
            byte count = buffer.ReadByte();
            for (int i = 0; i < count; i++)
            {
                ChampionshipInfo c = new ChampionshipInfo();
                c.field_id = buffer.ReadUint();
                c.field_type = buffer.ReadByte();
                c.start_time = (long)buffer.ReadUlong();
                c.fee = buffer.ReadUlong();
                c.player_num = buffer.ReadUint();
                // Only a byte equal to 1 counts as registered. Both 0 and any other value give
                // false.
                c.isRegisted = buffer.ReadByte() == 1;
                info.championshipInfos.Add(c);
            }
            buffer.readIndex = start + info.header.bodyLen;
            return info;
        }
    }
}
