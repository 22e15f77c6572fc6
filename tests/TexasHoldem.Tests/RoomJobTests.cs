/*
 * Drives room jobs end to end against the in-process server held in Game.Server. Each test starts
 * a guest login and enters a room, builds the scene objects its job needs through Make and Button,
 * and scripts the hand by stacking the server's deck and firing its next-hand timer. Every decoded
 * packet is recorded through PacketDataManager's decode-complete event into `received`.
 * Game.RunUntil then polls until the expected packets or client state appear. The constructor and
 * Dispose hook and unhook that recorder around each test, and Dispose also destroys the scene
 * objects the test made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TexasHoldem.Tests
{
    /// <summary>The room jobs beside the hand itself: change room, quick bets, the hand shown, auto buy-in, removal and bankruptcy, what a shown-down hand wins (jackpot, challenge, exp), profiles and interactions.</summary>
    public class RoomJobTests : IDisposable
    {
        /// <summary>
        /// Each decoded packet as a (command, decoded object) pair in arrival order; tests look one
        /// up by command and cast its object to the model type that command carries.
        /// </summary>
        readonly List<KeyValuePair<ushort, object>> received = new List<KeyValuePair<ushort, object>>();
        /// <summary>
        /// Scene objects built by the test; Dispose destroys them so a later test cannot find them
        /// through GameObject.Find or FindObjectOfType.
        /// </summary>
        readonly List<GameObject> scene = new List<GameObject>();

        /// <summary>
        /// Hooks the recorder before any login so the test's first packets are caught. The 600000
        /// ms delay is ten minutes, so in practice a new hand begins only when NextHand fires the
        /// table's timer. HouseFolds false lets the house play its hands unless a test sets it.
        /// </summary>
        public RoomJobTests()
        {
            PacketDataManager.Instance.SocketDataDecodeCompleteMethod += Record;
            lock (Game.Server)
            {
                Game.Server.NextHandDelayMs = 600000;
                Game.Server.HouseFolds = false;
            }
        }

        public void Dispose()
        {
            // The decode event belongs to a shared singleton, so without this unhooking a finished
            // test's list would keep filling during later tests.
            PacketDataManager.Instance.SocketDataDecodeCompleteMethod -= Record;
            scene.ForEach(UnityEngine.Object.Destroy);
        }

        void Record(ushort cmd, object objectStruct)
        {
            received.Add(new KeyValuePair<ushort, object>(cmd, objectStruct));
        }

        /// <summary>
        /// True once any packet with this command has been recorded since the last Clear; it does
        /// not count, so waiting for a second packet of one command needs a count of its own, as
        /// the street loop below does.
        /// </summary>
        bool Got(ushort cmd)
        {
            return received.Any(r => r.Key == cmd);
        }


        /// <summary>A new guest with these chips in the room (standing), with the room scene's players layer; the packets recorded from here.</summary>
        GameServer.PlayerRecord GuestInRoom(ulong chips, Config.RoomType type, uint roomId)
        {
            GameServer.PlayerRecord p = Game.GuestInHall(chips);
            RoomManager.Instance.EnterRoom(type, roomId);
            // EnterRoom returns before the server answers, so the wait holds until the Room scene
            // is idle and the room data reports the requested id.
            Game.RunUntil(() => Game.Idle("Room") && RoomDataCenter.Instance.roomId.Value == roomId);
            GameObject players = new GameObject("PlayersLayer", typeof(RectTransform));
            players.AddComponent<PlayersLayerManager>();
            scene.Add(players);
            // what the last test's leaving brought is not this test's
            received.Clear();
            return p;
        }

        static void Deck(string cards)
        {
            lock (Game.Server)
            {
                // The server deals these cards in this order on its next deal; codes are
                // space-separated, rank then suit, each turned into a byte by Card.
                Game.Server.StackedDeck = cards.Split(' ').Select(Card).ToList();
            }
        }

        /// <summary>
        /// The suit's place in "dchs" plus one goes in the high four bits and the rank's place in
        /// the padded rank string in the low four: "As" gives (3+1)&lt;&lt;4 | 14 = 78, "2c" gives
        /// 2&lt;&lt;4 | 2 = 34.
        /// </summary>
        static byte Card(string c)
        {
            return (byte)("dchs".IndexOf(c[1]) + 1 << 4 | "  23456789TJQKA".IndexOf(c[0]));
        }

        static void NextHand(uint roomId)
        {
            lock (Game.Server)
            {
                // Change(0, Infinite) fires the table's next-hand timer at once and does not
                // repeat it, skipping the constructor's long delay; Single throws unless exactly
                // one table has this room id.
                Game.Server.tables.Single(t => t.roomId == roomId).nextHand.Change(0, System.Threading.Timeout.Infinite);
            }
        }

        static bool MyTurn()
        {
            Model.ActionInfo info = ActionBoardManager.Instance.actionInfo;
            Model.PlayerStatusInfo me = RoomDataCenter.Instance.players.GetPlayerStatusInfo(Player.Instance.UserId);
            // My turn means the last action info puts the timer on my seat, its action type is
            // below 5, and the room is Playing; the null checks cover a room with no action yet
            // and a player with no seat.
            return info != null && me != null && info.timerNo == me.seatNo && info.avInfo.playerActionType < 5 && RoomManager.Instance.State == GameState.Playing;
        }

        /// <summary>A scene object (inactive until its serialized fields are set, as the scene file sets them).</summary>
        static T Make<T>(GameObject parent, string name, params object[] fields) where T : Component
        {
            GameObject go = new GameObject(name);
            // AddComponent on an inactive object holds back the component's Awake and OnEnable
            // until activation, so the fields set below are in place first, as loading the scene
            // would leave them.
            go.SetActive(false);
            if (parent != null)
            {
                go.transform.SetParent(parent.transform, false);
            }
            T component = go.AddComponent<T>();
            // The fields come as name/value pairs. An odd count fails on fields[i + 1], and an
            // unknown name makes GetField return null, so SetValue throws.
            for (int i = 0; i < fields.Length; i += 2)
            {
                typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(component, fields[i + 1]);
            }
            return component;
        }

        static Button Button(GameObject parent, string name)
        {
            Button button = Make<Button>(parent, name);
            // The label is made and activated before the button, so the button's label can be
            // found through GetComponentInChildren<Text>, where the quick bet amounts are read
            // back.
            Make<Text>(button.gameObject, "Text").gameObject.SetActive(true);
            button.gameObject.SetActive(true);
            return button;
        }

        [Fact]
        public void ChangeRoomWhileSeatedAndWhenTheServerMovesMe()
        {
            GameServer.PlayerRecord p = GuestInRoom(5000, Config.RoomType.kRoomTypeBeginer, 1003);
            // The seat is bought with the room's minimum, so the chips outside the seat fall by
            // exactly that amount.
            uint buyIn = RoomDataCenter.Instance.minBuyIn.Value;
            RoomManager.Instance.Sitdown(0, 0, buyIn);
            // Sitting starts a hand with the house; the wait holds until a 16393 packet has
            // arrived and the action is on my seat.
            Game.RunUntil(() => Got(16393) && MyTurn());
            Assert.Equal(5000ul - buyIn, Player.Instance.GameChips);

            // entering another room folds my big blind and gives back the rest of my seat
            uint bigBlind = RoomDataCenter.Instance.blind.bigBlind;
            RoomManager.Instance.EnterRoom(Config.RoomType.kRoomTypePrimary, 1004);
            Game.RunUntil(() => Game.Idle("Room") && RoomDataCenter.Instance.roomId.Value == 1004);
            // Chips go from 5000 - buyIn to 5000 - bigBlind: the seat's buy-in comes back less the
            // big blind already posted, e.g. buyIn 2000 and big blind 20 leave 4980.
            Assert.Equal(5000ul - bigBlind, Player.Instance.GameChips);
            Assert.False(Player.Instance.IsSitdown);

            // the server moves me on (16416 with the change flag): the room reloads in place with my chips
            bool reloaded = false;
            // Set by the reload event; the handler is removed after the wait so it does not
            // outlive this test.
            Action reload = () => reloaded = true;
            RoomEventSystem.Instance.reloadRoomHandler += reload;
            lock (Game.Server)
            {
                // The record's chips are changed before the move so that the reloaded room reports
                // 7000.
                p.Chips = 7000;
                Game.Server.MoveTable(p.UserId, 1005);
            }
            Game.RunUntil(() => reloaded);
            RoomEventSystem.Instance.reloadRoomHandler -= reload;
            Assert.Equal(1005u, RoomDataCenter.Instance.roomId.Value);
            Assert.Equal("Room", SceneLoaderManager.Instance.currentSceneName);
            Assert.Equal(7000ul, Player.Instance.GameChips);
        }

        /// <summary>The room scene's action board (inactive): its controller, with the raise button and view of its manual buttons.</summary>
        ActionBoardController ActionBoard()
        {
            GameObject board = new GameObject("ActionBoard");
            // Kept inactive until every sub-controller is wired, so the controller does not start
            // with empty fields.
            board.SetActive(false);
            scene.Add(board);
            Button raise = Button(board, "Raise");
            GameObject raiseView = new GameObject("RaiseView");
            raiseView.transform.SetParent(board.transform, false);
            Text raiseText = Make<Text>(raiseView, "Value");
            raiseText.gameObject.SetActive(true);
            // The manual buttons get the raise button, its amount view and its text, the three
            // parts the quick bets drive.
            ManualButtonsController manual = Make<ManualButtonsController>(board, "Manual", "raiseButton", raise, "raiseView", raiseView, "raiseText", raiseText);
            ActionBoardController controller = Make<ActionBoardController>(board, "Controller");
            foreach (KeyValuePair<string, Component> f in new Dictionary<string, Component> { { "manualButtonsController", manual },
                { "defaultButtonsController", Make<DefaultButtonsController>(board, "Default") }, { "autoButtonsController", Make<AutoButtonsController>(board, "Auto") },
                { "showHandCardController", Make<ShowHandCard>(board, "ShowHand") } })
            {
                // Only non-public fields are looked up here, so each of the four sub-controllers
                // must be a private or internal field of ActionBoardController; each is activated
                // once it is set.
                typeof(ActionBoardController).GetField(f.Key, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(controller, f.Value);
                f.Value.gameObject.SetActive(true);
            }
            // The controller comes on last, after its sub-controllers are set; callers reach the
            // whole board through its parent.
            controller.gameObject.SetActive(true);
            return controller;
        }

        [Fact]
        public void QuickBetsOfBigBlindsRaiseByThem()
        {
            GuestInRoom(10000, Config.RoomType.kRoomTypePrimary, 1006);
            // the room scene's action board and quick bets
            GameObject board = ActionBoard().transform.parent.gameObject;
            Button raise = board.transform.Find("Raise").GetComponent<Button>();
            GameObject raiseView = board.transform.Find("RaiseView").gameObject;
            Text raiseText = raiseView.transform.Find("Value").GetComponent<Text>();
            GameObject bg = new GameObject("Bg");
            // The quick bet buttons have no parent; QuickBet reaches them only through its
            // serialized fields.
            Button[] bets = Enumerable.Range(1, 4).Select(i => Button(null, "BetButton" + i)).ToArray();
            QuickBet quick = Make<QuickBet>(board, "QuickBet", "bet_1", bets[0], "bet_2", bets[1], "bet_3", bets[2], "bet_4", bets[3], "bgImage", bg);
            quick.gameObject.SetActive(true);
            board.SetActive(true);
            uint bigBlind = RoomDataCenter.Instance.blind.bigBlind;
            Assert.Equal(NumberFormatter.ValueToStringKMB(20 * bigBlind, 2), bets[2].GetComponentInChildren<Text>().text);

            uint buyIn = RoomDataCenter.Instance.minBuyIn.Value;
            RoomManager.Instance.Sitdown(0, 0, buyIn);
            Game.RunUntil(() => Got(16393) && MyTurn());
            Assert.True(quick.IsQuickBetShow(), "the quick bets show on my turn");
            // The second quick bet fills the raise amount with five big blinds and shows the raise
            // view, without sending anything yet.
            bets[1].onClick.Invoke();
            Assert.Equal(NumberFormatter.ValueToStringIntKMB(5 * bigBlind, true), raiseText.text);
            Assert.True(raiseView.activeSelf);
            // Only the raise button sends the bet, and the quick bets then hide.
            raise.onClick.Invoke();
            Assert.False(quick.IsQuickBetShow());
            // The house's chip-ins arrive under the same command, so the packets are filtered by
            // my user id and the last of mine is checked.
            Game.RunUntil(() => received.Any(r => r.Key == 16398 && ((Model.PlayerChipInInfo)r.Value).userId == Player.Instance.UserId));
            Model.PlayerChipInInfo mine = (Model.PlayerChipInInfo)received.Last(r => r.Key == 16398 && ((Model.PlayerChipInInfo)r.Value).userId == Player.Instance.UserId).Value;
            Assert.Equal((byte)Config.ChipInType.kChipInTypeRaise, mine.chipInType);
            Assert.Equal(5 * bigBlind, mine.chipInValue);

            // 50 big blinds are more than my seat: the raise goes all in
            Game.RunUntil(() => Got(16395) && MyTurn());
            bets[3].onClick.Invoke();
            // The raise amount is held to what my seat has left, asserted as the buy-in less six
            // big blinds: with a 4000 buy-in and a big blind of 100 it reads 3400, not the 5000 of
            // 50 big blinds.
            Assert.Equal(NumberFormatter.ValueToStringIntKMB(buyIn - 6 * bigBlind, true), raiseText.text);
            raise.onClick.Invoke();
            // The all-in raise is taken once a 16401 packet arrives.
            Game.RunUntil(() => Got(16401));
        }

        [Fact]
        public void QuickBetsAfterACompetitionsBlindRaiseBetWhatTheyShow()
        {
            GameServer.PlayerRecord me = Game.GuestInHall(10000);
            uint fieldId;
            lock (Game.Server)
            {
                // Fresh championships; the first daily championship's field id is also the id of
                // its room, as NextHand(fieldId) below relies on.
                Game.Server.ResetChampionships();
                fieldId = Game.Server.dailyChampionships[0].FieldId;
                Game.Server.dailyChampionships[0].Registered.Add(me.UserId);
            }
            // EnterRoomDelaySidown seats a signed-up player itself, so the wait is for the Playing
            // state rather than for a Sitdown.
            RoomManager.Instance.EnterRoomDelaySidown(Config.RoomType.kRoomTypeChampionship, fieldId);
            Game.RunUntil(() => Game.Idle("Room") && RoomManager.Instance.State == GameState.Playing);
            GameObject board = ActionBoard().transform.parent.gameObject;
            Text raiseText = board.transform.Find("RaiseView/Value").GetComponent<Text>();
            Button[] bets = Enumerable.Range(1, 4).Select(i => Button(null, "BetButton" + i)).ToArray();
            Make<QuickBet>(board, "QuickBet", "bet_1", bets[0], "bet_2", bets[1], "bet_3", bets[2], "bet_4", bets[3], "bgImage", new GameObject("Bg")).gameObject.SetActive(true);
            board.SetActive(true);

            // the raise holds from the next hand on: its quick bets show and bet five of the new big blind
            Game.Server.RaiseBlinds(fieldId, 50, 100);
            Game.RunUntil(() => ChampionshipManager.Instance.blindChangeInfo != null);
            // The new blinds hold from the next hand, so this hand is folded and ended (a 16403
            // packet) before NextHand starts one.
            ActionBoardManager.Instance.RequestChipIn(Config.ChipInType.kChipInTypeFold);
            Game.RunUntil(() => Got(16403));
            NextHand(fieldId);
            // The label is polled until it reads 500, five times the raised big blind of 100,
            // which shows the quick bets have picked up the raise.
            Game.RunUntil(() => bets[1].GetComponentInChildren<Text>().text == NumberFormatter.ValueToStringKMB(500, 2) && MyTurn());
            bets[1].onClick.Invoke();
            Assert.Equal(NumberFormatter.ValueToStringIntKMB(500, true), raiseText.text);
            // Leaving returns to the Competition scene, so the championship does not carry over
            // into another test.
            RoomManager.Instance.OutRoom();
            Game.RunUntil(() => Game.Idle("Competition"));
        }

        [Fact]
        public void MyHandShownAfterAWinThenAutoBuyInThenRemovedWhenBrokeAndBankrupt()
        {
            // room 1001 is fresh: the house is dealer and small blind first, and folds to my big blind
            GameServer.PlayerRecord p = GuestInRoom(800, Config.RoomType.kRoomTypeBeginer, 1001);
            uint buyIn = RoomDataCenter.Instance.minBuyIn.Value;
            ActionBoardController board = ActionBoard();
            board.transform.parent.gameObject.SetActive(true);
            // Set if any board change comes with the null action type while the board is hidden;
            // the |= keeps it true once it is seen.
            bool hiddenWhenAllIn = false;
            ActionBoardManager.ActionBoardChanged changed = info => hiddenWhenAllIn |= info.avInfo.playerActionType == (byte)Config.BoardActionType.kBoardActionTypeNull && !board.gameObject.activeSelf;
            ActionBoardManager.Instance.actionBoardChangedHandler += changed;
            lock (Game.Server)
            {
                // With the house folding, the first hand ends before the flop, and my hand is won
                // without a showdown.
                Game.Server.HouseFolds = true;
            }
            Deck("2c As 7d Ah Ad Kc 9s 4h 3d");
            RoomManager.Instance.Sitdown(0, 0, buyIn);
            Game.RunUntil(() => Got(16405) && Got(16403));
            // the small blind's call is all that my big blind's extra chips met: one pot, the rest back to me
            Assert.Equal(new List<ulong> { 2ul * RoomDataCenter.Instance.blind.smallBlind }, ((Model.DiscompareCardTypeInfo)received.Last(r => r.Key == 16405).Value).pools);
            // After that win the client offers to show my hand, and the shown packet below carries
            // my id with both aces.
            Assert.True(ActionBoardManager.Instance.ShowHand);
            // A bare ShowHandCard is enough to send the request; no board wiring is needed for it.
            new GameObject().AddComponent<ShowHandCard>().TouchShowHandCard();
            Game.RunUntil(() => Got(16455));
            Model.ShowHandCardInfo shown = (Model.ShowHandCardInfo)received.Single(r => r.Key == 16455).Value;
            Assert.Equal(new[] { Player.Instance.UserId, Card("As"), Card("Ah") }, new[] { shown.userId, shown.card1, shown.card2 });
            // The offer ends once the hand has been shown.
            Assert.False(ActionBoardManager.Instance.ShowHand);

            // all in and lost: my seat is bought in again from my chips
            lock (Game.Server)
            {
                Game.Server.HouseFolds = false;
            }
            // Same cards as the first hand, but now the house plays on instead of folding.
            Deck("2c As 7d Ah Ad Kc 9s 4h 3d");
            NextHand(1001);
            Game.RunUntil(MyTurn);
            ActionBoardManager.Instance.RequestChipIn(Config.ChipInType.kChipInTypeAllin);
            Game.RunUntil(() => Got(16495));
            Assert.True(hiddenWhenAllIn, "all in, the board is hidden on the house's turn");
            ActionBoardManager.Instance.actionBoardChangedHandler -= changed;
            // The lost seat is bought in again for the same minimum from my chips, so chips go 800
            // - buyIn and then 800 - 2 * buyIn, e.g. 200 with a 300 buy-in.
            Assert.Equal(buyIn, RoomDataCenter.Instance.players.GetPlayerStatusInfo(Player.Instance.UserId).BankRoll);
            Assert.Equal(800ul - 2 * buyIn, Player.Instance.GameChips);

            // lost again with no chips to buy in: I am taken off the table
            Deck("As 2c Ah 7d Ad Kc 9s 4h 3d");
            NextHand(1001);
            Game.RunUntil(MyTurn);
            ActionBoardManager.Instance.RequestChipIn(Config.ChipInType.kChipInTypeAllin);
            // Once a 16426 packet arrives my seat is gone while the house's stays, and the quick
            // bets are no longer shown.
            Game.RunUntil(() => Got(16426));
            Assert.Null(RoomDataCenter.Instance.players.GetPlayerStatusInfo(Player.Instance.UserId));
            Assert.NotNull(RoomDataCenter.Instance.players.GetPlayerStatusInfo(GameServer.Server.HouseUserId));
            Assert.False(ActionBoardManager.Instance.ShowQuickBet);

            // with less than any table needs, bankrupt: the day's help in its popup
            BankruptView bankrupt = null;
            // The lambda assigns the view it finds, so it can be used after the wait.
            Game.RunUntil(() => (bankrupt = UnityEngine.Object.FindObjectOfType<BankruptView>()) != null);
            Assert.Contains(NumberFormatter.ValueToStringAddCommaMoney(GameServer.Server.BankruptHelp, true), bankrupt.transform.Find("Text1").GetComponent<Text>().text);
            // The chips outside any seat become exactly the help amount shown in the popup.
            Assert.Equal((ulong)GameServer.Server.BankruptHelp, Player.Instance.GameChips);
            bankrupt.transform.Find("Ok").GetComponent<Button>().onClick.Invoke();
            Game.RunUntil(() => UnityEngine.Object.FindObjectOfType<BankruptView>() == null);
        }

        [Fact]
        public void AShownDownRoyalFlushWinsTheJackpotCompletesTheChallengeAndLevelsUp()
        {
            // room 1007 is fresh: the house is dealer and small blind, and calls; I check to the river
            GameServer.PlayerRecord p = GuestInRoom(45000, Config.RoomType.kRoomTypeIntermediate, 1007);
            // A parent for the banners, so the jackpot banner text can be read and the banners
            // destroyed at the end.
            GameObject banners = Game.BannerParent();
            lock (Game.Server)
            {
                // the challenge: one royal flush for 50,000; five exp short of level 2
                new uint[] { 1, (uint)Config.PokerType.kPokerTypeRoyalFlush, 50000, 0, 0 }.CopyTo(Game.Server.challengeValues, 0);
                // The level end is taken from the server, so five exp from this hand is all it
                // takes to reach level 2.
                p.Exp = GameServer.Server.LevelEndExp(1) - 5;
            }
            Game.Server.OpenActivity(1000, 3600);
            ActivityManager.Instance.ReqActivities();
            Game.RunUntil(() => ChallengeManager.Instance.isChallengeOpen);
            // The loop jackpot is bought before sitting, so each hand adds its cost to the pot.
            JackpotManager.Instance.BuyJackPot(Config.JackPotType.kLoop);
            Game.RunUntil(() => JackpotManager.Instance.IsBuyJackpot && JackpotManager.Instance.jackPotBankInfo != null);
            // The pot before this hand, so the auto-buy's JackpotCost can be checked against it.
            uint pot = JackpotManager.Instance.jackPotBankInfo.pot;

            Deck("2c Ah 7d Kh Qh Jh Th 2d 3s");
            RoomManager.Instance.Sitdown(0, 0, RoomDataCenter.Instance.minBuyIn.Value);
            // the hand's auto-buy makes the pot grow, and its push says so
            Game.RunUntil(() => Got(16393) && JackpotManager.Instance.jackPotBankInfo.pot == pot + GameServer.Server.JackpotCost);
            for (int street = 0; street < 4; street++)
            {
                // Waits until exactly street packets with commands 16395 to 16397 have come, one
                // per street dealt after the preflop, so each check falls on its own street: 0 on
                // the preflop, 3 on the river.
                Game.RunUntil(() => received.Count(r => r.Key >= 16395 && r.Key <= 16397) == street && MyTurn());
                ActionBoardManager.Instance.RequestChipIn(Config.ChipInType.kChipInTypeCheck);
            }
            Game.RunUntil(() => Got(SocketCMD.SC_WIN_JACKPOT_INFO_ON_ROOM));
            Model.JackPotPrizeInfo prize = (Model.JackPotPrizeInfo)received.Single(r => r.Key == SocketCMD.SC_WIN_JACKPOT_INFO_ON_ROOM).Value;
            // The prize is the whole pot, including this hand's JackpotCost, and the winning type
            // is the royal flush.
            Assert.Equal(new ulong[] { pot + GameServer.Server.JackpotCost, (ulong)Config.PokerType.kPokerTypeRoyalFlush }, new[] { prize.prize, (ulong)prize.winType });
            // The banner shows the prize with commas, and the pot then reads zero.
            Game.RunUntil(() => Game.ShownBanner(banners).Contains(NumberFormatter.ValueToStringAddCommaMoney(prize.prize, true)) && JackpotManager.Instance.jackPotBankInfo.pot == 0);

            // the challenge's prize, and the hand's exp makes level 2
            Game.RunUntil(() => GameObject.Find("PrizesView") != null);
            LevelUpView levelUp = null;
            Game.RunUntil(() => (levelUp = UnityEngine.Object.FindObjectOfType<LevelUpView>()) != null);
            Assert.Equal("2", levelUp.level.text);
            // After the challenge prize and the pot, the client's chips match the server's record.
            Assert.Equal(p.Chips, Player.Instance.GameChips);
            levelUp.Close();
            PopupsManager.Instance.Remove(GameObject.Find("PrizesView"));
            UnityEngine.Object.Destroy(banners);
        }

        static Transform Box(PopupType type, string text)
        {
            // The popup is found by its type's name, and its Msg text must match exactly.
            Transform box = Game.Shown(type.ToString());
            Assert.Equal(text, box.Find("Msg").GetComponent<Text>().text);
            return box;
        }

        static void Close(Transform box)
        {
            Game.Press(box, "Sure");
            // Unity's == treats a destroyed object as null, so the wait ends once the box is gone.
            Game.RunUntil(() => box == null);
        }

        [Fact]
        public void ASignedUpPlayersEnterSeatsThemAtTheChampionshipsTableWhereItsTimeoutsAndEndShowTheirBoxes()
        {
            GameServer.PlayerRecord p = Game.GuestInHall(5000);
            GameServer.PlayerRecord other;
            GameServer.Server.Championship daily, sitAndGo;
            lock (Game.Server)
            {
                Game.Server.ResetChampionships();
                daily = Game.Server.dailyChampionships[0];
                sitAndGo = Game.Server.dailyChampionships[1];
                // A second player so that each championship has two entrants.
                other = Game.Server.NewPlayer();
                daily.Registered.UnionWith(new[] { p.UserId, other.UserId });
                sitAndGo.Registered.UnionWith(new[] { p.UserId, other.UserId });
            }
            // second of two at a sit-and-go table
            RoomManager.Instance.EnterRoomDelaySidown(Config.RoomType.kRoomTypeSitAndGo100, sitAndGo.FieldId);
            Game.RunUntil(() => Game.Idle("Room") && RoomManager.Instance.roomType == Config.RoomType.kRoomTypeSitAndGo100);
            lock (Game.Server)
            {
                Game.Server.FinishChampionship(sitAndGo.FieldId, other, p);
            }
            Close(Box(PopupType.SitAndGoRanking, string.Format(LocalizeString.LocalizeStringKey("eliminiation_third_award"), LocalizeString.LocalizeStringKey("eliminiation_second"), NumberFormatter.ValueToStringAddCommaMoney(sitAndGo.Fee * 2 * 30 / 100, true))));
            // The client's chips are synced from the server's record before the next step.
            Game.RunUntil(() => Player.Instance.GameChips == p.Chips);

            // the championship cell's Enter: seated at the championship's table with the table's buy, the player's own 300 chips untouched
            lock (Game.Server)
            {
                p.Chips = 300;
            }
            ChampionshipManager championships = ChampionshipManager.Instance;
            // Cleared so that the wait below sees the list this request brings, not an older one.
            championships.dailyChampionship = null;
            championships.ChampionshipList(1);
            Game.RunUntil(() => championships.dailyChampionship != null);
            ChampionshipCellView cell = Game.Make<ChampionshipCellView>("competition", "ChampionshipCellView");
            scene.Add(cell.gameObject);
            cell.info = championships.dailyChampionship.championshipInfos[0];
            // The countdown text fills in once the cell has taken in its info, so the button is
            // not pressed on an empty cell.
            Game.RunUntil(() => cell.countdown4.text != string.Empty);
            Game.Press(cell, "Button");
            Game.RunUntil(() => Game.Idle("Room") && RoomDataCenter.Instance.roomId.Value == daily.FieldId && RoomDataCenter.Instance.players.GetPlayerStatusInfo(p.UserId) != null);
            Assert.Equal(Config.RoomType.kRoomTypeChampionship, RoomManager.Instance.roomType);
            // The table's chips come from the championship, so the player's own 300 are untouched.
            Assert.Equal(300ul, p.Chips);
            // With 1 of 3 timeouts the box shows "1/3" and a back-to-game button.
            Game.Server.ChampionshipTimeout(p.UserId, 1, 3);
            Transform box = Box(PopupType.CompetitionTimeOutView, string.Format(LocalizeString.LocalizeStringKey("timeout_trust"), "1/3"));
            Assert.Equal(LocalizeString.LocalizeStringKey("back_game"), box.Find("Sure/Text").GetComponent<Text>().text);
            Close(box);
            // With 255 as the first count the box shows the leave-game message instead of a count;
            // it is removed through the manager rather than pressed.
            Game.Server.ChampionshipTimeout(p.UserId, 255, 3);
            box = Box(PopupType.CompetitionTimeOutView, LocalizeString.LocalizeStringKey("timeout_leave_game"));
            ChampionshipManager.Instance.RemoveTimeoutView();
            Game.RunUntil(() => box == null);

            // the winner, then out of the room to the championships
            GameObject top = new GameObject("TopLayer");
            scene.Add(top);
            Button leave = Button(top, "OutRoom");
            // The out-room button is wired into TopLayerButtons like the scene's, so pressing it
            // leaves the way a player would.
            Make<TopLayerButtons>(top, "Buttons", "outRoomButton", leave).gameObject.SetActive(true);
            lock (Game.Server)
            {
                Game.Server.FinishChampionship(daily.FieldId, p, other);
            }
            box = Box(PopupType.ChampionshipRankingView, string.Format(LocalizeString.LocalizeStringKey("championship_gameover_title2"), NumberFormatter.ValueToStringAddCommaMoney(daily.Fee * 2 * 50 / 100, true)));
            Assert.Equal(string.Format(LocalizeString.LocalizeStringKey("championship_gameover_title"), 1), box.Find("Title").GetComponent<Text>().text);
            Close(box);
            Game.RunUntil(() => Player.Instance.GameChips == p.Chips);
            leave.onClick.Invoke();
            Game.RunUntil(() => Game.Idle("Competition"));
            // The prize is added to the 300 untouched chips.
            Assert.Equal(300ul + daily.Fee * 2 * 50 / 100, p.Chips);
            Assert.False(ChampionshipManager.Instance.isChampionshipFinish);
        }

        [Fact]
        public void ProfilesOpenAndAnInteractionIsThrownOrTheStoreOffered()
        {
            GameServer.PlayerRecord p = GuestInRoom(5000, Config.RoomType.kRoomTypeBeginer, 1002);
            RoomManager.Instance.Sitdown(0, 0, RoomDataCenter.Instance.minBuyIn.Value);
            Game.RunUntil(() => Got(16393));
            Model.PlayerStatusInfo house = RoomDataCenter.Instance.players.GetPlayerStatusInfo(GameServer.Server.HouseUserId);
            // Returns no cells while the profile is closed, so the waits below can poll it safely.
            Func<InteractionController[]> cells = () => GameObject.Find("OtherPlayerView") == null ? new InteractionController[0] : GameObject.Find("OtherPlayerView").GetComponentsInChildren<InteractionController>();

            // no emoticons: a touched interaction closes the profile and offers the store
            Player.Instance.GameEmticons = 0;
            PlayerInfoManager.Instance.ShowPlayerInfoView(house);
            // The profile has one interaction cell per interaction id once it is built.
            Game.RunUntil(() => cells().Length == ChatMessageLayerManager.interactionIds.Length);
            Assert.Equal("House", GameObject.Find("OtherPlayerView").transform.Find("NickName").GetComponent<Text>().text);
            cells()[0].GetComponent<Button>().onClick.Invoke();
            // With no emoticons, a touch closes the profile and opens the buy tip instead of
            // sending.
            Game.RunUntil(() => GameObject.Find("BuyEmticonTip") != null && GameObject.Find("OtherPlayerView") == null);
            GameObject.Find("BuyEmticonTip").transform.Find("Sure").GetComponent<Button>().onClick.Invoke();
            Game.RunUntil(() => GameObject.Find("StoreView(Clone)") != null);
            Transform store = GameObject.Find("StoreView(Clone)").transform;
            Assert.True(store.Find("Props").gameObject.activeSelf, "the props tab");
            store.Find("Close").GetComponent<Button>().onClick.Invoke();

            // with one: it is thrown at the house, from my seat to its seat
            lock (Game.Server)
            {
                // Set on both the server's record and the client, so both the client and the
                // server allow the throw.
                p.Emticons = 1;
            }
            Player.Instance.GameEmticons = 1;
            PlayerInfoManager.Instance.ShowPlayerInfoView(house);
            Game.RunUntil(() => cells().Length == ChatMessageLayerManager.interactionIds.Length);
            // The cell whose message ends in "|3" is aimed at the house.
            InteractionController cell = cells().First(c => c.msg.EndsWith("|3"));
            Assert.Equal(house.userId, cell.uid);
            cell.GetComponent<Button>().onClick.Invoke();
            Game.RunUntil(() => Got(GameServer.Server.ChatCmd));
            Model.ChatInfo chat = (Model.ChatInfo)received.Last(r => r.Key == GameServer.Server.ChatCmd).Value;
            // The message sent carries the house's seat between the first field and the
            // interaction id.
            Assert.Equal("0|" + house.seatNo + "|3", chat.msg);
            Assert.Equal(house.userId, chat.targetId);
            // The throw spends my only emoticon.
            Assert.Equal(0, Player.Instance.GameEmticons);

            PlayerInfoManager.Instance.ShowSelfInfoView();
            Game.RunUntil(() => GameObject.Find("RoomSelfProfile(Clone)") != null);
        }
    }
}
