/*
 * Decodes the in-game ranking packet: after the header, a uint ranking kept as its decimal text,
 * then a uint count of players left.
 */
using Model;

/// <summary>
/// 比赛中自己的排名和剩余人数
/// </summary>
public class ChampionshipRankingUpdateInfo
{
    public SocketHeader header;
    public string ranking;
    public uint left_player_num;

    public static ChampionshipRankingUpdateInfo DecodeChampionshipRankingUpdateInfo(ByteBuffer buffer)
    {
        ChampionshipRankingUpdateInfo info = new ChampionshipRankingUpdateInfo();
        info.header = SocketDecode.DecodeHeader(buffer);
        int start = buffer.readIndex;
        info.ranking = buffer.ReadUint().ToString();
        info.left_player_num = buffer.ReadUint();
        // Jumps to body start plus bodyLen, so any further body bytes are passed over.
        buffer.readIndex = start + info.header.bodyLen;
        return info;
    }
}
