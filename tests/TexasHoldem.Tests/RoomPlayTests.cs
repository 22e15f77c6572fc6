/*
 * Plays whole room jobs through RoomManager and ActionBoardManager: the room list from the hall,
 * quick start, sitting, standing and leaving, a full hand to showdown, and the preselected and
 * all-in actions. Each test logs in a guest, enters a room, and waits through Game.RunUntil on the
 * packet commands recorded in `received` and on the client's state. The constructor stretches the
 * server's next-hand delay so each test sees one hand, and Dispose unhooks the recorder and
 * destroys the table layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace TexasHoldem.Tests
{
    /// <summary>The room jobs through RoomManager and ActionBoardManager, from the hall of a guest login.</summary>
    public class RoomPlayTests : IDisposable
    {
        /// <summary>
        /// Only the command of each decoded packet, in arrival order; these tests look only at
        /// which packets arrived, not at their contents.
        /// </summary>
        readonly List<ushort> received = new List<ushort>();
        /// <summary>
        /// Made by Table only in tests that sit, so Dispose checks for null.
        /// </summary>
        GameObject table;

        public RoomPlayTests()
        {
            PacketDataManager.Instance.SocketDataDecodeCompleteMethod += Record;
            lock (Game.Server)
            {
                // A ten-minute delay (600000 ms), so no second hand begins during a test.
                Game.Server.NextHandDelayMs = 600000;
            }
        }

        public void Dispose()
        {
            PacketDataManager.Instance.SocketDataDecodeCompleteMethod -= Record;
            if (table != null)
            {
                UnityEngine.Object.Destroy(table);
            }
        }

        void Record(ushort cmd, object objectStruct)
        {
            received.Add(cmd);
        }


        /// <summary>The room scene's table layer that seats the players (the scene itself is empty here).</summary>
        void Table()
        {
            // The layer that seats players in the view; made with a RectTransform as in the room
            // scene.
            table = new GameObject("PlayersLayer", typeof(RectTransform));
            table.AddComponent<PlayersLayerManager>();
        }

        static byte Card(string c)
        {
            // Same encoding as RoomJobTests.Card: (suit place + 1) << 4 | rank place, e.g. "Ah"
            // gives 2 << 4 | 14 = 46.
            return (byte)("dchs".IndexOf(c[1]) + 1 << 4 | "  23456789TJQKA".IndexOf(c[0]));
        }

        static bool MyTurn()
        {
            Model.ActionInfo info = ActionBoardManager.Instance.actionInfo;
            Model.PlayerStatusInfo me = RoomDataCenter.Instance.players.GetPlayerStatusInfo(Player.Instance.UserId);
            // True only when my seat holds the timer with an action type below 5 in a Playing
            // room; false before any action info or seat.
            return info != null && me != null && info.timerNo == me.seatNo && info.avInfo.playerActionType < 5 && RoomManager.Instance.State == GameState.Playing;
        }

        [Fact]
        public void RoomListArrivesAtLoginSortedSearchedAndFiltered()
        {
            Game.GuestInHall(5000);
            // The negative id sort gives descending room ids, which the assertion checks against
            // the list sorted again.
            List<Model.Room> rooms = RoomListManager.Instance.GetRoomBySort(Config.RoomType.kRoomTypeBeginer, Config.RoomListSort.kRoomListIdNegative);
            Assert.Equal(rooms.Select(r => r.roomId).OrderByDescending(id => id), rooms.Select(r => r.roomId));
            Assert.Equal(1001u, RoomListManager.Instance.SearchRooms("1001").Single().roomId);
            // A search with no match returns null, not an empty list.
            Assert.Null(RoomListManager.Instance.SearchRooms("1oo1"));
            RoomListManager.Instance.ChangeRoomListSetting((Config.RoomListSetting)9, false);
            // After this setting only rooms 1001 and 1002 of the beginner type remain.
            Assert.Equal(new uint[] { 1001, 1002 }, RoomListManager.Instance.GetRoomsWithType(Config.RoomType.kRoomTypeBeginer).Select(r => r.roomId).OrderBy(id => id));
            RoomListManager.Instance.ChangeRoomListSetting(Config.RoomListSetting.kRoomListHideTypeShowEmpty, true);
            // GetRoomsWithType can return null, so ?? swaps in an empty list and the check passes
            // when no room is shown.
            Assert.All(RoomListManager.Instance.GetRoomsWithType(Config.RoomType.kRoomTypeBeginer) ?? new List<Model.Room>(), r => Assert.NotEqual(0u, r.currentPlayerCounts));
            // Restores the list settings so the other tests see every room.
            RoomListManager.Instance.InitSettingValue();

            // a room closed by the next push (a later login) is no longer found
            GameServer.Server.Table closed;
            lock (Game.Server)
            {
                closed = Game.Server.tables.Find(t => t.roomId == 1003);
                Game.Server.tables.Remove(closed);
            }
            // The second login brings a room list pushed without 1003.
            Game.GuestInHall(5000);
            lock (Game.Server)
            {
                // The table goes back at index 2, so later tests find room 1003 again.
                Game.Server.tables.Insert(2, closed);
            }
            Game.RunUntil(() => RoomListManager.Instance.SearchRooms("1003").Count == 0);
        }

        /// <summary>The text of the tip shown (NormalTipMessage), or empty.</summary>
        static string Tip()
        {
            GameObject msg = GameObject.Find("NormalTipMessage/Msg");
            // Empty when no tip is shown, so a wait can compare it with a text.
            return msg == null ? string.Empty : msg.GetComponent<UnityEngine.UI.Text>().text;
        }

        [Fact]
        public void QuickStartSitStandAndLeaveToTheRoomList()
        {
            GameServer.PlayerRecord p = Game.GuestInHall(10);
            RoomManager.Instance.QuickStart();
            // A condition that is already true runs a single pass, letting the refused QuickStart
            // take effect.
            Game.RunUntil(() => true);
            Assert.True(Game.Idle("Hall"), "too few chips: no room");

            // enough for the client's check, less than any table's minimum buy: the server's error brings back the hall and its tip
            p.Chips = 300;
            // The client's own chips are set too, since the client checks them before asking the
            // server.
            Player.Instance.GameChips = 300;
            RoomManager.Instance.QuickStart();
            Game.RunUntil(() => Game.Idle("Hall") && Tip() == LocalizeString.LocalizeStringKey("quick_start_error"));

            p.Chips = 5000;
            Player.Instance.GameChips = 5000;
            RoomManager.Instance.QuickStart();
            Game.RunUntil(() => Game.Idle("Room"));
            Assert.NotEqual(0u, RoomDataCenter.Instance.roomId.Value);
            uint minBuyIn = RoomDataCenter.Instance.minBuyIn.Value;
            uint bigBlind = RoomDataCenter.Instance.blind.bigBlind;
            Assert.True(minBuyIn <= 5000);

            Table();
            RoomManager.Instance.Sitdown(0, 0, minBuyIn);
            Game.RunUntil(() => Player.Instance.IsSitdown);
            // the hand may have begun in the same frame: the blind is then out of the bank roll
            Assert.InRange(RoomDataCenter.Instance.players.GetPlayerStatusInfo(Player.Instance.UserId).BankRoll, minBuyIn - bigBlind, minBuyIn);
            Assert.Equal(5000ul - minBuyIn, Player.Instance.GameChips);
            Game.RunUntil(() => received.Contains(16393));
            // The house's seat is taken, so the server's answer shows the seat-taken tip.
            RoomManager.Instance.Sitdown(0, RoomDataCenter.Instance.players.GetPlayerStatusInfo(GameServer.Server.HouseUserId).seatNo, minBuyIn);
            Game.RunUntil(() => Tip() == LocalizeString.LocalizeStringKey("sitdown_seat_has_person"));

            // standing up in the hand folds it: the big blind is lost
            RoomManager.Instance.Standup();
            Game.RunUntil(() => !Player.Instance.IsSitdown);
            Assert.Null(RoomDataCenter.Instance.players.GetPlayerStatusInfo(Player.Instance.UserId));
            // The seat's chips come back less the lost big blind, e.g. 5000 - 20 = 4980 with a big
            // blind of 20.
            Assert.Equal(5000ul - bigBlind, Player.Instance.GameChips);

            RoomManager.Instance.EnterRoom(Config.RoomType.kRoomTypeBeginer, 1002);
            Game.RunUntil(() => Game.Idle("Room") && RoomDataCenter.Instance.roomId.Value == 1002);
            // ExecuteOutRoom leaves straight to the room list; standing up earlier means no chips
            // change.
            RoomManager.Instance.ExecuteOutRoom();
            Game.RunUntil(() => Game.Idle("Roomlist"));
            Assert.Equal(5000ul - bigBlind, Player.Instance.GameChips);
        }

        [Fact]
        public void AHandFromTheDealToTheShowdownAndTheClearedTable()
        {
            Game.GuestInHall(1000);
            RoomManager.Instance.EnterRoom(Config.RoomType.kRoomTypeBeginer, 1001);
            Game.RunUntil(() => Game.Idle("Room"));
            Table();
            lock (Game.Server)
            {
                // the house is the dealer and small blind: house 2c 7d, me As Ah, board Ad Kc 9s 4h 3d
                Game.Server.StackedDeck = new[] { "2c", "As", "7d", "Ah", "Ad", "Kc", "9s", "4h", "3d" }.Select(Card).ToList();
            }
            Config.PokerType shownType = 0;
            // The type is captured at CompareCard because it is reset to 0 by the end of the hand,
            // as the last assertion shows.
            RoomManager.Instance.gameStateChangeHandler += state =>
            {
                if (state == GameState.CompareCard)
                {
                    shownType = PokerTypeCalculate.Instance.PokerType;
                }
            };
            uint bankRoll = RoomDataCenter.Instance.minBuyIn.Value;
            RoomManager.Instance.Sitdown(0, 0, bankRoll);
            Game.RunUntil(() => received.Contains(16393));
            Assert.Equal(GameState.Playing, RoomManager.Instance.State);
            // The card flag reads 1 once my two cards are dealt, as asserted here.
            Assert.Equal(1, RoomDataCenter.Instance.handCards.cardFlag);
            uint bigBlind = RoomDataCenter.Instance.blind.bigBlind;

            // preflop the house calls and I raise to five big blinds, the house calls; then I check to the river
            Game.RunUntil(MyTurn);
            // The house has called, so the preflop offers me a check.
            Assert.Equal((byte)Config.BoardActionType.kBoardActionTypeCheck, ActionBoardManager.Instance.actionInfo.avInfo.playerActionType);
            ActionBoardManager.Instance.chipInValue = 4 * bigBlind;
            ActionBoardManager.Instance.RequestChipIn(Config.ChipInType.kChipInTypeRaise);
            // Three more streets: the flop, the turn and the river. Each waits for its card packet
            // (16395 to 16397) beyond the count taken before it, and then for my turn.
            for (int street = 0; street < 3; street++)
            {
                int cards = received.Count(c => c >= 16395 && c <= 16397);
                Game.RunUntil(() => received.Count(c => c >= 16395 && c <= 16397) > cards && MyTurn());
                ActionBoardManager.Instance.RequestChipIn(Config.ChipInType.kChipInTypeCheck);
            }
            Game.RunUntil(() => RoomManager.Instance.State == GameState.Over);
            // Ad on the board with my As Ah gives three aces.
            Assert.Equal(Config.PokerType.kPokerTypeThreeOfKind, shownType);
            Model.CompareCardTypePlayerInfo mine = RoomLayoutManager.Instance.compareCardTypeInfo.players.Single(x => x.userId == Player.Instance.UserId);
            Assert.True(Model.CompareCardTypePlayerInfo.IsWiner(mine));
            WinEffectResetText win = null;
            Game.RunUntil(() => (win = UnityEngine.Object.FindObjectOfType<WinEffectResetText>()) != null);
            Assert.Equal(Utility.CardTypeName(shownType), win.CardType.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal(bankRoll + 5 * bigBlind, RoomDataCenter.Instance.players.GetPlayerStatusInfo(Player.Instance.UserId).BankRoll);
            // Once the hand is over, the table state, its bets and the calculated type are all
            // cleared.
            Assert.Equal(0, RoomDataCenter.Instance.state.Value);
            Assert.Empty(RoomDataCenter.Instance.bets.betData);
            Assert.Equal((Config.PokerType)0, PokerTypeCalculate.Instance.PokerType);
        }

        [Fact]
        public void APreSelectedCheckOrFoldFiresOnMyTurnAndAllInSendsMyStack()
        {
            Game.GuestInHall(1000);
            RoomManager.Instance.EnterRoom(Config.RoomType.kRoomTypeBeginer, 1003);
            Game.RunUntil(() => Game.Idle("Room"));
            Table();
            uint bankRoll = RoomDataCenter.Instance.minBuyIn.Value;
            RoomManager.Instance.Sitdown(0, 0, bankRoll);
            Game.RunUntil(MyTurn);
            ActionBoardManager.Instance.RequestChipIn(Config.ChipInType.kChipInTypeCheck);

            // after the flop I act first: the check-or-fold selected while waiting checks for me
            ActionBoardManager.Instance.autoType = Config.AutoChipInType.kAutoChipInTypeCheckOrFold;
            Game.RunUntil(() => received.Contains(16396) && MyTurn());
            // The preselection fires once and then resets to none.
            Assert.Equal(Config.AutoChipInType.kAutoChipInTypeNull, ActionBoardManager.Instance.autoType);
            // Only the big blind has left the seat, so the auto action was a check, not a fold.
            Assert.Equal(bankRoll - RoomDataCenter.Instance.blind.bigBlind, RoomDataCenter.Instance.players.GetPlayerStatusInfo(Player.Instance.UserId).BankRoll);

            // all-in on the turn: the board is run out and the hand shown down
            ActionBoardManager.Instance.RequestChipIn(Config.ChipInType.kChipInTypeAllin);
            Game.RunUntil(() => received.Contains(16401) && RoomManager.Instance.State == GameState.Over);
            Model.CompareCardTypeInfo result = RoomLayoutManager.Instance.compareCardTypeInfo;
            // Both hands are shown, since each has a nonzero first card.
            Assert.Equal(2, result.players.Count(x => x.card1 != 0));
            // The pots total twice my bank roll: both seats put in a whole minimum buy-in, since
            // the house also sat with it.
            Assert.Equal(2ul * bankRoll, result.pools.Aggregate(0ul, (a, b) => a + b));
        }
    }
}
