/*
 * Checks shared UI pieces on a PopupCanvas: localized strings, the short tip message, confirm
 * boxes and their callbacks, and countdown timers. Canvas reuses or creates the canvas and waits
 * for it to initialize; Child looks up a path under a component's transform and gives null when
 * nothing is there, which the waits use to see popups appear and go.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TexasHoldem.Tests
{
    public class UiTests
    {
        internal static PopupCanvas Canvas()
        {
            GameServer.Server s = Game.Server;
            PopupCanvas canvas = Object.FindObjectOfType<PopupCanvas>();
            if (canvas == null)
            {
                canvas = new GameObject("PopupCanvas", typeof(RectTransform)).AddComponent<PopupCanvas>();
            }
            Game.RunUntil(() => canvas.initialized);
            return canvas;
        }

        internal static GameObject Child(Component parent, string name)
        {
            Transform t = parent.transform.Find(name);
            return t == null ? null : t.gameObject;
        }

        [Fact]
        public void LocalizedTextComesFromTheTableAndAMissingKeyIsEmpty()
        {
            Assert.Equal("Cancel", LocalizeString.LocalizeStringKey("dialog_cancel"));
            Assert.Equal("{0} is now your friend.", LocalizeString.EnglishStringKey("addfriend_success"));
            // A missing key gives an empty string, not the key itself.
            Assert.Equal(string.Empty, LocalizeString.LocalizeStringKey("no_such_key"));
        }

        [Fact]
        public void TipShowsItsMessageAndGoesAway()
        {
            PopupCanvas canvas = Canvas();
            NormalTipMessage.ShowNormalTipMessage("hello");
            Game.RunUntil(() => Child(canvas, "NormalTipMessage") != null);
            Assert.Equal("hello", Child(canvas, "NormalTipMessage/Msg").GetComponent<Text>().text);
            // The tip is expected to remove itself within the longer wait given here.
            Game.RunUntil(() => Child(canvas, "NormalTipMessage") == null, 5f);
        }

        [Fact]
        public void ConfirmBoxesCallBackThePressedButtonAndClose()
        {
            PopupCanvas canvas = Canvas();
            ButtonIndex? pressed = null;
            Singleton<BoxMangager>.Instance.CreateConfirmBoxOneOkButton("one", string.Empty, false, PopupType.NetworkErrorBox, (tag, index) => pressed = index);
            Game.RunUntil(() => Child(canvas, "NetworkErrorBox") != null);
            GameObject box = Child(canvas, "NetworkErrorBox");
            // The one-button box hides Cancel, labels Sure "OK", and reports Sure as
            // ButtonIndex.Right.
            Assert.False(Child(box.GetComponent<Popup>(), "Cancel").activeSelf);
            Assert.Equal("OK", Child(box.GetComponent<Popup>(), "Sure/Text").GetComponent<Text>().text);
            Child(box.GetComponent<Popup>(), "Sure").GetComponent<Button>().onClick.Invoke();
            Assert.Equal(ButtonIndex.Right, pressed);
            Game.RunUntil(() => Child(canvas, "NetworkErrorBox") == null);

            pressed = null;
            Singleton<BoxMangager>.Instance.CreateConfirmBox("two", "title", "no", "yes", true, PopupType.TouchDealerTip, (tag, index) => pressed = index);
            Game.RunUntil(() => Child(canvas, "TouchDealerTip") != null);
            box = Child(canvas, "TouchDealerTip");
            Assert.Equal("no", Child(box.GetComponent<Popup>(), "Cancel/Text").GetComponent<Text>().text);
            // A press on the canvas Mask must not close this box, even after a step; only its
            // Cancel closes it, reported as ButtonIndex.Left.
            canvas.transform.Find("Mask").GetComponent<Button>().onClick.Invoke();
            Engine.Step();
            Assert.NotNull(Child(canvas, "TouchDealerTip"));
            Child(box.GetComponent<Popup>(), "Cancel").GetComponent<Button>().onClick.Invoke();
            Assert.Equal(ButtonIndex.Left, pressed);
            Game.RunUntil(() => Child(canvas, "TouchDealerTip") == null);
        }

        [Fact]
        public void CountdownsRunInRealTimeAndEndOnce()
        {
            GameObject cell = new GameObject("Cell");
            bool ended = false;
            Timer.CountDown(CountDownType.invertedOrder, 3f, 0f, System.DateTime.Now.Ticks, cell, () => ended = true);
            CountDownTimer timer = cell.GetComponent<CountDownTimer>();
            Engine.Run(0.5f);
            // After 0.5 s of a 3-second countdown the time left is between 0.5 and 2.6, a range
            // loose enough for frame timing.
            Assert.InRange(timer.CurrentTime, 0.5f, 2.6f);
            Assert.False(ended);
            Game.RunUntil(() => ended, 6f);
            Assert.Equal(0f, timer.CurrentTime);
            // 3725 seconds is 1 hour, 2 minutes and 5 seconds, returned as digit pairs 0 1, 0 2, 0
            // 5.
            Assert.Equal(new[] { "0", "1", "0", "2", "0", "5" }, Timer.GetCountDownTime(3725f));
            // A negative time gives three "00" parts.
            Assert.Equal(new[] { "00", "00", "00" }, Timer.GetCountDownTime3String(-3f));
            Object.Destroy(cell);
        }
    }
}
