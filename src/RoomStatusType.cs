/// <summary>
/// Kinds of room status fields, numbered 0 to 5 in declaration order.
/// </summary>
public enum RoomStatusType
{
    kRoomStatusTypeState = 0,
    kRoomStatusTypeDealer = 1,
    kRoomStatusTypeSmallBlindSeatNo = 2,
    kRoomStatusTypeBigBlindSeatNo = 3,
    kRoomStatusTypePublicPoker = 4,
    kRoomStatusTypeTimerSeatNo = 5,
}
