// Stand-in for the game's socket server: the socket login of a token that the HTTP login gave out
// (0x5004: u32 userId, u16 length and the token) answered with 0x6004 and the player's PlayerInfo,
// a wrong or stale token with 0x4000 code 7; a second login of a player ends the first one with
// 0x4000 code 6; a player still in a room gets 0x6005 with the room instead; the level table (0x5002 → 0x6002).
using System.Linq;

namespace GameServer
{
    public partial class Server
    {
        public const ushort ErrorCmd = 0x4000;
        public const byte ErrorOtherDevice = 6;
        public const byte ErrorToken = 7;

        /// <summary>Total exp that ends each level: level n ends at 100 * n * (n + 1) / 2.</summary>
        public static uint LevelEndExp(int level)
        {
            return (uint)(100 * level * (level + 1) / 2);
        }

        public const int MaxLevel = 30;

        void RegisterPlayers()
        {
            socket[0x5004] = SocketLogin;
            socket[0x5002] = (client, body) => client.Send(0x6002, LevelTable());
        }

        void SocketLogin(Client client, ByteBuffer body)
        {
            uint userId = body.ReadUint();
            string token = body.ReadString(body.ReadUshort());
            PlayerRecord p;
            if (!players.TryGetValue(userId, out p) || p.Token != token)
            {
                SendError(client, ErrorToken);
                return;
            }
            Client old = clientTables.Keys.FirstOrDefault(c => c != client && c.UserId == userId);
            lock (clients)
            {
                foreach (Client other in clients)
                {
                    if (other != client && other.UserId == userId)
                    {
                        SendError(other, ErrorOtherDevice);
                        other.UserId = 0;
                    }
                }
            }
            client.UserId = userId;
            if (old != null)
            {
                // still in a room from the last socket: the new one takes its place and gets 0x6005 with the room
                Table t = clientTables[old];
                clientTables.Remove(old);
                clientTables[client] = t;
                t.clients[t.clients.IndexOf(old)] = client;
                foreach (TableSeat s in t.seats.Where(s => s != null && s.client == old))
                {
                    s.client = client;
                }
                ByteBuffer b = PlayerInfoBody(p);
                b.WriteBytes(RoomInfo(t, userId).ToArray());
                client.Send(0x6005, b);
                return;
            }
            client.Send(0x6004, PlayerInfoBody(p));
            RoomsLogin(client);
        }

        public void SendError(Client client, byte code)
        {
            ByteBuffer body = new ByteBuffer();
            body.WriteByte(code);
            client.Send(ErrorCmd, body);
        }

        /// <summary>A player as Model.PlayerInfo reads it.</summary>
        public static ByteBuffer PlayerInfoBody(PlayerRecord p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteUint(p.UserId);
            b.WriteByte((byte)(string.IsNullOrEmpty(p.FacebookId) ? 1 : 0));
            b.WriteByte(p.Gender);
            b.WriteByte(0);
            b.WriteUlong(p.Chips);
            b.WriteUlong(p.Coins);
            b.WriteUint(p.Exp);
            b.WriteUshort((ushort)Level(p.Exp));
            b.WriteUint(0);
            b.WriteUint(0);
            b.WriteUint(0);
            b.WriteByte(p.Vip);
            b.WriteUshort(0);
            b.WriteByte(0);
            b.WriteUint(0);
            b.WriteBytes(new byte[12]);
            b.WriteString(p.NickName);
            b.WriteString("");
            b.WriteString("");
            return b;
        }

        public static int Level(uint exp)
        {
            int level = 1;
            while (level < MaxLevel && exp >= LevelEndExp(level))
            {
                level++;
            }
            return level;
        }

        static ByteBuffer LevelTable()
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(MaxLevel);
            for (int level = 1; level <= MaxLevel; level++)
            {
                b.WriteByte((byte)level);
                b.WriteUint(LevelEndExp(level));
            }
            return b;
        }
    }
}
