/// <summary>
/// 加载房间场景，场景加载完成后完成
/// </summary>
public class LoadRoomSceneTask : Task
{
    public LoadRoomSceneTask(uint percent, TaskName preTaskName = TaskName.Null)
    {
        InitTask(TaskName.LoadScene_Room, percent, preTaskName);
    }

    /// <summary>
    /// Only sets the room scene as SceneLoaderManager's willLoadSceneName and then calls
    /// TasksComplated on the same manager.
    /// </summary>
    public override void ExecuteTaskContents()
    {
        MonoBehaviorSingleton<SceneLoaderManager>.Instance.willLoadSceneName = SceneLoaderManager.roomSceneName;
        MonoBehaviorSingleton<SceneLoaderManager>.Instance.TasksComplated();
    }
}
