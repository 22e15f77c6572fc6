// Stand-in for the game's servers: championships and rankings, levels, the online reward, system
// messages, friends, feedback and profile changes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>One championship of the lists.</summary>
        public class Championship
        {
            public uint FieldId;
            public byte FieldType;
            public long StartTime;
            public ulong Fee;
            public int Fast;
            public readonly HashSet<uint> Registered = new HashSet<uint>();
        }

        /// <summary>A championship played to its end: its players in their finishing order (the winner first) and what each won.</summary>
        public class ChampionshipResult
        {
            public Championship Championship;
            public long Time;
            public List<PlayerRecord> Order;
            public ulong[] Bonuses;
        }

        /// <summary>The online reward of a player: the stages claimed today, the seconds of the stage on and when it is due.</summary>
        class OnlineStage
        {
            public int Claimed;
            public ushort Seconds;
            public long Due;
        }

        /// <summary>The shares (percent) of a championship's pool, the fees of its sign-ups, that its first places win.</summary>
        static readonly ulong[] PrizeShares = { 50, 30, 20 };
        public const int OnlineStagesPerDay = 3;
        public const uint OnlineChipsPerSecond = 10;

        public readonly List<Championship> dailyChampionships = new List<Championship>();
        public readonly List<Championship> weeklyChampionships = new List<Championship>();
        public readonly List<ChampionshipResult> championshipResults = new List<ChampionshipResult>();
        readonly Dictionary<uint, OnlineStage> onlineStages = new Dictionary<uint, OnlineStage>();
        /// <summary>System messages of each player: id, value, msg, type, f_nickname.</summary>
        public readonly Dictionary<uint, List<Hashtable>> messages = new Dictionary<uint, List<Hashtable>>();
        /// <summary>Feedback threads: the thread's fields, with "replies" holding the replies.</summary>
        public readonly List<Hashtable> feedbacks = new List<Hashtable>();
        /// <summary>Uploaded profile pictures (the normal size) per player.</summary>
        public readonly Dictionary<uint, byte[]> profilePictures = new Dictionary<uint, byte[]>();
        int nextMessageId = 1;
        int nextFeedbackId = 1;

        Client ClientOf(uint userId)
        {
            lock (clients)
            {
                return clients.FirstOrDefault(c => c.UserId == userId);
            }
        }

        void RegisterRanks()
        {
            ResetChampionships();

            // championship list request: byte type (1 daily, 2 weekly)
            socket[0x71A0] = (c, body) =>
            {
                byte type = body.ReadByte();
                List<Championship> list = type == 2 ? weeklyChampionships : dailyChampionships;
                if (type != 2)
                {
                    ByteBuffer extra = new ByteBuffer();
                    extra.WriteByte((byte)list.Count);
                    foreach (Championship ch in list)
                    {
                        extra.WriteUint(ch.FieldId);
                        extra.WriteByte((byte)ch.Fast);
                    }
                    c.Send(0x71A2, extra);
                }
                ByteBuffer reply = new ByteBuffer();
                reply.WriteByte(type);
                reply.WriteUlong((ulong)Now);
                reply.WriteByte((byte)list.Count);
                foreach (Championship ch in list)
                {
                    reply.WriteUint(ch.FieldId);
                    reply.WriteByte(ch.FieldType);
                    reply.WriteUlong((ulong)ch.StartTime);
                    reply.WriteUlong(ch.Fee);
                    reply.WriteUint((uint)ch.Registered.Count);
                    reply.WriteByte(ch.Registered.Contains(c.UserId) ? (byte)1 : (byte)0);
                }
                c.Send(0x71A1, reply);
            };
            // sign-up: uint field id; the fee is taken from the chips
            socket[0x71A3] = (c, body) =>
            {
                uint fieldId = body.ReadUint();
                Championship ch = dailyChampionships.Concat(weeklyChampionships).FirstOrDefault(x => x.FieldId == fieldId);
                PlayerRecord p;
                if (ch == null || !players.TryGetValue(c.UserId, out p) || p.Chips < ch.Fee || ch.StartTime - Now < 10)
                {
                    return;
                }
                if (ch.Registered.Add(p.UserId))
                {
                    p.Chips -= ch.Fee;
                }
                ByteBuffer reply = new ByteBuffer();
                reply.WriteUshort((ushort)ch.FieldId);
                reply.WriteUint((uint)ch.Registered.Count);
                c.Send(0x71A4, reply);
                SyncChips(c, p);
            };
            // the last championships' winners: the winner of each kind's latest result
            socket[0x7150] = (c, body) =>
            {
                List<uint> winners = championshipResults.GroupBy(r => r.Championship.FieldType).Select(g => g.Last().Order[0].UserId).Distinct().ToList();
                ByteBuffer reply = new ByteBuffer();
                reply.WriteByte((byte)winners.Count);
                foreach (uint id in winners)
                {
                    reply.WriteUint(id);
                }
                c.Send(0x7150, reply);
            };
            // the online reward claimed: a stage not yet due answers its seconds left (0x7114); a due one pays its
            // seconds' chips, answers them with the next stage's time (0x7113) and starts it (0x7114, or 0x7115 after the day's last)
            socket[0x7110] = (c, body) =>
            {
                PlayerRecord p;
                OnlineStage s;
                if (!players.TryGetValue(c.UserId, out p) || !onlineStages.TryGetValue(c.UserId, out s))
                {
                    OnlineAwardTime(c.UserId, 0);
                    return;
                }
                if (s.Due > Now)
                {
                    SendOnlineTime(c, s);
                    return;
                }
                ushort award = (ushort)(s.Seconds * OnlineChipsPerSecond);
                ushort next = s.Claimed + 1 < OnlineStagesPerDay ? (ushort)(s.Seconds * 2) : (ushort)0;
                s.Claimed++;
                p.Chips += award;
                ByteBuffer reply = new ByteBuffer();
                reply.WriteByte(0);
                reply.WriteUshort(award);
                reply.WriteUlong(p.Chips);
                reply.WriteUshort(next);
                c.Send(0x7113, reply);
                OnlineAwardTime(p.UserId, next);
            };
            // delete system messages: byte count, uint ids
            socket[0x71B0] = (c, body) =>
            {
                List<Hashtable> list = MessagesOf(c.UserId);
                int count = body.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    string msgId = body.ReadUint().ToString();
                    list.RemoveAll(m => (string)m["id"] == msgId);
                }
                SendMessageCount(c, list.Count);
            };
            // add friend: byte type, uint own id, uint other id; the other gets a request message
            socket[4107] = (c, body) =>
            {
                body.ReadByte();
                uint from = body.ReadUint();
                uint to = body.ReadUint();
                PlayerRecord sender;
                if (players.TryGetValue(from, out sender))
                {
                    AddMessage(to, "REQ", from + ",0,0", "", sender.NickName);
                }
            };

            amf["TexasPoker.championshipList"] = args => ForPlayer(args, p =>
            {
                int start = Convert.ToInt32(args[1]);
                int length = Convert.ToInt32(args[2]);
                return new ArrayList(ResultRows(false).Skip(start).Take(length).ToList());
            });
            amf["TexasPoker.championshipListCount"] = args => ForPlayer(args, p => ResultRows(false).Count.ToString());
            amf["TexasPoker.weeklyChampionshipList"] = args => ForPlayer(args, p => new ArrayList(ResultRows(true)));
            // the players of the results (weekly ones for type "1") by their firsts, seconds and thirds; the player's own places
            amf["TexasPoker.championshipRank"] = args => ForPlayer(args, p =>
            {
                string weekly = Convert.ToString(args[1]);
                List<ChampionshipResult> results = championshipResults.Where(r => weekly != "1" || r.Championship.FieldType >= 10).ToList();
                ArrayList top = new ArrayList();
                foreach (PlayerRecord player in results.SelectMany(r => r.Order).Distinct()
                    .OrderByDescending(x => Places(results, x, 1, 1)).ThenByDescending(x => Places(results, x, 2, 2)).ThenByDescending(x => Places(results, x, 3, 3)))
                {
                    top.Add(RankRow(player, results, weekly));
                }
                Hashtable data = new Hashtable();
                data["top"] = top;
                List<ChampionshipResult> mine = results.Where(r => r.Order.Contains(p)).ToList();
                if (mine.Count > 0)
                {
                    Hashtable user = RankRow(p, results, weekly);
                    user["play_times"] = mine.Count.ToString();
                    user["last_rank"] = (mine.Last().Order.IndexOf(p) + 1).ToString();
                    user["last_gametime"] = mine.Last().Time.ToString();
                    user["gamemoney"] = mine.Sum(r => (long)r.Bonuses[r.Order.IndexOf(p)]).ToString();
                    user["gamegold"] = "0";
                    data["user"] = user;
                }
                return data;
            });
            amf["TexasUser.getMessage"] = args => ForPlayer(args, p => new ArrayList(MessagesOf(p.UserId)));
            amf["TexasUser.uploadProfilePicture2"] = args => ForPlayer(args, p =>
            {
                profilePictures[p.UserId] = args[1] as byte[];
                p.PicCustom = 1;
                return null;
            });
            amf["TexasUser.updateUserInfo"] = args => ForPlayer(args, p =>
            {
                p.NickName = Convert.ToString(args[1]);
                p.Gender = byte.Parse(Convert.ToString(args[2]));
                p.NicknameCustom = 1;
                return null;
            });
            amf["TexasFeedback.addFeedback"] = args => ForPlayer(args, p => AddFeedback(p, args, null));
            amf["TexasFeedback.addFeedbackWithPicture"] = args => ForPlayer(args, p => AddFeedback(p, args, args[3] as string));
            amf["TexasFeedback.replyFeedback"] = args => ForPlayer(args, p => ReplyFeedback(args, null));
            amf["TexasFeedback.replyFeedbackWithPicture"] = args => ForPlayer(args, p => ReplyFeedback(args, args[3] as string));
            amf["TexasFeedback.feedbackList"] = args => ForPlayer(args, p =>
            {
                ArrayList list = new ArrayList();
                foreach (Hashtable f in feedbacks.Where(f => (string)f["uid"] == p.UserId.ToString()))
                {
                    Hashtable row = (Hashtable)f.Clone();
                    row.Remove("replies");
                    list.Add(row);
                }
                return list;
            });
            amf["TexasFeedback.feedbackDetail"] = args => ForPlayer(args, p =>
            {
                Hashtable f = feedbacks.FirstOrDefault(x => (string)x["id"] == Convert.ToString(args[1]));
                return f == null ? new ArrayList() : new ArrayList((ArrayList)f["replies"]);
            });
        }

        /// <summary>Three daily championships, the first 150 s from now, and a weekly one two days away; nobody registered.</summary>
        public void ResetChampionships()
        {
            long now = Now;
            uint id = 101;
            dailyChampionships.Clear();
            weeklyChampionships.Clear();
            foreach (byte type in new byte[] { 0, 1, 2 })
            {
                dailyChampionships.Add(new Championship { FieldId = id++, FieldType = type, StartTime = now + 150 + type * 3600, Fee = 5000u * (1u << type), Fast = type == 0 ? 1 : 0 });
            }
            weeklyChampionships.Add(new Championship { FieldId = 201, FieldType = 10, StartTime = now + 2 * 86400 + 3600, Fee = 10000 });
        }

        List<Hashtable> MessagesOf(uint userId)
        {
            List<Hashtable> list;
            if (!messages.TryGetValue(userId, out list))
            {
                list = new List<Hashtable>();
                messages[userId] = list;
            }
            return list;
        }

        /// <summary>Adds a system message and tells the player's client that messages are new.</summary>
        public void AddMessage(uint userId, string value, string msg, string type, string fromNickName)
        {
            Hashtable m = new Hashtable();
            m["id"] = (nextMessageId++).ToString();
            m["uid"] = userId.ToString();
            m["fid"] = "0";
            m["value"] = value;
            m["msg"] = msg;
            m["type"] = type;
            m["status"] = "0";
            m["time"] = Now.ToString();
            m["utype"] = "1";
            m["f_utype"] = "1";
            m["f_nickname"] = fromNickName;
            List<Hashtable> list = MessagesOf(userId);
            list.Add(m);
            Client c = ClientOf(userId);
            if (c != null)
            {
                SendMessageCount(c, list.Count);
            }
        }

        /// <summary>The new-message notice (0x7111) with the count of the player's messages: the client fetches the list.</summary>
        static void SendMessageCount(Client c, int count)
        {
            ByteBuffer notice = new ByteBuffer();
            notice.WriteByte((byte)count);
            c.Send(0x7111, notice);
        }

        static int Places(IEnumerable<ChampionshipResult> results, PlayerRecord p, int best, int worst)
        {
            return results.Select(r => r.Order.IndexOf(p) + 1).Count(place => place >= best && place <= worst);
        }

        static Hashtable RankRow(PlayerRecord p, List<ChampionshipResult> results, string weekly)
        {
            return Row("uid", p.UserId.ToString(), "username", p.FacebookId ?? "", "utype", string.IsNullOrEmpty(p.FacebookId) ? "1" : "0", "nickname", p.NickName,
                "rank_1", Places(results, p, 1, 1).ToString(), "rank_2", Places(results, p, 2, 2).ToString(), "rank_3", Places(results, p, 3, 3).ToString(),
                "rank_4_6", Places(results, p, 4, 6).ToString(), "rank_7_10", Places(results, p, 7, 10).ToString(), "is_weekly", weekly);
        }

        /// <summary>The places of the results (of the weekly championships only, or of all), the latest result first.</summary>
        List<Hashtable> ResultRows(bool weeklyOnly)
        {
            List<Hashtable> list = new List<Hashtable>();
            foreach (ChampionshipResult r in Enumerable.Reverse(championshipResults).Where(r => !weeklyOnly || r.Championship.FieldType >= 10))
            {
                for (int i = 0; i < r.Order.Count; i++)
                {
                    PlayerRecord p = r.Order[i];
                    list.Add(Row("id", (list.Count + 1).ToString(), "uid", p.UserId.ToString(), "username", p.FacebookId ?? "",
                        "utype", string.IsNullOrEmpty(p.FacebookId) ? "1" : "0", "nickname", p.NickName, "ranking", (i + 1).ToString(),
                        "bonus", r.Bonuses[i].ToString(), "game_players", r.Championship.Registered.Count.ToString(),
                        "game_type", r.Championship.FieldType.ToString(), "game_timestamp", r.Time.ToString(), "game_time", r.Time.ToString()));
                }
            }
            return list;
        }

        /// <summary>A championship played to its end by its signed-up players in this order (the winner first): the first
        /// places win their shares of the fees, the result is kept, every client hears of the winner (0x7101), and each
        /// connected finisher of their place and prize (0x71A6 at a sit-and-go table, else 0x71A5) and chips.</summary>
        public void FinishChampionship(uint fieldId, params PlayerRecord[] order)
        {
            Championship ch = dailyChampionships.Concat(weeklyChampionships).First(x => x.FieldId == fieldId);
            ChampionshipResult result = new ChampionshipResult { Championship = ch, Time = Now, Order = order.ToList(), Bonuses = new ulong[order.Length] };
            for (int i = 0; i < order.Length && i < PrizeShares.Length; i++)
            {
                result.Bonuses[i] = ch.Fee * (ulong)ch.Registered.Count * PrizeShares[i] / 100;
                order[i].Chips += result.Bonuses[i];
            }
            championshipResults.Add(result);
            ChampionshipWinner(order[0], ch.FieldType, result.Bonuses[0]);
            for (int i = 0; i < order.Length; i++)
            {
                Client c = ClientOf(order[i].UserId);
                if (c == null)
                {
                    continue;
                }
                Table t;
                ByteBuffer body = new ByteBuffer();
                body.WriteUint((uint)i + 1);
                body.WriteUint((uint)result.Bonuses[i]);
                c.Send(clientTables.TryGetValue(c, out t) && Utility.IsSitAndGoRoom(t.roomType) ? (ushort)0x71A6 : (ushort)0x71A5, body);
                SyncChips(c, order[i]);
            }
        }

        object AddFeedback(PlayerRecord p, ArrayList args, string picture)
        {
            Hashtable f = new Hashtable();
            f["id"] = (nextFeedbackId++).ToString();
            f["uid"] = p.UserId.ToString();
            f["nickName"] = p.NickName;
            f["question"] = Convert.ToString(args[1]);
            f["content"] = Convert.ToString(args[2]);
            f["questionTime"] = Now.ToString();
            f["occurTime"] = f["questionTime"];
            f["state"] = "1";
            f["type"] = "0";
            f["transiation"] = "";
            f["picture"] = picture ?? "";
            f["replies"] = new ArrayList();
            feedbacks.Add(f);
            return null;
        }

        object ReplyFeedback(ArrayList args, string picture)
        {
            Hashtable f = feedbacks.First(x => (string)x["id"] == Convert.ToString(args[1]));
            ArrayList replies = (ArrayList)f["replies"];
            Hashtable r = new Hashtable();
            r["id"] = (replies.Count + 1).ToString();
            r["parent_id"] = f["id"];
            r["content"] = Convert.ToString(args[2]);
            r["dealtime"] = Now.ToString();
            r["picture"] = picture ?? "";
            r["type"] = "1";
            replies.Add(r);
            return null;
        }

        /// <summary>Sends a championship's countdown (minutes left) to every client.</summary>
        public void ChampionshipCountdown(byte fieldType, int leftMinute, ushort fieldId)
        {
            ByteBuffer body = new ByteBuffer();
            body.WriteByte(fieldType);
            body.WriteUint((uint)leftMinute);
            body.WriteUshort(fieldId);
            Broadcast(0x7104, body, c => true);
        }

        /// <summary>Sends a championship's winner to every client.</summary>
        void ChampionshipWinner(PlayerRecord winner, int competitionType, ulong bonus)
        {
            ByteBuffer body = new ByteBuffer();
            body.WriteUint(winner.UserId);
            body.WriteByte(1);
            body.WriteUint((uint)competitionType);
            body.WriteUlong(bonus);
            body.WriteString(winner.NickName);
            body.WriteString(winner.FacebookId ?? "");
            Broadcast(0x7101, body, c => true);
        }

        /// <summary>Sends the player's rank and the players left of the championship being played.</summary>
        public void ChampionshipRanking(uint userId, uint ranking, uint leftPlayers)
        {
            ByteBuffer body = new ByteBuffer();
            body.WriteUint(ranking);
            body.WriteUint(leftPlayers);
            Broadcast(0x71A9, body, c => c.UserId == userId);
        }

        /// <summary>A championship timeout of the player (0x71A7): the count of their timeouts and the total allowed, or 255
        /// when they are taken off the table.</summary>
        public void ChampionshipTimeout(uint userId, byte count, byte total)
        {
            ByteBuffer body = new ByteBuffer();
            body.WriteByte(count);
            body.WriteByte(total);
            Broadcast(0x71A7, body, c => c.UserId == userId);
        }

        /// <summary>Adds exp; on reaching a new level, sends the level-up with its award.</summary>
        public void AddExp(uint userId, uint exp)
        {
            PlayerRecord p = players[userId];
            int before = Level(p.Exp);
            p.Exp += exp;
            int after = Level(p.Exp);
            if (after <= before)
            {
                return;
            }
            uint award = 1000u * (uint)after;
            p.Chips += award;
            ByteBuffer body = new ByteBuffer();
            body.WriteUint(p.Exp);
            body.WriteByte(0);
            body.WriteUint(award);
            body.WriteUint(0);
            body.WriteUint(p.UserId);
            body.WriteUint(1000u * (uint)(after + 1));
            body.WriteUint(0);
            body.WriteUlong(p.Chips);
            body.WriteUint((uint)p.Coins);
            Broadcast(16428, body, c => c.UserId == userId);
        }

        /// <summary>Starts the player's next online reward stage, due in the seconds (0x7114), or, with 0, says the day's
        /// stages are over (0x7115).</summary>
        public void OnlineAwardTime(uint userId, ushort seconds)
        {
            OnlineStage s;
            if (!onlineStages.TryGetValue(userId, out s))
            {
                s = new OnlineStage();
                onlineStages[userId] = s;
            }
            s.Seconds = seconds;
            s.Due = Now + seconds;
            if (seconds == 0)
            {
                onlineStages.Remove(userId);
            }
            Client c = ClientOf(userId);
            if (c != null)
            {
                SendOnlineTime(c, s);
            }
        }

        /// <summary>The seconds left of the stage (0x7114), or the day's stages over (0x7115).</summary>
        void SendOnlineTime(Client c, OnlineStage s)
        {
            ushort left = (ushort)Math.Max(0, s.Due - Now);
            ByteBuffer body = new ByteBuffer();
            body.WriteByte((byte)(s.Claimed + 1));
            body.WriteUshort(left);
            body.WriteUshort(s.Seconds);
            c.Send(s.Seconds == 0 ? (ushort)0x7115 : (ushort)0x7114, body);
        }

        /// <summary>Brings the client's chips in step with the record by a send-chips result (16424) of nothing sent,
        /// whose handler takes the sender's chips and shows nothing else.</summary>
        void SyncChips(Client c, PlayerRecord p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(0);
            b.WriteUint(0);
            b.WriteUint(0);
            b.WriteUint(SendChipsDayLimit - p.SentToday);
            b.WriteUlong(p.Chips);
            b.WriteUlong(p.Chips);
            b.WriteUint((uint)Math.Min(p.Chips, uint.MaxValue));
            b.WriteUint(p.UserId);
            b.WriteUint(p.UserId);
            c.Send(16424, b);
        }

        /// <summary>Brings the client's coins in step with the record by an online reward answer of type 1 (0x7113), whose
        /// handler takes the coins and shows nothing; as it ends the client's countdown, the stage on is told again.</summary>
        void SyncCoins(Client c, PlayerRecord p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(1);
            b.WriteUshort(0);
            b.WriteUlong(p.Coins);
            b.WriteUshort(0);
            c.Send(0x7113, b);
            OnlineStage s;
            if (onlineStages.TryGetValue(p.UserId, out s))
            {
                SendOnlineTime(c, s);
            }
        }
    }
}
