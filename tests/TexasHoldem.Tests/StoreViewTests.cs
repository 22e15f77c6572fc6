/*
 * Drives the store popup, its buy confirm box, the Adjust event log and the iOS receipt check
 * through the running game and its test server, and asserts what each one shows or changes. Each
 * test first takes a ready PopupCanvas from Canvas, which reuses one already in the scene or
 * builds one, then waits for it to initialize before any popup is opened on it. The Adjust and
 * receipt tests swap Console.Out for a StringWriter and read the logged lines back, and they
 * restore the writer in a finally block so a failed assertion does not leave later output
 * captured.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

namespace TexasHoldem.Tests
{
    /// <summary>The store popup and its tabs; the Adjust reports; the purchase check.</summary>
    public class StoreViewTests
    {
        /// <summary>
        /// Finds the scene's PopupCanvas or adds one on a new GameObject with a RectTransform, then
        /// steps the game until its initialized flag is set, so popups created on it can be found
        /// under its transform.
        /// </summary>
        static PopupCanvas Canvas()
        {
            PopupCanvas canvas = Object.FindObjectOfType<PopupCanvas>();
            if (canvas == null)
            {
                canvas = new GameObject("PopupCanvas", typeof(RectTransform)).AddComponent<PopupCanvas>();
            }
            Game.RunUntil(() => canvas.initialized);
            return canvas;
        }

        [Fact]
        public void StoreShowsOneCellAProductInTheCodesOrderAndThePropCards()
        {
            GameServer.Server server = Game.Server;
            PopupCanvas canvas = Canvas();
            // Only chips_3 gets a price from this delegate; every other id gets null, and the
            // chips_1 cell is then expected to show $0.99 instead.
            StoreManager.Instance.GetProductPriceDelegate = id => id == "chips_3" ? "EUR 9" : null;
            // Clearing the card list leaves exactly the one card added next, which the Props tab
            // check of childCount == 1 relies on.
            XMLResourceConfig.Instance.expList.Clear();
            XMLResourceConfig.Instance.expList.Add(new XMLConfig.ExpCard { id = 1, type = 2, name = "Double", sellGold = 10 });

            // Opened on the chips tab, so the Coins panel is expected to be inactive.
            StoreManager.Instance.ShowStoreView(false, null, Config.StoreOpenType.kStoreOpenTypeChips);
            Game.RunUntil(() => canvas.transform.Find("StoreView(Clone)") != null);
            Transform view = canvas.transform.Find("StoreView(Clone)");
            Transform chips = view.Find("Chips/Content");
            // Waits for all six cells and for the first cell's DeleteLine child under its old-chip
            // text, since the assertions below read those cells.
            Game.RunUntil(() => chips.childCount == 6 && chips.GetChild(0).GetComponent<ChipCell>().oldChipText.transform.Find("DeleteLine") != null);
            Assert.False(view.Find("Coins").gameObject.activeSelf);
            // chips_3 is expected first; the other five follow in their numbered order.
            string[] order = { "chips_3", "chips_1", "chips_2", "chips_4", "chips_5", "chips_6" };
            for (int i = 0; i < 6; i++)
            {
                Assert.Equal(order[i], chips.GetChild(i).GetComponent<ChipCell>().productId);
            }
            ChipCell best = chips.GetChild(0).GetComponent<ChipCell>();
            Assert.Equal("EUR 9", best.priceText.text);
            Assert.Equal("$1,200,000", best.newChipText.text);
            ChipCell first = chips.GetChild(1).GetComponent<ChipCell>();
            Assert.Equal("$0.99", first.priceText.text);
            // The chips_1 cell keeps its old-chip text hidden, unlike the chips_3 cell, which was
            // waited on for its DeleteLine.
            Assert.False(first.oldChipText.gameObject.activeSelf);

            // The Chips panel is hidden by the time the click returns, while the prop cells may
            // still be filling in, hence the wait on props.
            view.Find("Tabs/Props").GetComponent<Button>().onClick.Invoke();
            Assert.False(view.Find("Chips").gameObject.activeSelf);
            Transform props = view.Find("Props/Content");
            Game.RunUntil(() => props.childCount == 1);
            ObjectCell card = props.GetChild(0).GetComponent<ObjectCell>();
            Assert.Equal("Double", card.frontTitleText.text);
            // The card's sellGold of 10 shows up both in the price text and in the confirm message
            // below.
            Assert.Equal("Coins: 10", card.priceText.text);
            Engine.Step();
            card.transform.Find("Front/Buy").GetComponent<Button>().onClick.Invoke();
            Game.RunUntil(() => GameObject.Find("StoreBuyObject") != null);
            Transform box = GameObject.Find("StoreBuyObject").transform;
            Assert.Equal("Buy Double for 10 coins?", box.Find("Msg").GetComponent<Text>().text);
            // Cancel is expected to remove the StoreBuyObject box; the wait makes sure it is gone
            // before the view is closed.
            box.Find("Cancel").GetComponent<Button>().onClick.Invoke();
            Game.RunUntil(() => GameObject.Find("StoreBuyObject") == null);

            view.Find("Close").GetComponent<Button>().onClick.Invoke();
            Game.RunUntil(() => canvas.transform.Find("StoreView(Clone)") == null);
            // Closing also clears the manager's storeViewScript, which the next test waits on to
            // know the view is open.
            Assert.True(StoreManager.Instance.storeViewScript == null);
        }

        [Fact]
        public void TwoPropBuysTakeTheServersCoinsAndTheThirdIsCheckedAgainstWhatIsLeft()
        {
            Canvas();
            // The server record holds the balance that buys are charged against; Player.Instance
            // is set to the same 25 so the client's own check starts from the same number.
            GameServer.PlayerRecord me = Game.Server.NewPlayer();
            me.Coins = 25;
            Player.Instance.UserId = me.UserId;
            Player.Instance.Token = me.Token;
            Player.Instance.GameCoins = 25;
            OnlineAwardManager.Instance.Init();
            // Logs the socket in against the test server, so a confirmed buy reaches the server
            // and lowers me.Coins.
            SocketManager.Instance.HttpLoginSuccese(GameServer.Server.Address, Game.Server.SocketPort.ToString());
            XMLResourceConfig.Instance.expList.Clear();
            XMLResourceConfig.Instance.expList.Add(new XMLConfig.ExpCard { id = 1, type = 2, name = "Double", sellGold = 10 });
            StoreManager.Instance.ShowStoreView(false, null, Config.StoreOpenType.kStoreOpenTypeProps);
            Game.RunUntil(() => StoreManager.Instance.storeViewScript != null);
            Transform view = StoreManager.Instance.storeViewScript.transform;
            ObjectCell card = null;
            // The card is found by its title and assigned inside the wait, because the cells
            // appear only after the view has built its tab.
            Game.RunUntil(() => (card = view.GetComponentsInChildren<ObjectCell>().FirstOrDefault(c => c.frontTitleText.text == "Double")) != null);
            Engine.Step();
            // Each buy costs 10: 25 becomes 15, then 15 becomes 5, and after each one the client
            // balance and the server record must agree.
            foreach (ulong left in new ulong[] { 15, 5 })
            {
                card.transform.Find("Front/Buy").GetComponent<Button>().onClick.Invoke();
                Game.RunUntil(() => GameObject.Find(PopupType.StoreBuyObject.ToString()) != null);
                GameObject.Find(PopupType.StoreBuyObject.ToString()).transform.Find("Sure").GetComponent<Button>().onClick.Invoke();
                Game.RunUntil(() => Player.Instance.GameCoins == left);
                Assert.Equal(left, me.Coins);
            }
            // five coins left: the store's own check refuses the third
            card.transform.Find("Front/Buy").GetComponent<Button>().onClick.Invoke();
            Game.RunUntil(() => GameObject.Find(PopupType.StoreBuyObject.ToString()) != null);
            GameObject.Find(PopupType.StoreBuyObject.ToString()).transform.Find("Sure").GetComponent<Button>().onClick.Invoke();
            // The refusal shows a NormalTipMessage inside the view, and the server's coins stay at
            // 5.
            Game.RunUntil(() => view.Find("NormalTipMessage") != null);
            Assert.Equal(5ul, me.Coins);
            view.Find("Close").GetComponent<Button>().onClick.Invoke();
            // Unity's overloaded == makes a destroyed Transform compare equal to null, which is
            // how this wait sees the view gone.
            Game.RunUntil(() => view == null);
            // Ends the socket session opened by HttpLoginSuccese above.
            SocketManager.Instance.DisconnectSocket();
        }

        [Fact]
        public void AdjustReportsLoginOnceTenRoundsOnceADayAndThePurchasePrice()
        {
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try
            {
                // Counts matches of "Adjust: event " plus the token in everything logged so far,
                // so each assertion sees the running total.
                Func<string, int> events = token => Regex.Matches(log.ToString(), "Adjust: event " + token).Count;
                AdjustManager adjust = AdjustManager.Instance;
                // With the saved flag at 0 the first ReportLogin logs an event; once
                // EventSuccessCallback confirms it, the second call logs nothing, leaving a count
                // of 1.
                PlayerPrefs.SetInt("adjust_event_login_save", 0);
                adjust.ReportLogin();
                adjust.EventSuccessCallback(AdjustConfigs.login);
                adjust.ReportLogin();
                Assert.Equal(1, events(AdjustConfigs.login));

                // Yesterday's ten rounds were reported; today counts again from the first round.
                PlayerPrefs.SetString("adjust_event_play_10_time", (ApplicationManager.GetTimeStamp() - 2 * 86400).ToString());
                // Nine rounds saved under a stamp two days old (2 × 86400 seconds) with the save
                // flag set: the old count is dropped, so nine calls reach only 9 and the tenth
                // logs the event.
                PlayerPrefs.SetInt("adjust_event_play_10_rounds", 9);
                PlayerPrefs.SetInt("adjust_event_play_10_save", 1);
                for (int round = 1; round <= 9; round++)
                {
                    adjust.ReportPlayer10();
                }
                Assert.Equal(0, events(AdjustConfigs.play10));
                adjust.ReportPlayer10();
                Assert.Equal(1, events(AdjustConfigs.play10));
                // After the success callback, another round on the same day logs nothing more.
                adjust.EventSuccessCallback(AdjustConfigs.play10);
                adjust.ReportPlayer10();
                Assert.Equal(1, events(AdjustConfigs.play10));

                // coins_2 is expected to log a revenue of 4.99 USD; the unknown id logs no buyIAP
                // event, so the count stays at 1.
                adjust.ReportBuyIAP("coins_2");
                adjust.ReportBuyIAP("no_such_product");
                Assert.Contains("Adjust: event " + AdjustConfigs.buyIAP + ", revenue 4.99 USD", log.ToString());
                Assert.Equal(1, events(AdjustConfigs.buyIAP));
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        [Fact]
        public void ReceiptIsUnpaidUnlessATestSetsTheServerToPaid()
        {
            PopupCanvas canvas = Canvas();
            GameServer.PlayerRecord p = Game.Server.NewPlayer();
            Player.Instance.UserId = p.UserId;
            IOSVerifyReceipt verify = new GameObject("Verify").AddComponent<IOSVerifyReceipt>();
            // The same receipt is sent both times; only the server's PurchasesPaid flag differs
            // between the two calls.
            string receipt = "{\"productId\":\"chips_2\"}";
            ulong chips = p.Chips;
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try
            {
                verify.Verify(new VerifyReceiptData { uid = p.UserId, productId = "chips_2", receipt = receipt });
                // The unpaid answer is recognized in the log by a returnNo of 1.
                Game.RunUntil(() => log.ToString().Contains("<returnNo>1</returnNo>"));
                // Runs the engine for 0.3 seconds on a condition that never holds, so that a
                // success box would have time to appear; none must.
                Engine.RunUntil(() => false, 0.3f);
                Assert.Null(canvas.transform.Find("IAPSuccessBox"));
                Assert.Equal(chips, p.Chips);

                Game.Server.PurchasesPaid = true;
                verify.Verify(new VerifyReceiptData { uid = p.UserId, productId = "chips_2", receipt = receipt });
                Game.RunUntil(() => canvas.transform.Find("IAPSuccessBox") != null);
                // Index 1 of chipsAmounts is taken as the amount for chips_2, and the balance must
                // grow by exactly that once.
                Assert.Equal(chips + ProductIds.chipsAmounts[1], p.Chips);
                Assert.Contains("Adjust: event " + AdjustConfigs.buyIAP + ", revenue 4.99 USD", log.ToString());
            }
            finally
            {
                // The flag is put back even when an assertion fails, so other tests see unpaid
                // receipts.
                Game.Server.PurchasesPaid = false;
                Console.SetOut(console);
            }
        }
    }
}
