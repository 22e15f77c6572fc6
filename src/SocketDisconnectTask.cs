/// <summary>
/// A loading task that runs after its pre-task, closes the game socket, and reports
/// Socket_Disconnect complete within the same call.
/// </summary>
public class SocketDisconnectTask : Task
{
    public SocketDisconnectTask(uint percent, TaskName preTaskName)
    {
        InitTask(TaskName.Socket_Disconnect, percent, preTaskName);
    }

    public override void ExecuteTaskContents()
    {
        MonoBehaviorSingleton<SocketManager>.Instance.DisconnectSocket();
        MonoBehaviorSingleton<TaskManager>.Instance.TaskCompleted(TaskName.Socket_Disconnect);
    }
}
