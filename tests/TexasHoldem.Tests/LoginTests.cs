/*
 * Checks the start and login chains through the boot scene: the first start, guest and Facebook
 * logins, a second process start, chip-based room tiers, stale tokens, an unreachable server,
 * resuming in a room, and the hidden server switch. Boot runs at most once per test run and
 * records the scene and loading state seen right after it. AtLogin brings the game back to an idle
 * Login scene from whatever state an earlier test left. GuestInHall then logs a guest in on top of
 * that. The tests share the singletons and one Game.Server, so server records are changed under a
 * lock, and environment variables a test changes are set back in finally blocks.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TexasHoldem.Tests
{
    /// <summary>The start and the login chains, through the boot scene that examples/Start loads.</summary>
    public class LoginTests
    {
        /// <summary>
        /// booted makes Boot run once. The two snapshots keep the state just after the first boot,
        /// so the boot test can check it even if other tests have already run.
        /// </summary>
        static bool booted;
        static string sceneAfterBoot;
        static LoadingState loadingAfterBoot;
        static LoadingCanvas loading;

        /// <summary>The first start of the run: no login type kept, as on a new device.</summary>
        static void Boot()
        {
            if (booted)
            {
                return;
            }
            booted = true;
            GameServer.Server s = Game.Server;
            Singleton<Player>.Instance.PlayerLoginType = Config.LoginType.kLoginTypeNull;
            // These managers may have been created on demand by other tests. They are removed so
            // that the instances the boot scene brings become the ones Instance returns.
            Drop<TaskManager>();
            Drop<SceneLoaderManager>();
            Drop<LoginManager>();
            Drop<SocketManager>();
            BootScene.Load();
            loading = UnityEngine.Object.FindObjectOfType<LoadingCanvas>();
            // Waiting for Login to be idle comes before the snapshots, so they record where the
            // start chain ended.
            Game.RunUntil(() => Game.Idle("Login"));
            sceneAfterBoot = SceneLoaderManager.Instance.currentSceneName;
            loadingAfterBoot = loading.State;
        }

        /// <summary>Removes what other tests created on demand: the boot scene brings its own.</summary>
        static void Drop<T>() where T : Component
        {
            // DestroyImmediate is needed because Unity's Destroy is deferred to the end of the
            // frame, so FindObjectOfType would keep returning the same component and the loop
            // would not end.
            T c;
            while ((c = UnityEngine.Object.FindObjectOfType<T>()) != null)
            {
                UnityEngine.Object.DestroyImmediate(c.gameObject);
            }
        }


        static void AtLogin()
        {
            Boot();
            // A task still running from an earlier test is cancelled before the scene is checked.
            if (TaskManager.Instance.isExecuting)
            {
                TaskManager.Instance.ForceCancelTask();
            }
            if (!Game.Idle("Login"))
            {
                // Any other idle scene is left by logging out, which ends in Login.
                LoginManager.Instance.Logout();
                Game.RunUntil(() => Game.Idle("Login"));
            }
        }

        static void GuestInHall()
        {
            AtLogin();
            LoginManager.Instance.TouristLoginTask();
            // The wait needs both the Hall scene and a connected socket before the caller reads
            // the player state.
            Game.RunUntil(() => Game.Idle("Hall") && SocketManager.Instance.IsSocketConnect());
        }

        static GameServer.PlayerRecord Record(uint userId)
        {
            lock (Game.Server)
            {
                return Game.Server.players[userId];
            }
        }

        /// <summary>
        /// Waits for the object to appear, clicks its named child button, then waits until the
        /// object is gone.
        /// </summary>
        static void Press(string objectName, string button)
        {
            Game.RunUntil(() => GameObject.Find(objectName) != null);
            GameObject.Find(objectName).transform.Find(button).GetComponent<Button>().onClick.Invoke();
            Game.RunUntil(() => GameObject.Find(objectName) == null);
        }

        [Fact]
        public void BootReportsReadyAndAFirstStartShowsTheLoginScene()
        {
            Boot();
            Assert.True(UnityEngine.Object.FindObjectOfType<GameInitializeBase>().initialized);
            Assert.True(UnityEngine.Object.FindObjectOfType<PopupCanvas>().initialized);
            Assert.True(UnityEngine.Object.FindObjectOfType<BannerCanvas>().initialized);
            Assert.True(LoginManager.Instance.initialized && SocketManager.Instance.initialized);
            Assert.True(TaskManager.Instance.initialized && SceneLoaderManager.Instance.initialized);
            Assert.Equal("Login", sceneAfterBoot);
            Assert.Equal(LoadingState.Hide, loadingAfterBoot);
        }

        [Fact]
        public void GuestLogsInToTheHallAndASecondStartLogsTheSameGuestInByItself()
        {
            GuestInHall();
            GameServer.PlayerRecord record = Record(Singleton<Player>.Instance.UserId);
            Assert.Equal(record.Chips, Singleton<Player>.Instance.GameChips);
            Assert.Equal(record.NickName, Singleton<Player>.Instance.NickName);
            Assert.False(loading.gameObject.activeSelf);

            // The program quits; its next start finds the guest's login type and logs it in.
            SocketManager.Instance.DisconnectSocket();
            // The token and player count are taken before the second start. An unchanged count
            // shows the saved guest was reused and no new player was made, and a new token shows
            // it logged in again.
            string token = record.Token;
            int count = Game.Server.players.Count;
            string dir = AppContext.BaseDirectory;
            // Walks up from the test output directory until it finds one that contains
            // examples/Start.
            while (!Directory.Exists(Path.Combine(dir, "examples", "Start")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            // The configuration folder is the parent of the base directory; for a base of
            // .../bin/Debug/net10.0/ it is "Debug", so the Start.dll of the same build
            // configuration is run.
            string start = Path.Combine(dir, "examples", "Start", "bin", new DirectoryInfo(AppContext.BaseDirectory).Parent.Name, "net10.0", "Start.dll");
            ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + start + "\"") { RedirectStandardOutput = true };
            bool inHall = false;
            using (Process game = Process.Start(info))
            {
                // Output lines arrive on another thread. `|=` keeps inHall true once a line has
                // reported the Hall scene loaded.
                game.OutputDataReceived += (o, e) => inHall |= e.Data != null && e.Data.Contains("Scene loaded: Hall");
                game.BeginOutputReadLine();
                Stopwatch clock = Stopwatch.StartNew();
                // Polls every 50 ms for up to 30 s, then kills the child and its process tree
                // whether or not it reached the hall.
                while (!inHall && clock.Elapsed.TotalSeconds < 30)
                {
                    System.Threading.Thread.Sleep(50);
                }
                game.Kill(true);
            }
            Assert.True(inHall);
            Assert.Equal(count, Game.Server.players.Count);
            Assert.NotEqual(token, record.Token);
        }

        [Fact]
        public void FacebookLoginGoesThroughTheStandInAndACancelledOneBackToLogin()
        {
            AtLogin();
            try
            {
                // The Facebook login takes this name as the Facebook id and the nickname, as the
                // assertions below expect.
                Environment.SetEnvironmentVariable("TEXAS_FB_USER", "fbTester");
                LoginManager.Instance.FBLoginTask();
                Game.RunUntil(() => Game.Idle("Hall") && SocketManager.Instance.IsSocketConnect());
                Assert.Equal(Config.LoginType.kLoginTypeFb, Singleton<Player>.Instance.PlayerLoginType);
                Assert.Equal("fbTester", Record(Singleton<Player>.Instance.UserId).FacebookId);
                Assert.Equal("fbTester", Singleton<Player>.Instance.NickName);

                AtLogin();
                // After a Facebook logout and with the variable cleared, the login task starts but
                // the chain returns to Login with no socket.
                Singleton<FBUtility>.Instance.CallFBLogout();
                Environment.SetEnvironmentVariable("TEXAS_FB_USER", null);
                LoginManager.Instance.FBLoginTask();
                Assert.True(TaskManager.Instance.isExecuting);
                Game.RunUntil(() => Game.Idle("Login"));
                Assert.False(SocketManager.Instance.IsSocketConnect());
            }
            finally
            {
                Environment.SetEnvironmentVariable("TEXAS_FB_USER", null);
            }
        }

        [Fact]
        public void TheRoomListsTierIsPickedFromTheChipsOfTheLogin()
        {
            GuestInHall();
            GameServer.PlayerRecord record = Record(Singleton<Player>.Instance.UserId);
            // Each pair is the chips set on the server and the room tier expected: 20000 gives
            // Primary and 100000 gives Intermediate.
            foreach (var tier in new[] { (20000UL, Config.RoomType.kRoomTypePrimary), (100000UL, Config.RoomType.kRoomTypeIntermediate) })
            {
                lock (Game.Server)
                {
                    // Only the server record changes. The next GuestInHall logs out and in again,
                    // so the client reads the new chips.
                    record.Chips = tier.Item1;
                }
                GuestInHall();
                Assert.Equal(tier.Item1, Singleton<Player>.Instance.GameChips);
                Assert.Equal(tier.Item2, Singleton<RoomListManager>.Instance.CurrentRoomType);
            }
        }

        [Fact]
        public void ALoginFromASceneThatHasNoLoaderStillReachesTheHall()
        {
            AtLogin();
            // The Login scene's loader script is removed before the login starts.
            SceneLoaderManager.Instance.RemoveSceneLoaderScript("Login");
            LoginManager.Instance.TouristLoginTask();
            Game.RunUntil(() => Game.Idle("Hall") && SocketManager.Instance.IsSocketConnect());
        }

        [Fact]
        public void BackToTheLoginViewClearsTheLoginTypeAndClosesTheSocket()
        {
            GuestInHall();
            GameObject view = new GameObject("SettingView");
            view.SetActive(false);
            // The object is inactive when SettingView is added, so Unity does not run its Awake or
            // Start, and only BackLoginView is exercised.
            view.AddComponent<SettingView>().BackLoginView();
            Game.RunUntil(() => Game.Idle("Login"));
            Assert.Equal(Config.LoginType.kLoginTypeNull, Singleton<Player>.Instance.PlayerLoginType);
            Assert.False(SocketManager.Instance.IsSocketConnect());
            Assert.False(Singleton<Player>.Instance.IsTokenValid());
            UnityEngine.Object.Destroy(view);
        }

        [Fact]
        public void AStaleTokenLogsInAgainOverHttpAndSocketSilently()
        {
            GuestInHall();
            GameServer.PlayerRecord record = Record(Singleton<Player>.Instance.UserId);
            lock (Game.Server)
            {
                // The server no longer knows the client's token. The test expects the chain to log
                // in again, take the new token, and show no NetworkErrorBox.
                record.Token = "stale";
            }
            LoginManager.Instance.TouristLoginTask();
            Game.RunUntil(() => Game.Idle("Hall") && SocketManager.Instance.IsSocketConnect());
            Assert.Equal(record.Token, Singleton<Player>.Instance.Token);
            Assert.Equal(record.UserId, Singleton<Player>.Instance.playerInfo.userId);
            Assert.Null(GameObject.Find("NetworkErrorBox"));
        }

        [Fact]
        public void WithNoServerTheChainEndsInTheLoginSceneWithTheNetworkBox()
        {
            AtLogin();
            string url = Environment.GetEnvironmentVariable("TEXAS_SERVER_URL");
            // The same free-then-closed port is used, so the HTTP login is refused.
            System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int deadPort = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            try
            {
                Environment.SetEnvironmentVariable("TEXAS_SERVER_URL", "http://127.0.0.1:" + deadPort);
                LoginManager.Instance.TouristLoginTask();
                // An IPHPLogin component sits on PHPLogin while the HTTP login runs. Waiting for
                // it to appear and then go makes sure the failing request has ended before the URL
                // is set back.
                GameObject phpLogin = GameObject.Find("LoginManager/PHPLogin");
                Game.RunUntil(() => phpLogin.GetComponent<IPHPLogin>() != null);
                Game.RunUntil(() => phpLogin.GetComponent<IPHPLogin>() == null);
            }
            finally
            {
                // The server is back for the box's bundle; the chain waits for its timeout.
                Environment.SetEnvironmentVariable("TEXAS_SERVER_URL", url);
            }
            // The second argument lets the wait run for up to 80 s, long enough for the chain's
            // timeout to show the box.
            Game.RunUntil(() => GameObject.Find("NetworkErrorBox") != null, 80f);
            Assert.True(Game.Idle("Login"));
            // Pressing Sure closes the box, and the socket must still be closed.
            Press("NetworkErrorBox", "Sure");
            Assert.False(SocketManager.Instance.IsSocketConnect());

            // The failed login left nothing behind: a start logs the guest in again.
            LoginManager.Instance.StartLogin();
            Game.RunUntil(() => Game.Idle("Hall") && SocketManager.Instance.IsSocketConnect());
        }

        /// <summary>
        /// reloaded is set by the named handler Reloaded, so `-=` in finally removes exactly the
        /// handler that was added.
        /// </summary>
        static bool reloaded;

        static void Reloaded()
        {
            reloaded = true;
        }

        [Fact]
        public void ResumingAfterThirtySecondsInARoomReconnectsAndReloadsTheRoom()
        {
            GuestInHall();
            Singleton<RoomManager>.Instance.QuickStart();
            Game.RunUntil(() => Game.Idle("Room"));
            // a seat is kept for a player whose socket closes: the login comes back to the room
            Singleton<RoomManager>.Instance.Sitdown(0, 0, Singleton<RoomDataCenter>.Instance.minBuyIn.Value);
            Game.RunUntil(() => Singleton<RoomDataCenter>.Instance.players.GetPlayerStatusInfo(Singleton<Player>.Instance.UserId) != null);
            reloaded = false;
            Singleton<RoomEventSystem>.Instance.reloadRoomHandler += Reloaded;
            try
            {
                Engine.Pause(true);
                // oldPauseTime is private, so it is read and moved back by 30 through reflection
                // while paused. On resume the pause then seems 30 longer than it was.
                FieldInfo pausedAt = typeof(ApplicationManager).GetField("oldPauseTime", BindingFlags.Instance | BindingFlags.NonPublic);
                pausedAt.SetValue(ApplicationManager.Instance, (long)pausedAt.GetValue(ApplicationManager.Instance) - 30);
                Engine.Pause(false);
                // Resuming after that gap starts a task at once, before any frame runs.
                Assert.True(TaskManager.Instance.isExecuting);
                Game.RunUntil(() => reloaded && Game.Idle("Room") && SocketManager.Instance.IsSocketConnect());
            }
            finally
            {
                Singleton<RoomEventSystem>.Instance.reloadRoomHandler -= Reloaded;
                // Leaving the room in finally puts later tests back outside the room even if the
                // wait fails.
                Singleton<RoomManager>.Instance.ExecuteOutRoom();
                Game.RunUntil(() => !TaskManager.Instance.isExecuting && SceneLoaderManager.Instance.currentSceneName != "Room");
            }
        }

        [Fact]
        public void TheHiddenServerSwitchIsSavedReadAtTheNextStartAndLabelled()
        {
            AtLogin();
            DevelopmentController development = UnityEngine.Object.FindObjectOfType<DevelopmentController>();
            Action<string> press = name => development.transform.Find(name).GetComponent<Button>().onClick.Invoke();
            try
            {
                // This button order on the hidden controller selects Local. 4 3 1 2 below selects
                // Test, and 1 2 3 4 in finally selects Formal again.
                foreach (string name in new[] { "BeginEnd", "4", "3", "2", "1", "BeginEnd" })
                {
                    press(name);
                }
                Assert.Equal(ServerStatus.Local, DevelopmentManager.server);
                // One frame is stepped so the label for the chosen server is drawn before
                // Engine.Labels is read.
                Engine.Step();
                Assert.Contains("Local", Engine.Labels);

                // The static is reset and a new DevelopmentManager is made, as at the next start.
                // It must read Local back from what was saved and set ErrorPopup.
                DevelopmentManager.server = ServerStatus.Formal;
                GameObject next = new GameObject("DevelopmentManager");
                next.AddComponent<DevelopmentManager>();
                Assert.Equal(ServerStatus.Local, DevelopmentManager.server);
                Assert.True(DevelopmentManager.ErrorPopup);
                UnityEngine.Object.Destroy(next);

                foreach (string name in new[] { "BeginEnd", "4", "3", "1", "2", "BeginEnd" })
                {
                    press(name);
                }
                Engine.Step();
                // After switching to Test, every drawn label reads "Test".
                Assert.Equal(new[] { "Test" }, Engine.Labels.Distinct());
            }
            finally
            {
                foreach (string name in new[] { "BeginEnd", "1", "2", "3", "4", "BeginEnd" })
                {
                    press(name);
                }
            }
            // Formal as the choice means the saved keyError is 0 and no label is drawn.
            Assert.Equal(ServerStatus.Formal, DevelopmentManager.server);
            Assert.Equal(0, PlayerPrefs.GetInt(DevelopmentController.keyError));
            Engine.Step();
            Assert.Empty(Engine.Labels);
        }
    }
}
