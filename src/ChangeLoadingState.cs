/// <summary>
/// A loading task that sets SceneLoaderManager's loading state when run; unlike CallbackTask, it
/// makes no completion call itself.
/// </summary>
public class ChangeLoadingState : Task
{
    private LoadingState state;

    public ChangeLoadingState(LoadingState state, TaskName taskName, uint percent, TaskName preTaskName)
    {
        this.state = state;
        InitTask(taskName, percent, preTaskName);
    }

    public override void ExecuteTaskContents()
    {
        MonoBehaviorSingleton<SceneLoaderManager>.Instance.SetLoadingState(state);
    }
}
