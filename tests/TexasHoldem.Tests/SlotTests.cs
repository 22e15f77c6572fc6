/*
 * Holds shared helpers for the UI facts, plus two facts about the small slot. The helpers make or
 * find the popup canvas, load a prefab from an asset bundle and look up child components by path.
 * The facts cover when opening the slot is refused, and the ranking data that the server sends and
 * pays out. Every wait runs the game loop through Game.RunUntil until its condition holds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TexasHoldem.Tests
{
    public class SlotTests
    {
        internal static PopupCanvas Canvas()
        {
            GameServer.Server s = Game.Server;
            PopupCanvas canvas = Object.FindObjectOfType<PopupCanvas>();
            // A canvas left by an earlier fact is reused, so only one PopupCanvas is made.
            if (canvas == null)
            {
                canvas = new GameObject("PopupCanvas", typeof(RectTransform)).AddComponent<PopupCanvas>();
            }
            Game.RunUntil(() => canvas.initialized);
            return canvas;
        }

        internal static bool Toasted(PopupCanvas canvas, string key)
        {
            // True once any text under the canvas equals the localized string for the key.
            return canvas.GetComponentsInChildren<Text>().Any(t => t.text == LocalizeString.LocalizeStringKey(key));
        }

        internal static GameObject Load(string asset, string bundle)
        {
            GameObject view = null;
            // The bundle answers through a callback, so the view is set later and the game loop
            // runs until it arrives.
            MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(asset, bundle, r => view = Object.Instantiate(r.GetObject(asset)) as GameObject);
            Game.RunUntil(() => view != null);
            return view;
        }

        internal static T Find<T>(GameObject root, string path)
        {
            // Throws if the path finds no child, which fails the calling fact.
            return root.transform.Find(path).GetComponent<T>();
        }

        [Fact]
        public void SlotIsRefusedWithAToastUnderASmallBlindOf20OrWhenNotSeated()
        {
            PopupCanvas canvas = Canvas();
            SlotManager manager = Singleton<SlotManager>.Instance;
            manager.isOpen = false;
            Singleton<RoomDataCenter>.Instance.blind.smallBlind = 10;
            Singleton<Player>.Instance.IsSitdown = true;
            // A small blind of 10 while seated must be refused with the plain slot toast.
            manager.ShowSlotView();
            Game.RunUntil(() => Toasted(canvas, "slot_toast"));
            Singleton<RoomDataCenter>.Instance.blind.smallBlind = 200;
            Singleton<Player>.Instance.IsSitdown = false;
            // A small blind of 200 passes the blind check, so only not being seated can refuse it.
            manager.ShowSlotView();
            Game.RunUntil(() => Toasted(canvas, "slot_toast_sitdown"));
            Assert.False(manager.isOpen);
        }

        [Fact]
        public void SlotRankingInfoBringsTheAwardsTheListAndThePointsAndThePointAwardPays()
        {
            GameServer.Server server = Game.Server;
            GameServer.PlayerRecord me;
            lock (server)
            {
                me = server.NewPlayer();
                me.Chips = 100000;
                // The player's ranking points are set on the server before the client asks for
                // them.
                server.slotRankPointsOf[me.UserId] = new long[] { 1000000, 0, 0, 0 };
            }
            Singleton<Player>.Instance.UserId = me.UserId;
            Singleton<Player>.Instance.Token = me.Token;
            SlotMachineRankingManager ranking = Singleton<SlotMachineRankingManager>.Instance;
            int loads = 0;
            // Counting list loads lets each wait below tell the first load from the second.
            SlotMachineRankingManager.LoadRankingList loaded = () => loads++;
            ranking.loadRankingList += loaded;

            MonoBehaviorSingleton<AMFManager>.Instance.SlotMachineRankingInfo();
            Game.RunUntil(() => loads == 1);
            Assert.Equal(40, ranking.awardList.Count);
            // The first four awards share ranking 1.
            Assert.Equal(new[] { 1, 1, 1, 1, 2 }, ranking.awardList.Take(5).Select(a => a.ranking));
            Assert.Equal(200000L, ranking.awardList[0].award);
            Assert.Equal(me.NickName, ranking.rankingList[0].playerName);
            Assert.Equal(1000000L, ranking.rankingList[0].points);
            Assert.Equal(0, ranking.rankingList[0].ranking);
            Assert.Equal(1000000L, ranking.userPoint);
            Assert.Equal(5000000L, ranking.userPointAward);
            Assert.True(ranking.remainSecond > 0);

            MonoBehaviorSingleton<AMFManager>.Instance.SlotMachineRankingAward(1);
            // Paying the points adds 5000000 to the 100000 held, giving 5100000, and resets the
            // points to 0.
            Game.RunUntil(() => Singleton<Player>.Instance.GameChips == 5100000UL);
            Assert.Equal(0L, ranking.userPoint);

            MonoBehaviorSingleton<AMFManager>.Instance.SlotMachineRanking(2);
            Game.RunUntil(() => loads == 2);
            Assert.DoesNotContain(ranking.rankingList, r => r.userId == me.UserId);
            // The handler is removed so that loads in later facts are not counted here.
            ranking.loadRankingList -= loaded;
        }
    }
}
