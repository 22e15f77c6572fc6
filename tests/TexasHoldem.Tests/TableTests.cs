/*
 * Plays the side features of a table against the test server, mostly in room 1002: chat and its
 * view, a chat ban, sending chips, the dealer tip, the safe box, reporting a player and merging
 * guest chips. The constructor hooks Record onto decoded socket packets and RecordAmf onto AMF
 * replies, and Dispose unhooks both, so each test instance fills only its own two lists. Tests
 * wait on those lists, by command number or by the count of AMF replies, rather than on fixed
 * delays, and Last reads the newest packet of a command. Writes to server-side records are made
 * under lock (Game.Server).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TexasHoldem.Tests
{
    /// <summary>The jobs beside the table (chat, chat ban, chips, dealer tip, safe box, report, guest chips) in room 1002.</summary>
    public class TableTests : IDisposable
    {
        /// <summary>
        /// Every decoded socket packet as (command, decoded object), in arrival order; Last, Chat
        /// and the count-based waits read it.
        /// </summary>
        readonly List<KeyValuePair<ushort, object>> received = new List<KeyValuePair<ushort, object>>();
        /// <summary>
        /// Only AMF replies of TexasBank, TexasFeedback or mergeGuestAccountChips are kept, so the
        /// safe box, report and merge steps can wait on a plain count.
        /// </summary>
        readonly List<IDictionary> amfReplies = new List<IDictionary>();

        public TableTests()
        {
            PacketDataManager.Instance.SocketDataDecodeCompleteMethod += Record;
            AMFManager.Instance.AmfCallbackDelegate += RecordAmf;
            lock (Game.Server)
            {
                // 600000 ms is ten minutes, far longer than any of these tests waits, so no new
                // hand starts in the middle of a test.
                Game.Server.NextHandDelayMs = 600000;
            }
        }

        public void Dispose()
        {
            // The managers are singletons, so without unhooking, later test instances would still
            // have their packets added to this instance's lists.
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
            // Takes the newest packet of that command and casts it to T; LINQ's Last throws when
            // none arrived, and the cast throws if the type differs.
            return (T)received.Last(r => r.Key == cmd).Value;
        }


        /// <summary>A new guest with these chips in room 1002 (standing).</summary>
        static GameServer.PlayerRecord GuestInRoom(ulong chips)
        {
            // GuestInHall gives a logged-in guest holding these chips; the wait needs the Room
            // scene idle and roomId at 1002, so the player is standing in that room when this
            // returns.
            GameServer.PlayerRecord p = Game.GuestInHall(chips);
            RoomManager.Instance.EnterRoom(Config.RoomType.kRoomTypeBeginer, 1002);
            Game.RunUntil(() => Game.Idle("Room") && RoomDataCenter.Instance.roomId.Value == 1002);
            return p;
        }

        void Chat(Config.ChatType type, string msg, uint target = 0)
        {
            // Counts chat packets before sending so the wait ends on the reply to this send, not
            // on an earlier one; a target of 0 means the player's own id.
            int count = received.Count(r => r.Key == GameServer.Server.ChatCmd);
            ChatManager.Instance.SendChat(target == 0 ? Player.Instance.UserId : target, type, msg, Player.Instance.NickName);
            Game.RunUntil(() => received.Count(r => r.Key == GameServer.Server.ChatCmd) > count);
        }

        [Fact]
        public void ChatViewSendsLinesQuickWordsAndEmoticonsAndGameLog()
        {
            GameServer.PlayerRecord p = GuestInRoom(5000);
            ChatManager.ShowChatView();
            Transform view = Game.Shown("ChatView");
            Game.RunUntil(() => view.Find("ChatMsg").gameObject.activeSelf);
            InputField input = view.Find("Input").GetComponent<InputField>();
            input.text = "hello table";
            // onEndEdit is what sends the line, and the field is expected to be cleared
            // afterwards.
            input.onEndEdit.Invoke(input.text);
            Game.RunUntil(() => view.Find("ChatMsg/Content").childCount == 1);
            // ChatMsgs holds the newest message at index 0, as each later check of index 0 after a
            // send relies on.
            Model.ChatInfo info = (Model.ChatInfo)ChatManager.Instance.ChatMsgs[0];
            Assert.Equal(p.NickName, info.name);
            Assert.Equal("hello table", info.msg);
            Assert.EndsWith(":hello table", view.Find("ChatMsg/Content").GetChild(0).GetComponent<Text>().text);
            Assert.Equal(string.Empty, input.text);

            Game.Press(view, "QuickWordButton");
            Assert.True(view.Find("QuickWord").gameObject.activeSelf);
            // The second quick word is expected to read "Good luck!".
            Game.Press(view.Find("QuickWord/Content").GetChild(1), "Button");
            Game.RunUntil(() => ChatManager.Instance.ChatMsgs.Count == 2);
            Assert.Equal("Good luck!", ((Model.ChatInfo)ChatManager.Instance.ChatMsgs[0]).msg);

            // an emoticon costs the small blind and closes the view; an interaction costs one emoticon and goes to its target
            Game.Press(view, "ExpressionButton");
            // The cell at index 13 is expected to send the text "18".
            view.Find("Expression/SmileView/Content").GetChild(13).GetComponent<Button>().onClick.Invoke();
            Game.RunUntil(() => ChatManager.Instance.ChatMsgs.Count == 3 && GameObject.Find("ChatView") == null);
            Assert.Equal("18", ((Model.ChatInfo)ChatManager.Instance.ChatMsgs[0]).msg);
            // The 5000 starting chips less this room's small blind.
            Assert.Equal(5000ul - RoomDataCenter.Instance.blind.smallBlind, Player.Instance.GameChips);
            lock (Game.Server)
            {
                // Two emoticons on the server; the interaction below costs one, leaving 1 on the
                // client.
                p.Emticons = 2;
            }
            // Sent to the house user, so the packet's targetId is checked, and ChatMsgs is
            // expected to stay at 3 rather than gain a line.
            Chat(Config.ChatType.kChatTypeInteractiveEmoticons, "0|1|3", GameServer.Server.HouseUserId);
            Assert.Equal(1, Player.Instance.GameEmticons);
            Assert.Equal(GameServer.Server.HouseUserId, Last<Model.ChatInfo>(GameServer.Server.ChatCmd).targetId);
            Assert.Equal(3, ChatManager.Instance.ChatMsgs.Count);

            // ShowGameMsg adds a formatted line containing the name at index 0 of GameMsgs.
            ChatManager.Instance.ShowGameMsg(GameMsgFormat.GameMsgType.kJoinRoom, "Bob", 0, 0, string.Empty);
            Assert.Contains("Bob", (string)ChatManager.Instance.GameMsgs[0]);

            // the table log in its tab, each line once, the newest last, also one that came before the tab was opened;
            // the view closed for the player's turn is marked to open again after it
            ChatManager.ShowChatView();
            Game.RunUntil(() => GameObject.Find("ChatView/ChatMsg") != null);
            view = GameObject.Find("ChatView").transform;
            // Ann arrives while the ChatMsg tab is shown; the GameMsg tab must then list Bob then
            // Ann, that is GameMsgs[1] then GameMsgs[0], each once.
            ChatManager.Instance.ShowGameMsg(GameMsgFormat.GameMsgType.kJoinRoom, "Ann", 0, 0, string.Empty);
            Game.Press(view, "GameMsgButton");
            Transform log = view.Find("GameMsg/Content");
            Assert.Equal(new[] { ChatManager.Instance.GameMsgs[1], ChatManager.Instance.GameMsgs[0] }, Enumerable.Range(0, log.childCount).Select(i => log.GetChild(i).GetComponent<Text>().text));
            ChatManager.Instance.CloseChatView();
            Game.RunUntil(() => GameObject.Find("ChatView") == null);
            Assert.True(ChatManager.Instance.isAutoClose);
            // it opens again on the log's tab; a chat line that comes before its own tab is opened shows there once
            ChatManager.ShowChatView();
            // The reopened view is expected on its GameMsg tab, since GameMsg is found before any
            // tab is pressed.
            Game.RunUntil(() => GameObject.Find("ChatView/GameMsg") != null);
            view = GameObject.Find("ChatView").transform;
            Chat(Config.ChatType.kChatTypePhrase, "once");
            Game.Press(view, "ChatMsgButton");
            // The ChatMsg tab must hold one row per stored message, so the line that came while
            // the tab was hidden is not added twice.
            Assert.Equal(ChatManager.Instance.ChatMsgs.Count, view.Find("ChatMsg/Content").childCount);
            ChatManager.Instance.CloseChatView();
            Game.RunUntil(() => GameObject.Find("ChatView") == null);
            // ClearChatMsg is expected to empty both lists and reset isAutoClose.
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
            // A standalone ExpressionController with id 18 sends the emoticon through ClickCell
            // without the chat view; ChatMsgs was emptied above, so a count of 1 means this send.
            ExpressionController cell = new GameObject("Expression").AddComponent<ExpressionController>();
            cell.expressionId = 18;
            cell.ClickCell();
            Game.RunUntil(() => ChatManager.Instance.ChatMsgs.Count == 1);
            // 50000 less the small blind of room 1010.
            Assert.Equal(50000ul - RoomDataCenter.Instance.blind.smallBlind, Player.Instance.GameChips);
            UnityEngine.Object.Destroy(cell.gameObject);
        }

        [Fact]
        public void ChatBanRefusesTheSendUntilItsEnd()
        {
            GameServer.PlayerRecord p = GuestInRoom(5000);
            // now is in Unix seconds; the ban's end below is one hour later.
            ulong now = (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            lock (Game.Server)
            {
                // This BanChat is expected to push an SC_CHAT_STOP packet to the client; the call
                // with 0 and an end already past pushes the second one waited for below.
                Game.Server.BanChat(p.UserId, 1, now + 3600);
            }
            Game.RunUntil(() => received.Any(r => r.Key == SocketCMD.SC_CHAT_STOP));
            int sent = received.Count(r => r.Key == GameServer.Server.ChatCmd);
            // This phrase must not reach the server while the ban holds; only the emoticon that
            // follows does, so the chat count grows by exactly one.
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
            // Banners are shown under this parent, which ShownBanner reads; it is destroyed at the
            // end.
            GameObject banners = Game.BannerParent();
            GameServer.PlayerRecord other;
            lock (Game.Server)
            {
                other = Game.Server.NewPlayer();
            }
            // more than one send may carry is refused whole
            SendChipsManager.Instance.RequestSendChip(other.UserId, SendChipsManager.Instance.GetMaxSendChips() + 1);
            // The over-max send gets an error packet and moves nothing, as the balance of 90000
            // after the next 10000 send shows.
            Game.RunUntil(() => received.Any(r => r.Key == GameServer.Server.ErrorCmd));
            SendChipsManager.Instance.RequestSendChip(other.UserId, 10000);
            // 16424 answers a send and carries a Model.SendChipInfo, read by Last below.
            Game.RunUntil(() => received.Any(r => r.Key == 16424));
            Assert.Equal(90000ul, Player.Instance.GameChips);
            // After 10000 sent, 40000 is left, so the day's limit works out at 50000; with 45000
            // already sent below, only 5000 remain.
            Assert.Equal(40000u, SendChipsManager.Instance.dayLimited);

            lock (Game.Server)
            {
                other.RefuseChips = true;
            }
            SendChipsManager.Instance.RequestSendChip(other.UserId, 100);
            // A receiver who refuses chips is expected to bring up the
            // givemoney_err_player_cannot_accept banner.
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
            // Of 8000, the 5000 left today go through and 3000 fail; the day's remainder drops to
            // 0 and the sender goes from 90000 to 85000.
            Assert.Equal(new uint[] { 5000, 3000, 0 }, new[] { info.successMoney, info.failMoney, SendChipsManager.Instance.dayLimited });
            Assert.Equal(85000ul, Player.Instance.GameChips);
            SendChipsManager.Instance.RequestSendChip(other.UserId, 100);
            // With nothing left today, the next send brings up the sender-limit banner and moves
            // nothing, so p.Chips stays at 85000.
            Game.RunUntil(() => Game.ShownBanner(banners) == LocalizeString.LocalizeStringKey("give_chips_limit_sender"));
            Assert.Equal(85000ul, p.Chips);
            // The receiver's 20000 grew by the 10000 and the 5000 that went through.
            Assert.Equal(20000ul + 15000, other.Chips);
            UnityEngine.Object.Destroy(banners);
        }

        [Fact]
        public void DealerTipTakenAndRefusedUnderTheBigBlind()
        {
            GameServer.PlayerRecord p = GuestInRoom(5000);
            // With this flag set, the test expects a tap alone to send the tip, with no confirm
            // box pressed.
            PlayerPrefs.SetString("TipPopupFlag", "1");
            uint bigBlind = RoomDataCenter.Instance.blind.bigBlind;
            DealerTipManager.Instance.TouchDealerTipButton();
            Game.RunUntil(() => received.Any(r => r.Key == 16514));
            Model.DealerTipInfo tip = Last<Model.DealerTipInfo>(16514);
            // The tip equals the big blind and comes off the player's chips.
            Assert.Equal(bigBlind, tip.tipAmount);
            Assert.Equal(5000ul - bigBlind, tip.gameMoney);

            // One chip short of the big blind: no tip is sent; the chat round trip after the tap
            // gives any reply time to arrive, and still only one 16514 is seen.
            Player.Instance.GameChips = bigBlind - 1;
            DealerTipManager.Instance.TouchDealerTipButton();
            Chat(Config.ChatType.kChatTypePhrase, "after");
            Assert.Single(received.Where(r => r.Key == 16514));
            Assert.Equal(5000ul - bigBlind, p.Chips);

            // seated, the tip comes off the seat, and the answer keeps the chips off the table
            uint buyIn = RoomDataCenter.Instance.minBuyIn.Value;
            // Sits down with the room's minimum buy-in; 16393 is waited on as the answer to
            // sitting down.
            RoomManager.Instance.Sitdown(0, 0, buyIn);
            Game.RunUntil(() => received.Any(r => r.Key == 16393));
            DealerTipManager.Instance.TouchDealerTipButton();
            Game.RunUntil(() => received.Count(r => r.Key == 16514) == 2);
            // 5000 less the first tip and the buy-in: the second tip comes from the chips on the
            // seat, so the chips off the table do not fall again.
            Assert.Equal(5000ul - bigBlind - buyIn, Last<Model.DealerTipInfo>(16514).gameMoney);
            Assert.Equal(5000ul - bigBlind - buyIn, Player.Instance.GameChips);
        }

        /// <summary>
        /// Sets the InputField's text directly, which does not fire onEndEdit.
        /// </summary>
        static void Type(Transform view, string path, string text)
        {
            view.Find(path).GetComponent<InputField>().text = text;
        }

        [Fact]
        public void SafeBoxOpensWithItsPasswordSavesAndTakes()
        {
            GameServer.PlayerRecord p = GuestInRoom(50000);
            lock (Game.Server)
            {
                p.BankPassword = "secret";
                // The server record gets a bank password and 500 chips in the bank.
                p.BankChips = 500;
            }
            PopupInfo info = new PopupInfo();
            info.type = PopupType.SafeboxLogin;
            PopupsManager.Instance.Add(info);
            Transform login = Game.Shown("SafeBoxLogin(Clone)");
            Game.RunUntil(() => login.Find("SafeBoxLoginTitle").GetComponent<Text>().text == LocalizeString.LocalizeStringKey("bank_box"));
            Game.Press(login, "SafeBoxLoginHelp");
            Game.Press(Game.Shown("SafeBoxHelp(Clone)"), "SafeBoxHelpClose");
            Game.RunUntil(() => GameObject.Find("SafeBoxHelp(Clone)") == null);

            Type(login, "SafeBoxLoginPassword", "wrong");
            Game.Press(login, "SafeBoxLogin");
            // The wrong password's TexasBank reply is the first kept AMF reply, and BankStatus is
            // expected to hold -3 from it.
            Game.RunUntil(() => amfReplies.Count == 1);
            Assert.Equal(-3, BankStatus.Instance.ReturnNo);
            Type(login, "SafeBoxLoginPassword", "secret");
            login.Find("SafeBoxLoginPwdVisible").GetComponent<Toggle>().isOn = true;
            // Turning the visibility toggle on is expected to leave the field in Password mode.
            Assert.Equal(InputField.InputType.Password, login.Find("SafeBoxLoginPassword").GetComponent<InputField>().inputType);
            Game.Press(login, "SafeBoxLogin");
            Transform save = Game.Shown("SafeBoxSave(Clone)");
            // The save screen shows the bank's 500 formatted by ValueToStringAddCommaMoney.
            Assert.Equal(NumberFormatter.ValueToStringAddCommaMoney(500), save.Find("BankChips").GetComponent<Text>().text);

            // an empty amount marks the field until it is focused
            Game.Press(save, "SaveChipsBtn");
            GameObject stroke = save.Find("SafeBoxSaveBg/InputStroke").gameObject;
            Assert.True(stroke.activeSelf);
            save.Find("InputChipsAmount").GetComponent<InputField>().ActivateInputField();
            Game.RunUntil(() => !stroke.activeSelf);

            // amounts are in ten thousands; more than the bank holds is not asked for
            Type(save, "InputChipsAmount", "3");
            // Typing 3 means 30000: the bank then goes from 500 to 30500 and the player from 50000
            // to 20000.
            Assert.Equal("0,000", save.Find("InputChipsAmountFixed").GetComponent<Text>().text);
            Game.Press(save, "SaveChipsBtn");
            Transform done = Game.Shown("GetChipsSuccessful(Clone)");
            Assert.Equal(30500ul, BankStatus.Instance.GameMoney);
            Assert.Equal(20000ul, Player.Instance.GameChips);
            Assert.Equal(NumberFormatter.ValueToStringAddCommaMoney(30500), save.Find("BankChips").GetComponent<Text>().text);
            Game.Press(done, "GetChipsSuccessfulClose");
            // Taking 4 would be 40000 from a bank of 30500, so no request goes out; taking 1 moves
            // 10000 back, leaving the bank at 20500 and the player at 30000.
            Type(save, "InputChipsAmount", "4");
            Game.Press(save, "GetChipsBtn");
            Type(save, "InputChipsAmount", "1");
            Game.Press(save, "GetChipsBtn");
            Game.RunUntil(() => BankStatus.Instance.GameMoney == 20500);
            Assert.Equal(30000ul, p.Chips);
            Assert.Equal(30000ul, Player.Instance.GameChips);

            // a save that the server refuses (the chips went meanwhile) ends the spinner and tells why
            lock (Game.Server)
            {
                // Zeroing the server's chips while the client still shows 30000 makes the next
                // deposit fail on the server.
                p.Chips = 0;
            }
            Type(save, "InputChipsAmount", "1");
            Game.Press(save, "SaveChipsBtn");
            // The wait needs both the LoadEffect gone and a Msg text reading bank_deposit_tips
            // somewhere under the login popup.
            Game.RunUntil(() => login.Find("LoadEffect") == null && login.GetComponentsInChildren<Text>().Any(t => t.name == "Msg" && t.text == LocalizeString.LocalizeStringKey("bank_deposit_tips")));
            lock (Game.Server)
            {
                // The chips are restored on the server before the box is closed.
                p.Chips = 30000;
            }
            Game.Press(save, "SafeBoxSaveClose");
            Game.RunUntil(() => login == null);

            // a box closed by its login's close button while the bank is open leaves no handler of its replies behind
            PopupsManager.Instance.Add(info);
            login = Game.Shown("SafeBoxLogin(Clone)");
            Type(login, "SafeBoxLoginPassword", "secret");
            Game.Press(login, "SafeBoxLogin");
            Game.Shown("SafeBoxSave(Clone)");
            Game.Press(login, "SafeBoxLoginClose");
            Game.RunUntil(() => login == null);
            // Looks through the packet delegate's invocation list: no handler left may belong to a
            // SafeBox instance.
            Assert.DoesNotContain(PacketDataManager.Instance.SocketDataDecodeCompleteMethod.GetInvocationList(), d => d.Target is SafeBox);
        }

        [Fact]
        public void ReportViewAndGuestChipsMergeFromTheSettings()
        {
            GameServer.PlayerRecord p = GuestInRoom(1000);
            GameServer.PlayerRecord guest;
            lock (Game.Server)
            {
                guest = Game.Server.NewPlayer();
                guest.Uuid = "guest-uuid";
                guest.Chips = 700;
            }
            PlayerInfoManager.Instance.ShowReportView(guest.UserId);
            Transform report = Game.Shown("ReportView(Clone)");
            // The first press, with the field empty, is expected to send nothing; after a reason
            // is typed, the second press gives the only kept reply and closes the view.
            Game.Press(report, "Report");
            Type(report, "InputField", "cheating");
            Game.Press(report, "Report");
            Game.RunUntil(() => amfReplies.Count == 1 && report == null);
            // returnNo "0" means the report went through, and the uid is then remembered as
            // reported.
            Assert.Equal("0", amfReplies[0]["returnNo"].ToString());
            Assert.True(PlayerInfoManager.Instance.IsReprotedUid(guest.UserId));

            // the settings' button opens the move of this device's guest chips to the Facebook account
            PlayerPrefs.SetString("UUID", "guest-uuid");
            Player.Instance.PlayerLoginType = Config.LoginType.kLoginTypeFb;
            PopupInfo info = new PopupInfo();
            info.type = PopupType.Setting;
            PopupsManager.Instance.Add(info);
            Game.Press(Game.Shown("SettingView(Clone)"), "Account/DevolveChipsButton");
            Transform devolve = Game.Shown("DevolveChip(Clone)");
            Game.Press(devolve, "Transfer");
            // The first Transfer, before the account has a FacebookId, gets returnNo -2; with fb1
            // set, the second gets 0 and adds 700 to 1000, giving 1700; a third gets -5 and moves
            // nothing.
            Game.RunUntil(() => amfReplies.Count == 2);
            lock (Game.Server)
            {
                p.FacebookId = "fb1";
            }
            Game.Press(devolve, "Transfer");
            Game.RunUntil(() => amfReplies.Count == 3);
            // the shown chips follow the merge
            Game.RunUntil(() => Player.Instance.GameChips == 1700);
            Game.Press(devolve, "Transfer");
            Game.RunUntil(() => amfReplies.Count == 4);
            Assert.Equal(new[] { "-2", "0", "-5" }, amfReplies.Skip(1).Select(r => r["returnNo"].ToString()));
            Assert.Equal(1700ul, p.Chips);
            Game.Press(devolve, "Close");
            Game.RunUntil(() => devolve == null);

            // and its help button shows the hands
            PopupsManager.Instance.Add(info);
            // The settings' help button opens the hands view.
            Game.Press(Game.Shown("SettingView(Clone)"), "Help/CardType");
            Game.Shown("HandsView(Clone)");
        }
    }
}
