// Stand-in for the game's room server: the room list, quick start, enter and leave a room, sit and
// stand, and the hands of a table, played against one house player that checks or calls; a hand's end
// gives exp, counts the challenge and pays the jackpot, and a player left with less than any table needs
// gets the bankruptcy help. A player whose socket closes keeps a seat, and logs in again to it; a player
// standing leaves the room.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Server
    {
        public class TableSeat
        {
            public PlayerRecord player;
            public Client client;
            public uint bankRoll;
            public byte[] cards = new byte[2];
            public bool inHand;
            public bool folded;
            public bool acted;
            public uint bet;
            public uint total;
            public byte status;
        }

        public class Table
        {
            public uint roomId;
            public byte roomType;
            public byte maxPlayers = 5;
            public uint smallBlind;
            public uint bigBlind;
            public uint minBuy;
            public uint maxBuy;
            public TableSeat[] seats;
            public List<Client> clients = new List<Client>();
            public bool playing;
            public byte dealer;
            public byte turn;
            public uint currentBet;
            public uint minRaise;
            public List<byte> deck = new List<byte>();
            public List<byte> board = new List<byte>();
            public uint pool;
            public uint dead;
            public System.Threading.Timer nextHand;
        }

        public readonly List<Table> tables = new List<Table>();
        readonly Dictionary<Client, Table> clientTables = new Dictionary<Client, Table>();
        public const uint HouseUserId = 1;
        /// <summary>The socket error codes (0x4000) of a sit on a taken seat and of a quick start with no table to afford.</summary>
        public const byte ErrorSeatTaken = 1;
        public const byte ErrorQuickStart = 22;
        /// <summary>Cards to deal in the next hand instead of a shuffled deck: first cards, second cards (from the small blind on), then the board.</summary>
        public List<byte> StackedDeck;
        /// <summary>Milliseconds from a table cleared to its next hand.</summary>
        public int NextHandDelayMs = 2000;
        /// <summary>The house folds to a bet instead of calling it.</summary>
        public bool HouseFolds;
        readonly Random random = new Random();

        void RegisterRooms()
        {
            uint id = 1001;
            foreach (byte type in new byte[] { 1, 2, 3, 4, 5, 6 })
            {
                uint blind = (uint)(10 * Math.Pow(10, type - 1));
                for (int i = 0; i < 3; i++)
                {
                    Table t = new Table { roomId = id++, roomType = type, smallBlind = blind, bigBlind = blind * 2, minBuy = blind * 40, maxBuy = blind * 400 };
                    t.maxPlayers = (byte)(i == 2 ? 9 : 5);
                    t.seats = new TableSeat[t.maxPlayers];
                    tables.Add(t);
                }
            }
            socket[0x7140] = (c, b) => QuickStart(c);
            // an enter naming a championship that the player signed up for opens its table at the first entry and seats them
            socket[0x7141] = (c, b) =>
            {
                byte roomType = b.ReadByte();
                uint roomId = b.ReadUint();
                Table t = tables.Find(x => x.roomId == roomId);
                bool signedUp = dailyChampionships.Concat(weeklyChampionships).Any(x => x.FieldId == roomId && x.Registered.Contains(c.UserId));
                if (t == null && signedUp)
                {
                    t = OpenChampionshipTable(roomId, roomType);
                }
                if (t != null)
                {
                    EnterTable(c, t);
                }
                if (signedUp)
                {
                    Sit(c, (byte)Array.IndexOf(t.seats, null), t.minBuy);
                }
            };
            socket[0x7142] = (c, b) =>
            {
                b.ReadByte();
                byte seatNo = b.ReadByte();
                Sit(c, seatNo, b.ReadUint());
            };
            socket[0x7143] = (c, b) => Standup(c);
            socket[0x7144] = (c, b) => OutRoom(c);
            socket[0x7130] = (c, b) =>
            {
                byte type = b.ReadByte();
                ChipIn(c.UserId, type, b.ReadUint());
            };
            socket[0x7131] = (c, b) => ShowHand(c);
        }

        /// <summary>Sends the room list (0x6008), one packet a room type; the socket login calls it after its reply.</summary>
        public void RoomsLogin(Client c)
        {
            uint time = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            foreach (IGrouping<byte, Table> group in tables.GroupBy(t => t.roomType))
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(group.Key);
                b.WriteUint(time);
                b.WriteUshort(3);
                b.WriteUshort((ushort)group.Count());
                foreach (Table t in group)
                {
                    b.WriteUint(t.roomId);
                    b.WriteByte(t.roomType);
                    b.WriteByte(0);
                    b.WriteByte(t.maxPlayers);
                    b.WriteByte(15);
                    b.WriteBytes(new byte[16]);
                    b.WriteUshort(0);
                    b.WriteUshort(0);
                    b.WriteUint(t.smallBlind);
                    b.WriteUint(t.bigBlind);
                    b.WriteUint((uint)t.seats.Count(s => s != null));
                    b.WriteUint((uint)t.clients.Count);
                    b.WriteUint(t.minBuy);
                    b.WriteUint(t.maxBuy);
                    b.WriteString("Room " + t.roomId);
                }
                c.Send(0x6008, b);
            }
        }

        PlayerRecord Record(Client c)
        {
            PlayerRecord p;
            players.TryGetValue(c.UserId, out p);
            return p;
        }

        void QuickStart(Client c)
        {
            PlayerRecord p = Record(c);
            Table best = tables.Where(t => p != null && t.minBuy <= p.Chips && t.seats.Any(s => s == null))
                .OrderByDescending(t => t.minBuy).FirstOrDefault();
            if (best != null)
            {
                EnterTable(c, best);
            }
            else
            {
                SendError(c, ErrorQuickStart);
            }
        }

        void EnterTable(Client c, Table t)
        {
            Table old;
            if (clientTables.TryGetValue(c, out old) && old != t)
            {
                LeaveTable(c, old);
            }
            clientTables[c] = t;
            if (!t.clients.Contains(c))
            {
                t.clients.Add(c);
            }
            c.Send(16386, RoomInfo(t, c.UserId));
        }

        ByteBuffer RoomInfo(Table t, uint userId)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteUint(t.roomId);
            b.WriteByte(t.roomType);
            b.WriteByte(0);
            b.WriteByte(t.maxPlayers);
            b.WriteUint(t.smallBlind);
            b.WriteUint(t.bigBlind);
            b.WriteUint(t.minBuy);
            b.WriteByte((byte)(t.playing ? 1 : 0));
            b.WriteByte(t.dealer);
            WriteAction(b, t, userId);
            b.WriteUlong(t.pool + (uint)t.seats.Where(s => s != null).Sum(s => s.bet));
            TableSeat me = t.seats.FirstOrDefault(s => s != null && s.player.UserId == userId);
            bool haveCards = t.playing && me != null && me.inHand;
            b.WriteByte((byte)(haveCards ? 1 : 0));
            b.WriteByte(haveCards ? me.cards[0] : (byte)0);
            b.WriteByte(haveCards ? me.cards[1] : (byte)0);
            b.WriteByte((byte)t.board.Count);
            b.WriteBytes(t.board.ToArray());
            b.WriteByte((byte)t.seats.Count(s => s != null));
            for (byte i = 0; i < t.maxPlayers; i++)
            {
                if (t.seats[i] != null)
                {
                    WriteStatus(b, t, i);
                }
            }
            b.WriteByte((byte)t.seats.Count(s => s != null && s.bet > 0));
            for (byte i = 0; i < t.maxPlayers; i++)
            {
                if (t.seats[i] != null && t.seats[i].bet > 0)
                {
                    b.WriteByte(i);
                    b.WriteUlong(t.seats[i].bet);
                }
            }
            return b;
        }

        void WriteStatus(ByteBuffer b, Table t, byte seatNo)
        {
            TableSeat s = t.seats[seatNo];
            b.WriteByte(seatNo);
            b.WriteByte(s.status);
            b.WriteByte(s.player.Gender);
            b.WriteByte(s.player.Vip);
            b.WriteUshort(0);
            b.WriteUint(s.bankRoll);
            b.WriteUlong(s.player.Chips);
            b.WriteUint(s.player.UserId);
            b.WriteByte((byte)(string.IsNullOrEmpty(s.player.FacebookId) ? 1 : 0));
            b.WriteByte(0);
            b.WriteUint(0);
            b.WriteUint(0);
            b.WriteUint(0);
            b.WriteUint(s.player.Exp);
            b.WriteString(s.player.NickName);
            b.WriteString(s.player.FacebookName);
            b.WriteString("");
            b.WriteString("");
        }

        void Broadcast(Table t, ushort cmd, ByteBuffer b)
        {
            foreach (Client c in t.clients)
            {
                c.Send(cmd, b);
            }
        }

        void Sit(Client c, byte seatNo, uint buyIn)
        {
            Table t;
            PlayerRecord p = Record(c);
            if (p == null || !clientTables.TryGetValue(c, out t) || seatNo >= t.maxPlayers)
            {
                return;
            }
            if (t.seats[seatNo] != null)
            {
                SendError(c, ErrorSeatTaken);
                return;
            }
            if (t.seats.Any(s => s != null && s.player.UserId == p.UserId))
            {
                return;
            }
            buyIn = Math.Max(buyIn, t.minBuy);
            if (!Utility.IsCompetition(t.roomType) && p.Chips < buyIn)
            {
                return;
            }
            SeatPlayer(t, seatNo, p, c, buyIn);
            if (t.seats.Count(s => s != null) == 1)
            {
                PlayerRecord house = new PlayerRecord { UserId = HouseUserId, NickName = "House", Chips = (ulong)t.maxBuy * 100 };
                byte houseSeat = (byte)Enumerable.Range(0, t.maxPlayers).First(i => t.seats[i] == null);
                SeatPlayer(t, houseSeat, house, null, t.maxBuy);
            }
            if (!t.playing && t.seats.Count(s => s != null && s.bankRoll > 0) >= 2)
            {
                StartHand(t);
            }
        }

        /// <summary>Seats a player with the buy as their stack; at a competition table the fee has paid for it, so their own chips stay.</summary>
        void SeatPlayer(Table t, byte seatNo, PlayerRecord p, Client c, uint buyIn)
        {
            if (!Utility.IsCompetition(t.roomType))
            {
                p.Chips -= buyIn;
            }
            t.seats[seatNo] = new TableSeat { player = p, client = c, bankRoll = buyIn };
            ByteBuffer b = new ByteBuffer();
            WriteStatus(b, t, seatNo);
            Broadcast(t, 16390, b);
        }

        void Standup(Client c)
        {
            Table t;
            if (clientTables.TryGetValue(c, out t))
            {
                RemoveSeat(t, c.UserId);
            }
        }

        void RemoveSeat(Table t, uint userId)
        {
            int seatNo = Array.FindIndex(t.seats, s => s != null && s.player.UserId == userId);
            if (seatNo < 0)
            {
                return;
            }
            TableSeat seat = t.seats[seatNo];
            if (t.playing && seat.inHand && !seat.folded && t.turn == seatNo)
            {
                ChipIn(userId, 4, 0);
            }
            seat.folded = true;
            if (t.playing && seat.inHand)
            {
                t.dead += seat.total;
            }
            if (!Utility.IsCompetition(t.roomType))
            {
                seat.player.Chips += seat.bankRoll;
            }
            t.seats[seatNo] = null;
            ByteBuffer b = new ByteBuffer();
            b.WriteUint(userId);
            b.WriteByte((byte)seatNo);
            b.WriteUlong(seat.player.Chips);
            Broadcast(t, 16391, b);
            List<byte> live = HandSeats(t).Where(i => !t.seats[i].folded).ToList();
            if (t.playing && live.Count == 1)
            {
                EndHand(t, live);
            }
            if (!t.seats.Any(s => s != null && s.client != null))
            {
                int house = Array.FindIndex(t.seats, s => s != null && s.player.UserId == HouseUserId);
                if (house >= 0)
                {
                    RemoveSeat(t, HouseUserId);
                }
            }
        }

        void LeaveTable(Client c, Table t)
        {
            RemoveSeat(t, c.UserId);
            t.clients.Remove(c);
            clientTables.Remove(c);
        }

        /// <summary>Opens a championship's table: its field id is the table's id, with the room type that its first entry names.</summary>
        Table OpenChampionshipTable(uint fieldId, byte roomType)
        {
            Table t = new Table { roomId = fieldId, roomType = roomType, smallBlind = 10, bigBlind = 20, minBuy = 400, maxBuy = 4000 };
            t.seats = new TableSeat[t.maxPlayers];
            tables.Add(t);
            return t;
        }

        /// <summary>A championship's blind raise: the table's next hands take the new blinds, and its players hear of it (0x71A8).</summary>
        public void RaiseBlinds(uint roomId, uint smallBlind, uint bigBlind)
        {
            lock (this)
            {
                Table t = tables.First(x => x.roomId == roomId);
                t.smallBlind = smallBlind;
                t.bigBlind = bigBlind;
                ByteBuffer b = new ByteBuffer();
                b.WriteUint(smallBlind);
                b.WriteUint(bigBlind);
                Broadcast(t, 0x71A8, b);
            }
        }

        /// <summary>A closed socket leaves its table, unless its player keeps a seat there to come back to (0x6005).</summary>
        void SocketClosed(Client c)
        {
            Table t;
            if (clientTables.TryGetValue(c, out t) && !t.seats.Any(s => s != null && s.client == c))
            {
                LeaveTable(c, t);
            }
        }

        void OutRoom(Client c)
        {
            Table t;
            if (clientTables.TryGetValue(c, out t))
            {
                LeaveTable(c, t);
            }
            PlayerRecord p = Record(c);
            ByteBuffer b = new ByteBuffer();
            b.WriteUlong(p != null ? p.Chips : 0);
            b.WriteByte(0);
            c.Send(16416, b);
        }

        /// <summary>Moves the player to another table, as a championship joining its tables does: out of the old one (16416 with the change flag), into the new one.</summary>
        public void MoveTable(uint userId, uint roomId)
        {
            Client c = clientTables.Keys.First(x => x.UserId == userId);
            LeaveTable(c, clientTables[c]);
            ByteBuffer b = new ByteBuffer();
            b.WriteUlong(players[userId].Chips);
            b.WriteByte(1);
            c.Send(16416, b);
            EnterTable(c, tables.Find(x => x.roomId == roomId));
        }

        List<byte> HandSeats(Table t)
        {
            List<byte> seats = new List<byte>();
            for (int i = 1; i <= t.maxPlayers; i++)
            {
                byte s = (byte)((t.dealer + i) % t.maxPlayers);
                if (t.seats[s] != null && t.seats[s].inHand)
                {
                    seats.Add(s);
                }
            }
            return seats;
        }

        void StartHand(Table t)
        {
            List<byte> seated = Enumerable.Range(0, t.maxPlayers).Select(i => (byte)i).Where(i => t.seats[i] != null && t.seats[i].bankRoll > 0).ToList();
            if (seated.Count < 2)
            {
                return;
            }
            t.dealer = seated.FirstOrDefault(s => s > t.dealer, seated[0]);
            foreach (TableSeat s in t.seats.Where(s => s != null))
            {
                s.inHand = s.bankRoll > 0;
                s.folded = false;
                s.acted = false;
                s.bet = 0;
                s.total = 0;
                s.status = (byte)(s.inHand ? 1 : 0);
                s.cards = new byte[2];
            }
            t.playing = true;
            t.board.Clear();
            t.pool = 0;
            t.dead = 0;
            t.deck = StackedDeck ?? Enumerable.Range(1, 4).SelectMany(suit => Enumerable.Range(2, 13).Select(rank => (byte)(suit << 4 | rank))).OrderBy(x => random.Next()).ToList();
            StackedDeck = null;
            List<byte> order = HandSeats(t);
            if (order.Count == 2)
            {
                order.Reverse();
            }
            for (int k = 0; k < 2; k++)
            {
                foreach (byte s in order)
                {
                    t.seats[s].cards[k] = Draw(t);
                }
            }
            byte sb = order[0];
            byte bb = order[1];
            Put(t.seats[sb], t.smallBlind);
            Put(t.seats[bb], t.bigBlind);
            t.currentBet = t.bigBlind;
            t.minRaise = t.bigBlind;
            t.turn = order.Count > 2 ? order[2] : order[0];
            uint pot = jackpotPot;
            foreach (Client c in t.clients)
            {
                TableSeat me = t.seats.FirstOrDefault(s => s != null && s.client == c && s.inHand);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(t.dealer);
                b.WriteByte(sb);
                b.WriteByte(bb);
                b.WriteUlong(t.smallBlind);
                b.WriteUlong(t.bigBlind);
                b.WriteByte(me != null ? me.cards[0] : (byte)0);
                b.WriteByte(me != null ? me.cards[1] : (byte)0);
                // the jackpot's auto-buy pays each hand at its begin, from the chips off the table, or fails and
                // is off, as the game takes it; the hand is in the jackpot only if bought
                byte[] flags;
                bool bought = false;
                if (me != null && jackpotFlags.TryGetValue(c.UserId, out flags))
                {
                    bought = flags[0] == 1 && me.player.Chips >= JackpotCost;
                    if (bought)
                    {
                        me.player.Chips -= JackpotCost;
                        jackpotPot += JackpotCost;
                    }
                    flags[0] = flags[1] = (byte)(bought ? 1 : 0);
                }
                b.WriteUint(bought ? 1u : 0u);
                b.WriteUlong(bought ? me.player.Chips : 0);
                List<byte> all = HandSeats(t);
                b.WriteByte((byte)all.Count);
                foreach (byte s in all)
                {
                    b.WriteByte(s);
                    b.WriteUint(t.seats[s].bankRoll);
                }
                WriteAction(b, t, c.UserId);
                c.Send(16393, b);
            }
            if (jackpotPot != pot)
            {
                SendJackpotPot(t.clients);
            }
            HouseTurn(t);
        }

        byte Draw(Table t)
        {
            byte card = t.deck[0];
            t.deck.RemoveAt(0);
            return card;
        }

        uint Put(TableSeat s, uint value)
        {
            value = Math.Min(value, s.bankRoll);
            s.bankRoll -= value;
            s.bet += value;
            s.total += value;
            return value;
        }

        /// <summary>The action board of the client: its own turn's choices, or what it may pre-select.</summary>
        void WriteAction(ByteBuffer b, Table t, uint userId)
        {
            TableSeat me = t.seats.FirstOrDefault(s => s != null && s.player.UserId == userId);
            b.WriteByte(t.turn);
            if (!t.playing || me == null || !me.inHand || me.folded || me.bankRoll == 0)
            {
                b.WriteByte(7);
                return;
            }
            uint toCall = t.currentBet - me.bet;
            if (t.seats[t.turn] != me)
            {
                b.WriteByte(5);
                b.WriteUint(toCall);
                return;
            }
            uint raiseMin = toCall + t.minRaise;
            if (toCall >= me.bankRoll || raiseMin > me.bankRoll)
            {
                b.WriteByte(4);
                b.WriteUint(Math.Min(toCall, me.bankRoll));
                b.WriteUint(me.bankRoll);
                return;
            }
            b.WriteByte((byte)(toCall == 0 ? 1 : 2));
            if (toCall > 0)
            {
                b.WriteUint(toCall);
            }
            b.WriteUint(raiseMin);
            b.WriteUint(me.bankRoll);
        }

        void ChipIn(uint userId, byte type, uint value)
        {
            Table t = tables.FirstOrDefault(x => x.playing && x.seats[x.turn] != null && x.seats[x.turn].player.UserId == userId);
            if (t == null)
            {
                return;
            }
            TableSeat s = t.seats[t.turn];
            uint toCall = t.currentBet - s.bet;
            uint put = 0;
            if (type == 4)
            {
                s.folded = true;
            }
            else if (type == 5 || (type == 3 && value >= s.bankRoll) || ((type == 2 || type == 6) && toCall >= s.bankRoll))
            {
                type = 5;
                put = Put(s, s.bankRoll);
            }
            else if (type == 3)
            {
                put = Put(s, Math.Max(value, toCall + t.minRaise));
            }
            else if (toCall > 0)
            {
                type = 2;
                put = Put(s, toCall);
            }
            else
            {
                type = 6;
            }
            if (s.bet > t.currentBet)
            {
                t.minRaise = Math.Max(t.minRaise, s.bet - t.currentBet);
                t.currentBet = s.bet;
                foreach (TableSeat o in t.seats.Where(o => o != null))
                {
                    o.acted = false;
                }
            }
            s.acted = true;
            s.status = type;
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(type);
            b.WriteByte(type);
            b.WriteUint(userId);
            b.WriteUint(s.bankRoll);
            b.WriteUint(put);
            b.WriteUint(s.bet);
            Broadcast(t, 16398, b);
            NextTurn(t);
        }

        bool CanAct(TableSeat s)
        {
            return s != null && s.inHand && !s.folded && s.bankRoll > 0;
        }

        void NextTurn(Table t)
        {
            List<byte> live = HandSeats(t).Where(i => !t.seats[i].folded).ToList();
            if (live.Count == 1)
            {
                EndHand(t, live);
                return;
            }
            bool alone = live.Count(x => CanAct(t.seats[x])) == 1;
            for (int i = 1; i <= t.maxPlayers; i++)
            {
                byte next = (byte)((t.turn + i) % t.maxPlayers);
                TableSeat s = t.seats[next];
                if (CanAct(s) && (s.bet < t.currentBet || (!s.acted && !alone)))
                {
                    t.turn = next;
                    SendTurn(t);
                    return;
                }
            }
            foreach (TableSeat s in t.seats.Where(s => s != null))
            {
                t.pool += s.bet;
                s.bet = 0;
                s.acted = false;
            }
            t.currentBet = 0;
            t.minRaise = t.bigBlind;
            if (t.board.Count == 5)
            {
                EndHand(t, live);
                return;
            }
            if (live.Count(x => CanAct(t.seats[x])) < 2)
            {
                while (t.board.Count < 5)
                {
                    t.board.Add(Draw(t));
                }
                ByteBuffer all = new ByteBuffer();
                all.WriteByte(5);
                all.WriteBytes(t.board.ToArray());
                Broadcast(t, 16401, all);
                EndHand(t, live);
                return;
            }
            ByteBuffer b = new ByteBuffer();
            int count = t.board.Count == 0 ? 3 : 1;
            for (int i = 0; i < count; i++)
            {
                byte card = Draw(t);
                t.board.Add(card);
                b.WriteByte(card);
            }
            Broadcast(t, (ushort)(t.board.Count == 3 ? 16395 : t.board.Count == 4 ? 16396 : 16397), b);
            t.turn = t.dealer;
            for (int i = 1; i <= t.maxPlayers; i++)
            {
                byte next = (byte)((t.dealer + i) % t.maxPlayers);
                if (CanAct(t.seats[next]))
                {
                    t.turn = next;
                    break;
                }
            }
            SendTurn(t);
        }

        void SendTurn(Table t)
        {
            foreach (Client c in t.clients)
            {
                ByteBuffer b = new ByteBuffer();
                WriteAction(b, t, c.UserId);
                c.Send(16399, b);
            }
            HouseTurn(t);
        }

        void HouseTurn(Table t)
        {
            TableSeat s = t.seats[t.turn];
            if (t.playing && s != null && s.client == null && CanAct(s))
            {
                ChipIn(s.player.UserId, (byte)(t.currentBet > s.bet ? (HouseFolds ? 4 : 2) : 6), 0);
            }
        }

        /// <summary>The value of the best hand of the seat's cards and the board (PokerTypeCalculate of the game).</summary>
        static PokerTypeCalculate Evaluate(TableSeat s, List<byte> board)
        {
            PokerTypeCalculate calculate = new PokerTypeCalculate();
            calculate.AddPokers(s.cards.Concat(board).Select(c => new Poker(c)).ToList());
            return calculate;
        }

        void EndHand(Table t, List<byte> live)
        {
            foreach (TableSeat s in t.seats.Where(s => s != null))
            {
                t.pool += s.bet;
                s.bet = 0;
            }
            List<byte> hand = HandSeats(t);
            // what no one called goes back to its bettor before the pots are built
            List<uint> totals = hand.Select(s => t.seats[s].total).OrderByDescending(x => x).ToList();
            TableSeat top = t.seats[hand.First(s => t.seats[s].total == totals[0])];
            uint uncalled = totals.Count > 1 ? totals[0] - totals[1] : 0;
            top.total -= uncalled;
            top.bankRoll += uncalled;
            Dictionary<byte, ulong> won = hand.ToDictionary(s => s, s => 0ul);
            List<ulong> pools = new List<ulong>();
            bool showdown = live.Count > 1;
            Dictionary<byte, int> values = hand.ToDictionary(s => s, s => !live.Contains(s) ? -1 : showdown ? Evaluate(t.seats[s], t.board).Value : 0);
            uint level = 0;
            foreach (uint cap in hand.Select(s => t.seats[s].total).Where(x => x > 0).Distinct().OrderBy(x => x))
            {
                ulong pot = (ulong)hand.Sum(s => (long)Math.Min(t.seats[s].total, cap) - Math.Min(t.seats[s].total, level)) + (pools.Count == 0 ? t.dead : 0);
                List<byte> eligible = hand.Where(s => t.seats[s].total >= cap).ToList();
                level = cap;
                int best = eligible.Max(s => values[s]);
                List<byte> winners = eligible.Where(s => values[s] == best).ToList();
                for (int i = 0; i < winners.Count; i++)
                {
                    won[winners[i]] += pot / (ulong)winners.Count + (i == 0 ? pot % (ulong)winners.Count : 0);
                }
                pools.Add(pot);
            }
            foreach (byte s in hand)
            {
                t.seats[s].bankRoll += (uint)won[s];
            }
            ByteBuffer b = new ByteBuffer();
            if (showdown)
            {
                b.WriteByte((byte)hand.Count);
                foreach (byte s in hand)
                {
                    TableSeat seat = t.seats[s];
                    bool shown = !seat.folded;
                    b.WriteUint(seat.player.UserId);
                    b.WriteByte(s);
                    b.WriteByte(shown ? seat.cards[0] : (byte)0);
                    b.WriteByte(shown ? seat.cards[1] : (byte)0);
                    b.WriteByte(shown ? (byte)Evaluate(seat, t.board).PokerType : (byte)0);
                    b.WriteByte((byte)(won[s] > 0 ? 0x7F : 0));
                    b.WriteUlong(won[s]);
                    b.WriteUint(seat.bankRoll);
                    b.WriteUint(HandExp(won[s]));
                }
            }
            else
            {
                b.WriteUint(t.seats[live[0]].player.UserId);
                b.WriteByte((byte)hand.Count);
                foreach (byte s in hand)
                {
                    b.WriteUint(t.seats[s].player.UserId);
                    b.WriteByte(s);
                    b.WriteUlong(won[s]);
                    b.WriteUint(t.seats[s].bankRoll);
                    b.WriteUint(HandExp(won[s]));
                }
            }
            b.WriteByte((byte)pools.Count);
            foreach (ulong pot in pools)
            {
                b.WriteUlong(pot);
            }
            Broadcast(t, (ushort)(showdown ? 16404 : 16405), b);
            foreach (byte s in hand.Where(s => players.ContainsKey(t.seats[s].player.UserId)))
            {
                if (showdown && !t.seats[s].folded)
                {
                    HandShown(t, t.seats[s]);
                }
                AddExp(t.seats[s].player.UserId, HandExp(won[s]));
            }
            ClearTable(t);
        }

        /// <summary>The exp that a hand gives a player: more for a win.</summary>
        static uint HandExp(ulong won)
        {
            return won > 0 ? 10u : 2u;
        }

        void ClearTable(Table t)
        {
            t.playing = false;
            t.pool = 0;
            t.turn = 0;
            Broadcast(t, 16403, new ByteBuffer());
            ByteBuffer pop = new ByteBuffer();
            List<byte> broke = new List<byte>();
            for (byte i = 0; i < t.maxPlayers; i++)
            {
                TableSeat s = t.seats[i];
                if (s == null || s.bankRoll >= t.bigBlind)
                {
                    continue;
                }
                if (s.player.Chips >= t.minBuy)
                {
                    s.player.Chips -= t.minBuy;
                    s.bankRoll += t.minBuy;
                    ByteBuffer buy = new ByteBuffer();
                    buy.WriteUint(s.player.UserId);
                    buy.WriteUint(s.bankRoll);
                    buy.WriteUlong(s.player.Chips);
                    Broadcast(t, 16495, buy);
                }
                else if (s.bankRoll == 0)
                {
                    broke.Add(i);
                }
            }
            if (broke.Count > 0)
            {
                List<PlayerRecord> gone = broke.Select(i => t.seats[i].player).ToList();
                pop.WriteByte((byte)broke.Count);
                foreach (byte i in broke)
                {
                    pop.WriteByte(i);
                    pop.WriteByte(2);
                    pop.WriteUint(t.seats[i].player.UserId);
                    pop.WriteUlong(t.seats[i].player.Chips);
                    t.seats[i] = null;
                }
                Broadcast(t, 16426, pop);
                // off the table with less than any table needs: bankrupt
                foreach (PlayerRecord p in gone.Where(p => p.Chips < tables.Min(x => x.minBuy)))
                {
                    Bankrupt(p.UserId);
                }
            }
            t.nextHand = new System.Threading.Timer(_ =>
            {
                lock (this)
                {
                    if (!t.playing)
                    {
                        StartHand(t);
                    }
                }
            }, null, NextHandDelayMs, System.Threading.Timeout.Infinite);
        }

        void ShowHand(Client c)
        {
            Table t;
            if (!clientTables.TryGetValue(c, out t) || t.playing)
            {
                return;
            }
            TableSeat s = t.seats.FirstOrDefault(x => x != null && x.client == c && x.cards[0] != 0);
            if (s == null)
            {
                return;
            }
            ByteBuffer b = new ByteBuffer();
            b.WriteUint(c.UserId);
            b.WriteByte(s.cards[0]);
            b.WriteByte(s.cards[1]);
            Broadcast(t, 16455, b);
        }
    }
}
