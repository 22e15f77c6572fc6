/*
 * Decodes the previous winners' user ids: a one-byte count, then that many four-byte ids, so at
 * most 255. A count of 0 leaves userIds empty. The read index then jumps to the body start plus
 * bodyLen.
 */
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// 上届锦标赛冠军：房间里标出他们的座位
    /// </summary>
    public class ChampionshipLastWinnerInfo
    {
        public SocketHeader header;
        public List<uint> userIds = new List<uint>();

        public static ChampionshipLastWinnerInfo DecodeChampionshipLastWinnerInfo(ByteBuffer buffer)
        {
            ChampionshipLastWinnerInfo info = new ChampionshipLastWinnerInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int start = buffer.readIndex;
            byte count = buffer.ReadByte();
            for (int i = 0; i < count; i++)
            {
                info.userIds.Add(buffer.ReadUint());
            }
            buffer.readIndex = start + info.header.bodyLen;
            return info;
        }
    }
}
