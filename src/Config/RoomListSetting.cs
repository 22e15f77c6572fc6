/*
 * Indexes of the room-list settings array; indexes 2 to 9 hold the per-seat-count settings.
 */
namespace Config
{
    public enum RoomListSetting
    {
        kRoomListHideTypeShowEmpty = 0,
        kRoomListHideTypeShowFull = 1,
    }
}
