/// <summary>
/// 退出房间，收到退出房间后完成
/// </summary>
public class NormalRoomOutTask : Task
{
    public NormalRoomOutTask(uint percent, TaskName preTaskName = TaskName.Null)
    {
        InitTask(TaskName.CMD_Out_Room, percent, preTaskName);
    }

    public override void ExecuteTaskContents()
    {
        MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(RoomCode.RequestOutRoom());
    }
}
