/*
 * Drives the game client's championship, ranking, level, online-reward, message, feedback, VIP,
 * step and profile flows against an in-process game server, through the real Unity scenes and
 * managers. Each test starts with InHall, which boots the start scene the first time, waits for
 * running tasks, and logs in as a tourist when the client is not already in a connected Hall, then
 * returns the server's record of that player. Server state is read and changed only inside a lock
 * on Game.Server, while client progress is awaited with Game.RunUntil polling a condition. Views
 * come from Game.Make or are awaited through Shown, and banners are read under a parent from
 * Game.BannerParent. FirstWinners hooks the packet decoder during the first boot and records
 * whether the championship manager kept the last-winners struct from command 0x7150.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TexasHoldem.Tests
{
    /// <summary>Championships, rankings, levels, the online reward, messages, feedback, VIP, steps and the profile.</summary>
    public class RankTests
    {
        /// <summary>A guest logged in and in the hall (booting the start scene if no test did).</summary>
        static GameServer.PlayerRecord InHall()
        {
            // Kept in a local so the lookup at the end locks the same server object that the tests
            // lock when they change it.
            GameServer.Server s = Game.Server;
            // A boot happens only when no GameInitializeBase exists, which is the first call in
            // the process; later calls reuse the running client and only log in again if needed.
            if (Object.FindObjectOfType<GameInitializeBase>() == null)
            {
                // The login type is reset before the boot. The Hall is then reached through the
                // tourist login below.
                Singleton<Player>.Instance.PlayerLoginType = Config.LoginType.kLoginTypeNull;
                BootScene.Load();
                // from the boot on (its managers made): whether the championships' manager holds the first login's last winners
                Game.RunUntil(() => Object.FindObjectOfType<GameInitializeBase>().initialized);
                // Subscribed only once initialization is done, so the handler sees the first
                // login's packets. It removes itself on command 0x7150, so it records one result.
                PacketDataManager.Instance.SocketDataDecodeCompleteMethod += FirstWinners;
            }
            // Waits up to 30 seconds for a task left running by an earlier test, so the scene name
            // read next is settled.
            Game.RunUntil(() => !TaskManager.Instance.isExecuting, 30f);
            // A new login is needed when an earlier test left the client in another scene, such as
            // a room or Competition, or when the socket has dropped.
            if (SceneLoaderManager.Instance.currentSceneName != "Hall" || !SocketManager.Instance.IsSocketConnect())
            {
                // From the Login scene the logout is skipped and the tourist login starts at once.
                if (SceneLoaderManager.Instance.currentSceneName != "Login")
                {
                    LoginManager.Instance.Logout();
                    Game.RunUntil(() => !TaskManager.Instance.isExecuting && SceneLoaderManager.Instance.currentSceneName == "Login", 30f);
                }
                LoginManager.Instance.TouristLoginTask();
                // The Hall scene and a live socket are both required, because every caller sends
                // packets right after this returns.
                Game.RunUntil(() => !TaskManager.Instance.isExecuting && SceneLoaderManager.Instance.currentSceneName == "Hall" && SocketManager.Instance.IsSocketConnect(), 30f);
            }
            lock (s)
            {
                // Looks up the server-side record for whatever UserId the tourist login gave the
                // client.
                return s.players[Singleton<Player>.Instance.UserId];
            }
        }

        /// <summary>
        /// Static, so the result outlives the boot that set it. It stays null until the 0x7150
        /// packet is decoded and is never reset afterwards.
        /// </summary>
        static bool? firstWinnersHeld;

        /// <summary>
        /// Matches SocketDataDecodeCompleteMethod and receives the command id and the decoded
        /// struct for every packet.
        /// </summary>
        static void FirstWinners(ushort cmd, object objectStruct)
        {
            if (cmd == 0x7150)
            {
                // Unsubscribes before recording, so later 0x7150 packets from other tests cannot
                // overwrite the first login's result.
                PacketDataManager.Instance.SocketDataDecodeCompleteMethod -= FirstWinners;
                // The struct is typed object, so == compares references here. It is true only when
                // the manager holds the very instance that was decoded.
                firstWinnersHeld = Singleton<ChampionshipManager>.Instance.lastWinnerInfo == objectStruct;
            }
        }

        /// <summary>
        /// Polls frame by frame until a T exists. If several exist, FindObjectOfType returns any
        /// one of them.
        /// </summary>
        static T Shown<T>() where T : Component
        {
            Game.RunUntil(() => Object.FindObjectOfType<T>() != null);
            return Object.FindObjectOfType<T>();
        }


        [Fact]
        public void DailyAndWeeklyChampionshipsCountDownSignUpAndOpenTheirEntry()
        {
            GameServer.PlayerRecord me = InHall();
            lock (Game.Server)
            {
                // Championships are reset and both sides start from 20000 chips, so the client's
                // fee check and the server's debit begin from the same balance.
                Game.Server.ResetChampionships();
                me.Chips = 20000;
                Singleton<Player>.Instance.GameChips = 20000;
            }
            ChampionshipManager championships = Singleton<ChampionshipManager>.Instance;
            // Cleared so that the wait below can only end on the list fetched now, not on one
            // cached by an earlier test.
            championships.dailyChampionship = null;
            // Per the wait below, this request with 1 fills dailyChampionship.
            championships.ChampionshipList(1);
            Game.RunUntil(() => championships.dailyChampionship != null);
            Model.ChampionshipListInfo.ChampionshipInfo info = championships.dailyChampionship.championshipInfos[0];

            // The cell is built alone from the competition bundle and given its info directly,
            // without a list view around it.
            ChampionshipCellView cell = Game.Make<ChampionshipCellView>("competition", "ChampionshipCellView");
            cell.info = info;
            Game.RunUntil(() => cell.countdown4.text != string.Empty);
            // The four digits are hours then minutes. A freshly reset daily field is therefore 0
            // hours 2 minutes from its start, close enough for the fast image to show and the
            // button to offer joining.
            Assert.Equal("0002", cell.countdown1.text + cell.countdown2.text + cell.countdown3.text + cell.countdown4.text);
            Assert.True(cell.fastImage.activeSelf);
            Assert.Equal(LocalizeString.LocalizeStringKey("championship_join"), cell.signup.text);

            // Chips are taken before the sign-up, so the assertion checks that exactly info.fee
            // was debited.
            ulong chips = me.Chips;
            Game.Press(cell, "Button");
            Game.Press(Shown<ChampionshipSignupView>(), "Ok");
            Game.RunUntil(() => info.isRegisted);
            Assert.Equal(chips - info.fee, me.Chips);
            // the fee reaches the chips that the next sign-up's check reads
            Game.RunUntil(() => Singleton<Player>.Instance.GameChips == me.Chips);
            // Only this player is registered after the reset, so the count is 1.
            Assert.Equal(1u, info.player_num);
            // registered, and under five minutes before the start: the button enters the table
            Game.RunUntil(() => cell.signup.text == LocalizeString.LocalizeStringKey("championship_join3"));
            Assert.True(cell.buttonBg.GetComponent<Button>().interactable);

            // The weekly view fetches its own list. number holds the registered count and stays
            // empty until the list arrives.
            WeeklyChampionshipView weekly = Game.Make<WeeklyChampionshipView>("competition", "WeeklyChampionshipView");
            Game.RunUntil(() => weekly.number.text != string.Empty);
            Assert.Equal(LocalizeString.LocalizeStringKey("championship_join"), weekly.signup.text);
            Game.Press(weekly, "Signup");
            Game.Press(Shown<WeeklyChampionshipSignupView>(), "Ok");
            // The count turns to "1" once the server accepts this player.
            Game.RunUntil(() => weekly.number.text == "1");
            Assert.True(championships.weeklyChampionship.championshipInfos[0].isRegisted);
            // Both fees come off the starting 20000: the daily one taken above and now the weekly
            // one.
            Game.RunUntil(() => Singleton<Player>.Instance.GameChips == 20000 - info.fee - championships.weeklyChampionship.championshipInfos[0].fee);
            // days before the start, a registered player waits: the button is off
            Game.RunUntil(() => weekly.signup.text == LocalizeString.LocalizeStringKey("championship_join2"));
            // A waiting player's button is disabled through Button.enabled, whereas the daily
            // cell's button above is checked through interactable.
            Assert.False(weekly.signupImage.GetComponent<Button>().enabled);
            // Destroyed so that the Game.Make views below and later FindObjectOfType lookups
            // cannot pick these up.
            Object.Destroy(cell.gameObject);
            Object.Destroy(weekly.gameObject);

            // three days away a new view counts down in days, two hours away in hours, minutes and seconds
            foreach (long away in new long[] { 3 * 86400 + 500, 2 * 3600 + 500 })
            {
                lock (Game.Server)
                {
                    // Only the server's start time moves, so each pass builds a new view to fetch
                    // the changed time.
                    Game.Server.weeklyChampionships[0].StartTime = GameServer.Server.Now + away;
                }
                weekly = Game.Make<WeeklyChampionshipView>("competition", "WeeklyChampionshipView");
                Game.RunUntil(() => weekly.number.text != string.Empty);
                // countDownView2 holds the day counter. It is active only when the start is more
                // than 86400 s away.
                Assert.Equal(away > 86400, weekly.countDownView2.activeSelf);
                string shown = away > 86400 ? weekly.countdownDay.text : weekly.countdown1.text + weekly.countdown2.text + weekly.countdown3.text + weekly.countdown4.text;
                Assert.Equal(away > 86400 ? "3" : "0208", shown);
                Object.Destroy(weekly.gameObject);
            }
        }

        [Fact]
        public void TheBootStartsTheChampionshipManagerSoTheFirstLoginsLastWinnersReachIt()
        {
            // If another test booted the client first, FirstWinners ran during that boot and the
            // static result is already set.
            InHall();
            // Waits for the 0x7150 packet to be decoded and the result recorded.
            Game.RunUntil(() => firstWinnersHeld.HasValue);
            Assert.True(firstWinnersHeld.Value);
        }

        [Fact]
        public void AQueuedPopupWhoseBuilderGetsNoViewLetsTheNextOneOpen()
        {
            // Only needs the Hall and a live socket; no server state is changed.
            InHall();
            ChampionshipManager championships = Singleton<ChampionshipManager>.Instance;
            championships.dailyChampionship = null;
            championships.ChampionshipList(1);
            Game.RunUntil(() => championships.dailyChampionship != null);
            ChampionshipCellView cell = Game.Make<ChampionshipCellView>("competition", "ChampionshipCellView");
            cell.info = championships.dailyChampionship.championshipInfos[0];
            Game.RunUntil(() => cell.countdown4.text != string.Empty);

            // the settings hold the queue; the sign-up waits behind them, and its cell is gone (the tab left) by its turn
            PopupInfo settings = new PopupInfo();
            // A settings popup is opened first so the queue is busy and every later popup has to
            // wait behind it.
            settings.type = PopupType.Setting;
            Singleton<PopupsManager>.Instance.Add(settings);
            SettingView shown = Shown<SettingView>();
            // The press queues the sign-up popup behind the settings popup.
            Game.Press(cell, "Button");
            // The message view is queued after the sign-up and is the popup expected to open in
            // the end.
            Singleton<MessageManager>.Instance.ShowMessageView();
            Object.Destroy(cell.gameObject);
            // Unity's == reports a destroyed object as null once the destroy has taken effect, so
            // this waits until the cell is really gone.
            Game.RunUntil(() => cell == null);
            // Closing the settings popup moves the queue on. The sign-up's builder finds no cell,
            // and the queue must still move on to the message view, or Shown<MessageView> would
            // never return.
            Singleton<PopupsManager>.Instance.Remove(shown.gameObject);
            Shown<MessageView>().Close();
            // The skipped sign-up left no dialog behind.
            Assert.Null(Object.FindObjectOfType<ChampionshipSignupView>());
        }

        /// <summary>Scrolls the view's list from its top to its bottom.</summary>
        static void ScrollDown(Component view)
        {
            // Expects each list view to have a child named "Scroll" holding its ScrollRect.
            ScrollRect scroll = view.transform.Find("Scroll").GetComponent<ScrollRect>();
            // Setting the top first makes the next assignment a real move to the bottom, even if
            // the list already sat there.
            scroll.normalizedPosition = new Vector2(0f, 1f);
            scroll.normalizedPosition = Vector2.zero;
        }

        [Fact]
        public void RankingsLastResultsTipsAndBroadcasts()
        {
            GameServer.PlayerRecord me = InHall();
            // Banners shown under this parent are read back by Game.ShownBanner.
            GameObject parent = Game.BannerParent();
            GameServer.PlayerRecord second, third;
            List<GameServer.PlayerRecord> order = new List<GameServer.PlayerRecord>();
            lock (Game.Server)
            {
                Game.Server.ResetChampionships();
                second = Game.Server.NewPlayer();
                third = Game.Server.NewPlayer();
                // The list order is the finishing order: second wins, this player places second,
                // third comes third.
                order.AddRange(new[] { second, me, third });
                // Filled to twelve so that both lists run past a first page of ten rows.
                while (order.Count < 12)
                {
                    order.Add(Game.Server.NewPlayer());
                }
                foreach (GameServer.PlayerRecord p in order)
                {
                    // Every finisher must be registered in the weekly championship that is being
                    // finished.
                    Game.Server.weeklyChampionships[0].Registered.Add(p.UserId);
                }
                Game.Server.FinishChampionship(201, order.ToArray());
            }
            // Waits up to 15 s for the winner's banner, which shows the nickname as cutNickName
            // shortens it.
            Game.RunUntil(() => Game.ShownBanner(parent).Contains(GameObjectUtility.cutNickName(second.NickName)), 15f);
            // the weekly ranking and the last results as the championship ended; the list's next page comes with the scroll
            WeeklyGeneralRankingView ranking = Game.Make<WeeklyGeneralRankingView>("competition", "WeeklyGeneralRankingView");
            Game.RunUntil(() => ranking.playedCount.text == "1");
            // Second place gives last result 2, a first count of 0 and a win count of 1.
            Assert.Equal("2", ranking.lastResult.text);
            Assert.Equal("0", ranking.firstCount.text);
            Assert.Equal("1", ranking.winCount.text);
            Game.RunUntil(() => ranking.content.transform.childCount == 10);
            // The first row shown is the winner's.
            Game.RunUntil(() => ranking.content.GetComponentInChildren<WeeklyGeneralRankingCellView>().name.text == second.NickName);
            ScrollDown(ranking);
            // ScrollDown reaches the list's end and loads the remaining two rows, giving all
            // twelve.
            Assert.Equal(12, ranking.content.transform.childCount);

            WeeklyLastResultView results = Game.Make<WeeklyLastResultView>("competition", "WeeklyLastResultView");
            Game.RunUntil(() => results.content.transform.childCount == 10);
            ScrollDown(results);
            Assert.Equal(12, results.content.transform.childCount);
            WeeklyLastResultCellView[] rows = results.content.GetComponentsInChildren<WeeklyLastResultCellView>();
            // Row 1 is the second finisher, which is this player.
            Game.RunUntil(() => rows[1].name.text == me.NickName);
            // The prize is 10000 * 12 * 30 / 100 = 36000 in integer arithmetic, formatted the same
            // way as the view's text.
            Assert.Equal(NumberFormatter.ValueToStringAddCommaMoney(10000 * 12 * 30 / 100, true), rows[1].prizes.text);
            Assert.Equal("12", rows[1].players.text);

            // The tips view names the championship from this type, hence the 50w name checked
            // below.
            Singleton<ChampionshipManager>.Instance.championshipType = (byte)Config.ChampionshipType.kDaily500K;
            // A clock counting down from 125 s, which is 00:02:05. During its first seconds the
            // tips text therefore contains "00:02:0".
            GameObject clock = new GameObject("BeginTimeCountdown");
            Timer.CountDown(CountDownType.invertedOrder, 125f, 0, System.DateTime.Now.Ticks, clock, null);
            ChampionshipBeginTipsView tips = Game.Make<ChampionshipBeginTipsView>(ChampionshipBeginTipsView.assetBundleName, "ChampionshipBeginTipsView");
            Text tipsText = tips.GetComponent<Text>();
            Game.RunUntil(() => tipsText.text.Contains("00:02:0"));
            Assert.StartsWith(LocalizeString.LocalizeStringKey("championship_name_50w"), tipsText.text);
            lock (Game.Server)
            {
                // After the server's ranking push, the tips text changes from the countdown to
                // rank over total, "3/20".
                Game.Server.ChampionshipRanking(me.UserId, 3, 20);
            }
            Game.RunUntil(() => tipsText.text == "3/20");

            lock (Game.Server)
            {
                // The countdown notice is for the 1M daily. The banner must carry that
                // championship's name and the 3.
                Game.Server.ChampionshipCountdown((byte)Config.ChampionshipType.KDaily1M, 3, 102);
            }
            string name = LocalizeString.LocalizeStringKey("championship_name_100w");
            Game.RunUntil(() => Game.ShownBanner(parent).Contains(name) && Game.ShownBanner(parent).Contains("3"));
            Object.Destroy(ranking.gameObject);
            Object.Destroy(results.gameObject);
            Object.Destroy(tips.gameObject);
            Object.Destroy(clock);
            // Every object made here is destroyed, so later FindObjectOfType calls and banner
            // reads start clean.
            Object.Destroy(parent);
        }

        [Fact]
        public void TheLastChampionshipsWinnerWearsTheWinnersFlagAtTheTable()
        {
            GameServer.PlayerRecord me = InHall();
            RoomManager rooms = Singleton<RoomManager>.Instance;
            // The room is entered by a raw packet. The wait below ends when the room data center
            // reports room 1001.
            SocketManager.Instance.SendPacket(RoomCode.RequestEnterRoom(Config.RoomType.kRoomTypeBeginer, 1001));
            Game.RunUntil(() => RoomDataCenter.Instance.roomId.Value == 1001);
            // A bare PlayersLayerManager on its own object is enough for the seats to build
            // PlayerView objects.
            GameObject layer = new GameObject("PlayersLayer", typeof(RectTransform));
            layer.AddComponent<PlayersLayerManager>();
            SocketManager.Instance.SendPacket(RoomCode.RequestSit(0, 0, 400));
            // Returns the winner-flag object of the seat held by the given user id, or null while
            // that user has no seat yet.
            System.Func<uint, GameObject> flag = id => layer.GetComponentsInChildren<PlayerView>().Where(v => v.playerInfo.userId == id)
                .Select(v => v.transform.Find("ChampionshipLastWinnerFlag").gameObject).FirstOrDefault();
            // Both this player and the house player must be seated before their flags are
            // compared.
            Game.RunUntil(() => flag(me.UserId) != null && flag(GameServer.Server.HouseUserId) != null);
            Assert.False(flag(me.UserId).activeSelf);
            GameObject parent = Game.BannerParent();
            lock (Game.Server)
            {
                GameServer.Server.Championship daily = Game.Server.dailyChampionships[0];
                daily.Registered.Add(me.UserId);
                // This player is the only finisher, so they win the daily.
                Game.Server.FinishChampionship(daily.FieldId, me);
            }
            Game.RunUntil(() => Game.ShownBanner(parent).Contains(GameObjectUtility.cutNickName(me.NickName)), 15f);
            // asked as the login asks: the winner's seat shows the flag, the other players' do not
            SocketManager.Instance.SendPacket(ChampionshipCode.LastChampionshipWinnerPlayer());
            // The answer switches on the flag only at the seat of the user it names.
            Game.RunUntil(() => flag(me.UserId).activeSelf);
            Assert.False(flag(GameServer.Server.HouseUserId).activeSelf);
            // Leaves the room so that a later InHall finds the client back in a connected Hall.
            SocketManager.Instance.SendPacket(RoomCode.RequestOutRoom());
            Object.Destroy(layer);
            Object.Destroy(parent);
        }

        [Fact]
        public void LevelTableLevelsAndALevelUpWithItsPopupChipsAndNextAward()
        {
            GameServer.PlayerRecord me = InHall();
            Game.RunUntil(() => Singleton<LevelManager>.Instance.LevelsDateInfo != null);
            // Level 1 starts at 0 experience and level 2 at 100.
            Assert.Equal(1u, LevelManager.TotleExpToLevel(0));
            Assert.Equal(2u, LevelManager.TotleExpToLevel(100));
            // With 150 experience: 150 - 100 = 50 into level 2, and level 2 takes 200 to finish.
            Assert.Equal(50u, LevelManager.TotleExpToCurrentExp(150));
            Assert.Equal(200u, LevelManager.TotleExpToCurrentLevelMaxExp(150));
            // at or past the last threshold: the last level, not level 1
            uint last = GameServer.Server.LevelEndExp(GameServer.Server.MaxLevel);
            // Both at the last threshold and 1000 past it, the result stays on MaxLevel.
            Assert.Equal((uint)GameServer.Server.MaxLevel, LevelManager.TotleExpToLevel(last));
            Assert.Equal((uint)GameServer.Server.MaxLevel, LevelManager.TotleExpToLevel(last + 1000));

            GameObject parent = Game.BannerParent();
            lock (Game.Server)
            {
                // Experience is set to 0 first, so adding 120 crosses the 100 threshold exactly
                // once and reaches level 2.
                me.Exp = 0;
                Game.Server.AddExp(me.UserId, 120);
            }
            LevelUpView view = Shown<LevelUpView>();
            Assert.Equal("2", view.level.text);
            // The level-up popup shows level 2 and its 2000-chip award.
            Assert.Equal("+" + NumberFormatter.ValueToStringAddCommaMoney(2000), view.noCoin.transform.Find("Chips/Text").GetComponent<Text>().text);
            // The client's chips already include the award the server paid.
            Assert.Equal(me.Chips, Singleton<Player>.Instance.GameChips);
            Game.Press(view, "Close");
            // After the popup closes, a banner announces the next level's award of 3000.
            string next = string.Format(LocalizeString.LocalizeStringKey("upgrade_msg2"), NumberFormatter.ValueToStringAddCommaMoney(3000));
            Game.RunUntil(() => Game.ShownBanner(parent) == next);
            Object.Destroy(parent);
        }

        [Fact]
        public void OnlineRewardTellsAnEarlyClaimItsSecondsLeftAndPaysItsStageWhenDue()
        {
            GameServer.PlayerRecord me = InHall();
            OnlineAwardManager online = Singleton<OnlineAwardManager>.Instance;
            lock (Game.Server)
            {
                // Starts a 3-second online stage for this player.
                Game.Server.OnlineAwardTime(me.UserId, 3);
            }
            // The client counts the stage down and shows 2 seconds left.
            Game.RunUntil(() => online.OnlineTimeAward != null && online.OnlineTimeAward.time == 2);
            Model.OnlineTimeInfo stage = online.OnlineTimeAward;
            ulong chips = me.Chips;
            // Claimed before the stage is due.
            MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(OnlineAwardCode.RequestOnlineReward());
            Game.RunUntil(() => online.OnlineTimeAward != stage);
            // The early claim answers with a new stage object holding the seconds still left (1 or
            // 2) and pays nothing.
            Assert.InRange(online.OnlineTimeAward.time, 1, 2);
            Assert.Equal(chips, me.Chips);
            // The countdown reaches 0 within 5 s.
            Game.RunUntil(() => online.OnlineTimeAward.time == 0, 5f);

            GameObject parent = Game.BannerParent();
            MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(OnlineAwardCode.RequestOnlineReward());
            // three seconds' chips, and the next stage of twice the time
            ulong award = 3 * GameServer.Server.OnlineChipsPerSecond;
            // Both the client and the server records must show the award.
            Game.RunUntil(() => Singleton<Player>.Instance.GameChips == chips + award && me.Chips == chips + award);
            Game.RunUntil(() => Game.ShownBanner(parent) == string.Format(LocalizeString.LocalizeStringKey("online_reward"), award));
            // The stage after a 3-second stage lasts 6 seconds.
            Game.RunUntil(() => online.OnlineTimeAward != null && online.OnlineTimeAward.thisStageTime == 6);
            Object.Destroy(parent);
        }

        [Fact]
        public void MessagesListDeleteAndANewMessageNoticeRefreshesTheList()
        {
            GameServer.PlayerRecord me = InHall();
            GameServer.PlayerRecord friend;
            lock (Game.Server)
            {
                friend = Game.Server.NewPlayer();
                // Removes all of this player's messages on the server, so the list starts with
                // just the one added next.
                Game.Server.messages.Remove(me.UserId);
                // The row for this message reads as a gift of 1000 chips from the friend.
                Game.Server.AddMessage(me.UserId, "M", "0,0,1000", "", friend.NickName);
            }
            Singleton<MessageManager>.Instance.ShowMessageView();
            MessageView view = Shown<MessageView>();
            Game.RunUntil(() => view.messageContent.transform.childCount == 1);
            MessageItemView item = view.messageContent.GetComponentInChildren<MessageItemView>();
            Assert.Equal(string.Format(LocalizeString.LocalizeStringKey("givemoney_give"), friend.NickName, NumberFormatter.ValueToStringAddCommaMoney(1000)), item.messageContent.text);

            // a friend request: the notice refreshes the list; the request itself is not listed
            MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(FriendCode.RequestAddFriend(1, friend.UserId, me.UserId));
            // The request reaches AddFriendManager instead of the message list.
            Game.RunUntil(() => Singleton<AddFriendManager>.Instance.addFriendList.Count == 1);
            // the notice's refresh rebuilds the rows: a refresh still under way after the delete would bring it back
            Game.RunUntil(() => item == null);
            lock (Game.Server)
            {
                // Added after the refresh has finished, so the list that follows shows exactly two
                // rows.
                Game.Server.AddMessage(me.UserId, "M", "0,0,2000", "", friend.NickName);
            }
            Game.RunUntil(() => view.messageContent.GetComponentsInChildren<MessageItemView>().Length == 2);

            // each delete is followed by the server's new-message notice, on which the list is fetched again
            for (int left = 1; left >= 0; left--)
            {
                // The first row is deleted on each pass.
                MessageItemView deleted = view.messageContent.GetComponentsInChildren<MessageItemView>()[0];
                deleted.delete.onClick.Invoke();
                // Ends once the row is destroyed and the refetched list has shrunk to left rows.
                Game.RunUntil(() => deleted == null && view.messageContent.GetComponentsInChildren<MessageItemView>().Length == left);
                lock (Game.Server)
                {
                    // The server still holds one more entry than the list shows, which is the
                    // friend request the client leaves out.
                    Assert.Equal(left + 1, Game.Server.messages[me.UserId].Count);
                }
            }
            // Closing the view removes it, so later Shown<MessageView> calls find a fresh one.
            view.Close();
        }

        [Fact]
        public void FeedbackSentWithAndWithoutAPictureRepliedAndItsThreadShown()
        {
            GameServer.PlayerRecord me = InHall();
            Singleton<FeedbackManage>.Instance.ShowFeedbackView();
            FeedbackView view = Shown<FeedbackView>();
            // the view fetches the FAQ config and shows a cell a question
            Game.RunUntil(() => view.faqContent.transform.childCount > 0);
            // One cell is built for each FAQ entry, no more and no fewer.
            Assert.Equal(Singleton<FeedbackManage>.Instance.faqDatas.Count, view.faqContent.transform.childCount);
            Assert.Contains(Singleton<FeedbackManage>.Instance.faqDatas, f => f.id == 1);

            view.titleInput.text = "Chips";
            view.contextInput.text = "Where are my chips?";
            Game.Press(view, "Form/Send");
            // The sent report shows as the first FeedbackCell.
            Game.RunUntil(() => view.reportContent.GetComponentsInChildren<FeedbackCell>().Length == 1);
            // Sending clears the title input.
            Assert.Equal(string.Empty, view.titleInput.text);

            // A three-byte file in the temp folder stands in as the picked picture.
            string picture = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "rank_feedback.png");
            System.IO.File.WriteAllBytes(picture, new byte[] { 1, 2, 3 });
            // the boot scene's object: its GetPhoto opens the library, the native side answers to its IOS
            view.submitImage.onClick.Invoke();
            // The feature is set to feedback, so the photo answer below is routed to the feedback
            // view.
            Assert.Equal(FeatureImage.feedback, Singleton<IOSUtility>.Instance.feature);
            Assert.Same(GameObject.Find("DontDestory"), IOS.iosSDK.gameObject);
            // All three sizes in the answer point to the same file.
            IOS.iosSDK.CameraAndPhotoComplete("{\"normale\":\"" + picture + "\",\"small\":\"" + picture + "\",\"original\":\"" + picture + "\"}");
            // Loading the picture into a texture may take up to 5 s.
            Game.RunUntil(() => Singleton<FeedbackManage>.Instance.SelectedImgTexture != null, 5f);
            view.titleInput.text = "Picture";
            view.contextInput.text = "See the picture";
            Game.Press(view, "Form/Send");
            Game.RunUntil(() => view.reportContent.GetComponentsInChildren<FeedbackCell>().Length == 2);
            lock (Game.Server)
            {
                // The picture reaches the server hex-encoded: bytes 1, 2, 3 become "010203". The
                // earlier report without a picture has an empty string.
                Assert.Equal("010203", (string)Game.Server.feedbacks.Last()["picture"]);
                Assert.Equal("", (string)Game.Server.feedbacks.First(f => (string)f["question"] == "Chips")["picture"]);
            }

            // Replied to through the first of this player's feedbacks on the server, which is
            // taken to be the cell at index 0.
            FeedbackCell cell = view.reportContent.GetComponentsInChildren<FeedbackCell>()[0];
            // The reply is sent through the manager, with null where a reply picture would go.
            Singleton<FeedbackManage>.Instance.ReplyFeedback(FirstFeedbackId(me), "Thanks", null);
            Game.RunUntil(() => Replies(me) == 1);
            // Touching the cell opens its thread, and the thread shows one sub-cell starting with
            // the reply.
            cell.TouchedCell();
            Game.RunUntil(() => cell.transform.GetComponentsInChildren<FeedbackSubCell>().Length == 1);
            Assert.StartsWith("Thanks", cell.GetComponentInChildren<FeedbackSubCell>().contentText.text);
            // the reply's input under the thread shown once
            Game.Press(cell, "ReplyButton");
            // One engine step is enough for a duplicate thread to appear if pressing Reply rebuilt
            // it.
            Engine.Step();
            Assert.Single(cell.GetComponentsInChildren<FeedbackSubCell>());
            // the cell's picture button pressed twice: a closed cell hears no picture
            cell.submitImage.onClick.Invoke();
            cell.submitImage.onClick.Invoke();
            cell.gameObject.SetActive(false);
            // Once the cell is deactivated, the manager holds no reply-picture handler, even after
            // two presses.
            Assert.Null(Singleton<FeedbackManage>.Instance.replyFeedbackImageCompletedHandler);
            cell.gameObject.SetActive(true);
            Game.Press(view, "Close");
            // Closing destroys the view, and the wait ends once Unity reports it as null.
            Game.RunUntil(() => view == null);
        }

        /// <summary>
        /// Feedbacks are Hashtables keyed by field name, and "uid" is compared as a string. First
        /// throws if this player has no feedback.
        /// </summary>
        static Hashtable FirstFeedback(GameServer.PlayerRecord me)
        {
            lock (Game.Server)
            {
                return Game.Server.feedbacks.First(f => (string)f["uid"] == me.UserId.ToString());
            }
        }

        static string FirstFeedbackId(GameServer.PlayerRecord me)
        {
            return (string)FirstFeedback(me)["id"];
        }

        /// <summary>
        /// The nested lock taken in FirstFeedback is re-entered on the same thread, which C# locks
        /// allow.
        /// </summary>
        static int Replies(GameServer.PlayerRecord me)
        {
            lock (Game.Server)
            {
                return ((ArrayList)FirstFeedback(me)["replies"]).Count;
            }
        }

        [Fact]
        public void VipConfigLoadsAndStepsAreReportedOnce()
        {
            GameServer.PlayerRecord me = InHall();
            Singleton<VIPManager>.Instance.RequestVIPResourceConfig();
            // The config holds three VIP cards, and two of them are listed for display.
            Game.RunUntil(() => Singleton<VIPManager>.Instance.vipList.Count == 3);
            Assert.Equal(2, Singleton<VIPManager>.Instance.vipShowList.Count);
            XMLConfig.VIPCard gold = (XMLConfig.VIPCard)Singleton<VIPManager>.Instance.vipList.First(p => ((XMLConfig.VIPCard)p).vipLevel == 2);
            // The level-2 card pays 20000 a day.
            Assert.Equal(20000, gold.dayMoney);

            // the login's own step report may still be on its way
            Engine.RunUntil(() => false, 1f);
            int reports = 0;
            // Counts only the AMF callbacks for the "stepChange" method.
            AMFManager.AmfCallbackDelegateMethod count = (className, methodName, data) => reports += methodName == "stepChange" ? 1 : 0;
            MonoBehaviorSingleton<AMFManager>.Instance.AmfCallbackDelegate += count;
            StepChangeManager steps = Singleton<StepChangeManager>.Instance;
            // Both flags are cleared, so the first enterRoom is reported however earlier tests
            // left them.
            steps.isEnterRoom = false;
            steps.isEndPlay = false;
            steps.SendStepChange(StepChange.enterRoom);
            // A second enterRoom right after the first. The total of two reports asserted below
            // (one enterRoom and one endPlay) means the repeat adds no report.
            steps.SendStepChange(StepChange.enterRoom);
            // the calls go out side by side: the next waits for this one's answer, so the server's last step is endPlay
            Game.RunUntil(() => me.Step == (int)StepChange.enterRoom && reports >= 1);
            steps.SendStepChange(StepChange.endPlay);
            Game.RunUntil(() => me.Step == (int)StepChange.endPlay && reports >= 2);
            // Waits one more second, so a late extra report would still be counted.
            Engine.RunUntil(() => false, 1f);
            Assert.Equal(2, reports);
            // Unsubscribes so the counter does not outlive this test.
            MonoBehaviorSingleton<AMFManager>.Instance.AmfCallbackDelegate -= count;
        }

        [Fact]
        public void NicknameAndPhotoChangesThroughTheirPopups()
        {
            GameServer.PlayerRecord me = InHall();
            // With change type 1, pressing Sure on the popup renames the player.
            Singleton<PersonInfoChangeManager>.Instance.NameChangeType = 1;
            Singleton<PopupsManager>.Instance.Add(new SureChangeNamePopupInfo("Renamed", "1", ""));
            Press(PopupType.SureChangeNameTip);
            Game.RunUntil(() => Singleton<Player>.Instance.NickName == "Renamed");
            Assert.Equal("Renamed", me.NickName);
            // After the rename the manager marks the player as renamed.
            Assert.True(Singleton<PersonInfoChangeManager>.Instance.isChangeName);

            // the next start (a new process knows of no rename) asks with the text for a renamed player
            LoginManager.Instance.Logout();
            Game.RunUntil(() => Game.Idle("Login"));
            // Cleared to act like a new process. The login must set it again from the server's
            // data.
            Singleton<PersonInfoChangeManager>.Instance.isChangeName = false;
            LoginManager.Instance.TouristLoginTask();
            Game.RunUntil(() => Game.Idle("Hall") && Singleton<PersonInfoChangeManager>.Instance.isChangeName);
            Singleton<PopupsManager>.Instance.Add(new SureChangeNamePopupInfo("Again", "1", ""));
            Game.RunUntil(() => GameObject.Find("SureChangeNameTip") != null);
            Transform box = GameObject.Find("SureChangeNameTip").transform;
            // A renamed player's confirmation uses the "sure again" text with the new name.
            Assert.Equal(string.Format(LocalizeString.LocalizeStringKey("change_name_sure_again"), "Again"), box.Find("Msg").GetComponent<Text>().text);
            // Cancelled, so the name stays "Renamed".
            box.Find("Cancel").GetComponent<Button>().onClick.Invoke();
            Game.RunUntil(() => GameObject.Find("SureChangeNameTip") == null);

            string picture = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "rank_photo.png");
            System.IO.File.WriteAllBytes(picture, new byte[] { 7, 8, 9 });
            IOS ios = IOS.iosSDK;
            // The photo popup is added without a handler, and its Sure button opens the photo
            // library for the profile.
            Singleton<PopupsManager>.Instance.Add(new ChangePhotoFbPopupInfo(null));
            Press(PopupType.ChangePhotoFbTip);
            Assert.Equal(FeatureImage.profile, Singleton<IOSUtility>.Instance.feature);
            // The native answer for the picked photo, sent to the object saved above.
            ios.CameraAndPhotoComplete("{\"normale\":\"" + picture + "\",\"small\":\"" + picture + "\",\"original\":\"" + picture + "\"}");
            // A tourist must confirm the photo change before it is uploaded.
            Press(PopupType.ConfirmChangePhotoTourist);
            // Waits up to 5 s for the userType bit the photo upload leads to.
            Game.RunUntil(() => (Singleton<Player>.Instance.playerInfo.userType & 0x80) != 0, 5f);
            lock (Game.Server)
            {
                // The server holds the file's bytes as given and marks the picture as custom.
                Assert.Equal(new byte[] { 7, 8, 9 }, Game.Server.profilePictures[me.UserId]);
                Assert.Equal(1, me.PicCustom);
            }
        }

        /// <summary>
        /// A popup's object is named after its PopupType, and its confirm button is the child named
        /// "Sure".
        /// </summary>
        static void Press(PopupType box)
        {
            Game.RunUntil(() => GameObject.Find(box.ToString()) != null);
            GameObject.Find(box.ToString()).transform.Find("Sure").GetComponent<Button>().onClick.Invoke();
        }

        [Fact]
        public void ACompetitionsBlindRaiseShowsItsBannerAndTheNextHandTakesIt()
        {
            GameServer.PlayerRecord me = InHall();
            uint fieldId;
            lock (Game.Server)
            {
                // Reset so the first daily field is fresh, then this player is registered for it.
                Game.Server.ResetChampionships();
                fieldId = Game.Server.dailyChampionships[0].FieldId;
                Game.Server.dailyChampionships[0].Registered.Add(me.UserId);
            }
            RoomManager rooms = Singleton<RoomManager>.Instance;
            // Enters the championship room with a delayed sit-down. The wait below also needs a
            // hand in play.
            rooms.EnterRoomDelaySidown(Config.RoomType.kRoomTypeChampionship, fieldId);
            Game.RunUntil(() => Game.Idle("Room") && rooms.roomType == Config.RoomType.kRoomTypeChampionship && rooms.State == GameState.Playing);
            GameObject parent = Game.BannerParent();
            // A top layer is made in the room for the raise to be shown with.
            TopLayerManager top = new GameObject("TopLayer", typeof(RectTransform)).AddComponent<TopLayerManager>();
            Game.Server.RaiseBlinds(fieldId, 50, 100);
            // The expected banner formats the new blinds the same way the client does, as
            // small/big.
            string blinds = NumberFormatter.ValueToStringIntKMB(50, true) + "/" + NumberFormatter.ValueToStringIntKMB(100, true);
            Game.RunUntil(() => Game.ShownBanner(parent) == string.Format(LocalizeString.LocalizeStringKey("eliminiation_blind_change"), blinds));
            // the raise waits for the next hand's begin
            Assert.Equal(20u, Singleton<RoomDataCenter>.Instance.blind.bigBlind);
            // Folding ends this player's part of the hand. The next hand's begin applies the raise
            // and clears blindChangeInfo.
            ActionBoardManager.Instance.RequestChipIn(Config.ChipInType.kChipInTypeFold);
            Game.RunUntil(() => Singleton<ChampionshipManager>.Instance.blindChangeInfo == null);
            // From then on the room's blinds are 50/100.
            Assert.Equal(100u, Singleton<RoomDataCenter>.Instance.blind.bigBlind);
            Assert.Equal(50u, Singleton<RoomDataCenter>.Instance.blind.smallBlind);
            rooms.OutRoom();
            // Leaving the championship room returns the client to the Competition scene, and a
            // later InHall logs in again from there.
            Game.RunUntil(() => Game.Idle("Competition"));
            Object.Destroy(top.gameObject);
            Object.Destroy(parent);
        }
    }
}
