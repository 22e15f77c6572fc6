/*
 * Tests that drive the game's UI classes through the running engine: the popup queue through
 * PopupsManager and SettingView, the settings view's volume and cache controls, the clock text,
 * the scrolling message text and the banners. Each test sets up or fetches its UI objects, acts
 * through public calls, button clicks or simulated touches, then advances frames with
 * Game.RunUntil, Engine.Run or Engine.Step until a condition holds. Managers are reached through
 * Singleton<T>.Instance, so the popup tests first fix the current scene with ChangeSceneClear.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TexasHoldem.Tests
{
    /// <summary>The UI jobs that run on other areas' classes: the popup queue through SettingView, the settings view, the clock, the banners.</summary>
    public class UiViewTests
    {
        /// <summary>
        /// The queue argument becomes isQueue; the tests pass true for queued popups and false only
        /// for the hall-only one.
        /// </summary>
        static PopupInfo SettingInfo(bool queue)
        {
            PopupInfo info = new PopupInfo();
            info.type = PopupType.Setting;
            info.isQueue = queue;
            return info;
        }

        /// <summary>
        /// GetComponentsInChildren skips inactive objects by default, so only open, active settings
        /// views are counted.
        /// </summary>
        static SettingView[] Settings(PopupCanvas canvas)
        {
            return canvas.GetComponentsInChildren<SettingView>();
        }

        [Fact]
        public void PopupQueueOpensOneAtATimeInTheScenesItsInfosApplyTo()
        {
            PopupCanvas canvas = UiTests.Canvas();
            PopupsManager popups = Singleton<PopupsManager>.Instance;
            popups.ChangeSceneClear("Hall");
            // Three queued popups while in the hall; the first applies only to the room, so it
            // must not open here.
            PopupInfo roomOnly = SettingInfo(true);
            roomOnly.ResetApplyScenes_OnlyInRoom();
            popups.Add(roomOnly);
            popups.Add(SettingInfo(true));
            popups.Add(SettingInfo(true));
            Game.RunUntil(() => Settings(canvas).Length == 1);
            // A further 0.3 s with still just one view shows the queue opens one at a time.
            Engine.Run(0.3f);
            Assert.Single(Settings(canvas));

            // A touch outside dismisses it; the next queued one opens.
            GameObject first = Settings(canvas)[0].gameObject;
            canvas.transform.Find("Mask").GetComponent<Button>().onClick.Invoke();
            // first == null uses Unity's destroyed-object comparison, so this waits for the first
            // view to be destroyed and the next to open.
            Game.RunUntil(() => first == null && Settings(canvas).Length == 1);
            popups.Remove(Settings(canvas)[0].gameObject);
            Engine.Run(0.3f);
            // Only the room-only popup is left and the scene is still the hall, so nothing shows
            // and the mask is hidden.
            Assert.Empty(Settings(canvas));
            Assert.False(canvas.transform.Find("Mask").gameObject.activeSelf);

            // The room-only one waited for the room; a hall-only one is dropped there.
            PopupInfo hallOnly = SettingInfo(false);
            hallOnly.ResetApplyScenes_OnlyInHall();
            popups.Add(hallOnly);
            Game.RunUntil(() => Settings(canvas).Length == 1);
            GameObject hall = Settings(canvas)[0].gameObject;
            // Entering the room drops the hall-only view and opens the room-only popup that
            // waited.
            popups.ChangeSceneClear("Room");
            Game.RunUntil(() => hall == null && Settings(canvas).Length == 1);
            // Login matches neither popup, so the room view closes.
            popups.ChangeSceneClear("Login");
            Game.RunUntil(() => Settings(canvas).Length == 0);
        }

        [Fact]
        public void SettingsViewStoresAndRaisesTheVolumeAndClearsTheCaches()
        {
            PopupCanvas canvas = UiTests.Canvas();
            Singleton<PopupsManager>.Instance.ChangeSceneClear("Hall");
            // A tourist login makes the view show the guest text checked below.
            Singleton<Player>.Instance.PlayerLoginType = Config.LoginType.kLoginTypeTourist;
            Singleton<PopupsManager>.Instance.Add(SettingInfo(true));
            // The wait includes a non-empty title because the view's texts fill in after it opens.
            Game.RunUntil(() => Settings(canvas).Length == 1 && Settings(canvas)[0].settingTitle.text != "");
            SettingView view = Settings(canvas)[0];
            Assert.True(Setting.settingState);
            Assert.Equal("Settings", view.settingTitle.text);
            Assert.Equal("Logged in as a guest", view.changeLoginTypeText.text);

            // Counts ChangeSoundHandle raises: two slider changes, 0 then 0.5, give raised == 2.
            int raised = 0;
            System.Action count = () => raised++;
            Singleton<Setting>.Instance.ChangeSoundHandle += count;
            view.slider.value = 0f;
            Assert.True(Setting.mute);
            Assert.Equal(0f, GameCache.ReadSetting<float>(GameSettingType.Volume));
            view.slider.value = 0.5f;
            Assert.False(Setting.mute);
            Assert.Equal(0.5f, Setting.volume);
            Assert.Equal(0.5f, GameCache.ReadSetting<float>(GameSettingType.Volume));
            Assert.Equal(2, raised);
            // Unsubscribing keeps the counter from staying attached to the singleton.
            Singleton<Setting>.Instance.ChangeSoundHandle -= count;

            view.clearCacheBtn.onClick.Invoke();
            Assert.False(view.clearCacheBtn.interactable);
            // The privacy button closes the view, after which settingState reads false.
            view.privacyBtn.onClick.Invoke();
            Game.RunUntil(() => Settings(canvas).Length == 0);
            Assert.False(Setting.settingState);
        }

        [Fact]
        public void ClockShowsTheTime()
        {
            GameServer.Server s = Game.Server;
            GameObject clock = new GameObject("Clock", typeof(RectTransform));
            Text clockText = clock.AddComponent<Text>();
            clock.AddComponent<TimeText>();
            // TimeText writes the text during frames, so the test waits until it is non-empty
            // before comparing with the HH:mm clock time.
            Game.RunUntil(() => clockText.text != "");
            Assert.Equal(System.DateTime.Now.ToString("HH:mm"), clockText.text);
            Object.Destroy(clock);
        }

        [Fact]
        public void ScrollingTextShowsAMessageQueuedWhileTheLastOneScrolls()
        {
            // The root and template stay inactive while private fields are wired by Set, and the
            // root is switched on only afterwards.
            GameObject root = new GameObject("MoveText", typeof(RectTransform));
            root.SetActive(false);
            GameObject mask = new GameObject("Mask", typeof(RectTransform), typeof(Mask));
            mask.transform.SetParent(root.transform, false);
            GameObject template = new GameObject("Text", typeof(RectTransform));
            template.SetActive(false);
            template.transform.SetParent(mask.transform, false);
            MoveCompenent move = template.AddComponent<MoveCompenent>();
            Set(move, "contextTxt", template.AddComponent<Text>());
            Set(move, "trans", template.GetComponent<RectTransform>());
            MoveTextCache cache = root.AddComponent<MoveTextCache>();
            Set(cache, "textTemplate", template.GetComponent<Text>());
            Set(cache, "parentNode", mask.transform);
            MoveTextManager manager = root.AddComponent<MoveTextManager>();
            Set(manager, "textCache", cache);
            manager.showAreaSize = new Vector2(200, 80);
            manager.playSpeed = -500f;
            root.SetActive(true);
            Engine.Step();

            // Single throws unless the first message produced exactly one MoveCompenent under the
            // mask.
            manager.EnqueueMessage(new System.Collections.Generic.List<string> { "first" });
            MoveCompenent shown = mask.GetComponentsInChildren<MoveCompenent>().Single();
            // After the shown item's StartPlayEvent is cleared, a second message is queued and
            // must reach a Text within 3 s.
            Game.RunUntil(() => shown.StartPlayEvent == null);
            manager.EnqueueMessage(new System.Collections.Generic.List<string> { "second" });
            Game.RunUntil(() => mask.GetComponentsInChildren<Text>().Any(t => t.text == "second"), 3f);
            Object.Destroy(root);
        }

        /// <summary>
        /// Writes a private instance field by name through reflection; a wrong name makes GetField
        /// return null and SetValue throw.
        /// </summary>
        static void Set(Component component, string field, object value)
        {
            component.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(component, value);
        }

        /// <summary>
        /// Returns the one ContentText's text, otherwise a count such as "0 banners", so checks can
        /// tell none from several.
        /// </summary>
        static string ShownBanner(GameObject parent)
        {
            Text[] texts = parent.GetComponentsInChildren<Text>().Where(t => t.name == "ContentText").ToArray();
            return texts.Length == 1 ? texts[0].text : texts.Length + " banners";
        }

        /// <summary>
        /// A touch that begins at y 100 and ends at y 300, a frame each, moves 200 units upward;
        /// the empty SetTouches clears input for later frames.
        /// </summary>
        static void SwipeUp()
        {
            Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(0, 100) });
            Engine.Step();
            Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = new Vector2(0, 300) });
            Engine.Step();
            Input.SetTouches();
        }

        [Fact]
        public void BannersShowOneAtATimeByPriorityAndGoAfterTheirTimeOrASwipeUp()
        {
            GameServer.Server s = Game.Server;
            GameObject parent = new GameObject("BannerLayerParent", typeof(RectTransform));
            new GameObject("Target", typeof(RectTransform)).transform.SetParent(parent.transform, false);
            BannerManager banners = Singleton<BannerManager>.Instance;
            banners.bannerLayerParent = parent;

            banners.ShowNormalBannerText("first");
            Game.RunUntil(() => ShownBanner(parent) == "first");
            // The Other-priority banner takes 0.5 s in, 1 s shown and 0.5 s out, 2 s in all.
            Banner other = new Banner(BannerType.kBannerTypeWillBegin, BannerPriority.kBannerPriorityOther, BannerIconType.kBannerIconTypeCompetitionWillBegin500k);
            other.message = "other";
            other.moveInTime = other.moveOutTime = 0.5f;
            other.showTime = 1f;
            banners.ShowBanner(other);
            banners.ShowNormalBannerText("second");
            Engine.Run(0.3f);
            // After 0.3 s the first banner is still the only one shown.
            Assert.Equal("first", ShownBanner(parent));

            SwipeUp();
            // A swipe removes the first banner and "second" comes before "other", per the priority
            // order.
            Game.RunUntil(() => ShownBanner(parent) == "second");
            SwipeUp();
            Game.RunUntil(() => ShownBanner(parent) == "other");
            // Once "other" has run its 2 s, no banner is left; the 4 s limit bounds the wait.
            Game.RunUntil(() => ShownBanner(parent) == "0 banners", 4f);
            Object.Destroy(parent);
        }
    }
}
