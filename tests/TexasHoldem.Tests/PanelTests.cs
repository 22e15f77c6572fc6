using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace TexasHoldem.Tests
{
    /// <summary>The Facebook deep link and the GCM messages; the version-update dialog; the hall's test panel.</summary>
    public class PanelTests
    {
        static void GuestInHall()
        {
            GameServer.Server s = Game.Server;
            if (Object.FindObjectOfType<ApplicationManager>() == null)
            {
                BootScene.Load();
            }
            Game.RunUntil(() => !TaskManager.Instance.isExecuting);
            if (!SocketManager.Instance.IsSocketConnect())
            {
                LoginManager.Instance.TouristLoginTask();
                Game.RunUntil(() => !TaskManager.Instance.isExecuting && SceneLoaderManager.Instance.currentSceneName == "Hall" && SocketManager.Instance.IsSocketConnect());
            }
        }

        static Transform Popup(string name)
        {
            return Object.FindObjectOfType<PopupCanvas>().transform.Find(name);
        }

        [Fact]
        public void DeepLinkIsSavedThenParsedAtLoginAndGcmIdAndMessagesAreSaved()
        {
            GuestInHall();
            LoginManager.Instance.Logout();
            Game.RunUntil(() => !TaskManager.Instance.isExecuting && SceneLoaderManager.Instance.currentSceneName == "Login");
            // the messages of the SDK and of the Java plugin, to the boot scene's object that receives them
            GameObject receiver = GameObject.Find("DontDestory");
            FBApplink applink = receiver.GetComponent<FBApplink>();
            PurchaseCallback plugin = receiver.GetComponent<PurchaseCallback>();

            // a link to this app's own uuid is not kept; another waits for the login and is parsed there
            applink.OnGetDeepLinkComplete("{\"deep_link\":\"evrebex%3A%2F%2Fuuid-" + IOSVersionDiffs.appId + "%3D42\"}");
            Assert.Equal(string.Empty, PlayerPrefs.GetString("Applink", string.Empty));
            applink.OnGetDeepLinkComplete("{\"deep_link\":\"evrebex%3A%2F%2Fhall%3Fgift%3D1\"}");
            Assert.Equal("evrebex://hall?gift=1", PlayerPrefs.GetString("Applink"));
            LoginManager.Instance.TouristLoginTask();
            Game.RunUntil(() => !TaskManager.Instance.isExecuting && SceneLoaderManager.Instance.currentSceneName == "Hall");
            Assert.Equal(string.Empty, PlayerPrefs.GetString("Applink"));

            // logged in: parsed at once
            applink.OnGetDeepLinkComplete("{\"deep_link\":\"evrebex%3A%2F%2Fstore\"}");
            Assert.Equal(string.Empty, PlayerPrefs.GetString("Applink"));

            plugin.GetGcmId("gcm-7");
            plugin.GetGcmMsg("{\"msg\":\"chips\"}");
            plugin.GetApplnkData("evrebex://room");
            Assert.Equal("gcm-7", Singleton<AndroidIAP>.Instance.gcmRegisteId);
            Assert.Equal("{\"msg\":\"chips\"}", PlayerPrefs.GetString("Gcm"));
            Assert.Equal("evrebex://room", PlayerPrefs.GetString("Applink"));
        }

        [Fact]
        public void VersionFileOpensTheUpdateDialogWithItsDownloadUrl()
        {
            GuestInHall();
            VersionUpdateManager versions = Singleton<VersionUpdateManager>.Instance;
            // the boot asked already, for the same version as the player's: no dialog then
            Assert.Null(Popup("VersionDownload"));
            Game.Server.LastVersionCode = 2;
            versions.RequestVersionUpdateXml();
            Game.RunUntil(() => Popup("VersionDownload") != null);
            Assert.Equal(2, versions.result.VersionCode);
            Assert.StartsWith("A new version is available", Popup("VersionDownload").Find("Msg").GetComponent<Text>().text);
            Popup("VersionDownload").Find("Sure").GetComponent<Button>().onClick.Invoke();
            Assert.Equal("TexasHoldem.apk", versions.fileName);
            Assert.Equal("https://" + VersionUpdateUrl.host + "/android/brasil/TexasHoldem.apk", versions.GetDownloadUrl());

            // a full URL or a path from the host's root is taken as it is
            versions.result.Url = "https://cdn.example/apk/b.apk";
            Assert.Equal("https://cdn.example/apk/b.apk", versions.GetDownloadUrl());
            versions.result.Url = "/apk/c.apk";
            Assert.Equal("https://" + VersionUpdateUrl.host + "/apk/c.apk", versions.GetDownloadUrl());
            Assert.Equal("c.apk", versions.fileName);
        }

        /// <summary>The hall's test panel on a canvas, with its buttons Btn1 to Btn14 and Close.</summary>
        static GameObject TestPanel()
        {
            GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
            GameObject panel = new GameObject("ScreenshooterView", typeof(RectTransform));
            panel.transform.SetParent(canvas.transform, false);
            foreach (string name in Enumerable.Range(1, 14).Select(i => "Btn" + i).Append("Close"))
            {
                new GameObject(name, typeof(RectTransform), typeof(Button)).transform.SetParent(panel.transform, false);
            }
            panel.AddComponent<ScreenshooterView>();
            Engine.Step();
            return panel;
        }

        [Fact]
        public void TestPanelStepsEachGroupThroughTheRealServicesAndWrapsRound()
        {
            GuestInHall();
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            GameObject panel = TestPanel();
            GameObject canvas = panel.transform.parent.gameObject;
            Func<int, Button> button = i => panel.transform.Find(i == 0 ? "Close" : "Btn" + i).GetComponent<Button>();
            GameObject banners = Singleton<BannerManager>.Instance.bannerLayerParent;

            // the first of group 1: a banner and the other-device box
            button(1).onClick.Invoke();
            Game.RunUntil(() => Popup("PlayerOpenSessionAtOtherDeviceBox") != null && banners.GetComponentsInChildren<Text>().Any(t => t.text == LocalizeString.EnglishStringKey("cut_connect_msg")));
            Singleton<PopupsManager>.Instance.Remove("PlayerOpenSessionAtOtherDeviceBox");
            // then a version banner and the network box; after the 13th, a blank press, and the first again
            button(1).onClick.Invoke();
            button(1).onClick.Invoke();
            Game.RunUntil(() => Popup("NetworkErrorBox") != null);
            for (int press = 3; press <= 13; press++)
            {
                button(1).onClick.Invoke();
            }
            Engine.RunUntil(() => false, 0.3f);
            Assert.Null(Popup("PlayerOpenSessionAtOtherDeviceBox"));
            button(1).onClick.Invoke();
            Game.RunUntil(() => Popup("PlayerOpenSessionAtOtherDeviceBox") != null);

            // every other group runs through once and round again, with no fault
            for (int i = 2; i <= 14; i++)
            {
                for (int press = 0; press < 15; press++)
                {
                    button(i).onClick.Invoke();
                    Engine.Step();
                }
            }
            Engine.RunUntil(() => false, 1f);
            Console.SetOut(console);
            Assert.DoesNotContain("Exception", log.ToString());
            Assert.NotNull(canvas.transform.Find("ScreenshooterView/FreeSummary(Clone)"));
            Assert.NotNull(canvas.transform.Find("Effect_bigslot_megawin(Clone)"));
            foreach (string popup in new[] { "LevelUpView(Clone)", "SureChangeNameTip", "ChangePhotoFbTip", "BigSlotRankingAward(Clone)", "ChristmasRechargeAward(Clone)", "SureView", "FirstRechargeAward" })
            {
                Assert.NotNull(Popup(popup));
            }
            // Btn5's can't-change-name box, closed by its button
            Assert.Equal(LocalizeString.LocalizeStringKey("change_name_cant"), Popup("CantChangeNickNameTip/Msg").GetComponent<Text>().text);
            Game.Press(Popup("CantChangeNickNameTip"), "Sure");
            Game.RunUntil(() => Popup("CantChangeNickNameTip") == null);

            button(0).onClick.Invoke();
            Engine.Step();
            Assert.Null(canvas.transform.Find("ScreenshooterView"));
        }

        [Fact]
        public void Btn8sRoomOnlyRankingBoxesOpenOneAfterAnotherInTheRoomAndGoWhenItIsLeft()
        {
            Game.GuestInHall(5000);
            GameObject panel = TestPanel();
            Button btn8 = panel.transform.Find("Btn8").GetComponent<Button>();
            // steps 0 to 11: with banners and two timeout boxes, a sit-and-go's ranking and three championship rankings, each for the room only
            for (int step = 0; step < 12; step++)
            {
                btn8.onClick.Invoke();
            }
            RoomManager.Instance.EnterRoom(Config.RoomType.kRoomTypeBeginer, 1002);
            Game.RunUntil(() => Game.Idle("Room"));
            Transform box = Game.Shown("SitAndGoRanking");
            Engine.RunUntil(() => false, 0.3f);
            Assert.Null(GameObject.Find("ChampionshipRankingView"));
            Game.Press(box, "Sure");
            // its button opens the first championship's box, not replaced by the next until its own button
            box = Game.Shown("ChampionshipRankingView");
            Engine.RunUntil(() => false, 0.3f);
            Assert.True(box != null);
            Game.Press(box, "Sure");
            Game.RunUntil(() => box == null);
            box = Game.Shown("ChampionshipRankingView");
            // leaving the room takes the second and drops the third
            RoomManager.Instance.ExecuteOutRoom();
            Game.RunUntil(() => !TaskManager.Instance.isExecuting && !Game.Idle("Room") && box == null);
            Engine.RunUntil(() => false, 0.3f);
            Assert.Null(GameObject.Find("ChampionshipRankingView"));
            // no panel, box or banner left for the panel's other test
            Object.Destroy(panel.transform.parent.gameObject);
            Singleton<PopupsManager>.Instance.Remove("CompetitionTimeOutView");
            Singleton<BannerManager>.Instance.Clear();
        }
    }
}
