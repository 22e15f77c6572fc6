/// <summary>
/// Kinds of leaving a room; Normal is 0 and so is the default.
/// </summary>
public enum OutRoomType
{
    Normal = 0,
    SitAndGo = 1,
    Championship = 2,
    TrackFriend = 3,
    ChangeRoom = 4,
}
