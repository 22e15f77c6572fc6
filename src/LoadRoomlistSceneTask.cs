/// <summary>
/// 加载房间列表场景，场景加载完成后完成
/// </summary>
public class LoadRoomlistSceneTask : Task
{
    public LoadRoomlistSceneTask(uint percent, TaskName preTaskName = TaskName.Null)
    {
        InitTask(TaskName.LoadScene_Roomlist, percent, preTaskName);
    }

    /// <summary>
    /// Records the room list scene as the next scene for SceneLoaderManager, then calls its
    /// TasksComplated.
    /// </summary>
    public override void ExecuteTaskContents()
    {
        MonoBehaviorSingleton<SceneLoaderManager>.Instance.willLoadSceneName = SceneLoaderManager.roomListSceneName;
        MonoBehaviorSingleton<SceneLoaderManager>.Instance.TasksComplated();
    }
}
