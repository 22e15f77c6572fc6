/*
 * Drives the slot views through the running game and its local server. The facts cover the small
 * slot seated in a room, with its levels, lever, auto spin and pay table. They cover the big
 * slot's free spins, paid spins, line-count limits, refused bets, summary, rules, music switches
 * and line colours. They also cover the ranking views of both slots, with the popups that open one
 * another. Server state such as pots, plays, points and the random source is set directly before
 * each request, and each wait runs the game loop until its condition holds.
 */
using System.Collections.Generic;
using System.Linq;
using Model;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace TexasHoldem.Tests
{
    public class SlotViewTests
    {
        /// <summary>The room's slot layer and the slot opened on it.</summary>
        static SlotView OpenSlot()
        {
            // The slot is placed under Canvas/SlotLayer, so both objects are made when missing.
            if (GameObject.Find("Canvas") == null)
            {
                new GameObject("Canvas", typeof(RectTransform));
            }
            if (GameObject.Find("Canvas/SlotLayer") == null)
            {
                new GameObject("SlotLayer", typeof(RectTransform)).transform.SetParent(GameObject.Find("Canvas").transform, false);
            }
            SlotManager manager = Singleton<SlotManager>.Instance;
            // A slot left open by an earlier fact is closed, and one frame runs so that it is gone
            // before a new one opens.
            if (manager.slotMachine != null)
            {
                manager.slotMachine.GetComponent<SlotView>().CloseSlot();
                Engine.Step();
            }
            // The level is reset to default before opening; the first fact shows that it then
            // takes the table's level.
            manager.slotLevel = SlotLevel.Slot_Default;
            manager.ShowSlotView();
            // Waits at most five seconds; if the open is refused, slotMachine stays null and the
            // method returns null.
            Engine.RunUntil(() => manager.slotMachine != null, 5f);
            if (manager.slotMachine == null)
            {
                return null;
            }
            SlotView view = manager.slotMachine.GetComponent<SlotView>();
            // Returns only once the third reel holds its seven cells, so the cells exist before
            // any fact reads them.
            Game.RunUntil(() => view.transform.Find("Machine/Reel3").childCount == 7);
            return view;
        }

        [Fact]
        public void SlotOpensWhenSeatedAtTheTablesBetLevel()
        {
            Game.GuestInHall(100000);
            // A small blind of 200 gives the 2,000 level checked below.
            Singleton<RoomDataCenter>.Instance.blind.smallBlind = 200;
            Singleton<Player>.Instance.IsSitdown = true;
            SlotView view = OpenSlot();
            Assert.True(view.transform.parent == GameObject.Find("Canvas/SlotLayer").transform);
            Assert.Equal(SlotLevel.Slot_Two_thousand, Singleton<SlotManager>.Instance.slotLevel);
            Assert.Equal("2,000", SlotTests.Find<Text>(view.gameObject, "Machine/Level/Text").text);
            // each cell's type is the symbol that it shows
            Assert.All(view.GetComponentsInChildren<SlotCell>(), c => Assert.Same(view.sprites[c.slotType - 1], c.GetComponent<Image>().sprite));
            view.CloseSlot();
            Game.RunUntil(() => !Singleton<SlotManager>.Instance.isOpen);
        }

        [Fact]
        public void SlotSpinsInARoomByTheLeverAndByTheAutoSpinAtTheChosenLevelThenShowsThePaytableAndCloses()
        {
            GameServer.Server server = Game.Server;
            GameServer.PlayerRecord me = Game.GuestInHall(1000000);
            // Enters room 1007 through the client, so the slot sees a real table and seat.
            RoomManager.Instance.EnterRoom(Config.RoomType.kRoomTypeIntermediate, 1007);
            Game.RunUntil(() => Game.Idle("Room") && RoomDataCenter.Instance.roomId.Value == 1007);
            // A players layer with its manager is put in the scene before sitting, and it is
            // destroyed at the end.
            GameObject players = new GameObject("PlayersLayer", typeof(RectTransform));
            players.AddComponent<PlayersLayerManager>();
            RoomManager.Instance.Sitdown(0, 0, RoomDataCenter.Instance.minBuyIn.Value);
            Game.RunUntil(() => Player.Instance.IsSitdown);
            // The chips left after the buy-in are the base for the spin accounting below.
            ulong chips = me.Chips;
            lock (server)
            {
                // Sets the first pot so that its shown value can be checked after the spin.
                server.slotPots[0] = 200000;
            }
            SlotView view = OpenSlot();
            GameObject machine = view.gameObject;
            List<SlotResultInfo> results = new List<SlotResultInfo>();
            SlotManager.GetSlotResult count = info => results.Add(info);
            Singleton<SlotManager>.Instance.GetSlotResultHandle += count;

            // The level button opens the Levels panel, and one step lets the panel fill its bet
            // texts.
            SlotTests.Find<Button>(machine, "Machine/Level").onClick.Invoke();
            Assert.True(machine.transform.Find("Levels").gameObject.activeSelf);
            Engine.Step();
            Assert.Equal("200", SlotTests.Find<Text>(machine, "Levels/Level1/Bet").text);
            // Picking level 1 sets the 200 level, marks only its bar and closes the panel.
            SlotTests.Find<Button>(machine, "Levels/Level1").onClick.Invoke();
            Assert.Equal(SlotLevel.Slot_Two_hundred, Singleton<SlotManager>.Instance.slotLevel);
            Assert.True(machine.transform.Find("Levels/Level1/Bar").gameObject.activeSelf);
            Assert.False(machine.transform.Find("Levels/Level2/Bar").gameObject.activeSelf);
            Assert.False(machine.transform.Find("Levels").gameObject.activeSelf);
            Assert.Equal("200", SlotTests.Find<Text>(machine, "Machine/Level/Text").text);

            GameObject lever = machine.transform.Find("Machine/Lever").gameObject;
            SlotTouchMove touch = lever.GetComponent<SlotTouchMove>();
            RectTransform leverRect = lever.GetComponent<RectTransform>();
            // Pulling the lever down to y −335 and ending the drag starts a spin.
            leverRect.anchoredPosition3D = new Vector3(0, -335, 0);
            UUIEventListener.Get(lever).onDragEnd(lever);
            // Waits up to 15 seconds for the result and for the lever to be usable again.
            Game.RunUntil(() => results.Count == 1 && touch.isRokerEnable, 15f);
            Assert.Equal(me.Chips, Singleton<Player>.Instance.GameChips);
            // A spin at this level costs 200, and any win is added: chips − 200 + slotMoney.
            Assert.Equal(chips - 200 + results[0].slotMoney, me.Chips);
            Assert.Equal(results[0].slotMoney > 0, machine.transform.Find("Award").gameObject.activeSelf);
            Assert.Equal(NumberFormatter.ValueToStringAddCommaMoney(server.slotPots[0]), SlotTests.Find<Text>(machine, "Machine/PotValue").text);
            // The lever springs back above y −191 before the next spin.
            Game.RunUntil(() => leverRect.anchoredPosition3D.y > -191f);

            Button auto = SlotTests.Find<Button>(machine, "Machine/AutoTen");
            auto.onClick.Invoke();
            // While auto spin runs, its button reads as a cancel.
            Assert.Equal(LocalizeString.LocalizeStringKey("dialog_cancel"), auto.GetComponentInChildren<Text>().text);
            Game.RunUntil(() => results.Count == 3, 30f);
            auto.onClick.Invoke();
            Assert.Equal(LocalizeString.LocalizeStringKey("slot_start"), auto.GetComponentInChildren<Text>().text);
            Game.RunUntil(() => touch.isRokerEnable && !touch.isAutoTen, 15f);
            int spins = results.Count;
            // A spin already sent when the cancel lands still finishes, so three or four results
            // are counted.
            Assert.InRange(spins, 3, 4);
            // Runs the game for three seconds with no end condition, to show that no more spins
            // come.
            Engine.RunUntil(() => false, 3f);
            Assert.Equal(spins, results.Count);
            Assert.Equal(me.Chips, Singleton<Player>.Instance.GameChips);

            // a cancel in the wait between two auto spins sends no further spin
            auto.onClick.Invoke();
            // Restarts auto spin and waits for its next result with the finish count at 21, which
            // is the gap before the next auto spin.
            Game.RunUntil(() => results.Count == spins + 1 && view.animationFinishTimes == 21, 15f);
            // A cancel in this gap must send nothing more, so the count stays one above spins.
            auto.onClick.Invoke();
            Engine.RunUntil(() => false, 3f);
            Assert.Equal(spins + 1, results.Count);
            Assert.True(touch.isRokerEnable && !touch.isAutoTen);
            Assert.Equal(me.Chips, Singleton<Player>.Instance.GameChips);

            SlotTests.Find<Button>(machine, "Machine/Help").onClick.Invoke();
            // Help hides the machine and builds nine rule rows, of which the last six carry the
            // payouts.
            Game.RunUntil(() => machine.transform.Find("Help/Rules").childCount == 9);
            Assert.False(machine.transform.Find("Machine").gameObject.activeSelf);
            string[] pays = machine.transform.Find("Help/Rules").GetComponentsInChildren<SlotRuleCell>().Select(c => c.desc.text).ToArray();
            Assert.Equal(new[] { "20,000", "10,000", "6,000", "2,000", "400", "100" }, pays.Skip(3));
            SlotTests.Find<Button>(machine, "Help/Box").onClick.Invoke();
            Assert.True(machine.transform.Find("Machine").gameObject.activeSelf);

            Singleton<SlotManager>.Instance.GetSlotResultHandle -= count;
            SlotTests.Find<Button>(machine, "Machine/Close").onClick.Invoke();
            // Close destroys the machine, and Unity's null check on the destroyed object ends the
            // wait.
            Game.RunUntil(() => !Singleton<SlotManager>.Instance.isOpen && machine == null);
            Object.Destroy(players);
        }

        [Fact]
        public void BigSlotResumesFreeSpinsSpinsItsLinesAndKeepsItsMusicSwitches()
        {
            GameServer.Server server = Game.Server;
            GameServer.PlayerRecord me = Game.GuestInHall(100000);
            BigSlotManage slot = Singleton<BigSlotManage>.Instance;
            List<BigSlotResultInfo> results = new List<BigSlotResultInfo>();
            int inits = 0;
            slot.GetIniResultHandle = info => inits++;
            slot.GetResultInfoHandle = info => results.Add(info);

            // A stored play with free spins left makes the init resume them: two spins on five
            // lines at a 200 buy-in.
            server.bigSlotPlays[me.UserId] = new GameServer.Server.BigSlotPlay { FreeTimes = 2, FreeLines = 5, FreeBuyIn = 200 };
            slot.SendIniBigSlot();
            Game.RunUntil(() => inits == 1);
            Assert.Equal(2, slot.freeTime);
            Assert.Equal(5, slot.LineNum);
            Assert.Equal(BigSlotBetType.BigSlot_Two_hundred, slot.BetType);
            Assert.Equal(200u, slot.buyIN);

            // freeFlag 1 asks for free spins, so these two requests cost no chips and only add
            // their bonuses.
            slot.freeFlag = 1;
            slot.SendPlayRequire();
            slot.SendPlayRequire();
            Game.RunUntil(() => results.Count == 2);
            Assert.Equal(100000UL + results[0].bonus + results[1].bonus, me.Chips);
            Assert.Equal(1, results[0].leftFreeTime);
            // The second free spin starts from the one left after the first, plus any spins that
            // the first spin's special symbols won.
            Assert.Equal(results[0].specialSymbolTimes, results[1].leftFreeTime);
            // The summary flag is 1 only when no spins remain and none were won.
            Assert.Equal(results[1].leftFreeTime + results[1].specialSymbolTimes == 0 ? 1 : 0, results[1].freeSummaryFlag);
            Assert.Equal(results[0].bonus + results[1].bonus, results[1].totalWonBonus);
            // Five reels of three rows give 15 symbols.
            Assert.All(results, r => Assert.Equal(15, r.symbols.Length));

            GameObject summary = SlotTests.Load("BigSlotSummary", "bigslotsummary");
            // 1500 shows as $1,500, and the free count appears in the total text.
            summary.GetComponent<BigSlotSummary>().SetValue("2", 1500, null);
            Engine.Step();
            Assert.Equal("$1,500", SlotTests.Find<Text>(summary, "MoneyText/Award").text);
            Assert.Contains("2", SlotTests.Find<Text>(summary, "TotalFree").text);
            SlotTests.Find<Button>(summary, "Sure").onClick.Invoke();
            // Confirming the summary starts the flying money.
            Assert.True(slot.isShowFlyMoney);

            // A fresh play and a reset to 100000 chips start a paid round: no free spins, nine
            // lines and the 20 bet.
            server.bigSlotPlays[me.UserId] = new GameServer.Server.BigSlotPlay();
            me.Chips = 100000;
            Singleton<Player>.Instance.GameChips = 100000;
            slot.SendIniBigSlot();
            Game.RunUntil(() => inits == 2);
            Assert.Equal(0, slot.freeTime);
            Assert.Equal(9, slot.LineNum);
            Assert.Equal(BigSlotBetType.BigSlot_Twenty, slot.BetType);
            // an init whose one entry has no free spins left starts the slot as one with none
            slot.BetType = BigSlotBetType.BigSlot_Two;
            // The handler is called directly with one free entry whose free count is left at its
            // default, so the bet type goes back to 20 and the init handler still fires.
            slot.FreshIniResultInfo(new BigSlotIniResultInfo { slotFreeDatas = { new BigSlotFreeSubData { line_num = 5, buyIn = 200 } } });
            Assert.Equal(3, inits);
            Assert.Equal(BigSlotBetType.BigSlot_Twenty, slot.BetType);
            slot.LineNum = 10;
            // Line counts outside the range fall back to 1, so both 10 and 0 give 1.
            Assert.Equal(1, slot.LineNum);
            slot.LineNum = 0;
            Assert.Equal(1, slot.LineNum);
            slot.LineNum = 3;
            slot.freeFlag = 0;
            // A paid spin on three lines at the 20 bet costs 3 × 20 = 60.
            slot.SendPlayRequire();
            Game.RunUntil(() => results.Count == 3);
            BigSlotResultInfo spin = results[2];
            Assert.Equal(0, spin.err);
            Assert.Equal(100000UL - 60 + spin.bonus, Singleton<Player>.Instance.GameChips);
            // Only the chosen lines, 1 to 3, can pay.
            Assert.All(spin.lineDatas, l => Assert.InRange(l.line_id, 1, 3));
            // freeTime after the spin equals the spins left plus any that the spin won.
            Assert.Equal((int)slot.freeTime, spin.leftFreeTime + spin.specialSymbolTimes);

            slot.BetType = BigSlotBetType.BigSlot_TwoHundred_thousand;
            // A 200,000 bet is above the player's chips, so the server returns an error and the
            // result handler is not called.
            slot.SendPlayRequire();
            Game.RunUntil(() => slot.resultInfo.err != 0);
            Assert.Equal(3, results.Count);

            GameObject rules = SlotTests.Load("BigRuleView", "bigruleview");
            Engine.Step();
            // The first rule page is the one shown, and it carries the 5-20 free spins text.
            Assert.True(rules.transform.Find("Rule01").gameObject.activeSelf);
            Assert.False(rules.transform.Find("Rule02").gameObject.activeSelf);
            Assert.Contains("5-20", SlotTests.Find<Text>(rules, "Rule01/FreeSpinsDesc").text);
            slot.isHasRuleView = true;
            // Closing the rules clears the flag that marks the view as open.
            SlotTests.Find<Button>(rules, "Close").onClick.Invoke();
            Assert.False(slot.isHasRuleView);

            GameObject music = SlotTests.Load("BigSlotMusicSetting", "bigslotmusicsetting");
            Engine.Step();
            Toggle bg = SlotTests.Find<Toggle>(music, "BgMusic");
            Toggle sfx = SlotTests.Find<Toggle>(music, "SFXMusic");
            int bgCalls = 0;
            slot.bgMusicDelegate = () => bgCalls++;
            // Each toggle is flipped and its click trigger fired by hand; only the background one
            // calls bgMusicDelegate.
            bg.isOn = !bg.isOn;
            bg.GetComponent<EventTrigger>().OnPointerClick(new PointerEventData { selectedObject = bg.gameObject });
            sfx.isOn = !sfx.isOn;
            sfx.GetComponent<EventTrigger>().OnPointerClick(new PointerEventData { selectedObject = sfx.gameObject });
            Assert.Equal(1, bgCalls);
            // A second copy reads the saved switches and shows the same states; the stored SFX
            // setting is the opposite of the toggle.
            GameObject again = SlotTests.Load("BigSlotMusicSetting", "bigslotmusicsetting");
            Engine.Step();
            Assert.Equal(bg.isOn, SlotTests.Find<Toggle>(again, "BgMusic").isOn);
            Assert.Equal(sfx.isOn, SlotTests.Find<Toggle>(again, "SFXMusic").isOn);
            Assert.Equal(!sfx.isOn, GameCache.ReadSetting<bool>(GameSettingType.BigSlotSFXMusic));
            Object.Destroy(music);
            Object.Destroy(again);
            // The handlers are cleared so that later facts set their own.
            slot.GetIniResultHandle = null;
            slot.GetResultInfoHandle = null;
        }

        /// <summary>The big slot's draws, in the order the stand-in draws them (reel by reel, top row first).</summary>
        class Draws : System.Random
        {
            /// <summary>
            /// Values in the order in which they will be drawn.
            /// </summary>
            readonly Queue<int> draws;

            public Draws(params int[] values)
            {
                draws = new Queue<int>(values);
            }

            /// <summary>
            /// Ignores maxValue and returns the next queued value; only this overload is replaced,
            /// and an empty queue throws.
            /// </summary>
            public override int Next(int maxValue)
            {
                return draws.Dequeue();
            }
        }

        [Fact]
        public void BigSlotLeadingWildsPayTheHigherOfTheWildsAloneAndTheSymbolTheyStandFor()
        {
            GameServer.Server server = Game.Server;
            Game.GuestInHall(100000);
            BigSlotManage slot = Singleton<BigSlotManage>.Instance;
            BigSlotResultInfo result = null;
            slot.GetResultInfoHandle = info => result = info;
            // the middle row, line 1: wild (70) wild wild 1 (0) 2 (10); three wilds pay 100, four 1s at a line bet of 2 pay 16
            server.slotRandom = new Draws(30, 70, 30, 40, 70, 40, 50, 70, 50, 60, 0, 60, 30, 10, 30);
            slot.freeFlag = 0;
            slot.LineNum = 1;
            slot.BetType = BigSlotBetType.BigSlot_Two;
            slot.SendPlayRequire();
            Game.RunUntil(() => result != null);
            // The normal random source is put back before the asserts run.
            server.slotRandom = new System.Random();
            slot.GetResultInfoHandle = null;
            // The three wilds' 100 beats the 16 paid for four 1s, so the line pays 100 with three
            // hits.
            Assert.Equal(100u, result.bonus);
            Assert.Equal(3, result.lineDatas.Single().hit_num);
        }

        [Fact]
        public void BigSlotLinesTakeTheColoursThatTheLoginCached()
        {
            Game.GuestInHall(100000);
            BigSlotManage slot = Singleton<BigSlotManage>.Instance;
            GameObject line = new GameObject("Line", typeof(RectTransform));
            for (int i = 1; i <= 5; i++)
            {
                // Five frames named Frame01 to Frame05 are what BigSlotLine colours.
                new GameObject("Frame0" + i, typeof(RectTransform), typeof(Image)).transform.SetParent(line.transform, false);
            }
            slot.loadColorDateHandle = line.AddComponent<BigSlotLine>().SetColor;
            Game.RunUntil(() =>
            {
                // LoadColorData is called on every loop pass until all colorNum colours are held.
                slot.LoadColorData();
                return slot.colors.Count == BigSlotManage.colorNum;
            });
            Image frame = line.transform.Find("Frame05").GetComponent<Image>();
            // Frame05 takes the first colour, which is not plain white.
            Assert.Equal(slot.colors[0].color, frame.color);
            Assert.NotEqual(Color.white, frame.color);
            slot.loadColorDateHandle = null;
            Object.Destroy(line);
        }

        [Fact]
        public void BigSlotWeeklyWinnersAreRankedByTheirWinnings()
        {
            GameServer.Server server = Game.Server;
            GameServer.PlayerRecord me = Game.GuestInHall(100000);
            GameServer.PlayerRecord other = server.NewPlayer();
            server.bigSlotPlays[me.UserId] = new GameServer.Server.BigSlotPlay { WeekWon = 5000 };
            // Weekly winnings of 5000 and 90000000 must put the other player first.
            server.bigSlotPlays[other.UserId] = new GameServer.Server.BigSlotPlay { WeekWon = 90000000 };

            GameObject view = SlotTests.Load("BigRankView", "bigrankview");
            Game.RunUntil(() => view.transform.Find("RankingListView/Content").childCount >= 2);
            BigSlotRankCell[] cells = view.GetComponentsInChildren<BigSlotRankCell>();
            Engine.Step();
            Assert.Equal(other.NickName, SlotTests.Find<Text>(cells[0].gameObject, "PlayerName").text);
            Assert.Equal("90,000,000", SlotTests.Find<Text>(cells[0].gameObject, "AwardMoney").text);
            Assert.True(cells[0].transform.Find("RankFlag").gameObject.activeSelf);
            int mine = System.Array.FindIndex(cells, c => c.userData.uID == me.UserId);
            // The player sits below first place, and the rank is the one-based position in the
            // list.
            Assert.True(mine > 0);
            Assert.Equal(mine + 1, cells[mine].userData.rank);
            Object.Destroy(view);
        }

        [Fact]
        public void SlotRankingPopupListsPlayersAndItsTabsShowAwardsPointsAndRulesAndItCloses()
        {
            GameServer.Server server = Game.Server;
            PopupCanvas canvas = SlotTests.Canvas();
            GameServer.PlayerRecord me = Game.GuestInHall(100000);
            // The player's points are set before the client asks for the ranking info.
            server.slotRankPointsOf[me.UserId] = new long[] { 100000, 0, 0, 0 };
            SlotMachineRankingManager ranking = Singleton<SlotMachineRankingManager>.Instance;
            MonoBehaviorSingleton<AMFManager>.Instance.SlotMachineRankingInfo();
            Game.RunUntil(() => ranking.awardList.Count == 40);
            Assert.Equal(100000, ranking.userPoint);

            PopupInfo info = new PopupInfo();
            info.type = PopupType.SlotMachineRanking;
            info.isQueue = false;
            SlotMachineRankingManager.ShowSlotMachineRankingView(info);
            Game.RunUntil(() => canvas.GetComponentsInChildren<SlotMachineRankingCell>().Length > 0);
            GameObject popup = canvas.GetComponentInChildren<SlotMachineRankingRules>().gameObject;
            // One cell shows this player, with the points formatted as 100,000.
            Assert.Contains(canvas.GetComponentsInChildren<SlotMachineRankingCell>(), c => c.playerNameTxt.text == me.NickName && c.awardTxt.text == "100,000");
            // The award tab shows ten rows, the first being rank 1 with 200000 as money.
            Game.RunUntil(() => popup.transform.Find("Awards/Content").childCount == 10);
            SlotMachineRankingAwardCell first = popup.transform.Find("Awards/Content").GetChild(0).GetComponent<SlotMachineRankingAwardCell>();
            Assert.Equal("1", SlotTests.Find<Text>(first.gameObject, "Ranking").text);
            Assert.Equal(NumberFormatter.ValueToStringAddCommaMoney(200000UL, true), SlotTests.Find<Text>(first.gameObject, "Award1").text);

            SlotTests.Find<Button>(popup, "Tabs/Points").onClick.Invoke();
            Game.RunUntil(() => popup.transform.Find("Points/Content").childCount == 10);
            Assert.False(popup.transform.Find("Awards").gameObject.activeSelf);
            // The first row of the points tab reads 600.
            Assert.Equal("600", popup.transform.Find("Points/Content").GetChild(0).GetComponent<SlotMachineRankingPointListCell>().desc.text);
            SlotTests.Find<Button>(popup, "Tabs/Rules").onClick.Invoke();
            // Each tab hides the one shown before it; going back to awards hides the rules.
            Assert.False(popup.transform.Find("Points").gameObject.activeSelf);
            Assert.Equal(LocalizeString.LocalizeStringKey("slot_machine_ranking_activity_rules1"), SlotTests.Find<Text>(popup, "Rules/Rule1").text);
            SlotTests.Find<Button>(popup, "Tabs/Awards").onClick.Invoke();
            Assert.True(popup.transform.Find("Awards").gameObject.activeSelf);
            Assert.False(popup.transform.Find("Rules").gameObject.activeSelf);
            SlotTests.Find<Button>(popup, "Close").onClick.Invoke();
            // Close destroys the popup.
            Game.RunUntil(() => popup == null);
        }

        static T Shown<T>() where T : Component
        {
            T found = null;
            // Polls each frame until an object of type T is in the scene, then returns it.
            Game.RunUntil(() => (found = Object.FindObjectOfType<T>()) != null);
            return found;
        }

        /// <summary>The big slot's screen opens its weekly winners (PopupType.BigSlotRank); the rest goes through the views' buttons.</summary>
        static BigRankView OpenWinners()
        {
            PopupInfo info = new PopupInfo();
            info.type = PopupType.BigSlotRank;
            info.isQueue = false;
            // The popup may only show in the big slot scene, which the calling fact has loaded.
            info.ResetApplyScenes_OnlyInBigSlot();
            Singleton<PopupsManager>.Instance.Add(info);
            BigRankView winners = Shown<BigRankView>();
            // Returns once the change button is active, so the caller can click it.
            Game.RunUntil(() => winners.ChangeBtn.gameObject.activeSelf);
            return winners;
        }

        [Fact]
        public void BigSlotRankingShowsTheServersPointsInItsViewsAndTheirButtonsOpenEachOtherTheActivityAndThePointTable()
        {
            GameServer.Server server = Game.Server;
            // Opens activity 29 on the server with 3600, so that the client can find the big slot
            // ranking activity.
            server.OpenActivity(29, 3600);
            GameServer.PlayerRecord me = Game.GuestInHall(100000);
            GameServer.PlayerRecord other = server.NewPlayer();
            server.bigSlotPlays[me.UserId] = new GameServer.Server.BigSlotPlay { Points = 750 };
            server.bigSlotPlays[other.UserId] = new GameServer.Server.BigSlotPlay { Points = 9000, WeekWon = 5000 };
            BigSlotRankActivityManager activity = Singleton<BigSlotRankActivityManager>.Instance;
            // Asks for the activities and waits until the ranking activity is known.
            ActivityManager.Instance.ReqActivities();
            Game.RunUntil(() => activity.haveBigSlotRankingActivity);
            // Loads the big slot scene and a popup canvas, where the winners popup can open.
            SceneLoaderManager.LoadNoTaskOnlyScene(SceneLoaderManager.bigSlotSceneName);
            Game.RunUntil(() => Game.Idle(SceneLoaderManager.bigSlotSceneName));
            SlotTests.Canvas();

            // The change button swaps the winners view for the ranking view.
            OpenWinners().ChangeBtn.onClick.Invoke();
            BigSlotRankSlotRanking ranking = Shown<BigSlotRankSlotRanking>();
            string points = LocalizeString.LocalizeStringKey("big_slot_ranking_activity_points") + ": ";
            Game.RunUntil(() => ranking.MyPointsTxt.text == points + "750");
            Assert.Null(Object.FindObjectOfType<BigRankView>());
            Assert.Equal(750, activity.userPoint);
            // The pot text is the server's ranking bonus formatted as money.
            Assert.Equal(NumberFormatter.ValueToStringAddCommaMoney(server.bigSlotRankBonus, true), ranking.PotTxt.text);
            Game.RunUntil(() => ranking.GetComponentsInChildren<BigSlotRankSlotRankingCell>().Length == 2);
            // Rows come highest points first.
            Assert.Equal(new[] { points + "9,000", points + "750" }, ranking.GetComponentsInChildren<BigSlotRankSlotRankingCell>().Select(c => c.PointTxt.text));

            // help: the activity centre on the ranking's page, which shows the list and asks for a fresh one
            server.bigSlotPlays[me.UserId].Points = 800;
            // Points set to 800 before the click can only appear on the page if it asks the server
            // again.
            SlotTests.Find<Button>(ranking.gameObject, "Help").onClick.Invoke();
            BigSlotRankingScrollView page = Shown<BigSlotRankingScrollView>();
            Game.RunUntil(() => ranking == null && page.GetComponentsInChildren<RankingCell>().Length == 2 && SlotTests.Find<Text>(page.GetComponentsInChildren<RankingCell>()[1].gameObject, "Points").text == "800");
            OpenWinners().ChangeBtn.onClick.Invoke();
            ranking = Shown<BigSlotRankSlotRanking>();
            // Change on the ranking reopens the winners view, which is then removed.
            SlotTests.Find<Button>(ranking.gameObject, "Change").onClick.Invoke();
            Singleton<PopupsManager>.Instance.Remove(Shown<BigRankView>().gameObject);
            Game.RunUntil(() => ranking == null);

            // the page's rules button: the rules over the activity centre, whose point table opens at once; each closes
            SlotTests.Find<Button>(page.transform.parent.gameObject, "RuleBtn").onClick.Invoke();
            GameObject rules = Shown<BigSlotRankingActivityRule>().gameObject;
            Game.RunUntil(() => rules.transform.Find("RuleViews/Points").childCount == 2);
            // The second points row covers places 2-10.
            Assert.Equal("2-10", SlotTests.Find<Text>(rules.GetComponentsInChildren<BigSlotRankActivityPointsCell>()[1].gameObject, "Ranking").text);
            SlotTests.Find<Button>(rules, "PointTable").onClick.Invoke();
            GameObject table = null;
            // The point table opens as a clone, and its title is filled later, so the next wait is
            // for the text to be non-empty.
            Game.RunUntil(() => (table = GameObject.Find("BigSlotRankingPointTable(Clone)")) != null);
            Game.RunUntil(() => SlotTests.Find<Text>(table, "Title").text != string.Empty);
            Assert.Equal(LocalizeString.LocalizeStringKey("big_slot_ranking_activity_table"), SlotTests.Find<Text>(table, "Title").text);
            SlotTests.Find<Button>(table, "Close").onClick.Invoke();
            SlotTests.Find<Button>(rules, "Back").onClick.Invoke();
            // Closing the table and backing out of the rules destroys both.
            Game.RunUntil(() => table == null && rules == null);
            // The activity centre is removed by hand through the popups manager.
            Singleton<PopupsManager>.Instance.Remove(Object.FindObjectOfType<Activity>().gameObject);
        }
    }
}
