// Stand-in for the game's servers beside the table: room chat and its ban push, sending chips, dealer
// tips, the bankruptcy help push, the safe box (AMF open, socket save and take), reports and moving a
// guest's chips to a Facebook account.
using System;
using System.Collections;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
    public partial class Server
    {
        public const ushort ChatCmd = 0x71D0;
        public const uint SendChipsDayLimit = 50000;
        public const ushort BankruptHelp = 2000;
        public const byte BankruptTimesPerDay = 3;
        /// <summary>The socket error codes (0x4000) of a send of a wrong count and of one that the day's limit or the receiver refuses.</summary>
        public const byte ErrorSendChipsCount = 16;
        public const byte ErrorSendChipsLimited = 17;

        void RegisterTable()
        {
            // chat: uint target, byte type, string nick, string msg; broadcast to the room with the sender's chips and emoticons after its cost
            socket[ChatCmd] = (c, b) =>
            {
                uint target = b.ReadUint();
                byte type = b.ReadByte();
                b.ReadString(b.ReadUshort());
                string msg = b.ReadString(b.ReadUshort());
                PlayerRecord p;
                Table t;
                if (!players.TryGetValue(c.UserId, out p) || !clientTables.TryGetValue(c, out t))
                {
                    return;
                }
                if (type == 1)
                {
                    ulong cost = t.roomType >= 6 ? 200ul : t.smallBlind;
                    if (p.Chips < cost)
                    {
                        return;
                    }
                    p.Chips -= cost;
                }
                else if (type == 2)
                {
                    if (p.Emticons <= 0)
                    {
                        return;
                    }
                    p.Emticons--;
                }
                ByteBuffer r = new ByteBuffer();
                r.WriteUint(p.UserId);
                r.WriteUint(type == 2 ? target : p.UserId);
                r.WriteByte(type);
                r.WriteString(p.NickName);
                r.WriteString(msg);
                r.WriteUlong(p.Chips);
                r.WriteUint((uint)p.Emticons);
                foreach (Client other in t.clients.ToArray())
                {
                    other.Send(ChatCmd, r);
                }
            };

            // send chips: uint receiver, uint chips; the result to sender and receiver, or a socket error
            socket[4111] = (c, b) =>
            {
                uint receiverId = b.ReadUint();
                uint chips = b.ReadUint();
                PlayerRecord sender, receiver;
                if (!players.TryGetValue(c.UserId, out sender) || !players.TryGetValue(receiverId, out receiver))
                {
                    return;
                }
                // one send is at most what the game's GetMaxSendChips allows for the sender's chips
                if (chips == 0 || chips > (sender.Chips < 105 ? 100 : sender.Chips < 1050 ? 1000 : 10000) || chips > sender.Chips)
                {
                    SendError(c, ErrorSendChipsCount);
                    return;
                }
                uint success = receiver.RefuseChips ? 0 : Math.Min(chips, SendChipsDayLimit - sender.SentToday);
                if (success == 0)
                {
                    SendError(c, ErrorSendChipsLimited);
                    return;
                }
                sender.Chips -= success;
                receiver.Chips += success;
                sender.SentToday += success;
                Client to = ClientOf(receiverId);
                Table st, rt;
                bool same = clientTables.TryGetValue(c, out st) && to != null && clientTables.TryGetValue(to, out rt) && st == rt;
                ByteBuffer r = new ByteBuffer();
                r.WriteByte((byte)(same ? 1 : 0));
                r.WriteUint(success);
                r.WriteUint(chips - success);
                r.WriteUint(SendChipsDayLimit - sender.SentToday);
                r.WriteUlong(sender.Chips);
                r.WriteUlong(receiver.Chips);
                r.WriteUint((uint)Math.Min(receiver.Chips, uint.MaxValue));
                r.WriteUint(sender.UserId);
                r.WriteUint(receiverId);
                c.Send(16424, r);
                if (to != null && to != c)
                {
                    to.Send(16424, r);
                }
            };

            // dealer tip: uint money, taken from the seat (or the account) and broadcast to the room with the chips off the table
            socket[4171] = (c, b) =>
            {
                uint money = b.ReadUint();
                PlayerRecord p;
                Table t;
                if (!players.TryGetValue(c.UserId, out p) || !clientTables.TryGetValue(c, out t))
                {
                    return;
                }
                TableSeat seat = t.seats.FirstOrDefault(s => s != null && s.player == p);
                if (seat != null)
                {
                    if (seat.bankRoll < money)
                    {
                        return;
                    }
                    seat.bankRoll -= money;
                }
                else
                {
                    if (p.Chips < money)
                    {
                        return;
                    }
                    p.Chips -= money;
                }
                ByteBuffer r = new ByteBuffer();
                r.WriteUint(money);
                r.WriteUint(p.UserId);
                r.WriteByte(seat == null ? (byte)255 : (byte)Array.IndexOf(t.seats, seat));
                r.WriteUlong(p.Chips);
                r.WriteString(p.NickName);
                foreach (Client other in t.clients.ToArray())
                {
                    other.Send(16514, r);
                }
            };

            // safe box: byte type, byte flag (0 take, 1 save), ulong amount, string password MD5
            socket[(ushort)Model.Protocol.C2S_BANK_SAVEGET] = (c, b) =>
            {
                byte type = b.ReadByte();
                byte flag = b.ReadByte();
                ulong amount = b.ReadUlong();
                string md5 = b.ReadString(b.ReadUshort());
                PlayerRecord p;
                if (!players.TryGetValue(c.UserId, out p))
                {
                    return;
                }
                bool ok = p.BankPassword != null && string.Equals(Md5(p.BankPassword), md5, StringComparison.OrdinalIgnoreCase) && amount > 0
                    && (flag == 1 ? amount <= p.Chips : amount <= p.BankChips);
                if (ok)
                {
                    if (flag == 1)
                    {
                        p.Chips -= amount;
                        p.BankChips += amount;
                    }
                    else
                    {
                        p.BankChips -= amount;
                        p.Chips += amount;
                    }
                }
                ByteBuffer r = new ByteBuffer();
                r.WriteByte((byte)(ok ? 1 : 0));
                r.WriteByte(type);
                r.WriteUlong(p.BankChips);
                r.WriteUlong(p.Chips);
                c.Send((ushort)Model.Protocol.C2S_BANK_SAVEGET, r);
            };

            amf["TexasBank.hasBank"] = args => ForPlayer(args, p => p.BankPassword != null ? 1 : 0);
            // openBank(token, password MD5): the bank's answer in data, -3 for a wrong password
            amf["TexasBank.openBank"] = args => ForPlayer(args, p =>
            {
                Hashtable data = new Hashtable();
                bool ok = p.BankPassword != null && string.Equals(Md5(p.BankPassword), Convert.ToString(args[1]), StringComparison.OrdinalIgnoreCase);
                data["returnNo"] = ok ? 0 : -3;
                data["gameMoney"] = ok ? p.BankChips : 0;
                return data;
            });
            // userComplaints(token, kind, uid, content): 1 for an empty text or an unknown player
            amf["TexasFeedback.userComplaints"] = args =>
            {
                Hashtable reply = ForPlayer(args, p => null);
                uint uid;
                if ((int)reply["returnNo"] == 0 && (string.IsNullOrWhiteSpace(Convert.ToString(args[3]))
                    || !uint.TryParse(Convert.ToString(args[2]), out uid) || !players.ContainsKey(uid)))
                {
                    reply["returnNo"] = 1;
                    reply["msg"] = "report refused";
                }
                return reply;
            };
            // mergeGuestAccountChips(token, uuid): the guest of that uuid gives its chips to the Facebook account, whose client
            // is brought in step with the new total (SyncChips)
            amf["TexasUser.mergeGuestAccountChips"] = args =>
            {
                Hashtable reply = ForPlayer(args, p => null);
                if ((int)reply["returnNo"] != 0)
                {
                    return reply;
                }
                PlayerRecord player = players.Values.First(p => p.Token == args[0] as string);
                string uuid = Convert.ToString(args[1]);
                PlayerRecord guest = players.Values.FirstOrDefault(p => p != player && p.Uuid == uuid && string.IsNullOrEmpty(p.FacebookId));
                int code = 0;
                if (string.IsNullOrEmpty(player.FacebookId))
                {
                    code = -2;
                }
                else if (guest == null)
                {
                    code = -3;
                }
                else if (guest.Merged)
                {
                    code = -5;
                }
                else
                {
                    player.Chips += guest.Chips;
                    guest.Chips = 0;
                    guest.Merged = true;
                    Client c = ClientOf(player.UserId);
                    if (c != null)
                    {
                        SyncChips(c, player);
                    }
                }
                reply["returnNo"] = code;
                return reply;
            };
        }

        static string Md5(string text)
        {
            return string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(text)).Select(x => x.ToString("x2")));
        }

        /// <summary>Pushes a chat ban of a kind (0 all, 1 words, 3 emoticons, 7 interactions) until endTime (unix seconds).</summary>
        public void BanChat(uint userId, byte type, ulong endTime)
        {
            Client c = ClientOf(userId);
            if (c == null)
            {
                return;
            }
            ByteBuffer r = new ByteBuffer();
            r.WriteUlong(endTime);
            r.WriteByte(type);
            r.WriteUlong((ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            c.Send(SocketCMD.SC_CHAT_STOP, r);
        }

        /// <summary>A player out of chips: the day's help (none after the day's times) and the chips after it.</summary>
        public void Bankrupt(uint userId)
        {
            PlayerRecord p;
            Client c = ClientOf(userId);
            if (c == null || !players.TryGetValue(userId, out p))
            {
                return;
            }
            ushort help = 0;
            if (p.BankruptTimes < BankruptTimesPerDay)
            {
                p.BankruptTimes++;
                help = BankruptHelp;
                p.Chips += help;
            }
            ByteBuffer r = new ByteBuffer();
            r.WriteByte(p.BankruptTimes);
            r.WriteUshort(help);
            r.WriteByte(BankruptTimesPerDay);
            r.WriteUlong(p.Chips);
            c.Send(SocketCMD.SC_BANKUPT_INFO, r);
        }
    }
}
