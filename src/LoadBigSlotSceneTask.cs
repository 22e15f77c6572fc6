/// <summary>
/// 加载大老虎机场景，场景加载完成后完成
/// </summary>
public class LoadBigSlotSceneTask : Task
{
    public LoadBigSlotSceneTask(uint percent, TaskName preTaskName = TaskName.Null)
    {
        InitTask(TaskName.LoadScene_BigSlot, percent, preTaskName);
    }

    /// <summary>
    /// Loads nothing itself: it names the big slot scene as SceneLoaderManager's willLoadSceneName,
    /// then calls TasksComplated on that manager.
    /// </summary>
    public override void ExecuteTaskContents()
    {
        MonoBehaviorSingleton<SceneLoaderManager>.Instance.willLoadSceneName = SceneLoaderManager.bigSlotSceneName;
        MonoBehaviorSingleton<SceneLoaderManager>.Instance.TasksComplated();
    }
}
