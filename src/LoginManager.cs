/*
 * Logs the player in through an HTTP step and then a socket step, and turns the XML replies of
 * UUID calls into result objects. The two parser classes read a reply's returnNo, returnMsg and
 * data children into a result object, and use errorCode to mark whether the XML could be parsed.
 * LoginManager builds a TaskManager chain for a tourist or Facebook login. The HTTP login
 * component calls PHPLoginSuccess, which stores the LoginResult, reports its steps complete and
 * opens the socket through ExecuteSocketLogin. The socket login reply arrives in
 * SocketDataDecodeCompleted, which fills the Player singleton and either goes on to the hall or
 * rebuilds the task chain to enter a room.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


#region Php parse
    /// <summary>
    /// Holds the string codes for a change-UUID reply and a parser that fills a ChangeUUIDResult
    /// from the reply text.
    /// </summary>
    public class PHPChangeUUIDResult
    {
        /// <summary>
        /// Negative codes kept as strings, in the same form as the returnNo text the parser stores.
        /// </summary>
        public const string User_Not_Found = "-1";
        public const string UUID_Same = "-2";
        public const string Old_UUID_Not_Match = "-3";
        public const string Uid_Cannot_Change = "-4";
        public const string Change_User_Error = "-5";
        public const string Parameter_Error = "-6";
        public const string Other_Error = "-7";
        public const string Cache_Error = "-8";
        public const string New_UUID_In_Use = "-9";
        public const string Uid_Is_Different = "-20";

        /// <summary>
        /// Reads each child of the root in document order, so a repeated returnNo or returnMsg
        /// leaves the last value. Names not listed are skipped, and inside data only uid and token
        /// are kept. errorCode is 0 when the text parsed and -1 when it threw, and fields not
        /// present in the reply keep their defaults.
        /// </summary>
        public static ChangeUUIDResult ParseXml(WWW www)
        {
            ChangeUUIDResult result = new ChangeUUIDResult();

            try
            {
                // XElement.Parse throws on text that is not well-formed XML, and that throw sends
                // control to the catch before any field is set.
                var rootElement = System.Xml.Linq.XElement.Parse(www.text);
                var elements = rootElement.Elements().Select(el => el);
                foreach (var el in elements)
                {
                    if (el.Name == "returnNo")
                    {
                        result.returnNo = el.Value;
                    }
                    else if (el.Name == "returnMsg")
                    {
                        result.returnMsg = el.Value;
                    }
                    else if (el.Name == "data")
                    {
                        // Only the direct children of data are read, so any values nested deeper
                        // are not picked up.
                        var subElements = el.Elements().Select(subEl => subEl);
                        foreach (var subel in subElements)
                        {
                            switch (subel.Name.ToString())
                            {
                                case "uid":
                                    result.uid = subel.Value;
                                    break;
                                case "token":
                                    result.token = subel.Value;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
                // Set only after the whole loop ends, so 0 means the text parsed. It does not mean
                // the server reported success, which is held in returnNo.
                result.errorCode = 0;
            }
            catch (Exception)
            {
                result.errorCode = -1;
                return result;
            }

            return result;
        }
    }

    /// <summary>
    /// Same parsing scheme as the change-UUID parser, but only uid is taken from data, and fewer
    /// codes are defined.
    /// </summary>
    public class PHPCheckUUIDResult
    {
        public const string Parameter_Error = "-1";
        public const string NotFound = "-3";

        /// <summary>
        /// Produces errorCode 0 for any well-formed XML, even XML with none of the expected
        /// elements, and -1 when parsing throws.
        /// </summary>
        public static CheckUUIDResult ParseXml(WWW www)
        {
            CheckUUIDResult result = new CheckUUIDResult();

            try
            {
                var rootElement = System.Xml.Linq.XElement.Parse(www.text);
                var elements = rootElement.Elements().Select(el => el);
                foreach (var el in elements)
                {
                    if (el.Name == "returnNo")
                    {
                        result.returnNo = el.Value;
                    }
                    else if (el.Name == "returnMsg")
                    {
                        result.returnMsg = el.Value;
                    }
                    else if (el.Name == "data")
                    {
                        var subElements = el.Elements().Select(subEl => subEl);
                        foreach (var subel in subElements)
                        {
                            switch (subel.Name.ToString())
                            {
                                case "uid":
                                    result.uid = subel.Value;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
                result.errorCode = 0;
            }
            catch (Exception)
            {
                result.errorCode = -1;
                return result;
            }

            return result;
        }
    }
#endregion

/// <summary>
/// Scene-lived singleton that drives both login chains, receives the HTTP and socket login results,
/// and runs logout.
/// </summary>
public class LoginManager : MonoBehaviorSingleton<LoginManager>
{
    public delegate void PlayerLoginSucceseMethod(string ip, string port);
    public event System.Action GetFbSession;
    public bool isFbLogin = false;
    private string urlPath;
    public PlayerLoginSucceseMethod PlayerLoginSucceseDelegate;
    /// <summary>
    /// Becomes true in SocketLoginComplated, once a socket login reply has been decoded.
    /// </summary>
    public bool isLoginSuccess = false;

    private bool logining = false;
    [SerializeField]
    GameObject phpLoginObj;
    /// <summary>
    /// The HTTP login component added in CreatPhpLogin. StartLogin treats a non-null value as a
    /// login that is already running.
    /// </summary>
    IPHPLogin phpLogin;

    /// <summary>
    /// Kept from PHPLoginSuccess so ExecuteSocketLogin can later connect to the server ip and port
    /// it carries.
    /// </summary>
    public LoginResult loginResult = null;

    public bool initialized = false;

    /// <summary>
    /// Hooks config, socket-decode, AMF-failure and login-scene events on other singletons, so
    /// those singletons must exist before this Awake runs.
    /// </summary>
    void Awake()
    {
        Singleton<XMLResourceConfig>.Instance.XMLResourceConfigRequestComplatedDelegate += XMLResourceConfigRequestComplated;
        Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod += SocketDataDecodeCompleted;
        Singleton<AMFDataCache>.Instance.AMFDataCacheParsedFailedDelegate += AMFDataCacheParsedFailed;
        Singleton<EventSystem>.Instance.loginSceneLoadCompleteHandler += LoginSceneLoadComplete;
    }

    void Start()
    {
        initialized = true;
    }

    /// <summary>
    /// Removes the HTTP login component once the login scene has finished loading.
    /// </summary>
    private void LoginSceneLoadComplete()
    {
        if (phpLogin != null)
        {
            GameObject.Destroy(phpLogin);
        }
    }

    /// <summary>
    /// Checks reachability before anything else, so an offline device goes back to the Login scene
    /// with a network error and no chain is built. kLoginTypeNull only loads the Login scene, and
    /// any login type not listed does nothing.
    /// </summary>
    public void StartLogin()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            TaskManager.Instance.ForceCancelTask();

            SceneLoaderManager.LoadNoTaskOnlyScene("Login");

            Singleton<SocketErrorManager>.Instance.NetworkError();

            return;
        }

        // A still-present component means an HTTP login is under way, so a second start is
        // refused.
        if (phpLogin != null)
        {
            Debug.LogWarning("Player loginning,dont do this!");
            return;
        }

        var loginType = Singleton<Player>.Instance.PlayerLoginType;
        // Clears any award info from an earlier session before a new login starts.
        Singleton<LoginAwardManager>.Instance.awardInfo = null;

        logining = true;
        switch (loginType)
        {
            case Config.LoginType.kLoginTypeNull:
                logining = false;
                SceneLoaderManager.LoadNoTaskOnlyScene("Login");
                break;
            case Config.LoginType.kLoginTypeTourist:
                TouristLoginTask();
                break;
            case Config.LoginType.kLoginTypeFb:
                FBLoginTask();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Adds an AndroidPHPLogin to phpLoginObj and subscribes to its three handlers. If the object
    /// already carries an IPHPLogin, the method returns before the field is assigned, and callers
    /// then see whatever phpLogin already held.
    /// </summary>
    void CreatPhpLogin()
    {
        if (phpLoginObj == null)
        {
            Debug.LogWarning("php login obj is null");
            return;
        }
        IPHPLogin phpLogin = phpLoginObj.GetComponent<IPHPLogin>();
        if (phpLogin != null)
        {
            Debug.LogWarning("Had a php login running! Can't creat");
            return;
        }
        // The component is fetched back through IPHPLogin so the rest of the class works only with
        // the interface.
        phpLoginObj.AddComponent<AndroidPHPLogin>();
        this.phpLogin = phpLoginObj.GetComponent<IPHPLogin>();
        if (this.phpLogin == null)
        {
            Debug.LogWarning("Creat php login fail!");
            return;
        }
        this.phpLogin.PHPLoginFailedHandler += PHPLoginFailed;
        this.phpLogin.PHPLoginSuccessHandler += PHPLoginSuccess;
        this.phpLogin.PHPLoginReconnectFailedHandler += PHPLoginReconnectFailed;
    }

    public void XMLResourceConfigRequestComplated(bool success)
    {
    }

    public void FBLogin()
    {
        Singleton<FBUtility>.Instance.CallFBInit();
    }

    /// <summary>
    /// Builds the component and then asks it for a Facebook login. Success and failure come back
    /// later through the subscribed handlers, not as a return value.
    /// </summary>
    public void PlayerLogin_FB()
    {
        CreatPhpLogin();
        if (phpLogin == null)
        {
            Debug.LogWarning("Must init PHPLogin !");
            return;
        }
        phpLogin.HttpFBLogin();
    }

    /// <summary>
    /// Same as PlayerLogin_FB, but starts the UUID-based HTTP login.
    /// </summary>
    public void PlayerLogin_UUID()
    {
        CreatPhpLogin();
        if (phpLogin == null)
        {
            Debug.LogWarning("Must init PHPLogin !");
            return;
        }
        phpLogin.HttpUUIDLogin();
    }

    /// <summary>
    /// A non-empty error, or a missing id or token, cancels the running chain and returns to the
    /// Login scene. Only when both values are present are they stored on Player and GetFBToken
    /// reported complete.
    /// </summary>
    public void GetFbSessionCallBack(string facebookId, string accessToken, string error = null)
    {
        if (!string.IsNullOrEmpty(error))
        {
            Debug.Log("fb login error:" + error);
            TaskManager.Instance.ForceCancelTask();

            SceneLoaderManager.LoadNoTaskOnlyScene("Login");

            return;
        }

        Log.PrintLog("fbid:" + facebookId);
        if (string.IsNullOrEmpty(facebookId) || string.IsNullOrEmpty(accessToken))
        {
            TaskManager.Instance.ForceCancelTask();

            SceneLoaderManager.LoadNoTaskOnlyScene("Login");
        }
        else
        {
            // The id and token are stored before GetFBToken is reported complete, so they are in
            // place when the FB chain moves on to its HttpLoginTask.
            Singleton<Player>.Instance.FacebookId = facebookId;
            Singleton<Player>.Instance.FacebookToken = accessToken;

            TaskManager.Instance.TaskCompleted(TaskName.GetFBToken);
        }
    }

    public void PHPLoginFailed(string errorMsg)
    {
    }

    /// <summary>
    /// Drops the HTTP login component after a failed reconnect, which lets StartLogin be run again.
    /// </summary>
    public void PHPLoginReconnectFailed()
    {
        GameObject.Destroy(phpLogin);
    }

    /// <summary>
    /// Runs only when an HTTP login result exists and Player still reports a valid token. It starts
    /// the XML config request and the store setup, then hands the stored server ip and port to the
    /// socket.
    /// </summary>
    public void ExecuteSocketLogin()
    {
        if (loginResult != null && Singleton<Player>.Instance.IsTokenValid())
        {
            Singleton<XMLResourceConfig>.Instance.RequestAllXMLConfig();

            Singleton<IOSUtility>.Instance.RequestAllProductIds();
            Singleton<AndroidIAP>.Instance.InitService();

            HttpLoginSuccese(loginResult.game_server_ip, loginResult.game_server_port, loginResult.uid, loginResult.token);
        }
    }

    /// <summary>
    /// Stores the result and the credentials first, then removes the HTTP component, then reports
    /// both HTTP_Login and GetFBToken complete. It opens the socket only if none is connected yet.
    /// </summary>
    public void PHPLoginSuccess(LoginResult loginResult)
    {
        Singleton<Player>.Instance.isLogout = false;
        this.loginResult = loginResult;
        // uint.Parse throws when uid is not a whole number in uint range, and the later steps of
        // this method then do not run.
        Singleton<Player>.Instance.UserId = uint.Parse(loginResult.uid);
        Singleton<Player>.Instance.Token = loginResult.token;

        if (phpLogin != null)
        {
            GameObject.Destroy(phpLogin);
        }
        TaskManager.Instance.TaskCompleted(TaskName.HTTP_Login);

        // Also reported here, so the GetFBToken step counts as done once an HTTP login has
        // succeeded.
        TaskManager.Instance.TaskCompleted(TaskName.GetFBToken);

        if (!SocketManager.Instance.IsSocketConnect())
        {
            ExecuteSocketLogin();
        }
    }

    /// <summary>
    /// Writes the user id and token to Player again from the given strings, then passes the server
    /// ip and port to SocketManager to connect.
    /// </summary>
    private void HttpLoginSuccese(string ip, string port, string userId, string token)
    {
        Singleton<Player>.Instance.UserId = uint.Parse(userId);
        Singleton<Player>.Instance.Token = token;

        SocketManager.Instance.HttpLoginSuccese(ip, port);
    }

    /// <summary>
    /// Common first step for both socket login replies: it marks the login done, then requests
    /// level data and the extended user info.
    /// </summary>
    private void SocketLoginComplated()
    {
        logining = false;
        isLoginSuccess = true;
        SocketManager.Instance.SendPacket(LevelCode.RequestLevelData());
        AMFManager.Instance.GetLoadUserInfoEx();
    }

    /// <summary>
    /// Handles only the two login command codes. A null payload is ignored, and every other code
    /// falls through without effect.
    /// </summary>
    public void SocketDataDecodeCompleted(ushort cmd, System.Object objectStruct)
    {
        if (objectStruct == null)
            return;
        switch (cmd)
        {
            // Login reply: copies the player record into Player, resets chat bans and room
            // settings, sends reports, and reports CMD_Login complete so the chain can load the
            // hall.
            case 0x6004:
                SocketLoginComplated();
                Model.LoginSocketServerSucceseInfo loginInfo = (Model.LoginSocketServerSucceseInfo)objectStruct;

                if (loginInfo == null) return;

                Singleton<Player>.Instance.playerInfo = loginInfo.player;
                Singleton<Player>.Instance.GameChips = loginInfo.player.gameChips;
                Singleton<Player>.Instance.GameCoins = loginInfo.player.gameCoins;
                Singleton<Player>.Instance.GameExp = loginInfo.player.exp;
                Singleton<Player>.Instance.NickName = loginInfo.player.nickName;
                Singleton<Player>.Instance.VipFlag = loginInfo.player.vipFlag;
                Singleton<RoomListManager>.Instance.InitSettingValue();

                Singleton<BannedChatManager>.Instance.ClearList();


                Singleton<AdjustManager>.Instance.ReportLogin();
                Singleton<StepChangeManager>.Instance.SendStepChange(StepChange.loadGameSuccess);
                AMFManager.Instance.GetCustomProfileStatus();
                Singleton<PushManager>.Instance.ParseApplinkData();
                TaskManager.Instance.TaskCompleted(TaskName.CMD_Login);

                // A login that arrives while the Room scene is open sends the player to the Hall.
                if (SceneLoaderManager.Instance.currentSceneName == "Room")
                {
                    SceneLoaderManager.LoadNoTaskOnlyScene("Hall");
                }
                FBEvent.LogCompletedRegistrationEvent(Singleton<Player>.Instance.PlayerLoginType.ToString());

                SocketManager.Instance.SendPacket(ChampionshipCode.LastChampionshipWinnerPlayer());

                Singleton<PushManager>.Instance.ParseRemoteNotifIOS();
                break;
            // Login-and-enter-room reply: the player starts inside a room, so room data and the
            // room type are set before the player fields are copied.
            case 0x6005:
                SocketLoginComplated();

                Model.PlayerLoginAndEnterRoomInfo info = (Model.PlayerLoginAndEnterRoomInfo)objectStruct;
                if (info == null) return;

                Singleton<RoomDataCenter>.Instance.ResetRoomData(info.roomInfo);
                Singleton<RoomManager>.Instance.roomType = (Config.RoomType)info.roomInfo.roomType;
                Singleton<ChampionshipManager>.Instance.roomType = Singleton<RoomManager>.Instance.roomType;
                Singleton<Player>.Instance.playerInfo = info.playerInfo;
                Singleton<Player>.Instance.GameChips = info.playerInfo.gameChips;
                Singleton<Player>.Instance.GameCoins = info.playerInfo.gameCoins;
                Singleton<Player>.Instance.NickName = info.playerInfo.nickName;
                Singleton<Player>.Instance.GameExp = info.playerInfo.exp;
                Singleton<Player>.Instance.VipFlag = info.playerInfo.vipFlag;
                Singleton<RoomListManager>.Instance.InitSettingValue();

                // Cards are rebuilt only when cardFlag is 1. card1 and card2 always go first, then
                // every byte of cardDatas when cardCounts is above 0. With cardCounts 3 and three
                // bytes in cardDatas, five Poker objects are passed to AddPokers.
                if (info.roomInfo != null && info.roomInfo.cardFlag == 1)
                {
                    List<Poker> pokers = new List<Poker>();
                    pokers.Add(new Poker(info.roomInfo.card1));
                    pokers.Add(new Poker(info.roomInfo.card2));
                    if (info.roomInfo.cardCounts > 0)
                    {
                        foreach (byte b in info.roomInfo.cardDatas)
                        {
                            pokers.Add(new Poker(b));
                        }
                    }
                    Singleton<PokerTypeCalculate>.Instance.AddPokers(pokers);
                }
                Singleton<ActionBoardManager>.Instance.PlayerLoginEnterRoom(info);

                // Outside the Room scene, the hall steps are removed and a room chain is added:
                // preload after CMD_Login, load the room after Room_Preload, and hide loading
                // after LoadScene_Room.
                if (SceneLoaderManager.Instance.currentSceneName != "Room")
                {

                    TaskManager.Instance.RemoveTask(TaskName.LoadScene_Hall);
                    TaskManager.Instance.RemoveTask(TaskName.HideLoading);
                    TaskManager.Instance.AdditionalTask(new RoomPreloadTask(10, TaskName.CMD_Login), true);
                    TaskManager.Instance.AdditionalTask(new LoadRoomSceneTask(10, TaskName.Room_Preload), true);
                    TaskManager.Instance.AdditionalTask(new ChangeLoadingState(LoadingState.Null, TaskName.HideLoading, 0, TaskName.LoadScene_Room), true);
                }


                // Reported only after the room chain has been added above, so those steps are
                // already queued when CMD_Login completes.
                TaskManager.Instance.TaskCompleted(TaskName.CMD_Login);

                Singleton<BannedChatManager>.Instance.ClearList();

                Singleton<AdjustManager>.Instance.ReportLogin();
                Singleton<StepChangeManager>.Instance.SendStepChange(StepChange.loadGameSuccess);
                AMFManager.Instance.GetCustomProfileStatus();
                Singleton<PushManager>.Instance.ParseApplinkData();
                Singleton<ActivityManager>.Instance.ReqActivities();

                SocketManager.Instance.SendPacket(ChampionshipCode.LastChampionshipWinnerPlayer());

                Singleton<PushManager>.Instance.ParseRemoteNotifIOS();
                break;
            default:
                break;
        }
    }

    public void AMFDataCacheParsedFailed(string className, string methodName, int errorCode, string message)
    {
        if (className == "TexasUser" && methodName == "loadUserInfoEx" && errorCode != 0)
        {
        }
    }

    /// <summary>
    /// Builds the Facebook chain only when ResetTaskManager returns true. Each task's second
    /// argument is the step name completed before it, for example GetFBToken from
    /// GetFbSessionCallBack and HTTP_Login from PHPLoginSuccess.
    /// </summary>
    public void FBLoginTask()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            TaskManager.Instance.ForceCancelTask();
            SceneLoaderManager.LoadNoTaskOnlyScene("Login");

            Singleton<SocketErrorManager>.Instance.NetworkError();

            return;
        }

        Singleton<Player>.Instance.PlayerLoginType = Config.LoginType.kLoginTypeFb;

        // A false result leaves the login type already set but builds no chain.
        if (TaskManager.Instance.ResetTaskManager())
        {
            TaskManager.Instance.AddTask(new ChangeLoadingState(LoadingState.Login, TaskName.ShowLoading, 0, TaskName.Null));
            TaskManager.Instance.AddTask(new UnloadSceneTask(10, TaskName.Null));
            TaskManager.Instance.AddTask(new FBLoginTask(10, TaskName.UnloadScene));
            TaskManager.Instance.AddTask(new HttpLoginTask(10, TaskName.GetFBToken));
            TaskManager.Instance.AddTask(new SocketLoginTask(20, TaskName.HTTP_Login));
            TaskManager.Instance.AddTask(new LoadHallSceneTask(50, TaskName.CMD_Login));
            TaskManager.Instance.AddTask(new ChangeLoadingState(LoadingState.Null, TaskName.HideLoading, 0, TaskName.LoadScene_Hall));

            TaskManager.Instance.StartTasks();
        }

    }

    /// <summary>
    /// The tourist chain has no Facebook step. The HTTP login runs only when Player holds no valid
    /// token.
    /// </summary>
    public void TouristLoginTask()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            TaskManager.Instance.ForceCancelTask();
            SceneLoaderManager.LoadNoTaskOnlyScene("Login");

            Singleton<SocketErrorManager>.Instance.NetworkError();

            return;
        }

        Singleton<Player>.Instance.PlayerLoginType = Config.LoginType.kLoginTypeTourist;

        if (TaskManager.Instance.ResetTaskManager())
        {
            TaskManager.Instance.AddTask(new ChangeLoadingState(LoadingState.Login, TaskName.ShowLoading, 0, TaskName.Null));
            TaskManager.Instance.AddTask(new UnloadSceneTask(10, TaskName.Null));
            // With a valid token, the socket login is chained directly on UnloadScene and the HTTP
            // step is skipped.
            if (!Singleton<Player>.Instance.IsTokenValid())
            {
                TaskManager.Instance.AddTask(new HttpLoginTask(20, TaskName.UnloadScene));
                TaskManager.Instance.AddTask(new SocketLoginTask(20, TaskName.HTTP_Login));
                TaskManager.Instance.AddTask(new LoadHallSceneTask(50, TaskName.CMD_Login));
            }
            else
            {
                Debug.LogWarning("Token is valid!");
                TaskManager.Instance.AddTask(new SocketLoginTask(40, TaskName.UnloadScene));
                TaskManager.Instance.AddTask(new LoadHallSceneTask(50, TaskName.CMD_Login));
            }

            TaskManager.Instance.AddTask(new ChangeLoadingState(LoadingState.Null, TaskName.HideLoading, 0, TaskName.LoadScene_Hall));

            TaskManager.Instance.StartTasks();
        }
    }

    /// <summary>
    /// Runs only when no chain is executing, so a logout requested during a login is ignored. It
    /// clears the credentials, then shows loading, unloads the scene, disconnects the socket, loads
    /// the Login scene and hides loading.
    /// </summary>
    public void Logout()
    {
        if (!TaskManager.Instance.isExecuting)
        {
            Singleton<Player>.Instance.UserId = 0;
            Singleton<Player>.Instance.Token = null;
            TaskManager.Instance.ResetTaskManager();
            TaskManager.Instance.AddTask(new ChangeLoadingState(LoadingState.Normal, TaskName.ShowLoading, 0, TaskName.Null));
            TaskManager.Instance.AddTask(new UnloadSceneTask(10, TaskName.Null));
            TaskManager.Instance.AddTask(new SocketDisconnectTask(50, TaskName.UnloadScene));
            TaskManager.Instance.AddTask(new LoadLoginSceneTask(40, TaskName.Socket_Disconnect));
            TaskManager.Instance.AddTask(new ChangeLoadingState(LoadingState.Null, TaskName.HideLoading, 0, TaskName.LoadScene_Login));
            TaskManager.Instance.StartTasks();
        }
    }

    /// <summary>
    /// Detaches only the login-scene handler. The other three subscriptions made in Awake stay on
    /// their singletons.
    /// </summary>
    void OnDestroy()
    {
        Singleton<EventSystem>.Instance.loginSceneLoadCompleteHandler -= LoginSceneLoadComplete;
    }
}
