/*
 * Checks the HTTP side against the in-process test server: AMF calls answered through AMFManager
 * and AMFDataCache, and AssetManager's bundle download, caching, sharing between overlapping
 * requests, and retry after failure. Each test starts a request and then pumps the game loop with
 * Game.RunUntil until its callback has fired. The managers are singletons shared with the other
 * tests, so callbacks are removed after use and bundles are unloaded or reloaded to get a known
 * start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace TexasHoldem.Tests
{
    public class HttpTests
    {
        /// <summary>
        /// The server object is locked while its player table changes, as the other tests do
        /// whenever they touch server records.
        /// </summary>
        static GameServer.PlayerRecord NewPlayer()
        {
            lock (Game.Server)
            {
                return Game.Server.NewPlayer();
            }
        }

        [Fact]
        public void AmfReplyComesThroughTheCacheOnTheMainThread()
        {
            GameServer.PlayerRecord p = NewPlayer();
            // The server record says paid while the client says not. isPay reading 1 afterwards
            // shows that the reply overwrote the client's value.
            p.IsPay = 1;
            Singleton<Player>.Instance.Token = p.Token;
            Singleton<Player>.Instance.UserEx.isPay = 0;
            int thread = 0;
            object data = null;
            // The delegate receives every AMF reply, so it keeps only TexasUser.loadUserInfoEx.
            AMFManager.AmfCallbackDelegateMethod cb = (c, m, d) =>
            {
                if (c == "TexasUser" && m == "loadUserInfoEx")
                {
                    // This thread id is compared with the test's own thread: the callback must run
                    // on the thread that pumps the game loop.
                    thread = Environment.CurrentManagedThreadId;
                    data = d;
                }
            };
            MonoBehaviorSingleton<AMFManager>.Instance.AmfCallbackDelegate += cb;
            MonoBehaviorSingleton<AMFManager>.Instance.GetLoadUserInfoEx();
            Game.RunUntil(() => data != null);
            MonoBehaviorSingleton<AMFManager>.Instance.AmfCallbackDelegate -= cb;
            Assert.Equal(Environment.CurrentManagedThreadId, thread);
            Assert.Equal(1, Singleton<Player>.Instance.UserEx.isPay);
        }

        [Fact]
        public void AmfReplyParsedOrFailedByItsReturnNo()
        {
            GameServer.PlayerRecord p = NewPlayer();
            List<string> parsed = new List<string>();
            List<string> failed = new List<string>();
            AMFDataCache.AMFDataCacheParsedComplated ok = (c, m) => parsed.Add(c + "." + m);
            Action<string, string, int, string> fail = (c, m, no, msg) => failed.Add(c + "." + m + " " + no + " " + msg);
            Singleton<AMFDataCache>.Instance.AMFDataCacheParsedComplatedDelegate += ok;
            Singleton<AMFDataCache>.Instance.AMFDataCacheParsedFailedDelegate += fail;
            Singleton<Player>.Instance.Token = p.Token;
            Singleton<StepChangeManager>.Instance.isEnterRoom = false;
            Singleton<StepChangeManager>.Instance.SendStepChange(StepChange.enterRoom);
            // The completed delegate receives class and method, which are joined as
            // "TexasPoker.stepChange" here.
            Game.RunUntil(() => parsed.Contains("TexasPoker.stepChange"));
            // The server does not know this token. Its reply carries return number -1 and "invalid
            // token", which the cache sends to the failed delegate and never to the parsed one.
            Singleton<Player>.Instance.Token = "unknown";
            MonoBehaviorSingleton<AMFManager>.Instance.GetCustomProfileStatus();
            Game.RunUntil(() => failed.Count > 0);
            Singleton<AMFDataCache>.Instance.AMFDataCacheParsedComplatedDelegate -= ok;
            Singleton<AMFDataCache>.Instance.AMFDataCacheParsedFailedDelegate -= fail;
            // The server record holds the step value that SendStepChange delivered.
            Assert.Equal((int)StepChange.enterRoom, p.Step);
            Assert.Equal("TexasUser.getCustomProfileStatus -1 invalid token", failed[0]);
            Assert.DoesNotContain("TexasUser.getCustomProfileStatus", parsed);
        }

        [Fact]
        public void BundleIsDownloadedCachedAndUnloaded()
        {
            GameServer.Server server = Game.Server;
            AssetManager assets = MonoBehaviorSingleton<AssetManager>.Instance;
            AssetLoadRequest first = null;
            AssetLoadRequest second = null;
            // `first ?? r` keeps only the first request handed back if the callback runs more than
            // once.
            assets.GetAssetBundle<GameObject>("ConfirmBox", "confirmbox", r => first = first ?? r);
            Game.RunUntil(() => first != null);
            GameObject box = UnityEngine.Object.Instantiate(first.GetObject("ConfirmBox")) as GameObject;
            Assert.NotNull(box.transform.Find("Sure").GetComponent<UnityEngine.UI.Button>());
            // No wait comes before Assert.Same, so a cached bundle is handed back at once, as the
            // same AssetLoadRequest object.
            assets.GetAssetBundle<GameObject>("ConfirmBox", "confirmbox", r => second = r);
            Assert.Same(first, second);
            // Unload clears bundle on the request object that callers already hold.
            assets.Unload("confirmbox");
            Assert.Null(first.bundle);
            UnityEngine.Object.Destroy(box);
        }

        [Fact]
        public void OverlappingRequestsForOneBundleAllGetIt()
        {
            GameServer.Server server = Game.Server;
            AssetManager assets = MonoBehaviorSingleton<AssetManager>.Instance;
            // The bundle is unloaded first, so neither request finds it cached and the second one
            // arrives while the first is downloading.
            assets.Unload("audioroom");
            GameObject owner = new GameObject("owner");
            AssetLoadRequest owned = null;
            List<AssetLoadRequest> plain = new List<AssetLoadRequest>();
            // This overload also takes an owner GameObject. The plain call after it asks for
            // another asset of the same bundle.
            assets.GetAssetBundle<AudioClip>("check", "audioroom", owner, r => owned = owned ?? r);
            assets.GetAssetBundle<AudioClip>("fold", "audioroom", r => plain.Add(r));
            Game.RunUntil(() => owned != null && plain.Count > 0);
            // The extra 0.2 s lets any duplicate callback arrive before Assert.Single counts them.
            Engine.Run(0.2f);
            // the second request, made while the first downloads, is answered once, by the download
            Assert.Same(owned, Assert.Single(plain));
            // The shared request holds every asset in the bundle, including "fold", which only the
            // second call named.
            Assert.NotNull(owned.GetObject("fold"));
            UnityEngine.Object.Destroy(owner);
        }

        [Fact]
        public void AFailedBundleDownloadIsTriedAgainByTheNextRequest()
        {
            string host = "http://127.0.0.1:" + Game.Server.HttpPort;
            AssetManager assets = MonoBehaviorSingleton<AssetManager>.Instance;
            assets.Unload("confirmbox");
            AssetLoadRequest failed = null;
            AssetLoadRequest again = null;
            // Port 0 lets the OS pick a free port. Stopping the listener leaves a port with
            // nothing listening, so connections to it are refused.
            System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int deadPort = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Environment.SetEnvironmentVariable("TEXAS_SERVER_URL", "http://127.0.0.1:" + deadPort);
            try
            {
                // A failed download still calls back, with a request whose bundle is null.
                assets.GetAssetBundle<GameObject>("ConfirmBox", "confirmbox", r => failed = r);
                Game.RunUntil(() => failed != null);
            }
            finally
            {
                Environment.SetEnvironmentVariable("TEXAS_SERVER_URL", host);
            }
            Assert.Null(failed.bundle);
            // With the URL set back, this request downloads again, which shows the failure was not
            // cached.
            assets.GetAssetBundle<GameObject>("ConfirmBox", "confirmbox", r => again = r);
            Game.RunUntil(() => again != null);
            Assert.NotNull(again.GetObject("ConfirmBox"));
            // Unloading leaves later tests without a cached confirmbox.
            assets.Unload("confirmbox");
        }
    }
}
