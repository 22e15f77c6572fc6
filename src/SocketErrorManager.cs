/*
 * Turns socket error packets into client reactions. SocketDataDecodeCompleted acts only on command
 * 0x4000: it stores the decoded SocketError in errorCode and passes it to ShowErrorMessage, which
 * maps the numeric code to scene changes, tips, dialogs or a login retry, and leaves many codes
 * without any action. TokenError and NetworkErrorTasks rebuild the TaskManager queue. The first
 * re-adds or resets the HTTP login task; the second queues a return to the Login scene, optionally
 * followed by a network error box.
 */
using System;
using Config;
using Model;
using UnityEngine;

public class SocketErrorManager : Singleton<SocketErrorManager>
{
    /// <summary>
    /// Last error decoded from a 0x4000 packet; each new one overwrites it.
    /// </summary>
    public SocketError errorCode;

    // set box delegate
    static ConfirmationBox.TouchBoxButton serverMaintenanceDelegate = null;
    static System.Action serverMaintenanceHandler = null;

    static ConfirmationBox.TouchBoxButton executePlayerOpenSessionAtOtherDeviceDelegate = null;
    static ConfirmationBox.TouchBoxButton executeServerCloseSocketDelegate = null;
    static ConfirmationBox.TouchBoxButton executeNetworkErrorDelegate = null;
    
    static System.Action okHander = null;
    static System.Action cancelHandler = null;

    /// <summary>
    /// Init this instance.
    /// </summary>
    public void Init()
    {
    }

    /// <summary>
    /// Sockets the data decode completed.
    /// </summary>
    public void SocketDataDecodeCompleted(ushort cmd, object objectStruct)
    {
        // Any other command is ignored. For 0x4000 the object must be a SocketError, or the cast
        // throws.
        switch (cmd)
        {
            case 0x4000:
            {
                errorCode = (SocketError)objectStruct;
                ShowErrorMessage(errorCode);
                break;
            }
            default:
            {
                break;
            }
        }
    }

