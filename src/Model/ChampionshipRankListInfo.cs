/*
 * Decodes the current ranking during a match: a one-byte player count, then for each player a
 * length-prefixed name and an eight-byte balance, kept in the order received. The read index ends
 * at the body start plus bodyLen.
 */
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// 比赛中的当前排名列表
    /// </summary>
    public class ChampionshipRankListInfo
    {
        public SocketHeader header;
        public List<ChampionshipRankListPlayerInfo> players = new List<ChampionshipRankListPlayerInfo>();

        public class ChampionshipRankListPlayerInfo
        {
            public string name_data;
            public ulong balance_in_game;
        }

        public static ChampionshipRankListInfo DecodeChampionshipRankListInfo(ByteBuffer buffer)
        {
            ChampionshipRankListInfo info = new ChampionshipRankListInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int start = buffer.readIndex;
            byte count = buffer.ReadByte();
            for (int i = 0; i < count; i++)
            {
                ChampionshipRankListPlayerInfo p = new ChampionshipRankListPlayerInfo();
                // The ushort argument is read before ReadString runs, so each name is two length
                // bytes followed by that many bytes of text.
                p.name_data = buffer.ReadString(buffer.ReadUshort());
                p.balance_in_game = buffer.ReadUlong();
                info.players.Add(p);
            }
            buffer.readIndex = start + info.header.bodyLen;
            return info;
        }
    }
}
