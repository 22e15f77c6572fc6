/// <summary>
/// Scene task for the hall: registered as LoadScene_Hall after preTaskName, it sets the hall as
/// SceneLoaderManager's next scene and calls TasksComplated.
/// </summary>
public class LoadHallSceneTask : Task
{
    public LoadHallSceneTask(uint percent, TaskName preTaskName)
    {
        InitTask(TaskName.LoadScene_Hall, percent, preTaskName);
    }

    public override void ExecuteTaskContents()
    {
        MonoBehaviorSingleton<SceneLoaderManager>.Instance.willLoadSceneName = SceneLoaderManager.hallSceneName;
        MonoBehaviorSingleton<SceneLoaderManager>.Instance.TasksComplated();
    }
}
