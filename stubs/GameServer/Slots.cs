// Stand-in for the game's servers: the slot machines. The in-room slot (spin and pot sync), the
// hall's big slot (init, spin with nine lines and free spins, weekly winners), and the AMF calls of
// the slot rankings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>The in-room slot's bets, one pot each.</summary>
        static readonly uint[] slotBets = { 200, 2000, 20000, 200000, 2000000 };

        /// <summary>Per combo (SlotComboType 1..9): the share of the pot (first three) or the times the bet, as the rules view shows.</summary>
        static readonly double[] slotPays = { 0.6, 0.4, 0.3, 100, 50, 30, 10, 2, 0.5 };

        /// <summary>Per combo: its chance in ten thousand; the rest of the draws win nothing.</summary>
        static readonly int[] slotChances = { 2, 5, 10, 20, 40, 80, 150, 800, 2500 };

        /// <summary>The slot ranking points of each combo, and of a spin that wins nothing (last).</summary>
        static readonly long[] slotRankPoints = { 600, 400, 300, 150, 100, 50, 20, 10, 5, 2 };

        /// <summary>The big slot's nine lines: the row of each of the five reels.</summary>
        static readonly int[][] bigSlotLines =
        {
            new[] { 1, 1, 1, 1, 1 }, new[] { 0, 0, 0, 0, 0 }, new[] { 2, 2, 2, 2, 2 },
            new[] { 0, 1, 2, 1, 0 }, new[] { 2, 1, 0, 1, 2 }, new[] { 0, 0, 1, 2, 2 },
            new[] { 2, 2, 1, 0, 0 }, new[] { 1, 0, 0, 0, 1 }, new[] { 1, 2, 2, 2, 1 },
        };

        /// <summary>The big slot's symbols: 1..7 plain, 8 wild, 9 scatter.</summary>
        const byte BigSlotWild = 8, BigSlotScatter = 9;

        /// <summary>Times the line bet for 3, 4 and 5 of a plain symbol (1..7).</summary>
        static readonly uint[] bigSlotPays = { 2, 3, 4, 5, 8, 10, 20 };

        public readonly uint[] slotPots = { 200000, 2000000, 20000000, 200000000, 2000000000 };
        public Random slotRandom = new Random();

        /// <summary>A player's free spins of the big slot, and the big slot's weekly winnings and ranking points.</summary>
        public class BigSlotPlay
        {
            public byte FreeTimes, FreeLines, FreeDone;
            public uint FreeBuyIn, FreeWon;
            public uint WeekWon;
            public long Points;
        }

        public readonly Dictionary<uint, BigSlotPlay> bigSlotPlays = new Dictionary<uint, BigSlotPlay>();
        public ulong bigSlotRankTime;
        public ulong bigSlotRankBonus = 1000000;

        /// <summary>The slot machine ranking: points per player and bet type (1..4), the point award, and whether it has stopped.</summary>
        public readonly Dictionary<uint, long[]> slotRankPointsOf = new Dictionary<uint, long[]>();
        public int slotRankStopped;
        public const int SlotRankAwardPoint = 1000;
        public const long SlotRankPointAward = 5000;

        void RegisterSlots()
        {
            socket[SocketMessageCode.RequestTurnSlot] = TurnSlot;
            socket[0x105D] = (client, body) => client.Send(0x40A2, BigSlotInit(SlotPlayer(client), body.ReadByte()));
            socket[0x105C] = BigSlotSpin;
            socket[0x1062] = (client, body) => client.Send(0x40AB, BigSlotRanking());
            amf["TexasActivity.slotMachineActivityInfo"] = args => SlotReply(args, SlotRankInfo);
            amf["TexasActivity.slotMachineActivityRank"] = args => SlotReply(args, p => SlotRankList(Convert.ToInt32(args[1]), p));
            amf["TexasActivity.slotMachineActivityPointAward"] = args => SlotReply(args, p => SlotRankClaim(p, Convert.ToInt32(args[1])));
            amf["TexasActivity.bigSlotMachineActivityRank"] = args => SlotReply(args, BigSlotActivityRank);
        }

        /// <summary>An AMF reply {returnNo, data}: the answer for the player whose token is the first argument.</summary>
        Hashtable SlotReply(ArrayList args, Func<PlayerRecord, object> answer)
        {
            PlayerRecord p = players.Values.FirstOrDefault(x => args.Count > 0 && x.Token == args[0] as string);
            Hashtable reply = new Hashtable();
            reply["returnNo"] = p == null ? -1 : 0;
            reply["data"] = p == null ? null : answer(p);
            return reply;
        }

        PlayerRecord SlotPlayer(Client client)
        {
            PlayerRecord p;
            return players.TryGetValue(client.UserId, out p) ? p : null;
        }

        /// <summary>Sends the five pots of the in-room slot (ReturnSlotPot) to a client.</summary>
        public void SendSlotPots(Client client)
        {
            client.Send(SocketMessageCode.ReturnSlotPot, SlotPotsBody());
        }

        ByteBuffer SlotPotsBody()
        {
            ByteBuffer body = new ByteBuffer();
            foreach (uint pot in slotPots)
            {
                body.WriteUint(pot);
            }
            return body;
        }

        void TurnSlot(Client client, ByteBuffer request)
        {
            PlayerRecord p = SlotPlayer(client);
            uint bet = request.ReadUint();
            int level = Array.IndexOf(slotBets, bet);
            if (p == null || level < 0)
            {
                return;
            }
            byte combo = 10;
            uint win = 0;
            if (p.Chips >= bet)
            {
                int draw = slotRandom.Next(10000);
                for (int i = 0; i < slotChances.Length && combo == 10; i++)
                {
                    draw -= slotChances[i];
                    if (draw < 0)
                    {
                        combo = (byte)(i + 1);
                    }
                }
                p.Chips -= bet;
                slotPots[level] += bet / 10;
                if (combo <= 3)
                {
                    win = (uint)(slotPots[level] * slotPays[combo - 1]);
                    slotPots[level] -= win;
                }
                else if (combo < 10)
                {
                    win = (uint)(bet * slotPays[combo - 1]);
                }
                p.Chips += win;
                if (level < 4)
                {
                    SlotRankPoints(p.UserId)[level] += slotRankPoints[combo - 1];
                }
            }
            ByteBuffer body = new ByteBuffer();
            body.WriteUlong(p.Chips);
            body.WriteByte(combo);
            foreach (byte symbol in SlotSymbols(combo))
            {
                body.WriteByte(symbol);
            }
            body.WriteUint(win);
            body.WriteBytes(SlotPotsBody().ToArray());
            client.Send(SocketMessageCode.ReturnTurnSlot, body);
            Broadcast(SocketMessageCode.ReturnSlotPot, SlotPotsBody(), c => c != client);
        }

        /// <summary>Three symbols (SlotType 1..7, 7 the leechee) that make the combo.</summary>
        byte[] SlotSymbols(byte combo)
        {
            byte[] s = new byte[3];
            if (combo <= 7)
            {
                s[0] = s[1] = s[2] = combo;
                return s;
            }
            int leechees = combo == 8 ? 2 : combo == 9 ? 1 : 0;
            do
            {
                for (int i = 0; i < 3; i++)
                {
                    s[i] = (byte)slotRandom.Next(1, 7);
                }
            }
            while (s[0] == s[1] && s[1] == s[2]);
            foreach (int i in Enumerable.Range(0, 3).OrderBy(i => slotRandom.Next()).Take(leechees))
            {
                s[i] = 7;
            }
            return s;
        }

        BigSlotPlay BigSlotOf(uint userId)
        {
            BigSlotPlay play;
            if (!bigSlotPlays.TryGetValue(userId, out play))
            {
                play = bigSlotPlays[userId] = new BigSlotPlay();
            }
            return play;
        }

        long[] SlotRankPoints(uint userId)
        {
            long[] points;
            if (!slotRankPointsOf.TryGetValue(userId, out points))
            {
                points = slotRankPointsOf[userId] = new long[4];
            }
            return points;
        }

        ByteBuffer BigSlotInit(PlayerRecord p, byte slotType)
        {
            BigSlotPlay play = BigSlotOf(p.UserId);
            ByteBuffer body = new ByteBuffer();
            body.WriteUlong(p.Chips);
            body.WriteByte(slotType);
            body.WriteByte((byte)(play.FreeTimes > 0 ? 1 : 0));
            if (play.FreeTimes > 0)
            {
                body.WriteByte(play.FreeTimes);
                body.WriteByte(play.FreeLines);
                body.WriteUint(play.FreeBuyIn);
            }
            return body;
        }

        void BigSlotSpin(Client client, ByteBuffer request)
        {
            PlayerRecord p = SlotPlayer(client);
            BigSlotPlay play = BigSlotOf(p.UserId);
            byte slotType = request.ReadByte();
            byte freeFlag = request.ReadByte();
            byte lines = request.ReadByte();
            uint buyIn = request.ReadUint();
            byte err = 0;
            if (freeFlag != 0)
            {
                if (play.FreeTimes == 0)
                {
                    err = 2;
                }
                lines = play.FreeLines;
                buyIn = play.FreeBuyIn;
            }
            else if (lines < 1 || lines > 9 || p.Chips < (ulong)buyIn * lines)
            {
                err = 1;
            }
            ByteBuffer body = new ByteBuffer();
            body.WriteByte(err);
            if (err != 0)
            {
                body.WriteUlong(p.Chips);
                body.WriteBytes(new byte[18]);
                client.Send(0x40A1, body);
                return;
            }
            byte[,] symbols = new byte[5, 3];
            int scatters = 0;
            for (int c = 0; c < 5; c++)
            {
                for (int r = 0; r < 3; r++)
                {
                    int draw = slotRandom.Next(75);
                    symbols[c, r] = (byte)(draw < 70 ? draw / 10 + 1 : draw < 72 ? BigSlotWild : BigSlotScatter);
                    scatters += symbols[c, r] == BigSlotScatter ? 1 : 0;
                }
            }
            uint bonus = 0;
            List<byte[]> hits = new List<byte[]>();
            for (int line = 0; line < lines; line++)
            {
                uint pay = BigSlotLinePay(symbols, bigSlotLines[line], buyIn, out int hit);
                if (pay > 0)
                {
                    bonus += pay;
                    hits.Add(new[] { (byte)(line + 1), (byte)hit });
                }
            }
            byte added = (byte)(scatters >= 5 ? 20 : scatters == 4 ? 10 : scatters == 3 ? 5 : 0);
            byte summary = 0;
            if (freeFlag != 0)
            {
                play.FreeTimes--;
                play.FreeDone++;
                play.FreeWon += bonus;
                summary = (byte)(play.FreeTimes == 0 && added == 0 ? 1 : 0);
            }
            else
            {
                p.Chips -= (ulong)buyIn * lines;
                bigSlotRankBonus += (ulong)buyIn * lines / 100;
                play.Points += buyIn * lines / 2;
                if (added > 0)
                {
                    play.FreeDone = 0;
                    play.FreeWon = 0;
                    play.FreeLines = lines;
                    play.FreeBuyIn = buyIn;
                }
            }
            p.Chips += bonus;
            play.WeekWon += bonus;
            bigSlotRankTime = bonus > 0 ? (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds() : bigSlotRankTime;
            body.WriteUlong(p.Chips);
            body.WriteByte(slotType);
            body.WriteUint(bonus);
            body.WriteByte(freeFlag);
            body.WriteByte(play.FreeTimes);
            body.WriteByte(summary);
            body.WriteByte(play.FreeDone);
            body.WriteUint(play.FreeWon);
            body.WriteByte(5);
            body.WriteByte(3);
            foreach (byte s in symbols)
            {
                body.WriteByte(s);
            }
            body.WriteByte(added > 0 ? BigSlotScatter : (byte)0);
            body.WriteByte(added);
            body.WriteByte((byte)hits.Count);
            foreach (byte[] hit in hits)
            {
                body.WriteBytes(hit);
            }
            play.FreeTimes += added;
            client.Send(0x40A1, body);
        }

        /// <summary>What a line pays: the symbols in a row from the first reel, wilds standing for the first plain one, times the line
        /// bet; the leading wilds alone pay the amounts that the rules view states (2 to 5 of them: 10, 100, 1,000, 10,000), and
        /// the higher of the two wins is paid, its symbols the hit.</summary>
        static uint BigSlotLinePay(byte[,] symbols, int[] rows, uint buyIn, out int hit)
        {
            byte first = BigSlotWild;
            int wilds = 0;
            hit = 0;
            for (int c = 0; c < 5; c++)
            {
                byte s = symbols[c, rows[c]];
                if (s == BigSlotScatter || (s != BigSlotWild && first != BigSlotWild && s != first))
                {
                    break;
                }
                first = s == BigSlotWild ? first : s;
                wilds += first == BigSlotWild ? 1 : 0;
                hit++;
            }
            uint alone = wilds >= 2 ? (uint)Math.Pow(10, wilds - 1) : 0;
            uint pay = first == BigSlotWild || hit < 3 ? 0 : buyIn * bigSlotPays[first - 1] * (hit == 3 ? 1u : hit == 4 ? 4u : 20u);
            hit = alone > pay ? wilds : hit;
            return Math.Max(alone, pay);
        }

        ByteBuffer BigSlotRanking()
        {
            List<KeyValuePair<uint, BigSlotPlay>> winners = bigSlotPlays.Where(w => w.Value.WeekWon > 0 && players.ContainsKey(w.Key))
                .OrderByDescending(w => w.Value.WeekWon).Take(10).ToList();
            ByteBuffer body = new ByteBuffer();
            body.WriteUlong(bigSlotRankTime);
            body.WriteUshort((ushort)winners.Count);
            foreach (KeyValuePair<uint, BigSlotPlay> w in winners)
            {
                PlayerRecord p = players[w.Key];
                body.WriteUint(p.UserId);
                body.WriteByte((byte)(string.IsNullOrEmpty(p.FacebookId) ? 1 : 0));
                body.WriteUint(w.Value.WeekWon);
                body.WriteString(p.FacebookId);
                body.WriteString(p.NickName);
            }
            return body;
        }

        object SlotRankInfo(PlayerRecord p)
        {
            Hashtable info = SlotRankList(1, p);
            ArrayList awards = new ArrayList();
            for (int rank = 1; rank <= 10; rank++)
            {
                for (int type = 0; type < 4; type++)
                {
                    Hashtable award = new Hashtable();
                    award["ranking"] = rank;
                    award["award"] = (double)(slotBets[type] * 100 * (11 - rank));
                    awards.Add(award);
                }
            }
            info["awards"] = awards;
            info["is_stop"] = slotRankStopped;
            info["remain_second"] = slotRankStopped != 0 ? 0.0 : 7 * 86400.0 - DateTimeOffset.UtcNow.ToUnixTimeSeconds() % (7 * 86400);
            info["award_point"] = SlotRankAwardPoint;
            info["point_award"] = (double)SlotRankPointAward;
            info["user_point"] = (double)SlotRankPoints(p.UserId).Sum();
            info["user_point_award"] = (double)(SlotRankPoints(p.UserId).Sum(points => points / SlotRankAwardPoint) * SlotRankPointAward);
            return info;
        }

        Hashtable SlotRankList(int buyType, PlayerRecord p)
        {
            int type = Math.Max(1, Math.Min(4, buyType)) - 1;
            ArrayList list = new ArrayList();
            foreach (KeyValuePair<uint, long[]> entry in slotRankPointsOf.Where(e => e.Value[type] > 0 && players.ContainsKey(e.Key)).OrderByDescending(e => e.Value[type]).Take(50))
            {
                Hashtable row = new Hashtable();
                row["uid"] = (int)entry.Key;
                row["name"] = players[entry.Key].NickName;
                row["point"] = (double)entry.Value[type];
                list.Add(row);
            }
            Hashtable result = new Hashtable();
            result["rank"] = list;
            result["user_point"] = (double)SlotRankPoints(p.UserId)[type];
            return result;
        }

        object SlotRankClaim(PlayerRecord p, int buyType)
        {
            int type = Math.Max(1, Math.Min(4, buyType)) - 1;
            long[] points = SlotRankPoints(p.UserId);
            long times = points[type] / SlotRankAwardPoint;
            points[type] -= times * SlotRankAwardPoint;
            p.Chips += (ulong)(times * SlotRankPointAward);
            Hashtable result = new Hashtable();
            result["award"] = (double)(times * SlotRankPointAward);
            result["money"] = (double)p.Chips;
            result["user_point"] = (double)points[type];
            return result;
        }

        object BigSlotActivityRank(PlayerRecord me)
        {
            double[] shares = { 0.3, 0.2, 0.1, 0.04, 0.04, 0.04, 0.04, 0.04, 0.04, 0.04 };
            ArrayList list = new ArrayList();
            Hashtable result = new Hashtable();
            foreach (KeyValuePair<uint, BigSlotPlay> entry in bigSlotPlays.Where(e => e.Value.Points > 0 && players.ContainsKey(e.Key)).OrderByDescending(e => e.Value.Points).Take(shares.Length))
            {
                PlayerRecord p = players[entry.Key];
                Hashtable row = new Hashtable();
                row["ranking"] = list.Count;
                row["uid"] = p.UserId.ToString();
                row["utype"] = string.IsNullOrEmpty(p.FacebookId) ? "1" : "0";
                row["username"] = p.FacebookId ?? "";
                row["nickname"] = p.NickName;
                row["point"] = (double)entry.Value.Points;
                row["bonus"] = Math.Floor(bigSlotRankBonus * shares[list.Count]);
                list.Add(row);
            }
            result["rank"] = list;
            result["bonus"] = (double)bigSlotRankBonus;
            result["user_point"] = (double)BigSlotOf(me.UserId).Points;
            return result;
        }
    }
}
