/*
 * Drives scene changes by mapping a requested scene name to a SceneLoader subclass, which it adds
 * as a component and starts. It passes TaskManager progress and maximum-value changes to the
 * loading canvas. Loaders report back through LoadComplated, which completes the matching load
 * task, and UnloadComplated, which removes the loader, records the previous scene and completes
 * the UnloadScene task. The static LoadNoTaskOnlyScene overloads queue a full chain: show loading,
 * unload, load, hide loading, and optionally a callback. TasksComplated needs willLoadSceneName
 * set before it is called, and LoadScene clears that name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoaderManager : MonoBehaviorSingleton<SceneLoaderManager>
{
    public const string gameInitSceneName = "GameInitialize";

    public const string loadingSceneName = "Loading";

    public const string hallSceneName = "Hall";

    public const string loginSceneName = "Login";

    public const string roomSceneName = "Room";

    public const string roomListSceneName = "Roomlist";

    public const string bigSlotSceneName = "BigSlotScene";

    public const string competitionName = "Competition";

    [SerializeField]
    private LoadingCanvas loading;

    public string willLoadSceneName = "Login";

    public string preSceneName;

    public string currentSceneName;

    public bool initialized;

    private List<SceneLoader> sceneLoaders = new List<SceneLoader>();

    [SerializeField]
    private TaskManager taskManager;

    private void Start()
    {
        this.taskManager.loadProgressHandler += this.LoadProgress;
        this.taskManager.loadProgressMaxValueChangeHandler += this.ResetLoadProgressMaxSliderValue;
        this.initialized = true;
    }

    public void TasksComplated()
    {
        // Returns when the requested scene is already current, e.g. both "Hall". Two null names
        // pass this check and are stopped by the null test below. Two empty names pass both
        // checks.
        if (string.Equals(this.willLoadSceneName, this.currentSceneName) && (!string.IsNullOrEmpty(this.willLoadSceneName) || !string.IsNullOrEmpty(this.currentSceneName)))
        {
            return;
        }
        if (willLoadSceneName == null)
        {
            return;
        }
        // Names with no case here, such as "Loading" or "", add no loader, yet the loop below
        // still runs.
        switch (willLoadSceneName)
        {
            case "Roomlist":
                LoadScene<RoomListSceneLoader>();
                break;
            case "Login":
                LoadScene<LoginSceneLoader>();
                break;
            case "Hall":
                LoadScene<HallSceneLoader>();
                break;
            case "Competition":
                LoadScene<CompetitionSceneLoader>();
                break;
            case "BigSlotScene":
                LoadScene<BigSlotSceneLoader>();
                break;
            case "Room":
                LoadScene<RoomSceneLoader>();
                break;
        }
        // Every non-null loader in the list is started, not only the one just added.
        foreach (SceneLoader current in this.sceneLoaders)
        {
            if (null != current)
            {
                current.StartLoadScene();
            }
        }
    }

    public void ResetLoadProgressMaxSliderValue(float progress)
    {
        if (null != this.loading)
        {
            this.loading.ResetMaxSliderValue(progress);
        }
    }

    public void LoadProgress(float progress)
    {
        if (null != this.loading)
        {
            this.loading.SetLoadingProgress(progress);
        }
    }

    public void LoadScene<T>() where T : SceneLoader
    {
        // Only one loader per type is allowed. If one already exists, nothing changes, including
        // currentSceneName and willLoadSceneName.
        T t = base.gameObject.GetComponent<T>();
        if (null != t)
        {
            return;
        }
        base.gameObject.AddComponent<T>();
        t = base.gameObject.GetComponent<T>();
        t.loadComplatedHandler += this.LoadComplated;
        t.unloadComplatedHandler += this.UnloadComplated;
        this.sceneLoaders.Add(t);
        // currentSceneName comes from the new loader's loadScene. Clearing willLoadSceneName makes
        // a repeat call to TasksComplated stop at the null check.
        this.currentSceneName = t.loadScene;
        this.willLoadSceneName = null;
    }

    /// <summary>
    /// Returns the first loader whose loadScene equals sceneName, or null when none matches.
    /// </summary>
    public SceneLoader GetSceneLoader(string sceneName)
    {
        SceneLoader result = null;
        foreach (SceneLoader current in this.sceneLoaders)
        {
            if (current.loadScene == sceneName)
            {
                result = current;
                break;
            }
        }
        return result;
    }

    public void RemoveSceneLoaderScript(string sceneName)
    {
        SceneLoader sceneLoader = this.GetSceneLoader(sceneName);
        if (null == sceneLoader)
        {
            Debug.LogWarning("removed loader is null");
            return;
        }
        sceneLoader.loadComplatedHandler -= this.LoadComplated;
        sceneLoader.unloadComplatedHandler -= this.UnloadComplated;
        this.sceneLoaders.Remove(sceneLoader);
        // DestroyImmediate removes the component at once, so a later LoadScene of the same type
        // won't find the old loader and return early.
        UnityEngine.Object.DestroyImmediate(sceneLoader);
    }

    /// <summary>
    /// Only the "Login" scene raises an extra event. Every scene completes its load task by name.
    /// </summary>
    public void LoadComplated(SceneLoader loader)
    {
        if (loader.loadScene == "Login")
        {
            Singleton<EventSystem>.Instance.SendLoginSceneLoadCompleteEvent();
        }
        LoadSceneTaskFactory.CompeleteLoadSceneTask(loader.loadScene);
    }

    public void UnloadComplated(SceneLoader loader)
    {
        this.RemoveSceneLoaderScript(loader.loadScene);
        // The scene being unloaded becomes preSceneName, and no scene is current until the next
        // LoadScene.
        this.preSceneName = this.currentSceneName;
        this.currentSceneName = null;
        
        MonoBehaviorSingleton<TaskManager>.Instance.TaskCompleted(TaskName.UnloadScene);
    }

    public void UnloadScene(string sceneName)
    {
        // Both failure paths below still complete the UnloadScene task, so a queued chain can go
        // on when there is nothing to unload.
        if (string.IsNullOrEmpty(sceneName))
        {
            Debug.LogWarning("sceneName is null!");
            MonoBehaviorSingleton<TaskManager>.Instance.TaskCompleted(TaskName.UnloadScene);
            return;
        }
        SceneLoader sceneLoader = this.GetSceneLoader(sceneName);
        if (null == sceneLoader)
        {
            Debug.LogWarning("scene loader is null!");
            MonoBehaviorSingleton<TaskManager>.Instance.TaskCompleted(TaskName.UnloadScene);
        }
        else
        {
            // The coroutine runs on this manager. Completion is left to UnloadComplated, which is
            // subscribed to the loader's unload handler in LoadScene.
            base.StartCoroutine(sceneLoader.Unload());
        }
    }

    private void Update()
    {
      
    }

    public void SetLoadingState(LoadingState state)
    {
        if (null != this.loading)
        {
            // Any state other than Hide completes ShowLoading, and Hide completes HideLoading.
            // With no canvas assigned, nothing is reported.
            this.loading.State = state;
            MonoBehaviorSingleton<TaskManager>.Instance.TaskCompleted((state != LoadingState.Hide) ? TaskName.ShowLoading : TaskName.HideLoading);
        }
    }

    private void OnDestroy()
    {
        MonoBehaviorSingleton<TaskManager>.Instance.loadProgressHandler -= this.LoadProgress;
        this.taskManager.loadProgressMaxValueChangeHandler -= this.ResetLoadProgressMaxSliderValue;
    }


    /// <summary>
    /// Does nothing when Login is already current and Login is requested again. The chain is queued
    /// only when ResetTaskManager returns true.
    /// </summary>
    public static void LoadNoTaskOnlyScene(string sceneName)
    {
        if (SceneLoaderManager.Instance.currentSceneName == "Login" && sceneName == "Login")
        {
            return;
        }
        if (MonoBehaviorSingleton<TaskManager>.Instance.ResetTaskManager())
        {
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new ChangeLoadingState(LoadingState.Normal, TaskName.ShowLoading, 0u, TaskName.Null));
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new UnloadSceneTask(10u, TaskName.Null));
            // The load task for sceneName is created with TaskName.UnloadScene as its last
            // argument, following the UnloadSceneTask queued just above.
            LoadSceneTaskFactory.CreatLoadSceneTask(sceneName, 90u, TaskName.UnloadScene);
            ChangeLoadingStateTaskFactory.CreatHideLoadingStateTask(sceneName, 0u);
            MonoBehaviorSingleton<TaskManager>.Instance.StartTasks();
        }
    }

    /// <summary>
    /// Queues the same chain as the overload above, then adds a CallbackTask tied to
    /// TaskName.HideLoading. A null callback is allowed, since the delegate checks it before
    /// calling.
    /// </summary>
    public static void LoadNoTaskOnlyScene(string sceneName, Action callback)
    {
        
        if (SceneLoaderManager.Instance.currentSceneName == "Login" && sceneName == "Login")
        {
            return;
        }

        if (MonoBehaviorSingleton<TaskManager>.Instance.ResetTaskManager())
        {
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new ChangeLoadingState(LoadingState.Normal, TaskName.ShowLoading, 0u, TaskName.Null));
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new UnloadSceneTask(10u, TaskName.Null));
            LoadSceneTaskFactory.CreatLoadSceneTask(sceneName, 90u, TaskName.UnloadScene);
            ChangeLoadingStateTaskFactory.CreatHideLoadingStateTask(sceneName, 0u);
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new CallbackTask(delegate
            {
                if (callback != null)
                {
                    callback();
                }
            }, 0u, TaskName.HideLoading));
            MonoBehaviorSingleton<TaskManager>.Instance.StartTasks();
        }
    }
}