    void ShowErrorMessage(SocketError error)
    {
        Debug.Log("socket 4000 error code:"+error.errorCode);

        // Codes not listed here, and listed codes that only break, produce nothing beyond the log
        // line above.
        switch ((SocketErrorCode)error.errorCode)
        {
            case SocketErrorCode.kAddFriendIdError: // 0。添加好友时用户id错误
                break;
            case SocketErrorCode.kChipsError: // 1。筹码变化协议包错误
                break;
            case SocketErrorCode.kEnterRoomFail: // 2。加入房间错误
                // ResetTaskManager all task
                MonoBehaviorSingleton<TaskManager>.Instance.ForceCancelTask();
                SceneLoaderManager.LoadNoTaskOnlyScene("Hall");
                break;
            case SocketErrorCode.kPlayerIsSit: // 3。用户已经坐下
                break;
            case SocketErrorCode.kPlayerOpenSessionAtOtherDevice: // 4。用户在其他设备登录
                // The box has only an OK button. Its callback marks the player as logged out
                // before disconnecting the socket and opening Login.
                Singleton<BoxMangager>.Instance.CreateConfirmBoxOneOkButton(LocalizeString.LocalizeStringKey("cut_connect_msg"), string.Empty, false, PopupType.PlayerOpenSessionAtOtherDeviceBox, delegate (string tag, ButtonIndex index) {
                    Singleton<Player>.Instance.isLogout = true;
                    MonoBehaviorSingleton<SocketManager>.Instance.DisconnectSocket();
                    SceneLoaderManager.LoadNoTaskOnlyScene("Login");
                } );
                break;
            case SocketErrorCode.kQuickStartError: // 5。快速开始失败
                // ResetTaskManager all task
                MonoBehaviorSingleton<TaskManager>.Instance.ForceCancelTask();
                // The tip is shown in the load callback, so it appears only after Hall has loaded.
                SceneLoaderManager.LoadNoTaskOnlyScene("Hall", delegate() {
                    NormalTipMessage.ShowNormalTipMessage(LocalizeString.LocalizeStringKey("quick_start_error"));
                });
                break;
            case SocketErrorCode.kRoomSeatNoUpLimited: // 7。房间已经达到上限
                break;
            case SocketErrorCode.kSearchRoomIdError: // 8。查找房圈皮比id错误
                break;
            case SocketErrorCode.kSeatHavePlayer: // 9。此位置已有玩家坐下
                NormalTipMessage.ShowNormalTipMessage(LocalizeString.LocalizeStringKey("sitdown_seat_has_person"));
                break;
            case SocketErrorCode.kSendChipsCountsError: // 10。赠送筹码数量错误
                break;
            case SocketErrorCode.kSendChipsOtherLimited: // 11。赠送筹码时对方筹码超过上限
                Singleton<SendChipsManager>.Instance.ToLimited();
                break;
            case SocketErrorCode.kSendChipsUserIdError: // 12。赠送筹码时用户ID错误
                break;
            case SocketErrorCode.kServerCloseSocket: // 1002。服务端关闭
                break;
            case SocketErrorCode.kTokenError: // 1000。token错误
                // request login http clear token
                Singleton<Player>.Instance.Token = null;

                // The token is cleared before TokenError runs, so the queued login starts without
                // the old value.
                TokenError();
                break;
            case SocketErrorCode.kTwoPlayerAreFriedns:
                break;
            case SocketErrorCode.kChangePropError: // 4000。使用道具错误
                break;
            case SocketErrorCode.kBuyObjectCoinNoEnough: // 4100。购买道具错误，玩家金币不足
                break;
            case SocketErrorCode.kBuyObjectArgsError: // 4101。购买道具错误，参数错误
                break;
            case SocketErrorCode.kBuyInChipsError: // 4500。买入筹码错误
                break;
            case SocketErrorCode.kSameIPSitdownError: // 4501。同一IP无法坐下
                // Hall is loaded and the one-button box is created right after; the box callback
                // does nothing.
                MonoBehaviorSingleton<TaskManager>.Instance.ForceCancelTask();
                SceneLoaderManager.LoadNoTaskOnlyScene("Hall");
                Singleton<BoxMangager>.Instance.CreateConfirmBoxOneOkButton(LocalizeString.LocalizeStringKey("system_error_same_ip"), string.Empty, false, PopupType.NetworkErrorBox, delegate(string tag, ButtonIndex index) {
                });
                break;
            case SocketErrorCode.kSameIPEnterSitAndGoRoomError: // 4502。同一IP无法观看SitAndGo
                MonoBehaviorSingleton<TaskManager>.Instance.ForceCancelTask();
                // Same as the same-IP case above, except that it returns to the Competition scene.
                SceneLoaderManager.LoadNoTaskOnlyScene("Competition");
                Singleton<BoxMangager>.Instance.CreateConfirmBoxOneOkButton(LocalizeString.LocalizeStringKey("system_error_same_ip_enter_sitandgo_room"), string.Empty, false, PopupType.NetworkErrorBox, delegate(string tag, ButtonIndex index) {
                });
                break;
            case SocketErrorCode.kNormalStartError: // 5502。无法通过牌局ID找到锦标赛
                // ResetTaskManager all task
                MonoBehaviorSingleton<TaskManager>.Instance.ForceCancelTask();
                SceneLoaderManager.LoadNoTaskOnlyScene("Hall");
                break;
        }
    }

