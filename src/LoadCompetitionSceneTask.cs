/// <summary>
/// 加载比赛场景，场景加载完成后完成
/// </summary>
public class LoadCompetitionSceneTask : Task
{
    public LoadCompetitionSceneTask(uint percent, TaskName preTaskName = TaskName.Null)
    {
        InitTask(TaskName.LoadScene_Competition, percent, preTaskName);
    }

    /// <summary>
    /// Only records the competition scene as willLoadSceneName on SceneLoaderManager, then calls
    /// TasksComplated there, in that order.
    /// </summary>
    public override void ExecuteTaskContents()
    {
        MonoBehaviorSingleton<SceneLoaderManager>.Instance.willLoadSceneName = SceneLoaderManager.competitionName;
        MonoBehaviorSingleton<SceneLoaderManager>.Instance.TasksComplated();
    }
}
