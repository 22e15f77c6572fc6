/*
 * Holds app-wide helpers (UTC and local epoch timestamps, a low-memory check and the app version)
 * plus lifecycle handling. When the app resumes after a pause of 30 seconds or more while in the
 * Room scene, it queues a chain of reconnect tasks on TaskManager and starts them. It also labels
 * non-production server builds on screen and keeps the screen awake.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ApplicationManager : MonoBehaviorSingleton<ApplicationManager>
{
    bool pause = false;
    long oldPauseTime = 0;

    public bool refreshUIEnable = false;

    public void Init()
    {
    }

    void OnGUI()
    {
        // The Formal server shows no label.
        if (DevelopmentManager.server == ServerStatus.Local)
        {
            GUILayout.Label("Local");
        }
        else if (DevelopmentManager.server == ServerStatus.Test)
        {
            GUILayout.Label("Test");
        }
    }

	// Use this for initialization
	void Start () 
    {
        // Stops the device screen from dimming while the app runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	// Update is called once per frame
	void Update () 
    {
        
	}

    public static string AppVersion()
    {
        return Application.version;
    }

    public static long GetTimeStamp()
    {
        // Whole seconds since 1970-01-01 UTC, the unit AdjustManager stores and compares.
        return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
    }

    public static long DateTimeToTimeStamp(System.DateTime date)
    {
        // The epoch is shifted into the device's time zone, so date is read as local time.
        return Convert.ToInt64((date - System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0))).TotalSeconds);
    }

    void OnApplicationPause(bool isPause)
    {
        pause = isPause;

        if (pause)
        {
            // Saved in UTC seconds so the resume branch can measure how long the pause lasted.
            oldPauseTime = GetTimeStamp();
        }
        else
        {
            // Shorter pauses keep the current state untouched.
            if (GetTimeStamp() - oldPauseTime >= 30)
            {
                Singleton<PokerTypeCalculate>.Instance.Reset();
                if(MonoBehaviorSingleton<SceneLoaderManager>.Instance.currentSceneName == "Room")
                {
                    MonoBehaviorSingleton<TaskManager>.Instance.ForceCancelTask();
                    // Tasks are queued only if TaskManager agrees to reset. They are added in this
                    // order: show reconnect loading, drop the socket, HTTP login only when the
                    // player token is no longer valid, socket login, room preload, fire the
                    // reload-room event, hide loading.
                    if (MonoBehaviorSingleton<TaskManager>.Instance.ResetTaskManager())
                    {
                        MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new ChangeLoadingState(LoadingState.Reconnect, TaskName.ShowLoading, 10, TaskName.Null));
                        MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new SocketDisconnectTask(20, TaskName.ShowLoading));
                        if (!Singleton<Player>.Instance.IsTokenValid())
                        {
                            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new HttpLoginTask(20, TaskName.Socket_Disconnect));
                            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new SocketLoginTask(30, TaskName.HTTP_Login));
                        }
                        else
                        {
                            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new SocketLoginTask(50, TaskName.Socket_Disconnect));
                        }
                        MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new RoomPreloadTask(10, TaskName.CMD_Login));
                        MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new CallbackTask(delegate() { Singleton<RoomEventSystem>.Instance.SendReloadRoomEvent(); }, 0, TaskName.Room_Preload));
                        MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new ChangeLoadingState(LoadingState.Null, TaskName.HideLoading, 10, TaskName.Callback));
                        MonoBehaviorSingleton<TaskManager>.Instance.StartTasks();
                    }
                }
            }
        }
        
        if (!pause)
        {
            // Runs on every resume, however short the pause.
            FBEvent.ActivateApp();
        }
    }

    public static bool isLowDevices()
    {
        bool isLow = false;

        // systemMemorySize is in megabytes, and 0 means unknown and is not treated as low, so only
        // 1 to 512 counts as a low device.
        if (SystemInfo.systemMemorySize > 512)
        {
            isLow = false;
        }
        else if (SystemInfo.systemMemorySize == 0)
        {
            isLow = false;
        }
        else
        {
            isLow = true;
        }

        return isLow;
    }
}
