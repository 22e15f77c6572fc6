using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TexasHoldem.Tests
{
    /// <summary>The stand-in server of the whole test run, and the engine's frame loop.</summary>
    public static class Game
    {
        static GameServer.Server server;

        public static GameServer.Server Server
        {
            get
            {
                if (server == null)
                {
                    Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "TexasHoldemTests" + Environment.ProcessId));
                    server = new GameServer.Server(0, 0);
                    server.Start();
                    Environment.SetEnvironmentVariable("TEXAS_SERVER_URL", "http://127.0.0.1:" + server.HttpPort);
                }
                return server;
            }
        }

        /// <summary>The text of the one banner shown under the parent, or empty.</summary>
        public static string ShownBanner(GameObject parent)
        {
            UnityEngine.UI.Text[] texts = parent.GetComponentsInChildren<UnityEngine.UI.Text>().Where(t => t.name == "ContentText").ToArray();
            return texts.Length == 1 ? texts[0].text : string.Empty;
        }

        /// <summary>A layer for the banners, as the hall gives the banner manager.</summary>
        public static GameObject BannerParent()
        {
            GameObject parent = new GameObject("Banners", typeof(RectTransform));
            new GameObject("Target", typeof(RectTransform)).transform.SetParent(parent.transform, false);
            Singleton<BannerManager>.Instance.bannerLayerParent = parent;
            return parent;
        }

        /// <summary>No task chain runs and the scene is the named one.</summary>
        public static bool Idle(string scene)
        {
            return !TaskManager.Instance.isExecuting && SceneLoaderManager.Instance.currentSceneName == scene;
        }

        /// <summary>A new guest in the hall (the boot scene is loaded once for the process), with these chips.</summary>
        public static GameServer.PlayerRecord GuestInHall(ulong chips)
        {
            GameServer.Server s = Server;
            if (GameObject.Find("TexasHoldem") == null)
            {
                BootScene.Load();
            }
            RunUntil(() => !TaskManager.Instance.isExecuting);
            if (Idle("Room"))
            {
                // out of the room first: the server keeps a seat for a player whose socket closes
                RoomManager.Instance.ExecuteOutRoom();
                RunUntil(() => !TaskManager.Instance.isExecuting && !Idle("Room"));
            }
            if (SocketManager.Instance.IsSocketConnect())
            {
                LoginManager.Instance.Logout();
                RunUntil(() => Idle("Login"));
            }
            PlayerPrefs.DeleteAll();
            LoginManager.Instance.TouristLoginTask();
            RunUntil(() => Idle("Hall") && SocketManager.Instance.IsSocketConnect());
            lock (s)
            {
                GameServer.PlayerRecord p = s.players[Player.Instance.UserId];
                p.Chips = chips;
                Player.Instance.GameChips = chips;
                return p;
            }
        }

        /// <summary>The object of that name (or path), once it is shown and its Start has run.</summary>
        public static Transform Shown(string name)
        {
            GameObject found = null;
            RunUntil(() => (found = GameObject.Find(name)) != null);
            Engine.Step();
            return found.transform;
        }

        /// <summary>A copy of a prefab of a bundle, as the views that the code lacks (hall tabs, room buttons) make them.</summary>
        public static T Make<T>(string bundle, string prefab) where T : Component
        {
            GameObject made = null;
            MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(prefab, bundle, requester =>
            {
                made = UnityEngine.Object.Instantiate(requester.GetObject(prefab)) as GameObject;
            });
            RunUntil(() => made != null);
            return made.GetComponent<T>();
        }

        /// <summary>Presses the Button at the path under the view.</summary>
        public static void Press(Component view, string path)
        {
            view.transform.Find(path).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        }

        /// <summary>Runs frames until the condition holds; fails the test after the seconds.</summary>
        public static void RunUntil(Func<bool> condition, float seconds = 10f)
        {
            Assert.True(Engine.RunUntil(condition, seconds), "timed out");
        }
    }

    /// <summary>A test class that records each packet decoded off the game socket, and closes the socket after each test.</summary>
    public abstract class PacketRecorder : IDisposable
    {
        protected readonly List<KeyValuePair<ushort, object>> received = new List<KeyValuePair<ushort, object>>();

        protected PacketRecorder()
        {
            PacketDataManager.Instance.SocketDataDecodeCompleteMethod += Record;
        }

        public void Dispose()
        {
            PacketDataManager.Instance.SocketDataDecodeCompleteMethod -= Record;
            SocketManager.Instance.DisconnectSocket();
        }

        void Record(ushort cmd, object objectStruct)
        {
            received.Add(new KeyValuePair<ushort, object>(cmd, objectStruct));
        }

        /// <summary>The first recorded packet of the cmd, taken off the record (waits for it).</summary>
        protected T Next<T>(ushort cmd)
        {
            Game.RunUntil(() => received.Any(r => r.Key == cmd));
            KeyValuePair<ushort, object> first = received.First(r => r.Key == cmd);
            received.Remove(first);
            return (T)first.Value;
        }
    }
}
