/*
 * Describes players removed from their seats and decodes the message that lists them.
 * DecodePopPlayersInfo reads the header and a count byte, then that many records of seat, type,
 * user ID and chip count, appending each record to players. HandPokersManager.PopPlayer walks this
 * list to hide the removed seats' cards.
 */
using System.Collections;

namespace Model
{
    public class PopPlayer
    {
        /// <summary>
        /// 座位号
        /// </summary>
        public byte seatNo;
        /// <summary>
        /// 弹出类型(1:被剔除，2:破产)
        /// </summary>
        public byte type;
        /// <summary>
        /// 玩家ID
        /// </summary>
        public uint userId;
        /// <summary>
        /// 游戏币
        /// </summary>
        public System.UInt64 gameChips;
    }

    /// <summary>
    /// 弹出的玩家全部信息
    /// </summary>
    public class PopPlayersInfo
    {
        /// <summary>
        /// 包头
        /// </summary>
        public SocketHeader header;

        /// <summary>
        /// 玩家的总数
        /// </summary>
        public byte playerCounts;

        /// <summary>
        /// 记录pop玩家
        /// </summary>
        public ArrayList players;

        public PopPlayersInfo()
        {
            // The list starts empty, so a count of zero still yields a usable collection.
            players = new ArrayList();
        }

        public static PopPlayersInfo DecodePopPlayersInfo(ByteBuffer buffer)
        {
            PopPlayersInfo info = new PopPlayersInfo();
            // 包头信息
            info.header = SocketDecode.DecodeHeader(buffer);
            int readIndex = buffer.readIndex;
            info.playerCounts = buffer.ReadByte();
            // The count is a single byte, so between 0 and 255 records are read.
            for (int i = 0; i < info.playerCounts; ++i)
            {
                PopPlayer player = new PopPlayer();
                player.seatNo = buffer.ReadByte();
                player.type = buffer.ReadByte();
                player.userId = buffer.ReadUint();
                player.gameChips = buffer.ReadUlong();
                info.players.Add(player);
            }
            // The position is reset from bodyLen rather than from what the loop read.
            buffer.readIndex = readIndex + info.header.bodyLen;
            return info;
        }
    }
}
