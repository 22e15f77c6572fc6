using System;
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

        /// <summary>Runs frames until the condition holds; fails the test after the seconds.</summary>
        public static void RunUntil(Func<bool> condition, float seconds = 10f)
        {
            Assert.True(Engine.RunUntil(condition, seconds), "timed out");
        }
    }
}
