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

        public readonly List<Championship> dailyChampionships = new List<Championship>();
        public readonly List<Championship> weeklyChampionships = new List<Championship>();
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
            };
            // the online reward asked for: chips, then the next stage's time
            socket[0x7110] = (c, body) =>
            {
                PlayerRecord p;
                if (!players.TryGetValue(c.UserId, out p))
                {
                    return;
                }
                p.Chips += 500;
                ByteBuffer reply = new ByteBuffer();
                reply.WriteByte(0);
                reply.WriteUshort(500);
                reply.WriteUlong(p.Chips);
                reply.WriteUshort(600);
                c.Send(0x7113, reply);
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
                return new ArrayList(WeeklyResults().Skip(start).Take(length).ToList());
            });
            amf["TexasPoker.championshipListCount"] = args => ForPlayer(args, p => WeeklyResults().Count.ToString());
            amf["TexasPoker.weeklyChampionshipList"] = args => ForPlayer(args, p => new ArrayList(WeeklyResults()));
            amf["TexasPoker.championshipRank"] = args => ForPlayer(args, p =>
            {
                ArrayList top = new ArrayList();
                for (int i = 0; i < 12; i++)
                {
                    top.Add(RankRow(20001 + (uint)i, "Player" + (i + 1), 12 - i));
                }
                Hashtable user = RankRow(p.UserId, p.NickName, 1);
                user["play_times"] = "3";
                user["last_rank"] = "2";
                user["last_gametime"] = (Now - 86400).ToString();
                user["gamemoney"] = "0";
                user["gamegold"] = "0";
                Hashtable data = new Hashtable();
                data["user"] = user;
                data["top"] = top;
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
                ByteBuffer notice = new ByteBuffer();
                notice.WriteByte((byte)list.Count);
                c.Send(0x7111, notice);
            }
        }

        static Hashtable RankRow(uint userId, string nickName, int firsts)
        {
            Hashtable row = new Hashtable();
            row["uid"] = userId.ToString();
            row["username"] = "";
            row["utype"] = "1";
            row["nickname"] = nickName;
            row["rank_1"] = firsts.ToString();
            row["rank_2"] = "1";
            row["rank_3"] = "0";
            row["rank_4_6"] = "2";
            row["rank_7_10"] = "0";
            row["is_weekly"] = "1";
            return row;
        }

        List<Hashtable> WeeklyResults()
        {
            List<Hashtable> list = new List<Hashtable>();
            for (int i = 0; i < 25; i++)
            {
                Hashtable row = new Hashtable();
                row["id"] = (i + 1).ToString();
                row["uid"] = (20001 + i).ToString();
                row["username"] = "";
                row["utype"] = "1";
                row["nickname"] = "Winner" + (i + 1);
                row["ranking"] = "1";
                row["bonus"] = "5000000";
                row["game_players"] = (40 + i).ToString();
                row["game_type"] = "10";
                row["game_timestamp"] = (Now - (i + 1) * 7 * 86400).ToString();
                row["game_time"] = row["game_timestamp"];
                list.Add(row);
            }
            return list;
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
        public void ChampionshipWinner(PlayerRecord winner, int competitionType, ulong bonus)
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

        /// <summary>Starts the online reward's countdown of the player (seconds), or, with 0, says it is over for the day.</summary>
        public void OnlineAwardTime(uint userId, ushort seconds)
        {
            ByteBuffer body = new ByteBuffer();
            body.WriteByte(1);
            body.WriteUshort(seconds);
            body.WriteUshort(seconds);
            Broadcast(seconds == 0 ? (ushort)0x7115 : (ushort)0x7114, body, c => c.UserId == userId);
        }
    }
}
