using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TexasHoldem.Tests
{
    /// <summary>The room jobs beside the hand itself: change room, quick bets, the hand shown, auto buy-in and removal, profiles and interactions.</summary>
    public class RoomJobTests : IDisposable
    {
        readonly List<KeyValuePair<ushort, object>> received = new List<KeyValuePair<ushort, object>>();
        readonly List<GameObject> scene = new List<GameObject>();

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
            PacketDataManager.Instance.SocketDataDecodeCompleteMethod -= Record;
            scene.ForEach(UnityEngine.Object.Destroy);
        }

        void Record(ushort cmd, object objectStruct)
        {
            received.Add(new KeyValuePair<ushort, object>(cmd, objectStruct));
        }

        bool Got(ushort cmd)
        {
            return received.Any(r => r.Key == cmd);
        }


        /// <summary>A new guest with these chips in the room (standing), with the room scene's players layer.</summary>
        GameServer.PlayerRecord GuestInRoom(ulong chips, Config.RoomType type, uint roomId)
        {
            GameServer.PlayerRecord p = Game.GuestInHall(chips);
            RoomManager.Instance.EnterRoom(type, roomId);
            Game.RunUntil(() => Game.Idle("Room") && RoomDataCenter.Instance.roomId.Value == roomId);
            GameObject players = new GameObject("PlayersLayer", typeof(RectTransform));
            players.AddComponent<PlayersLayerManager>();
            scene.Add(players);
            return p;
        }

        static void Deck(string cards)
        {
            lock (Game.Server)
            {
                Game.Server.StackedDeck = cards.Split(' ').Select(Card).ToList();
            }
        }

        static byte Card(string c)
        {
            return (byte)("dchs".IndexOf(c[1]) + 1 << 4 | "  23456789TJQKA".IndexOf(c[0]));
        }

        static void NextHand(uint roomId)
        {
            lock (Game.Server)
            {
                Game.Server.tables.Single(t => t.roomId == roomId).nextHand.Change(0, System.Threading.Timeout.Infinite);
            }
        }

        static bool MyTurn()
        {
            Model.ActionInfo info = ActionBoardManager.Instance.actionInfo;
            Model.PlayerStatusInfo me = RoomDataCenter.Instance.players.GetPlayerStatusInfo(Player.Instance.UserId);
            return info != null && me != null && info.timerNo == me.seatNo && info.avInfo.playerActionType < 5 && RoomManager.Instance.State == GameState.Playing;
        }

        /// <summary>A scene object (inactive until its serialized fields are set, as the scene file sets them).</summary>
        static T Make<T>(GameObject parent, string name, params object[] fields) where T : Component
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            if (parent != null)
            {
                go.transform.SetParent(parent.transform, false);
            }
            T component = go.AddComponent<T>();
            for (int i = 0; i < fields.Length; i += 2)
            {
                typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(component, fields[i + 1]);
            }
            return component;
        }

        static Button Button(GameObject parent, string name)
        {
            Button button = Make<Button>(parent, name);
            Make<Text>(button.gameObject, "Text").gameObject.SetActive(true);
            button.gameObject.SetActive(true);
            return button;
        }

        [Fact]
        public void ChangeRoomWhileSeatedAndWhenTheServerMovesMe()
        {
            GameServer.PlayerRecord p = GuestInRoom(5000, Config.RoomType.kRoomTypeBeginer, 1003);
            uint buyIn = RoomDataCenter.Instance.minBuyIn.Value;
            RoomManager.Instance.Sitdown(0, 0, buyIn);
            Game.RunUntil(() => Got(16393) && MyTurn());
            Assert.Equal(5000ul - buyIn, Player.Instance.GameChips);

            // entering another room folds my big blind and gives back the rest of my seat
            uint bigBlind = RoomDataCenter.Instance.blind.bigBlind;
            RoomManager.Instance.EnterRoom(Config.RoomType.kRoomTypePrimary, 1004);
            Game.RunUntil(() => Game.Idle("Room") && RoomDataCenter.Instance.roomId.Value == 1004);
            Assert.Equal(5000ul - bigBlind, Player.Instance.GameChips);
            Assert.False(Player.Instance.IsSitdown);

            // the server moves me on (16416 with the change flag): the room reloads in place with my chips
            bool reloaded = false;
            Action reload = () => reloaded = true;
            RoomEventSystem.Instance.reloadRoomHandler += reload;
            lock (Game.Server)
            {
                p.Chips = 7000;
                Game.Server.MoveTable(p.UserId, 1005);
            }
            Game.RunUntil(() => reloaded);
            RoomEventSystem.Instance.reloadRoomHandler -= reload;
            Assert.Equal(1005u, RoomDataCenter.Instance.roomId.Value);
            Assert.Equal("Room", SceneLoaderManager.Instance.currentSceneName);
            Assert.Equal(7000ul, Player.Instance.GameChips);
        }

        [Fact]
        public void QuickBetsOfBigBlindsRaiseByThem()
        {
            GuestInRoom(10000, Config.RoomType.kRoomTypePrimary, 1006);
            // the room scene's action board and quick bets
            GameObject board = new GameObject("ActionBoard");
            board.SetActive(false);
            scene.Add(board);
            Button raise = Button(board, "Raise");
            GameObject raiseView = new GameObject("RaiseView");
            raiseView.transform.SetParent(board.transform, false);
            Text raiseText = Make<Text>(raiseView, "Value");
            raiseText.gameObject.SetActive(true);
            ManualButtonsController manual = Make<ManualButtonsController>(board, "Manual", "raiseButton", raise, "raiseView", raiseView, "raiseText", raiseText);
            ActionBoardController controller = Make<ActionBoardController>(board, "Controller");
            foreach (KeyValuePair<string, Component> f in new Dictionary<string, Component> { { "manualButtonsController", manual },
                { "defaultButtonsController", Make<DefaultButtonsController>(board, "Default") }, { "autoButtonsController", Make<AutoButtonsController>(board, "Auto") },
                { "showHandCardController", Make<ShowHandCard>(board, "ShowHand") } })
            {
                typeof(ActionBoardController).GetField(f.Key, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(controller, f.Value);
                f.Value.gameObject.SetActive(true);
            }
            GameObject bg = new GameObject("Bg");
            Button[] bets = Enumerable.Range(1, 4).Select(i => Button(null, "BetButton" + i)).ToArray();
            QuickBet quick = Make<QuickBet>(board, "QuickBet", "bet_1", bets[0], "bet_2", bets[1], "bet_3", bets[2], "bet_4", bets[3], "bgImage", bg);
            controller.gameObject.SetActive(true);
            quick.gameObject.SetActive(true);
            board.SetActive(true);
            uint bigBlind = RoomDataCenter.Instance.blind.bigBlind;
            Assert.Equal(NumberFormatter.ValueToStringKMB(20 * bigBlind, 2), bets[2].GetComponentInChildren<Text>().text);

            uint buyIn = RoomDataCenter.Instance.minBuyIn.Value;
            RoomManager.Instance.Sitdown(0, 0, buyIn);
            Game.RunUntil(() => Got(16393) && MyTurn());
            Assert.True(quick.IsQuickBetShow(), "the quick bets show on my turn");
            bets[1].onClick.Invoke();
            Assert.Equal(NumberFormatter.ValueToStringIntKMB(5 * bigBlind, true), raiseText.text);
            Assert.True(raiseView.activeSelf);
            raise.onClick.Invoke();
            Assert.False(quick.IsQuickBetShow());
            Game.RunUntil(() => received.Any(r => r.Key == 16398 && ((Model.PlayerChipInInfo)r.Value).userId == Player.Instance.UserId));
            Model.PlayerChipInInfo mine = (Model.PlayerChipInInfo)received.Last(r => r.Key == 16398 && ((Model.PlayerChipInInfo)r.Value).userId == Player.Instance.UserId).Value;
            Assert.Equal((byte)Config.ChipInType.kChipInTypeRaise, mine.chipInType);
            Assert.Equal(5 * bigBlind, mine.chipInValue);

            // 50 big blinds are more than my seat: the raise goes all in
            Game.RunUntil(() => Got(16395) && MyTurn());
            bets[3].onClick.Invoke();
            Assert.Equal(NumberFormatter.ValueToStringIntKMB(buyIn - 6 * bigBlind, true), raiseText.text);
            raise.onClick.Invoke();
            Game.RunUntil(() => Got(16401));
        }

        [Fact]
        public void MyHandShownAfterAWinThenAutoBuyInThenRemovedWhenBroke()
        {
            // room 1001 is fresh: the house is dealer and small blind first, and folds to my big blind
            GameServer.PlayerRecord p = GuestInRoom(800, Config.RoomType.kRoomTypeBeginer, 1001);
            uint buyIn = RoomDataCenter.Instance.minBuyIn.Value;
            lock (Game.Server)
            {
                Game.Server.HouseFolds = true;
            }
            Deck("2c As 7d Ah Ad Kc 9s 4h 3d");
            RoomManager.Instance.Sitdown(0, 0, buyIn);
            Game.RunUntil(() => Got(16405) && Got(16403));
            Assert.True(ActionBoardManager.Instance.ShowHand);
            new GameObject().AddComponent<ShowHandCard>().TouchShowHandCard();
            Game.RunUntil(() => Got(16455));
            Model.ShowHandCardInfo shown = (Model.ShowHandCardInfo)received.Single(r => r.Key == 16455).Value;
            Assert.Equal(new[] { Player.Instance.UserId, Card("As"), Card("Ah") }, new[] { shown.userId, shown.card1, shown.card2 });
            Assert.False(ActionBoardManager.Instance.ShowHand);

            // all in and lost: my seat is bought in again from my chips
            lock (Game.Server)
            {
                Game.Server.HouseFolds = false;
            }
            Deck("2c As 7d Ah Ad Kc 9s 4h 3d");
            NextHand(1001);
            Game.RunUntil(MyTurn);
            ActionBoardManager.Instance.RequestChipIn(Config.ChipInType.kChipInTypeAllin);
            Game.RunUntil(() => Got(16495));
            Assert.Equal(buyIn, RoomDataCenter.Instance.players.GetPlayerStatusInfo(Player.Instance.UserId).BankRoll);
            Assert.Equal(800ul - 2 * buyIn, Player.Instance.GameChips);

            // lost again with no chips to buy in: I am taken off the table
            Deck("As 2c Ah 7d Ad Kc 9s 4h 3d");
            NextHand(1001);
            Game.RunUntil(MyTurn);
            ActionBoardManager.Instance.RequestChipIn(Config.ChipInType.kChipInTypeAllin);
            Game.RunUntil(() => Got(16426));
            Assert.Null(RoomDataCenter.Instance.players.GetPlayerStatusInfo(Player.Instance.UserId));
            Assert.NotNull(RoomDataCenter.Instance.players.GetPlayerStatusInfo(GameServer.Server.HouseUserId));
            Assert.Equal(0ul, Player.Instance.GameChips);
            Assert.False(ActionBoardManager.Instance.ShowQuickBet);
        }

        [Fact]
        public void ProfilesOpenAndAnInteractionIsThrownOrTheStoreOffered()
        {
            GameServer.PlayerRecord p = GuestInRoom(5000, Config.RoomType.kRoomTypeBeginer, 1002);
            RoomManager.Instance.Sitdown(0, 0, RoomDataCenter.Instance.minBuyIn.Value);
            Game.RunUntil(() => Got(16393));
            Model.PlayerStatusInfo house = RoomDataCenter.Instance.players.GetPlayerStatusInfo(GameServer.Server.HouseUserId);
            Func<InteractionController[]> cells = () => GameObject.Find("OtherPlayerView") == null ? new InteractionController[0] : GameObject.Find("OtherPlayerView").GetComponentsInChildren<InteractionController>();

            // no emoticons: a touched interaction closes the profile and offers the store
            Player.Instance.GameEmticons = 0;
            PlayerInfoManager.Instance.ShowPlayerInfoView(house);
            Game.RunUntil(() => cells().Length == ChatMessageLayerManager.interactionIds.Length);
            Assert.Equal("House", GameObject.Find("OtherPlayerView").transform.Find("NickName").GetComponent<Text>().text);
            cells()[0].GetComponent<Button>().onClick.Invoke();
            Game.RunUntil(() => GameObject.Find("BuyEmticonTip") != null && GameObject.Find("OtherPlayerView") == null);
            GameObject.Find("BuyEmticonTip").transform.Find("Sure").GetComponent<Button>().onClick.Invoke();
            Game.RunUntil(() => GameObject.Find("StoreView(Clone)") != null);
            Transform store = GameObject.Find("StoreView(Clone)").transform;
            Assert.True(store.Find("Props").gameObject.activeSelf, "the props tab");
            store.Find("Close").GetComponent<Button>().onClick.Invoke();

            // with one: it is thrown at the house, from my seat to its seat
            lock (Game.Server)
            {
                p.Emticons = 1;
            }
            Player.Instance.GameEmticons = 1;
            PlayerInfoManager.Instance.ShowPlayerInfoView(house);
            Game.RunUntil(() => cells().Length == ChatMessageLayerManager.interactionIds.Length);
            InteractionController cell = cells().First(c => c.msg.EndsWith("|3"));
            Assert.Equal(house.userId, cell.uid);
            cell.GetComponent<Button>().onClick.Invoke();
            Game.RunUntil(() => Got(GameServer.Server.ChatCmd));
            Model.ChatInfo chat = (Model.ChatInfo)received.Last(r => r.Key == GameServer.Server.ChatCmd).Value;
            Assert.Equal("0|" + house.seatNo + "|3", chat.msg);
            Assert.Equal(house.userId, chat.targetId);
            Assert.Equal(0, Player.Instance.GameEmticons);

            PlayerInfoManager.Instance.ShowSelfInfoView();
            Game.RunUntil(() => GameObject.Find("RoomSelfProfile(Clone)") != null);
        }
    }
}