    /// <summary>
    /// When TaskManager is idle, the queue is reset, and only if the reset reports success is a new
    /// HttpLoginTask added and started. When tasks are running, the existing HTTP_Login task is
    /// reset, or a new one is added if none exists. CMD_Login is then reset with HTTP_Login as its
    /// second argument, so both login steps are reset within the current run.
    /// </summary>
    public void TokenError()
    {
        if (!MonoBehaviorSingleton<TaskManager>.Instance.isExecuting)
        {
            // clear task
            if (MonoBehaviorSingleton<TaskManager>.Instance.ResetTaskManager())
            {
                // readd login task
                MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new HttpLoginTask(100, TaskName.Null));
                MonoBehaviorSingleton<TaskManager>.Instance.StartTasks();
            }
        }
        else
        {
            var loginTask = MonoBehaviorSingleton<TaskManager>.Instance.GetTask(TaskName.HTTP_Login);
            if (loginTask != null)
            {
                MonoBehaviorSingleton<TaskManager>.Instance.ResetTask(TaskName.HTTP_Login, TaskName.Null, true);
            }
            else
            {
                // 添加任务
                MonoBehaviorSingleton<TaskManager>.Instance.AdditionalTask(new HttpLoginTask(0, TaskName.Null), true);
            }
            MonoBehaviorSingleton<TaskManager>.Instance.ResetTask(TaskName.CMD_Login, TaskName.HTTP_Login, true);
        }
    }

    /// <summary>
    /// Shows a one-button box with the network setting text; closing it does nothing else.
    /// </summary>
    public void NetworkError()
    {
        Singleton<BoxMangager>.Instance.CreateConfirmBoxOneOkButton(LocalizeString.LocalizeStringKey("network_setting"), string.Empty, false, PopupType.NetworkErrorBox, delegate(string tag, ButtonIndex index) {
        });
    }

    /// <summary>
    /// The queue is always force-cancelled and reset first. With no current scene name, only the
    /// Login scene load is queued. With a scene loaded, the loading state is set to Normal, that
    /// scene is unloaded, and Login is loaded keyed to UnloadScene. In both cases the optional
    /// error box is keyed to LoadScene_Login, and a final hide-loading task, also keyed to
    /// LoadScene_Login, is queued before StartTasks runs the queue.
    /// </summary>
    public void NetworkErrorTasks(bool showErrorTip = true)
    {
        // ResetTaskManager all task
        MonoBehaviorSingleton<TaskManager>.Instance.ForceCancelTask();
        MonoBehaviorSingleton<TaskManager>.Instance.ResetTaskManager();
        if(string.IsNullOrEmpty(MonoBehaviorSingleton<SceneLoaderManager>.Instance.currentSceneName))
        {
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new LoadLoginSceneTask(100, TaskName.Null));
            if(showErrorTip)
            {
                MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new CallbackTask(()=>{
                    // show box
                    Singleton<SocketErrorManager>.Instance.NetworkError();
                }, 0 ,TaskName.LoadScene_Login));
            }
        }
        else
        {
            // close loading
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new ChangeLoadingState(LoadingState.Normal, TaskName.ShowLoading, 0, TaskName.Null));
            // unload scene
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new UnloadSceneTask(10, TaskName.Null));
            // load login scene
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new LoadLoginSceneTask(90, TaskName.UnloadScene));
            if (showErrorTip)
            {
                MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new CallbackTask(()=>{
                    // show box
                    Singleton<SocketErrorManager>.Instance.NetworkError();
                }, 0, TaskName.LoadScene_Login));
            }
        }
        // close loading
        MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new ChangeLoadingState(LoadingState.Null, TaskName.HideLoading, 0, TaskName.LoadScene_Login));
        MonoBehaviorSingleton<TaskManager>.Instance.StartTasks();
    }
    
    /// <summary>
    /// Loads Login directly, without the task queue; this method resets nothing else.
    /// </summary>
    public void ServerMaintenance()
    {
        SceneLoaderManager.LoadNoTaskOnlyScene("Login");
    }

    /// <summary>
    /// Casts the integer 100 to RoomType, so the value need not be a named member of that enum.
    /// </summary>
    public void TestEnterRoomError()
    {
        Singleton<RoomManager>.Instance.EnterRoom((RoomType)100, 1111);
    }
}
