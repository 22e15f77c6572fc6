/// <summary>
/// 进入指定房间，收到进入房间后完成
/// </summary>
public class EnterRoomTask : Task
{
    /// <summary>
    /// The room type and id are kept from the constructor, so the request is built when the task
    /// runs rather than when it is created.
    /// </summary>
    private Config.RoomType roomType;
    private uint roomId;

    public EnterRoomTask(Config.RoomType roomType, uint roomId, uint percent, TaskName preTaskName = TaskName.Null)
    {
        this.roomType = roomType;
        this.roomId = roomId;
        InitTask(TaskName.CMD_Enter_Room, percent, preTaskName);
    }

    public override void ExecuteTaskContents()
    {
        MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(RoomCode.RequestEnterRoom(roomType, roomId));
    }
}
