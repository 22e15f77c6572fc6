// Stand-in for the game's servers: the hall activities (the activity list, the Christmas activity and
// recharge, the challenge, the guess-cards ranking) and the jackpot, over AMF and the game socket.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>The guess-cards daily ranking rows (uid, name, fid, type, bonus) and the bet limit.</summary>
        public readonly ArrayList guessCardsRanking = new ArrayList();
        public ulong guessCardsMaxBuyin = 5000000;

        /// <summary>The jackpot: its pot, its winners (newest first, as queryDaJiaLe lists them) and the championship room where it is on.</summary>
        public uint jackpotPot = 500000;
        public readonly List<Hashtable> jackpotWinners = new List<Hashtable>();
        public uint jackpotRoomId;
        public const uint JackpotCost = 1000;
        /// <summary>The jackpot's rule: a hand of these types (Config.PokerType 1 royal flush, 2 straight flush, 3 four of a kind)
        /// shown down by a player in the jackpot for the hand wins this share (percent) of the pot.</summary>
        public static readonly uint[] JackpotShares = { 0, 100, 10, 1 };

        /// <summary>The challenge (four kings): its window and its five values: the times to make the hand, the hand
        /// (Config.PokerType), the prize, the prize received (more than 0 once done) and the times made so far.</summary>
        public ulong challengeStart;
        public ulong challengeEnd;
        public readonly uint[] challengeValues = { 4, 3, 50000, 0, 0 };

        /// <summary>The Christmas activity of a player: the progress (percent) of its dishes and the times it was shared.</summary>
        public class ChristmasRecord
        {
            public readonly byte[] Dishes = new byte[3];
            public ushort Shares;
        }

        public readonly Dictionary<uint, ChristmasRecord> christmas = new Dictionary<uint, ChristmasRecord>();
        readonly Dictionary<uint, byte[]> jackpotFlags = new Dictionary<uint, byte[]>();
        readonly Dictionary<uint, ushort[]> christmasAwards = new Dictionary<uint, ushort[]>();

        public static long Now
        {
            get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
        }

        /// <summary>Opens an activity (a row of activities, which mobiActivityStatus lists) until the seconds have
        /// passed, with the fields its page reads.</summary>
        public OrderedDictionary OpenActivity(int id, long seconds)
        {
            OrderedDictionary a = new OrderedDictionary();
            a["id"] = (double)id;
            a["start_time"] = (Now - 86400).ToString();
            a["end_time"] = (Now + seconds).ToString();
            switch (id)
            {
                case 3:
                    a["min"] = 10.0;
                    a["max"] = 50.0;
                    a["type"] = 1;
                    a["start_at"] = "100000";
                    break;
                case 7:
                    a["chest_id"] = "1";
                    a["start_at"] = "20000";
                    break;
                case 28:
                    a["recharge_times"] = "3";
                    break;
                case 29:
                    ArrayList awards = new ArrayList();
                    awards.Add(Row("rank_high", "1", "rank_low", "1", "award", "100"));
                    awards.Add(Row("rank_high", "10", "rank_low", "2", "award", "50"));
                    a["awards"] = awards;
                    break;
                case 31:
                    a["version"] = "1";
                    break;
                case 1000:
                    challengeStart = (ulong)(Now - 60);
                    challengeEnd = (ulong)(Now + seconds);
                    break;
            }
            lock (this)
            {
                activities.Add(a);
            }
            return a;
        }

        /// <summary>Ends an activity: it leaves the list and every client hears 16494.</summary>
        public void EndActivity(int id)
        {
            lock (this)
            {
                foreach (IDictionary a in activities.ToArray())
                {
                    if (Convert.ToInt32(a["id"]) == id)
                    {
                        activities.Remove(a);
                    }
                }
            }
            ByteBuffer body = new ByteBuffer();
            body.WriteUint((uint)id);
            Broadcast(16494, body, c => true);
        }

        /// <summary>A paid order's result (16484): its JSON as the recharge managers read it.</summary>
        public void RechargeResult(uint userId, string json)
        {
            byte[] data = Encoding.UTF8.GetBytes(json);
            ByteBuffer body = new ByteBuffer();
            body.WriteUint((uint)data.Length);
            body.WriteBytes(data);
            Broadcast(16484, body, c => c.UserId == userId);
        }

        /// <summary>Gives the player a Christmas award (type 1 small, 2 big) that the next 4220 brings (16597).</summary>
        public void ChristmasAward(uint userId, byte type, ushort giftId)
        {
            lock (this)
            {
                christmasAwards[userId] = new ushort[] { type, giftId };
            }
        }

        /// <summary>The challenge's progress (16598): its value, the prize won and the new balance.</summary>
        public void ChallengeProgress(uint userId, uint value, uint award)
        {
            ByteBuffer body = new ByteBuffer();
            lock (this)
            {
                PlayerRecord p = players[userId];
                p.Chips += award;
                challengeValues[4] = value;
                challengeValues[3] += award;
                body.WriteByte(1);
                body.WriteUint(value);
                body.WriteUint(award);
                body.WriteUlong(p.Chips);
            }
            Broadcast(16598, body, c => c.UserId == userId);
        }

        /// <summary>A hand shown down by a player: the open challenge counts it if it is of the challenge's hand type and pays
        /// its prize at the challenge's times; the jackpot pays a player in it for the hand its share for the hand type (0x7103).</summary>
        void HandShown(Table t, TableSeat seat)
        {
            PlayerRecord p = seat.player;
            uint type = (uint)Evaluate(seat, t.board).PokerType;
            if (challengeEnd > (ulong)Now && challengeValues[3] == 0 && type == challengeValues[1] && ++challengeValues[4] == challengeValues[0])
            {
                ChallengeProgress(p.UserId, challengeValues[4], challengeValues[2]);
            }
            byte[] flags;
            if (type == 0 || type >= JackpotShares.Length || !jackpotFlags.TryGetValue(p.UserId, out flags) || flags[1] == 0)
            {
                return;
            }
            uint prize = (uint)((ulong)jackpotPot * JackpotShares[type] / 100);
            jackpotPot -= prize;
            p.Chips += prize;
            AddJackpotWinner(p, prize, "0x" + string.Concat(BestFive(seat, t.board).Select(card => card.ToString("D2"))));
            ByteBuffer win = new ByteBuffer();
            win.WriteUint(p.UserId);
            win.WriteUlong(prize);
            win.WriteByte((byte)type);
            win.WriteString(p.NickName);
            win.WriteByte(p.Gender);
            win.WriteByte((byte)(string.IsNullOrEmpty(p.FacebookId) ? 1 : 0));
            win.WriteString(p.FacebookId);
            Broadcast(SocketCMD.SC_WIN_JACKPOT_INFO_ON_ROOM, win, c => true);
            SendJackpotPot(t.clients);
        }

        /// <summary>The five of the seat's cards and the board that make its best hand.</summary>
        static byte[] BestFive(TableSeat seat, List<byte> board)
        {
            List<byte> all = seat.cards.Concat(board).ToList();
            IEnumerable<byte[]> fives = from a in Enumerable.Range(0, all.Count) from b in Enumerable.Range(a + 1, all.Count - a - 1)
                select all.Where((card, i) => i != a && i != b).ToArray();
            return fives.OrderByDescending(five => Evaluate(new TableSeat { cards = five }, new List<byte>()).Value).First();
        }

        /// <summary>The jackpot's pot (16439) to the clients.</summary>
        void SendJackpotPot(IEnumerable<Client> to)
        {
            ByteBuffer pot = new ByteBuffer();
            pot.WriteUint(jackpotPot);
            foreach (Client c in to)
            {
                c.Send(16439, pot);
            }
        }

        /// <summary>The challenge starts (16600) for every client.</summary>
        public void ChallengeStart()
        {
            ByteBuffer body = new ByteBuffer();
            body.WriteByte(1);
            Broadcast(16600, body, c => true);
        }

        /// <summary>Adds a jackpot winner row as queryDaJiaLe sends it.</summary>
        public void AddJackpotWinner(PlayerRecord p, ulong money, string wincards)
        {
            lock (this)
            {
                jackpotWinners.Insert(0, Row("count", "1", "utype", "1", "gamemoney", money.ToString(), "id", (jackpotWinners.Count + 1).ToString(),
                    "nickname", p.NickName, "time", Now.ToString(), "uid", p.UserId.ToString(), "username", p.FacebookId ?? "",
                    "wincards", wincards, "timestamp", Now.ToString()));
            }
        }

        static Hashtable Row(params object[] kv)
        {
            Hashtable row = new Hashtable();
            for (int i = 0; i < kv.Length; i += 2)
            {
                row[kv[i]] = kv[i + 1];
            }
            return row;
        }

        static Hashtable Reply(object data)
        {
            Hashtable reply = new Hashtable();
            reply["returnNo"] = 0;
            reply["data"] = data;
            return reply;
        }

        PlayerRecord PlayerOf(ArrayList args)
        {
            string token = args.Count > 0 ? args[0] as string : null;
            foreach (PlayerRecord p in players.Values)
            {
                if (p.Token == token)
                {
                    return p;
                }
            }
            return null;
        }

        /// <summary>The activities that TexasActivity.mobiActivityStatus lists: rows of id, start_time, end_time...</summary>
        public readonly ArrayList activities = new ArrayList();

        void RegisterActivities()
        {
            amf["TexasActivity.mobiActivityStatus"] = args => ForPlayer(args, p =>
            {
                OrderedDictionary data = new OrderedDictionary();
                data["time"] = (double)Now;
                ArrayList open = new ArrayList();
                foreach (IDictionary a in activities.ToArray())
                {
                    if (long.Parse((string)a["end_time"]) > Now)
                    {
                        open.Add(a);
                    }
                }
                data["activtiys"] = open;
                return data;
            });
            amf["TexasActivity.getOrderOneFreeActivityStatus"] = args =>
            {
                return Reply(Row("order_one_free_active", 0, "order_one_free_active_times", 0));
            };
            amf["TexasActivity.guessCardsRank"] = args =>
            {
                PlayerRecord me = PlayerOf(args);
                double best = 0;
                foreach (Hashtable row in guessCardsRanking)
                {
                    if (me != null && Convert.ToUInt32(row["uid"]) == me.UserId)
                    {
                        best = Math.Max(best, Convert.ToDouble(row["bonus"]));
                    }
                }
                return Reply(Row("list", new ArrayList(guessCardsRanking), "max_bonus", best, "max_buyin", (double)guessCardsMaxBuyin));
            };
            amf["TexasPoker.queryDaJiaLeCount"] = args =>
            {
                return Reply(Row("all_count", jackpotWinners.Count.ToString(), "friend_count", "0"));
            };
            amf["TexasPoker.queryDaJiaLe"] = args =>
            {
                int start = int.Parse(Convert.ToString(args[2]));
                int length = int.Parse(Convert.ToString(args[3]));
                ArrayList list = new ArrayList();
                for (int i = start; i < start + length && i < jackpotWinners.Count; i++)
                {
                    list.Add(jackpotWinners[i].Clone());
                }
                return Reply(list);
            };

            // the Christmas activity (27): its window as listed, the player's shares and dishes, a dish done at 100 %
            socket[4220] = (client, body) =>
            {
                ChristmasRecord record;
                if (!christmas.TryGetValue(client.UserId, out record))
                {
                    record = new ChristmasRecord();
                    christmas[client.UserId] = record;
                }
                IDictionary row = null;
                foreach (IDictionary a in activities)
                {
                    row = Convert.ToInt32(a["id"]) == 27 ? a : row;
                }
                ByteBuffer info = new ByteBuffer();
                info.WriteUint(27);
                info.WriteUlong(row == null ? 0 : ulong.Parse((string)row["start_time"]));
                info.WriteUlong(row == null ? 0 : ulong.Parse((string)row["end_time"]));
                info.WriteUshort(record.Shares);
                info.WriteByte((byte)record.Dishes.Length);
                ushort done = 0;
                for (int i = 0; i < record.Dishes.Length; i++)
                {
                    info.WriteByte(record.Dishes[i]);
                    info.WriteByte(0);
                    info.WriteByte((byte)(i + 1));
                    done |= (ushort)(record.Dishes[i] >= 100 ? 1 << i : 0);
                }
                info.WriteUshort(done);
                client.Send(16596, info);
                ushort[] award;
                if (christmasAwards.TryGetValue(client.UserId, out award))
                {
                    christmasAwards.Remove(client.UserId);
                    ByteBuffer a = new ByteBuffer();
                    a.WriteByte((byte)award[0]);
                    a.WriteUshort(award[1]);
                    client.Send(16597, a);
                }
            };
            socket[4221] = (client, body) =>
            {
                ByteBuffer data = new ByteBuffer();
                bool open = challengeEnd > (ulong)Now;
                data.WriteUshort((ushort)(open ? 1 : 0));
                data.WriteUlong((ulong)Now);
                if (open)
                {
                    data.WriteByte(1);
                    data.WriteUshort(36);
                    data.WriteUlong(challengeStart);
                    data.WriteUlong(challengeEnd);
                    foreach (uint v in challengeValues)
                    {
                        data.WriteUint(v);
                    }
                }
                client.Send(16599, data);
            };
            socket[JackPotCode.CLIENT_BUY_JACKPOT_REQ] = (client, body) =>
            {
                byte type = body.ReadByte();
                byte[] flags;
                if (!jackpotFlags.TryGetValue(client.UserId, out flags))
                {
                    flags = new byte[2];
                    jackpotFlags[client.UserId] = flags;
                }
                flags[0] = type;
                PlayerRecord p;
                if (type == 1 && flags[1] == 0 && players.TryGetValue(client.UserId, out p) && p.Chips >= JackpotCost)
                {
                    p.Chips -= JackpotCost;
                    jackpotPot += JackpotCost;
                    flags[1] = 1;
                }
                ByteBuffer buy = new ByteBuffer();
                buy.WriteByte(flags[0]);
                buy.WriteByte(flags[1]);
                client.Send(16437, buy);
                SendJackpotPot(new[] { client });
                ByteBuffer enabled = new ByteBuffer();
                enabled.WriteUint(jackpotRoomId);
                client.Send(16588, enabled);
            };
        }
    }
}
