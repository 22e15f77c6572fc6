/*
 * Drives the client's activity centre, recharge, Christmas, challenge, guess-cards and jackpot
 * views end to end against the shared test server. Each test starts with InHall and then sets
 * server state by opening or ending activities, pushing recharge results or adding jackpot
 * winners. It runs frames through Game.RunUntil until the client shows that state, checks texts,
 * lists and flags, presses buttons, and closes what it opened. xUnit makes a new instance per
 * test, so the logged-in player lives in a static field and carries over from test to test.
 */
using System.Linq;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TexasHoldem.Tests
{
    /// <summary>The activity centre, its pages and popups, the challenge, the guess-cards ranking and the jackpot popup.</summary>
    public class ActivityJobTests
    {
        /// <summary>
        /// Kept across tests only while the server still lists a client with its user id.
        /// </summary>
        static PlayerRecord me;

        /// <summary>A player logged in on the game socket, in the hall, with a popup canvas and no open activity.</summary>
        static PlayerRecord InHall()
        {
            GameServer.Server s = Game.Server;
            // A new player is made and logged in only when there is none yet or the server has
            // lost its client, for instance after PacketRecorder's Dispose has disconnected the
            // socket.
            if (me == null || !s.clients.Any(c => c.UserId == me.UserId))
            {
                me = s.NewPlayer();
                Player.Instance.UserId = me.UserId;
                Player.Instance.Token = me.Token;
                // The managers are initialised before the socket login, and the wait below ends
                // once the server counts this user among its clients.
                ActivityManager.Instance.Init();
                ChristmasActivityManager.Instance.Init();
                ChristmasRechargeManager.Instance.Init();
                ChallengeManager.Instance.Init();
                JackpotManager.Instance.Init();
                SocketManager.Instance.HttpLoginSuccese(GameServer.Server.Address, s.SocketPort.ToString());
                Game.RunUntil(() => s.clients.Any(c => c.UserId == me.UserId));
            }
            // Made only when none is found, so later calls reuse the first canvas.
            if (Object.FindObjectOfType<PopupCanvas>() == null)
            {
                new GameObject("PopupCanvas", typeof(RectTransform)).AddComponent<PopupCanvas>();
            }
            // Called with "Hall" on every test, so each one starts from the hall's popup state.
            PopupsManager.Instance.ChangeSceneClear("Hall");
            // Taken under the server's lock, as every direct change to the server's collections in
            // these tests is. After this only the activities a test opens are listed.
            lock (s)
            {
                s.activities.Clear();
            }
            return me;
        }

        /// <summary>
        /// Runs frames until an object of type T exists and returns it. The test fails after
        /// RunUntil's default of 10 seconds.
        /// </summary>
        static T Shown<T>() where T : Component
        {
            T found = null;
            Game.RunUntil(() => (found = Object.FindObjectOfType<T>()) != null);
            return found;
        }

        /// <summary>
        /// Opens each id on the server for 3600 s, asks for the common activities and waits until
        /// the centre's page group is active. With no ids it shows whatever the server already
        /// lists.
        /// </summary>
        static Activity OpenCentre(params int[] ids)
        {
            foreach (int id in ids)
            {
                Game.Server.OpenActivity(id, 3600);
            }
            ActivityManager.Instance.ShowCommonActivitys();
            Activity centre = Shown<Activity>();
            Game.RunUntil(() => centre.PageGroup.activeSelf);
            return centre;
        }

        /// <summary>
        /// Waits until no Activity is left, so the next OpenCentre finds the new centre and not the
        /// closing one.
        /// </summary>
        static void Close(Activity centre)
        {
            Game.Press(centre, "BackBtn");
            Game.RunUntil(() => Object.FindObjectOfType<Activity>() == null);
        }

        /// <summary>
        /// Throws if the path or its Text component is missing.
        /// </summary>
        static string TextAt(Component root, string path)
        {
            return root.transform.Find(path).GetComponent<Text>().text;
        }

        [Fact]
        public void CentreShowsOnePagePerActivityInOrderWithDotsTurnsAndCloses()
        {
            InHall();
            Activity centre = OpenCentre(27, 3, 28);
            Transform pages = centre.PageGroup.transform;
            // Ids 27, 3 and 28 give exactly three pages in the order asserted below. On the first
            // page the first dot is lit and the left arrow is hidden.
            Assert.Equal(3, pages.childCount);
            Assert.NotNull(pages.GetChild(0).GetComponent<ChristmasRecharge>());
            Assert.NotNull(pages.GetChild(1).GetComponent<RechargePromotion>());
            Assert.NotNull(pages.GetChild(2).GetComponent<ChristmasActivity>());
            Assert.True(centre.pointNode[0].GetComponent<Toggle>().isOn);
            Assert.False(centre.turnLeftPageBtn.gameObject.activeSelf);
            Game.Press(centre, "TurnRight");
            Game.RunUntil(() => centre.pointNode[1].GetComponent<Toggle>().isOn);
            Assert.True(centre.turnLeftPageBtn.gameObject.activeSelf);
            Game.Press(centre, "TurnLeft");
            Game.RunUntil(() => centre.pointNode[0].GetComponent<Toggle>().isOn);
            Close(centre);
            // After the centre closes, a fresh request must still raise ActivityRefreshDelegate.
            // The handler is removed afterwards so later refreshes do not run this closure.
            bool refreshed = false;
            ActivityManager.ActivityRefresh onRefresh = () => refreshed = true;
            ActivityManager.Instance.ActivityRefreshDelegate += onRefresh;
            ActivityManager.Instance.ReqActivities();
            Game.RunUntil(() => refreshed);
            ActivityManager.Instance.ActivityRefreshDelegate -= onRefresh;
            Assert.Equal(3, ActivityManager.Instance.allVisibleActivitys.Count);

            // InHall has cleared the server's activities, so HavntActivity shows instead of a
            // centre, and its Sure leaves neither popup.
            InHall();
            ActivityManager.Instance.ShowCommonActivitys();
            Shown<HavntActivity>().Sure();
            Game.RunUntil(() => Object.FindObjectOfType<Activity>() == null && Object.FindObjectOfType<HavntActivity>() == null);
        }

        [Fact]
        public void TwoActivitiesOfAKindShowTheCentreOnce()
        {
            InHall();
            // the order keeps one of two first recharges
            Activity centre = OpenCentre(28, 28);
            // Both openings of id 28 are on the server, yet the centre builds a single page.
            Assert.Equal(1, centre.PageGroup.transform.childCount);
            Close(centre);
            // each one's page loaded: the centre is shown once, a dot a listed activity
            InHall();
            centre = OpenCentre(29, 29);
            // A second of frames passes before the dots in PointGroup are counted.
            Engine.Run(1f);
            Assert.Equal(2, centre.PointGroup.transform.childCount);
            Close(centre);
        }

        [Fact]
        public void CentreOpensWithTheDoubleRechargeAndEasterPages()
        {
            InHall();
            Activity centre = OpenCentre(33, 32);
            // Only the names of instantiated children, which end in "(Clone)", are compared after
            // sorting. Their order and any other RectTransforms inside the pages do not matter.
            Assert.Equal(new[] { "DoubleRecharge(Clone)", "HappyEaster(Clone)" }, centre.PageGroup.GetComponentsInChildren<RectTransform>().Select(t => t.name).Where(n => n.EndsWith("(Clone)")).OrderBy(n => n));
            Close(centre);
        }

        [Fact]
        public void AnEndedActivityLeavesAndARechargeResultReachesTheRechargeManagers()
        {
            PlayerRecord p = InHall();
            // isPay 0 marks a non-paying player. The recharge result must turn it to 1, and the
            // test sets it back to 0 at its end.
            Player.Instance.UserEx.isPay = 0;
            Game.Server.OpenActivity(27, 3600);
            Game.Server.OpenActivity(28, 3600);
            Game.Server.OpenActivity(7, 3600);
            ActivityManager.Instance.ReqActivities();
            Game.RunUntil(() => ActivityManager.Instance.commonActivitys.Any(a => a.id == 27));
            // Id 7 lands among the special activities, not the common ones.
            Assert.Contains(ActivityManager.Instance.specialActivitys, a => a.id == 7);

            // The test sends no further request, and the wait ends once the client's common list
            // no longer has 27.
            Game.Server.EndActivity(27);
            Game.RunUntil(() => !ActivityManager.Instance.commonActivitys.Any(a => a.id == 27));

            Game.Server.RechargeResult(p.UserId, "{\"data\":{\"gamemoney\":\"5000\",\"order_one_free_active\":\"1\",\"order_one_free_active_times\":\"1\",\"order_one_free_active_award\":\"2000\"}}");
            ChristmasRechargeAward award = Shown<ChristmasRechargeAward>();
            // The ChristmasRechargeAward popup is shown and the manager's rechargeChips equals the
            // result's gamemoney of 5000.
            Assert.Equal(5000, ChristmasRechargeManager.Instance.rechargeChips);
            // three recharges and one free award: two more to go, the recharge's chips in the text
            Game.RunUntil(() => award.AwardDetails2.text != string.Empty);
            Assert.Equal("You got <b>$5,000</b>. Recharge <b>2</b> more times to get <b>$5,000</b> free!", award.AwardDetails2.text);
            // The same result takes id 7 out of the special activities and sets isPay to 1.
            Assert.DoesNotContain(ActivityManager.Instance.specialActivitys, a => a.id == 7);
            Assert.Equal(1, Player.Instance.UserEx.isPay);
            // the first recharge's chest: its awards in their box, closed by its button
            Transform first = Game.Shown("FirstRechargeAward");
            // The Msg text starts with the localized extra-chips line for 50,000, followed by a
            // newline.
            Assert.StartsWith(string.Format(LocalizeString.LocalizeStringKey("first_recharge_extra_chips"), NumberFormatter.ValueToStringAddCommaMoney(50000, true)) + "\n", first.Find("Msg").GetComponent<Text>().text);
            Game.Press(first, "Sure");
            // A destroyed Unity object compares equal to null, so this wait ends once the box is
            // gone.
            Game.RunUntil(() => first == null);
            // RechargeAgain closes the award and opens the store, and the store is then closed
            // with its own button.
            Game.Press(award, "RechargeAgain");
            Game.RunUntil(() => award == null && GameObject.Find("StoreView(Clone)") != null);
            Game.Press(GameObject.Find("StoreView(Clone)").transform, "Close");
            Player.Instance.UserEx.isPay = 0;
        }

        [Fact]
        public void TheActivityListComesInTheServersKeyOrderAndCountsDownFromItsTime()
        {
            InHall();
            Game.Server.OpenActivity(3, 3600);
            Game.Server.OpenActivity(28, 7200);
            System.Collections.IDictionary data = null;
            // Keeps the "data" map of the mobiActivityStatus response. Any other method leaves
            // data as it was.
            AMFManager.AmfCallbackDelegateMethod cb = (c, m, d) => data = m == "mobiActivityStatus" ? (System.Collections.IDictionary)((System.Collections.IDictionary)d)["data"] : data;
            AMFManager.Instance.AmfCallbackDelegate += cb;
            ActivityManager.Instance.ReqActivities();
            Game.RunUntil(() => data != null);
            AMFManager.Instance.AmfCallbackDelegate -= cb;
            // The decoded maps keep the server's key order: "time" before "activtiys", and each
            // activity's fields in the listed order.
            Assert.Equal(new[] { "time", "activtiys" }, data.Keys.Cast<string>());
            Assert.Equal(new[] { "id", "start_time", "end_time", "min", "max", "type", "start_at" }, ((System.Collections.IDictionary)((System.Collections.IList)data["activtiys"])[0]).Keys.Cast<string>());
            // Id 28 was opened for 7200 s, so the countdown sits between 7190 and 7200, which
            // leaves room for the seconds the request takes.
            Assert.InRange(ChristmasRechargeManager.Instance.abm.LeftTime, 7190, 7200);
        }

        [Fact]
        public void AnEndedActivityIsGoneFromTheNextList()
        {
            InHall();
            Game.Server.OpenActivity(3, 3600);
            // Id 33 stays open for one second. After two seconds of frames, only id 3 is in the
            // list the centre then asks for.
            Game.Server.OpenActivity(33, 1);
            Engine.Run(2f);
            Activity centre = OpenCentre();
            Assert.Equal(1, centre.PageGroup.transform.childCount);
            Close(centre);
        }

        [Fact]
        public void TheBigSlotRankingsTimeLeftFollowsTheServersEndHoweverOftenTheCentreOpens()
        {
            InHall();
            // The end time comes back from the server as a string. The left time is checked to
            // within one second of end minus Server.Now, after opening the centre twice and
            // running four seconds.
            long end = long.Parse((string)Game.Server.OpenActivity(29, 600)["end_time"]);
            Close(OpenCentre());
            Close(OpenCentre());
            Engine.Run(4f);
            Assert.InRange(BigSlotRankActivityManager.Instance.abm.LeftTime, end - GameServer.Server.Now - 1, end - GameServer.Server.Now + 1);
        }

        [Fact]
        public void RechargePromotionPageShowsItsRangeAndDates()
        {
            InHall();
            // its type a number as the other fields come: a double
            Game.Server.OpenActivity(3, 3600)["type"] = 1.0;
            Activity centre = OpenCentre();
            RechargePromotion page = centre.PageGroup.GetComponentInChildren<RechargePromotion>();
            // The test waits for the date text before reading the range and the manager's start
            // value.
            Game.RunUntil(() => TextAt(page, "ActivityDate") != string.Empty);
            // The range runs from 0.1 to 0.5 in NumberFormatter's percent format.
            Assert.Equal("+" + NumberFormatter.ValueToStringWithPercent(0.1f) + "~" + NumberFormatter.ValueToStringWithPercent(0.5f), TextAt(page, "PromotionArea"));
            Assert.Equal(100000, ActivityManager.Instance.rechargePromotionManager.startRecharge);
            // The click is invoked directly on GetChipBtn, and the store is removed through
            // PopupsManager rather than its Close button.
            page.transform.Find("GetChipBtn").GetComponent<Button>().onClick.Invoke();
            Game.RunUntil(() => GameObject.Find("StoreView(Clone)") != null);
            PopupsManager.Instance.Remove(GameObject.Find("StoreView(Clone)"));
            Close(centre);
        }

        [Fact]
        public void ChristmasPagesShowTheirDataAwardsAndExpiry()
        {
            PlayerRecord p = InHall();
            // Waits until the XML configs' chest treasure list has entries before the chest award
            // is given.
            XMLResourceConfig.Instance.RequestAllXMLConfig();
            Game.RunUntil(() => XMLResourceConfig.Instance.chestTreasureList.Count > 0);
            // Sets a Christmas record with 2 shares and dish progress of 100 and 40, leaving the
            // third dish at 0.
            lock (Game.Server)
            {
                Game.Server.christmas[p.UserId] = new GameServer.Server.ChristmasRecord { Shares = 2 };
                Game.Server.christmas[p.UserId].Dishes[0] = 100;
                Game.Server.christmas[p.UserId].Dishes[1] = 40;
            }
            Game.Server.ChristmasAward(p.UserId, 1, 1);
            Activity centre = OpenCentre(27);
            ChristmasActivity page = centre.PageGroup.GetComponentInChildren<ChristmasActivity>();
            Game.RunUntil(() => page.ActivityShareTimesTxt.text != string.Empty);
            Assert.Equal(string.Format(LocalizeString.LocalizeStringKey("christmas_activity_shares"), 2), page.ActivityShareTimesTxt.text);
            ChristmasActivityInfo info = ChristmasActivityManager.Instance.activityInfo;
            // Progress reads back as 100, 40, 0, and only the node at 100 counts as finished.
            Assert.Equal(new byte[] { 100, 40, 0 }, info.nodeList.Select(n => n.process));
            Assert.Equal(new[] { true, false, false }, info.nodeList.Select(n => n.isFinished));
            // the chest's chip row: its id times its amount
            ChristmasActivitySmallAward small = Shown<ChristmasActivitySmallAward>();
            Game.RunUntil(() => small.AwardDetails.text == string.Format(LocalizeString.LocalizeStringKey("first_recharge_extra_chips"), NumberFormatter.ValueToStringAddCommaMoney(50000, true)));
            Game.Press(small, "Close");
            // the rules open over the centre, not queued behind it
            Game.Press(page, "RuleBtn");
            Game.Press(Shown<ChristmasActivityRule>(), "Close");
            // Both popups must be gone before the centre is closed.
            Game.RunUntil(() => Object.FindObjectOfType<ChristmasActivityRule>() == null && Object.FindObjectOfType<ChristmasActivitySmallAward>() == null);
            Close(centre);

            // With the centre closed, asking for the activity data over the socket brings up the
            // big award popup after the second award.
            Game.Server.ChristmasAward(p.UserId, 2, 1);
            SocketManager.Instance.SendPacket(ChristmasActivityData.ReqActivityData());
            Game.Press(Shown<ChristmasActivityBigAward>(), "Close");

            InHall();
            // Id 28 is open for only two seconds. After the rules and the store, the wait of up to
            // 6 s sees it leave the common list.
            Game.Server.OpenActivity(28, 2);
            centre = OpenCentre();
            ChristmasRecharge recharge = centre.PageGroup.GetComponentInChildren<ChristmasRecharge>();
            Game.Press(recharge, "RuleBtn");
            Transform rule = Game.Shown("ChristmasRechargeRule(Clone)");
            Assert.StartsWith("Recharge in the store", TextAt(rule, "Rules"));
            Game.Press(rule, "Close");
            Game.RunUntil(() => rule == null);
            Game.Press(recharge, "RechargeBtn");
            Game.RunUntil(() => GameObject.Find("StoreView(Clone)") != null);
            Game.Press(GameObject.Find("StoreView(Clone)").transform, "Close");
            Game.RunUntil(() => !ActivityManager.Instance.commonActivitys.Any(a => a.id == 28), 6f);
            Close(centre);
        }

        [Fact]
        public void ClosingTheCentreLeavesTheChristmasRechargeListed()
        {
            InHall();
            Activity centre = OpenCentre(28);
            Close(centre);
            // A condition that never holds makes Engine.RunUntil just run 1.5 s of frames, and its
            // false result is not asserted. Id 28 stays open for OpenCentre's hour.
            Engine.RunUntil(() => false, 1.5f);
            Assert.Contains(ActivityManager.Instance.commonActivitys, a => a.id == 28);
        }

        [Fact]
        public void ChallengePagesCountDownAndProgressStartAndFinishReachTheBanners()
        {
            PlayerRecord p = InHall();
            Activity centre = OpenCentre(1000);
            ChallengeFourKing page = Shown<ChallengeFourKing>();
            Game.RunUntil(() => page.countdown3.text != string.Empty);
            Close(centre);

            // Progress of 50000 on challenge 4 brings up PrizesView, and the client's chips then
            // match the server's record.
            Game.Server.ChallengeProgress(p.UserId, 4, 50000);
            Game.RunUntil(() => GameObject.Find("PrizesView") != null);
            Assert.Equal(p.Chips, Player.Instance.GameChips);

            // After a start and the end of 1000, the first info of the client's challenge data
            // must hold a positive fourth value.
            Game.Server.ChallengeStart();
            Game.Server.EndActivity(1000);
            Game.RunUntil(() => ChallengeManager.Instance.challengeData != null && ChallengeManager.Instance.challengeData.infos[0].values[3] > 0);
        }

        [Fact]
        public void GuessCardsRankingShowsThePlayersBestPrizeAndTheRulesTheLimit()
        {
            PlayerRecord p = InHall();
            // The guess-cards view is shown with the popups switched to the room.
            PopupsManager.Instance.ChangeSceneClear("Room");
            Player.Instance.playerInfo = new Model.PlayerInfo { userId = p.UserId, nickName = p.NickName };
            // Adds a ranking row for this player with a bonus of 7000. uid and bonus go in as
            // doubles.
            Game.Server.guessCardsRanking.Add(new System.Collections.Hashtable { { "uid", (double)p.UserId }, { "name", p.NickName }, { "fid", "" }, { "type", 1 }, { "bonus", 7000.0 } });
            GuessCardsManager.Instance.ShowGuessCardsView();
            GuessCardsRanking ranking = Shown<GuessCardsRanking>();
            Game.RunUntil(() => ranking.myPrizeTxt.text == NumberFormatter.ValueToStringAddCommaMoney(7000, true));
            // The first cell found shows the same prize as the myPrize text.
            Assert.Equal(ranking.myPrizeTxt.text, Shown<GuessCardsRankingCell>().playerPrizeTxt.text);
            Assert.Equal(5000000ul, GuessCardsManager.Instance.maxBuyinLimit);
            // After Hide, isAutoHide is true, and showing the view again makes the same ranking
            // object active.
            GuessCardsManager.Instance.Hide();
            Assert.True(GuessCardsManager.Instance.isAutoHide);
            GuessCardsManager.Instance.ShowGuessCardsView();
            Assert.True(ranking.gameObject.activeInHierarchy);
            Game.Press(ranking.transform, "Close");
            Game.RunUntil(() => Object.FindObjectOfType<GuessCardsRanking>() == null);
        }

        [Fact]
        public void JackpotPopupPagesTheWinnersAndSwitchesAutoBuy()
        {
            PlayerRecord p = InHall();
            PopupsManager.Instance.ChangeSceneClear("Room");
            // Twelve winners are added, two more than the first load. The list holds 10 rows until
            // the scrollbar is moved to 0, and then it fills to 12.
            for (int i = 0; i < 12; i++)
            {
                Game.Server.AddJackpotWinner(p, 1000, "0x0102030405");
            }
            // the room's jackpot button opens the popup
            BuyJackpotButton button = Game.Make<BuyJackpotButton>("jackpot", "BuyJackpotBtn");
            button.GetComponent<Button>().onClick.Invoke();
            JackpotPlayerView players = Shown<JackpotPlayerView>();
            Game.RunUntil(() => players.content.transform.childCount == 10);
            players.transform.Find("Scrollbar").GetComponent<Scrollbar>().value = 0;
            Game.RunUntil(() => players.content.transform.childCount == 12);

            // it opens on the winners: the rules hidden, their tab unlit; the rules tab swaps the panes
            JackpotView view = Object.FindObjectOfType<JackpotView>();
            // At first both the rules tab's outline and the Rules pane are off.
            Assert.False(view.rules.GetComponent<Outline>().enabled || view.transform.Find("Rules").gameObject.activeSelf);
            // Lighting the rules tab hides the winners list and unlights the friends tab.
            view.rules.GetComponent<Toggle>().isOn = true;
            Assert.False(players.gameObject.activeSelf);
            Assert.False(view.friends.GetComponent<Toggle>().isOn);
            Assert.False(view.friends.GetComponent<Outline>().enabled);
            JackpotRuleView rules = Shown<JackpotRuleView>();
            Assert.True(rules.gameObject.activeSelf);
            Assert.Contains("1,000 chips", rules.rules.text);
            Assert.Contains("Royal flush: 100%", rules.details.text);
            // Turning auto-buy on waits for both the flag and the bank info. Turning it off clears
            // IsBuyJackpot, while IsCurrentBuyJackpot stays true.
            rules.buyJackpot.isOn = true;
            Game.RunUntil(() => JackpotManager.Instance.IsBuyJackpot && JackpotManager.Instance.jackPotBankInfo != null);
            rules.buyJackpot.isOn = false;
            Game.RunUntil(() => !JackpotManager.Instance.IsBuyJackpot);
            Assert.True(JackpotManager.Instance.IsCurrentBuyJackpot);
            view.Close();
            // The button was made by the test from its bundle, so the test also destroys it.
            Object.Destroy(button.gameObject);
        }

        [Fact]
        public void TheJackpotAutoBuyPaysAtEachHandsBeginOrShowsTheFailureBanner()
        {
            PlayerRecord p = InHall();
            // Banners go to a fresh layer, so ShownBanner reads only the one text shown there.
            GameObject banners = Game.BannerParent();
            lock (Game.Server)
            {
                // The chips are one jackpot cost, plus the 400 the sit request takes, plus 500
                // more.
                p.Chips = GameServer.Server.JackpotCost + 400 + 500;
            }
            SocketManager.Instance.SendPacket(JackPotCode.RequestJackPot(Config.JackPotType.kLoop));
            Game.RunUntil(() => JackpotManager.Instance.IsBuyJackpot);
            SocketManager.Instance.SendPacket(RoomCode.RequestEnterRoom(Config.RoomType.kRoomTypeBeginer, 1002));
            SocketManager.Instance.SendPacket(RoomCode.RequestSit(0, 0, 400));
            // 500 off the table: the hand's buy fails, and the auto-buy is off
            Game.RunUntil(() => Game.ShownBanner(banners) == LocalizeString.LocalizeStringKey("all_happy_failed"), 30f);
            // A failed buy turns the auto-buy off.
            Assert.False(JackpotManager.Instance.IsBuyJackpot);

            SocketManager.Instance.SendPacket(RoomCode.RequestStandup());
            GameServer.Server.Table table = Game.Server.tables.Single(t => t.roomId == 1002);
            // Waits until no seat at the server's table 1002 holds this player before the next
            // sit.
            Game.RunUntil(() => !table.seats.Any(seat => seat != null && seat.player == p));
            lock (Game.Server)
            {
                // Two costs plus 400: one cost for the loop request, 400 to sit, and one cost left
                // for the next hand's buy.
                p.Chips = 2 * GameServer.Server.JackpotCost + 400;
            }
            SocketManager.Instance.SendPacket(JackPotCode.RequestJackPot(Config.JackPotType.kLoop));
            Game.RunUntil(() => JackpotManager.Instance.IsBuyJackpot);
            SocketManager.Instance.SendPacket(RoomCode.RequestSit(0, 0, 400));
            // the next hand's buy takes the rest, and the chips come back with the hand's begin
            Game.RunUntil(() => p.Chips == 0 && Player.Instance.GameChips == 0);
            // Leaves the room and removes the banner layer.
            SocketManager.Instance.SendPacket(RoomCode.RequestOutRoom());
            Object.Destroy(banners);
        }
    }
}
