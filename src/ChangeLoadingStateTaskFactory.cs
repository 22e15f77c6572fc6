/// <summary>
/// Queues a HideLoading task that sets the loading state to Null, naming the scene's load task as
/// its preceding task.
/// </summary>
public static class ChangeLoadingStateTaskFactory
{
    public static void CreatHideLoadingStateTask(string sceneName, uint percent)
    {
        MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new ChangeLoadingState(LoadingState.Null, TaskName.HideLoading, percent, LoadSceneTaskFactory.LoadSceneTaskName(sceneName)));
    }
}
