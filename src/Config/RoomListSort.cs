/*
 * Room-list sort orders: id, speed, blind, players and buy-in each have an even value for positive
 * order and the next odd value for negative order.
 */
namespace Config
{
    public enum RoomListSort
    {
        kRoomListIdPositive = 0,
        kRoomListIdNegative = 1,
        kRoomListSpeedPositive = 2,
        kRoomListSpeedNegative = 3,
        kRoomListBlindPositive = 4,
        kRoomListBlindNegative = 5,
        kRoomListPlayerPositive = 6,
        kRoomListPlayerNegative = 7,
        kRoomListBuyinPositive = 8,
        kRoomListBuyinNegative = 9,
    }
}
