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
        /// <summary>A player logged in on the game socket with these chips, the slot managers listening.</summary>
        static GameServer.PlayerRecord Login(ulong chips)
        {
            GameServer.Server server = Game.Server;
            Player player = Singleton<Player>.Instance;
            bool online;
            lock (server.clients)
            {
                online = server.clients.Any(c => c.UserId == player.UserId && c.Connected);
            }
            if (player.UserId == 0 || !online || !server.players.ContainsKey(player.UserId))
            {
                GameServer.PlayerRecord fresh = server.NewPlayer();
                player.UserId = fresh.UserId;
                player.Token = fresh.Token;
                MonoBehaviorSingleton<SocketManager>.Instance.HttpLoginSuccese(GameServer.Server.Address, server.SocketPort.ToString());
                Game.RunUntil(() =>
                {
                    lock (server.clients)
                    {
                        return server.clients.Any(c => c.UserId == fresh.UserId);
                    }
                });
            }
            GameServer.PlayerRecord me = server.players[player.UserId];
            me.Chips = chips;
            player.GameChips = chips;
            System.Delegate listeners = Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod;
            if (listeners == null || !listeners.GetInvocationList().Any(d => d.Target == Singleton<SlotManager>.Instance))
            {
                Singleton<SlotManager>.Instance.InitSlotManager();
            }
            if (!Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod.GetInvocationList().Any(d => d.Target == Singleton<BigSlotManage>.Instance))
            {
                Singleton<BigSlotManage>.Instance.InitSlotManager();
            }
            return me;
        }

        /// <summary>The room's slot layer, the table's small blind and the seat.</summary>
        static SlotView OpenSlot(uint smallBlind, bool seated)
        {
            if (GameObject.Find("Canvas") == null)
            {
                new GameObject("Canvas", typeof(RectTransform));
            }
            if (GameObject.Find("Canvas/SlotLayer") == null)
            {
                new GameObject("SlotLayer", typeof(RectTransform)).transform.SetParent(GameObject.Find("Canvas").transform, false);
            }
            SlotManager manager = Singleton<SlotManager>.Instance;
            if (manager.slotMachine != null)
            {
                manager.slotMachine.GetComponent<SlotView>().CloseSlot();
                Engine.Step();
            }
            Singleton<RoomDataCenter>.Instance.blind.smallBlind = smallBlind;
            Singleton<Player>.Instance.IsSitdown = seated;
            manager.slotLevel = SlotLevel.Slot_Default;
            manager.ShowSlotView();
            Engine.RunUntil(() => manager.slotMachine != null, 5f);
            if (manager.slotMachine == null)
            {
                return null;
            }
            SlotView view = manager.slotMachine.GetComponent<SlotView>();
            Game.RunUntil(() => view.transform.Find("Machine/Reel3").childCount == 7);
            return view;
        }

        [Fact]
        public void SlotOpensWhenSeatedAtTheTablesBetLevel()
        {
            Login(100000);
            SlotView view = OpenSlot(200, true);
            Assert.True(view.transform.parent == GameObject.Find("Canvas/SlotLayer").transform);
            Assert.Equal(SlotLevel.Slot_Two_thousand, Singleton<SlotManager>.Instance.slotLevel);
            Assert.Equal("2,000", SlotTests.Find<Text>(view.gameObject, "Machine/Level/Text").text);
            view.CloseSlot();
            Game.RunUntil(() => !Singleton<SlotManager>.Instance.isOpen);
        }

        [Fact]
        public void SlotSpinsByTheLeverAndByTheAutoSpinAtTheChosenLevelThenShowsThePaytableAndCloses()
        {
            GameServer.Server server = Game.Server;
            GameServer.PlayerRecord me = Login(1000000);
            lock (server)
            {
                server.slotPots[0] = 200000;
            }
            SlotView view = OpenSlot(200, true);
            GameObject machine = view.gameObject;
            List<SlotResultInfo> results = new List<SlotResultInfo>();
            SlotManager.GetSlotResult count = info => results.Add(info);
            Singleton<SlotManager>.Instance.GetSlotResultHandle += count;

            SlotTests.Find<Button>(machine, "Machine/Level").onClick.Invoke();
            Assert.True(machine.transform.Find("Levels").gameObject.activeSelf);
            Engine.Step();
            Assert.Equal("200", SlotTests.Find<Text>(machine, "Levels/Level1/Bet").text);
            SlotTests.Find<Button>(machine, "Levels/Level1").onClick.Invoke();
            Assert.Equal(SlotLevel.Slot_Two_hundred, Singleton<SlotManager>.Instance.slotLevel);
            Assert.True(machine.transform.Find("Levels/Level1/Bar").gameObject.activeSelf);
            Assert.False(machine.transform.Find("Levels/Level2/Bar").gameObject.activeSelf);
            Assert.False(machine.transform.Find("Levels").gameObject.activeSelf);
            Assert.Equal("200", SlotTests.Find<Text>(machine, "Machine/Level/Text").text);

            GameObject lever = machine.transform.Find("Machine/Lever").gameObject;
            SlotTouchMove touch = lever.GetComponent<SlotTouchMove>();
            RectTransform leverRect = lever.GetComponent<RectTransform>();
            leverRect.anchoredPosition3D = new Vector3(0, -335, 0);
            UUIEventListener.Get(lever).onDragEnd(lever);
            Game.RunUntil(() => results.Count == 1 && touch.isRokerEnable, 15f);
            Assert.Equal(me.Chips, Singleton<Player>.Instance.GameChips);
            Assert.Equal(1000000UL - 200 + results[0].slotMoney, me.Chips);
            Assert.Equal(results[0].slotMoney > 0, machine.transform.Find("Award").gameObject.activeSelf);
            Assert.Equal(NumberFormatter.ValueToStringAddCommaMoney(server.slotPots[0]), SlotTests.Find<Text>(machine, "Machine/PotValue").text);
            Game.RunUntil(() => leverRect.anchoredPosition3D.y > -191f);

            Button auto = SlotTests.Find<Button>(machine, "Machine/AutoTen");
            auto.onClick.Invoke();
            Assert.Equal(LocalizeString.LocalizeStringKey("dialog_cancel"), auto.GetComponentInChildren<Text>().text);
            Game.RunUntil(() => results.Count == 3, 30f);
            auto.onClick.Invoke();
            Assert.Equal(LocalizeString.LocalizeStringKey("slot_start"), auto.GetComponentInChildren<Text>().text);
            Game.RunUntil(() => touch.isRokerEnable && !touch.isAutoTen, 15f);
            int spins = results.Count;
            Assert.InRange(spins, 3, 4);
            Engine.RunUntil(() => false, 3f);
            Assert.Equal(spins, results.Count);
            Assert.Equal(me.Chips, Singleton<Player>.Instance.GameChips);

            SlotTests.Find<Button>(machine, "Machine/Help").onClick.Invoke();
            Game.RunUntil(() => machine.transform.Find("Help/Rules").childCount == 9);
            Assert.False(machine.transform.Find("Machine").gameObject.activeSelf);
            string[] pays = machine.transform.Find("Help/Rules").GetComponentsInChildren<SlotRuleCell>().Select(c => c.desc.text).ToArray();
            Assert.Equal(new[] { "20,000", "10,000", "6,000", "2,000", "400", "100" }, pays.Skip(3));
            SlotTests.Find<Button>(machine, "Help/Box").onClick.Invoke();
            Assert.True(machine.transform.Find("Machine").gameObject.activeSelf);

            Singleton<SlotManager>.Instance.GetSlotResultHandle -= count;
            SlotTests.Find<Button>(machine, "Machine/Close").onClick.Invoke();
            Game.RunUntil(() => !Singleton<SlotManager>.Instance.isOpen && machine == null);
        }

        [Fact]
        public void BigSlotResumesFreeSpinsSpinsItsLinesAndKeepsItsMusicSwitches()
        {
            GameServer.Server server = Game.Server;
            GameServer.PlayerRecord me = Login(100000);
            BigSlotManage slot = Singleton<BigSlotManage>.Instance;
            List<BigSlotResultInfo> results = new List<BigSlotResultInfo>();
            int inits = 0;
            slot.GetIniResultHandle = info => inits++;
            slot.GetResultInfoHandle = info => results.Add(info);

            server.bigSlotPlays[me.UserId] = new GameServer.Server.BigSlotPlay { FreeTimes = 2, FreeLines = 5, FreeBuyIn = 200 };
            slot.SendIniBigSlot();
            Game.RunUntil(() => inits == 1);
            Assert.Equal(2, slot.freeTime);
            Assert.Equal(5, slot.LineNum);
            Assert.Equal(BigSlotBetType.BigSlot_Two_hundred, slot.BetType);
            Assert.Equal(200u, slot.buyIN);

            slot.freeFlag = 1;
            slot.SendPlayRequire();
            slot.SendPlayRequire();
            Game.RunUntil(() => results.Count == 2);
            Assert.Equal(100000UL + results[0].bonus + results[1].bonus, me.Chips);
            Assert.Equal(1, results[0].leftFreeTime);
            Assert.Equal(results[0].specialSymbolTimes, results[1].leftFreeTime);
            Assert.Equal(results[1].leftFreeTime + results[1].specialSymbolTimes == 0 ? 1 : 0, results[1].freeSummaryFlag);
            Assert.Equal(results[0].bonus + results[1].bonus, results[1].totalWonBonus);
            Assert.All(results, r => Assert.Equal(15, r.symbols.Length));

            GameObject summary = SlotTests.Load("BigSlotSummary", "bigslotsummary");
            summary.GetComponent<BigSlotSummary>().SetValue("2", 1500, null);
            Engine.Step();
            Assert.Equal("$1,500", SlotTests.Find<Text>(summary, "MoneyText/Award").text);
            Assert.Contains("2", SlotTests.Find<Text>(summary, "TotalFree").text);
            SlotTests.Find<Button>(summary, "Sure").onClick.Invoke();
            Assert.True(slot.isShowFlyMoney);

            server.bigSlotPlays[me.UserId] = new GameServer.Server.BigSlotPlay();
            me.Chips = 100000;
            Singleton<Player>.Instance.GameChips = 100000;
            slot.SendIniBigSlot();
            Game.RunUntil(() => inits == 2);
            Assert.Equal(0, slot.freeTime);
            Assert.Equal(9, slot.LineNum);
            Assert.Equal(BigSlotBetType.BigSlot_Twenty, slot.BetType);
            slot.LineNum = 10;
            Assert.Equal(1, slot.LineNum);
            slot.LineNum = 0;
            Assert.Equal(1, slot.LineNum);
            slot.LineNum = 3;
            slot.freeFlag = 0;
            slot.SendPlayRequire();
            Game.RunUntil(() => results.Count == 3);
            BigSlotResultInfo spin = results[2];
            Assert.Equal(0, spin.err);
            Assert.Equal(100000UL - 60 + spin.bonus, Singleton<Player>.Instance.GameChips);
            Assert.All(spin.lineDatas, l => Assert.InRange(l.line_id, 1, 3));
            Assert.Equal((int)slot.freeTime, spin.leftFreeTime + spin.specialSymbolTimes);

            slot.BetType = BigSlotBetType.BigSlot_TwoHundred_thousand;
            slot.SendPlayRequire();
            Game.RunUntil(() => slot.resultInfo.err != 0);
            Assert.Equal(3, results.Count);

            GameObject rules = SlotTests.Load("BigRuleView", "bigruleview");
            Engine.Step();
            Assert.True(rules.transform.Find("Rule01").gameObject.activeSelf);
            Assert.False(rules.transform.Find("Rule02").gameObject.activeSelf);
            Assert.Contains("5-20", SlotTests.Find<Text>(rules, "Rule01/FreeSpinsDesc").text);
            slot.isHasRuleView = true;
            SlotTests.Find<Button>(rules, "Close").onClick.Invoke();
            Assert.False(slot.isHasRuleView);

            GameObject music = SlotTests.Load("BigSlotMusicSetting", "bigslotmusicsetting");
            Engine.Step();
            Toggle bg = SlotTests.Find<Toggle>(music, "BgMusic");
            Toggle sfx = SlotTests.Find<Toggle>(music, "SFXMusic");
            int bgCalls = 0;
            slot.bgMusicDelegate = () => bgCalls++;
            bg.isOn = !bg.isOn;
            music.GetComponent<BigSlotMusicSetting>().ClickToggle(new BaseEventData { selectedObject = bg.gameObject });
            sfx.isOn = !sfx.isOn;
            music.GetComponent<BigSlotMusicSetting>().ClickToggle(new BaseEventData { selectedObject = sfx.gameObject });
            Assert.Equal(1, bgCalls);
            GameObject again = SlotTests.Load("BigSlotMusicSetting", "bigslotmusicsetting");
            Engine.Step();
            Assert.Equal(bg.isOn, SlotTests.Find<Toggle>(again, "BgMusic").isOn);
            Assert.Equal(sfx.isOn, SlotTests.Find<Toggle>(again, "SFXMusic").isOn);
            Assert.Equal(!sfx.isOn, GameCache.ReadSetting<bool>(GameSettingType.BigSlotSFXMusic));
            Object.Destroy(music);
            Object.Destroy(again);
            slot.GetIniResultHandle = null;
            slot.GetResultInfoHandle = null;
        }

        [Fact]
        public void BigSlotWeeklyWinnersAreRankedByTheirWinnings()
        {
            GameServer.Server server = Game.Server;
            GameServer.PlayerRecord me = Login(100000);
            GameServer.PlayerRecord other = server.NewPlayer();
            server.bigSlotPlays[me.UserId] = new GameServer.Server.BigSlotPlay { WeekWon = 5000 };
            server.bigSlotPlays[other.UserId] = new GameServer.Server.BigSlotPlay { WeekWon = 90000000 };

            GameObject view = SlotTests.Load("BigRankView", "bigrankview");
            Game.RunUntil(() => view.transform.Find("RankingListView/Content").childCount >= 2);
            BigSlotRankCell[] cells = view.GetComponentsInChildren<BigSlotRankCell>();
            Engine.Step();
            Assert.Equal(other.NickName, SlotTests.Find<Text>(cells[0].gameObject, "PlayerName").text);
            Assert.Equal("90,000,000", SlotTests.Find<Text>(cells[0].gameObject, "AwardMoney").text);
            Assert.True(cells[0].transform.Find("RankFlag").gameObject.activeSelf);
            int mine = System.Array.FindIndex(cells, c => c.userData.uID == me.UserId);
            Assert.True(mine > 0);
            Assert.Equal(mine + 1, cells[mine].userData.rank);
            Object.Destroy(view);
        }

        [Fact]
        public void SlotRankingPopupListsPlayersAwardsPointsAndRulesAndTheBigSlotActivityShowsItsPointTable()
        {
            GameServer.Server server = Game.Server;
            PopupCanvas canvas = SlotTests.Canvas();
            GameServer.PlayerRecord me = Login(100000);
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
            Assert.Contains(canvas.GetComponentsInChildren<SlotMachineRankingCell>(), c => c.playerNameTxt.text == me.NickName && c.awardTxt.text == "100,000");
            Game.RunUntil(() => popup.transform.Find("Awards/Content").childCount == 10);
            SlotMachineRankingAwardCell first = popup.transform.Find("Awards/Content").GetChild(0).GetComponent<SlotMachineRankingAwardCell>();
            Assert.Equal("1", SlotTests.Find<Text>(first.gameObject, "Ranking").text);
            Assert.Equal(NumberFormatter.ValueToStringAddCommaMoney(200000UL, true), SlotTests.Find<Text>(first.gameObject, "Award1").text);

            SlotMachineRankingRules tabs = popup.GetComponent<SlotMachineRankingRules>();
            tabs.PointsViewBtnChange();
            Game.RunUntil(() => popup.transform.Find("Points/Content").childCount == 10);
            Assert.False(popup.transform.Find("Awards").gameObject.activeSelf);
            Assert.Equal("600", popup.transform.Find("Points/Content").GetChild(0).GetComponent<SlotMachineRankingPointListCell>().desc.text);
            tabs.RulesViewBtnChange();
            Assert.Equal(LocalizeString.LocalizeStringKey("slot_machine_ranking_activity_rules1"), SlotTests.Find<Text>(popup, "Rules/Rule1").text);
            tabs.CloseBtnClick();
            Game.RunUntil(() => popup == null);

            BigSlotRankActivityManager activity = Singleton<BigSlotRankActivityManager>.Instance;
            activity.pointsList.Clear();
            activity.pointsList.Add(new BigSlotRankItemModel.PointsModel { high = 1, low = 1, point = 500 });
            activity.pointsList.Add(new BigSlotRankItemModel.PointsModel { high = 2, low = 10, point = 100 });
            GameObject page = SlotTests.Load("BigSlotRankingRule", "bigslotrankingrule");
            Game.RunUntil(() => page.transform.Find("RuleViews/Points").childCount == 2);
            BigSlotRankActivityPointsCell[] rows = page.GetComponentsInChildren<BigSlotRankActivityPointsCell>();
            Assert.Equal("2-10", SlotTests.Find<Text>(rows[1].gameObject, "Ranking").text);
            Assert.Equal("100", SlotTests.Find<Text>(rows[1].gameObject, "Point").text);
            Object.Destroy(page);
        }
    }
}
