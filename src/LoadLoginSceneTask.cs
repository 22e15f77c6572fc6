/// <summary>
/// Scene task for login: registered as LoadScene_Login after preTaskName, it sets the login scene
/// as the next to load and calls TasksComplated.
/// </summary>
public class LoadLoginSceneTask : Task
{
    public LoadLoginSceneTask(uint percent, TaskName preTaskName)
    {
        InitTask(TaskName.LoadScene_Login, percent, preTaskName);
    }

    public override void ExecuteTaskContents()
    {
        MonoBehaviorSingleton<SceneLoaderManager>.Instance.willLoadSceneName = SceneLoaderManager.loginSceneName;
        MonoBehaviorSingleton<SceneLoaderManager>.Instance.TasksComplated();
    }
}
