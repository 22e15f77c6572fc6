/// <summary>
/// Task CMD_Login starts the socket login through LoginManager; this task does not report its own
/// completion.
/// </summary>
public class SocketLoginTask : Task
{
    public SocketLoginTask(uint percent, TaskName preTaskName)
    {
        InitTask(TaskName.CMD_Login, percent, preTaskName);
    }

    public override void ExecuteTaskContents()
    {
        MonoBehaviorSingleton<LoginManager>.Instance.ExecuteSocketLogin();
    }
}
