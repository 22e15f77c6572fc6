/*
 * Decodes the per-championship extra data packet: a header, a one-byte count, then per entry a
 * uint field id and a one-byte fast flag.
 */
using System.Collections.Generic;
using Model;

/// <summary>
/// 每场锦标赛的附加数据（快速赛标记）
/// </summary>
public class ChampionshipExtraDataList
{
    public SocketHeader header;
    public List<ChampionshipExtraData> extraDatas = new List<ChampionshipExtraData>();

    public class ChampionshipExtraData
    {
        public uint field_id;
        public int fast_flag;
    }

    public static ChampionshipExtraDataList DecodeChampionshipExtraDataList(ByteBuffer buffer)
    {
        ChampionshipExtraDataList info = new ChampionshipExtraDataList();
        info.header = SocketDecode.DecodeHeader(buffer);
        int start = buffer.readIndex;
        byte count = buffer.ReadByte();
        for (int i = 0; i < count; i++)
        {
            ChampionshipExtraData d = new ChampionshipExtraData();
            d.field_id = buffer.ReadUint();
            d.fast_flag = buffer.ReadByte();
            info.extraDatas.Add(d);
        }
        // readIndex is set to body start plus bodyLen, so bytes beyond the entries are passed over
        // and the next read starts after this body.
        buffer.readIndex = start + info.header.bodyLen;
        return info;
    }
}
