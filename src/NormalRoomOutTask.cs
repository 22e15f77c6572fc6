/// <summary>
/// 退出房间：清理房间，请求退出，收到退出房间后完成
/// </summary>
public class NormalRoomOutTask : Task
{
    public NormalRoomOutTask(uint percent, TaskName preTaskName = TaskName.Null)
    {
        InitTask(TaskName.CMD_Out_Room, percent, preTaskName);
    }

    public override void ExecuteTaskContents()
    {
        // The room state is cleared before the out-room request is sent, not when the server
        // replies.
        Singleton<RoomManager>.Instance.Clear();
        MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(RoomCode.RequestOutRoom());
    }
}
