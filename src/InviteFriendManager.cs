/// <summary>
/// 好友邀请进入的房间
/// </summary>
public class InviteFriendManager : Singleton<InviteFriendManager>
{
    /// <summary>
    /// Set when joining a friend's room, together with roomType and roomId.
    /// </summary>
    public bool isJoinFriendRoom;
    public Config.RoomType roomType;
    public uint roomId;
}
