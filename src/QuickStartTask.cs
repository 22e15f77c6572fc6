/// <summary>
/// 快速开始：请求服务器分配房间，收到进入房间后完成
/// </summary>
public class QuickStartTask : Task
{
    public QuickStartTask(uint percent, TaskName preTaskName = TaskName.Null)
    {
        // Registers as CMD_Quick_Start with its progress percent, optionally after preTaskName.
        InitTask(TaskName.CMD_Quick_Start, percent, preTaskName);
    }

    public override void ExecuteTaskContents()
    {
        // Sends the empty-body packet from RoomCode.RequestQuickStart.
        MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(RoomCode.RequestQuickStart());
    }
}
