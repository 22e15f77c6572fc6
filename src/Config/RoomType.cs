/*
 * Types 1 to 6 are the general rooms (the room list keeps one list per type, at index type - 1);
 * the types above 6 are the sit-and-go and championship rooms. kGeneralRoom, kFastBeginner and
 * kFastHighGrade name the ends of those ranges.
 */
namespace Config
{
    public enum RoomType
    {
        kRoomTypeBeginer = 1,
        kRoomTypePrimary = 2,
        kRoomTypeIntermediate = 3,
        kRoomTypeAdvanced = 4,
        kRoomType5 = 5,
        kRoomTypeGoldHigh = 6,
        kGeneralRoom = 6,
        kRoomTypeSitAndGo100 = 7,
        kFastBeginner = 7,
        kRoomTypeSitAndGo5K = 8,
        kFastHighGrade = 8,
        kRoomTypeChampionship = 9,
        kRoomTypeMiniChampionShip = 10,
        kRoomTypeTrainChampionShip = 11,
        kRoomTypeWeekChampionship = 12,
    }
}
