using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace TexasHoldem.Tests
{
    /// <summary>The jobs beside the table (chat, chat ban, chips, dealer tip, safe box, report, guest chips) in room 1002.</summary>
    public class TableTests : IDisposable
    {
        readonly List<KeyValuePair<ushort, object>> received = new List<KeyValuePair<ushort, object>>();
        readonly List<IDictionary> amfReplies = new List<IDictionary>();

        public TableTests()
        {
            PacketDataManager.Instance.SocketDataDecodeCompleteMethod += Record;
            AMFManager.Instance.AmfCallbackDelegate += RecordAmf;
            lock (Game.Server)
            {
                Game.Server.NextHandDelayMs = 600000;
            }
        }

        public void Dispose()
        {
            PacketDataManager.Instance.SocketDataDecodeCompleteMethod -= Record;
            AMFManager.Instance.AmfCallbackDelegate -= RecordAmf;
        }

        void Record(ushort cmd, object objectStruct)
        {
            received.Add(new KeyValuePair<ushort, object>(cmd, objectStruct));
        }

        void RecordAmf(string className, string methodName, object data)
        {
            if (className == "TexasBank" || className == "TexasFeedback" || methodName == "mergeGuestAccountChips")
            {
                amfReplies.Add((IDictionary)data);
            }
        }

        T Last<T>(ushort cmd)
        {
            return (T)received.Last(r => r.Key == cmd).Value;
        }


        /// <summary>A new guest with these chips in room 1002 (standing).</summary>
        static GameServer.PlayerRecord GuestInRoom(ulong chips)
        {
            GameServer.PlayerRecord p = Game.GuestInHall(chips);
            RoomManager.Instance.EnterRoom(Config.RoomType.kRoomTypeBeginer, 1002);
            Game.RunUntil(() => Game.Idle("Room") && RoomDataCenter.Instance.roomId.Value == 1002);
            return p;
        }

        void Chat(Config.ChatType type, string msg, uint target = 0)
        {
            int count = received.Count(r => r.Key == GameServer.Server.ChatCmd);
            ChatManager.Instance.SendChat(target == 0 ? Player.Instance.UserId : target, type, msg, Player.Instance.NickName);
            Game.RunUntil(() => received.Count(r => r.Key == GameServer.Server.ChatCmd) > count);
        }

        [Fact]
        public void ChatPhrasesEmoticonsAndGameLog()
        {
            GameServer.PlayerRecord p = GuestInRoom(5000);
            Chat(Config.ChatType.kChatTypePhrase, "hello table");
            Model.ChatInfo info = (Model.ChatInfo)ChatManager.Instance.ChatMsgs[0];
            Assert.Equal(p.NickName, info.name);
            Assert.Equal("hello table", info.msg);

            // an emoticon costs the small blind; an interaction costs one emoticon and goes to its target
            Chat(Config.ChatType.kChatTypeEmoj, "18");
            Assert.Equal(5000ul - RoomDataCenter.Instance.blind.smallBlind, Player.Instance.GameChips);
            Assert.Equal(2, ChatManager.Instance.ChatMsgs.Count);
            lock (Game.Server)
            {
                p.Emticons = 2;
            }
            Chat(Config.ChatType.kChatTypeInteractiveEmoticons, "0|1|3", GameServer.Server.HouseUserId);
            Assert.Equal(1, Player.Instance.GameEmticons);
            Assert.Equal(GameServer.Server.HouseUserId, Last<Model.ChatInfo>(GameServer.Server.ChatCmd).targetId);
            Assert.Equal(2, ChatManager.Instance.ChatMsgs.Count);

            string logged = null;
            ChatManager.ShowGameMsgDelegate show = msg => logged = msg;
            ChatManager.Instance.showGameMsgDelegate += show;
            ChatManager.Instance.ShowGameMsg(GameMsgFormat.GameMsgType.kJoinRoom, "Bob", 0, 0, string.Empty);
            ChatManager.Instance.showGameMsgDelegate -= show;
            Assert.Equal(logged, ChatManager.Instance.GameMsgs[0]);
            Assert.Contains("Bob", logged);

            // the view closed for the player's turn is marked to open again after it
            ChatManager.ShowChatView();
            Game.RunUntil(() => GameObject.Find("ChatView") != null);
            ChatManager.Instance.CloseChatView();
            Game.RunUntil(() => GameObject.Find("ChatView") == null);
            Assert.True(ChatManager.Instance.isAutoClose);
            ChatManager.Instance.ClearChatMsg();
            Assert.False(ChatManager.Instance.isAutoClose);
            Assert.Empty(ChatManager.Instance.ChatMsgs);
            Assert.Empty(ChatManager.Instance.GameMsgs);

            // in a room of the fourth type an emoticon still costs the small blind: 200 only from the gold high rooms on
            RoomManager.Instance.EnterRoom(Config.RoomType.kRoomTypeAdvanced, 1010);
            Game.RunUntil(() => Game.Idle("Room") && RoomDataCenter.Instance.roomId.Value == 1010);
            lock (Game.Server)
            {
                p.Chips = 50000;
            }
            Player.Instance.GameChips = 50000;
            ExpressionController cell = new GameObject("Expression").AddComponent<ExpressionController>();
            cell.expressionId = 18;
            cell.ClickCell();
            Game.RunUntil(() => ChatManager.Instance.ChatMsgs.Count == 1);
            Assert.Equal(50000ul - RoomDataCenter.Instance.blind.smallBlind, Player.Instance.GameChips);
            UnityEngine.Object.Destroy(cell.gameObject);
        }

        [Fact]
        public void ChatBanRefusesTheSendUntilItsEnd()
        {
            GameServer.PlayerRecord p = GuestInRoom(5000);
            ulong now = (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            lock (Game.Server)
            {
                Game.Server.BanChat(p.UserId, 1, now + 3600);
            }
            Game.RunUntil(() => received.Any(r => r.Key == SocketCMD.SC_CHAT_STOP));
            int sent = received.Count(r => r.Key == GameServer.Server.ChatCmd);
            ChatManager.Instance.SendChat(p.UserId, Config.ChatType.kChatTypePhrase, "muted", p.NickName);
            Chat(Config.ChatType.kChatTypeEmoj, "18");
            Assert.Equal(sent + 1, received.Count(r => r.Key == GameServer.Server.ChatCmd));
            Assert.Equal("18", ((Model.ChatInfo)ChatManager.Instance.ChatMsgs[0]).msg);

            lock (Game.Server)
            {
                Game.Server.BanChat(p.UserId, 0, now - 1);
            }
            Game.RunUntil(() => received.Count(r => r.Key == SocketCMD.SC_CHAT_STOP) == 2);
            Chat(Config.ChatType.kChatTypePhrase, "free again");
            Assert.Equal("free again", ((Model.ChatInfo)ChatManager.Instance.ChatMsgs[0]).msg);
        }

        [Fact]
        public void SendChipsUpToTheMaxAndTheBannersOfTheDayLimitAndARefusal()
        {
            GameServer.PlayerRecord p = GuestInRoom(100000);
            GameObject banners = Game.BannerParent();
            GameServer.PlayerRecord other;
            lock (Game.Server)
            {
                other = Game.Server.NewPlayer();
            }
            // more than one send may carry is refused whole
            SendChipsManager.Instance.RequestSendChip(other.UserId, SendChipsManager.Instance.GetMaxSendChips() + 1);
            Game.RunUntil(() => received.Any(r => r.Key == GameServer.Server.ErrorCmd));
            SendChipsManager.Instance.RequestSendChip(other.UserId, 10000);
            Game.RunUntil(() => received.Any(r => r.Key == 16424));
            Assert.Equal(90000ul, Player.Instance.GameChips);
            Assert.Equal(40000u, SendChipsManager.Instance.dayLimited);

            lock (Game.Server)
            {
                other.RefuseChips = true;
            }
            SendChipsManager.Instance.RequestSendChip(other.UserId, 100);
            Game.RunUntil(() => Game.ShownBanner(banners) == LocalizeString.LocalizeStringKey("givemoney_err_player_cannot_accept"));

            // 45,000 sent today: 5,000 of 8,000 go, then the day's limit is used up
            lock (Game.Server)
            {
                other.RefuseChips = false;
                p.SentToday = 45000;
            }
            SendChipsManager.Instance.RequestSendChip(other.UserId, 8000);
            Game.RunUntil(() => received.Count(r => r.Key == 16424) == 2);
            Model.SendChipInfo info = Last<Model.SendChipInfo>(16424);
            Assert.Equal(new uint[] { 5000, 3000, 0 }, new[] { info.successMoney, info.failMoney, SendChipsManager.Instance.dayLimited });
            Assert.Equal(85000ul, Player.Instance.GameChips);
            SendChipsManager.Instance.RequestSendChip(other.UserId, 100);
            Game.RunUntil(() => Game.ShownBanner(banners) == LocalizeString.LocalizeStringKey("give_chips_limit_sender"));
            Assert.Equal(85000ul, p.Chips);
            Assert.Equal(20000ul + 15000, other.Chips);
            UnityEngine.Object.Destroy(banners);
        }

        [Fact]
        public void DealerTipTakenAndRefusedUnderTheBigBlind()
        {
            GameServer.PlayerRecord p = GuestInRoom(5000);
            PlayerPrefs.SetString("TipPopupFlag", "1");
            uint bigBlind = RoomDataCenter.Instance.blind.bigBlind;
            DealerTipManager.Instance.TouchDealerTipButton();
            Game.RunUntil(() => received.Any(r => r.Key == 16514));
            Model.DealerTipInfo tip = Last<Model.DealerTipInfo>(16514);
            Assert.Equal(bigBlind, tip.tipAmount);
            Assert.Equal(5000ul - bigBlind, tip.gameMoney);

            Player.Instance.GameChips = bigBlind - 1;
            DealerTipManager.Instance.TouchDealerTipButton();
            Chat(Config.ChatType.kChatTypePhrase, "after");
            Assert.Single(received.Where(r => r.Key == 16514));
            Assert.Equal(5000ul - bigBlind, p.Chips);

            // seated, the tip comes off the seat, and the answer keeps the chips off the table
            uint buyIn = RoomDataCenter.Instance.minBuyIn.Value;
            RoomManager.Instance.Sitdown(0, 0, buyIn);
            Game.RunUntil(() => received.Any(r => r.Key == 16393));
            DealerTipManager.Instance.TouchDealerTipButton();
            Game.RunUntil(() => received.Count(r => r.Key == 16514) == 2);
            Assert.Equal(5000ul - bigBlind - buyIn, Last<Model.DealerTipInfo>(16514).gameMoney);
            Assert.Equal(5000ul - bigBlind - buyIn, Player.Instance.GameChips);
        }

        [Fact]
        public void SafeBoxOpenSaveAndTake()
        {
            GameServer.PlayerRecord p = GuestInRoom(50000);
            lock (Game.Server)
            {
                p.BankPassword = "secret";
            }
            AMFManager.Instance.OpenBank(Utility.Md5Sum("wrong"));
            Game.RunUntil(() => amfReplies.Count == 1);
            Assert.Equal(-3, BankStatus.Instance.ReturnNo);
            lock (Game.Server)
            {
                p.BankChips = 500;
            }
            AMFManager.Instance.OpenBank(Utility.Md5Sum("secret"));
            Game.RunUntil(() => amfReplies.Count == 2);
            Assert.Equal(0, BankStatus.Instance.ReturnNo);
            Assert.Equal(500ul, BankStatus.Instance.GameMoney);

            BankStatus status = BankStatus.Instance;
            status.Type = 1;
            status.Flag = 1;
            status.AmountChips = 30000;
            status.PassWord = Utility.Md5Sum("secret");
            SocketManager.Instance.SendPacket(SaveGetChipsCode.RequestSaveGetChips(status));
            ushort cmd = (ushort)Model.Protocol.C2S_BANK_SAVEGET;
            Game.RunUntil(() => received.Any(r => r.Key == cmd));
            Model.SaveGetChipsResult saved = Last<Model.SaveGetChipsResult>(cmd);
            Assert.Equal(1, saved.SuccessFlag);
            Assert.Equal(30500ul, saved.BankChips);
            Assert.Equal(20000ul, saved.MyChips);

            status.Flag = 0;
            status.AmountChips = 40000;
            SocketManager.Instance.SendPacket(SaveGetChipsCode.RequestSaveGetChips(status));
            Game.RunUntil(() => received.Count(r => r.Key == cmd) == 2);
            Assert.Equal(0, Last<Model.SaveGetChipsResult>(cmd).SuccessFlag);
            status.AmountChips = 10000;
            SocketManager.Instance.SendPacket(SaveGetChipsCode.RequestSaveGetChips(status));
            Game.RunUntil(() => received.Count(r => r.Key == cmd) == 3);
            Assert.Equal(20500ul, Last<Model.SaveGetChipsResult>(cmd).BankChips);
            Assert.Equal(30000ul, p.Chips);
        }

        [Fact]
        public void ReportAndGuestChipsMerge()
        {
            GameServer.PlayerRecord p = GuestInRoom(1000);
            GameServer.PlayerRecord guest;
            lock (Game.Server)
            {
                guest = Game.Server.NewPlayer();
                guest.Uuid = "guest-uuid";
                guest.Chips = 700;
            }
            AMFManager.Instance.UserComplaints(guest.UserId.ToString(), string.Empty);
            Game.RunUntil(() => amfReplies.Count == 1);
            AMFManager.Instance.UserComplaints(guest.UserId.ToString(), "cheating");
            Game.RunUntil(() => amfReplies.Count == 2);
            AMFManager.Instance.DevolveChips("guest-uuid");
            Game.RunUntil(() => amfReplies.Count == 3);
            Assert.Equal("1", amfReplies[0]["returnNo"].ToString());
            Assert.Equal("0", amfReplies[1]["returnNo"].ToString());
            Assert.Equal("-2", amfReplies[2]["returnNo"].ToString());

            lock (Game.Server)
            {
                p.FacebookId = "fb1";
            }
            AMFManager.Instance.DevolveChips("guest-uuid");
            Game.RunUntil(() => amfReplies.Count == 4);
            AMFManager.Instance.DevolveChips("guest-uuid");
            Game.RunUntil(() => amfReplies.Count == 5);
            Assert.Equal("0", amfReplies[3]["returnNo"].ToString());
            Assert.Equal("-5", amfReplies[4]["returnNo"].ToString());
            Assert.Equal(1700ul, p.Chips);
        }
    }
}
