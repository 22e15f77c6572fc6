/*
 * Championship field types as the server sends them. Room types above kChapionshipTypeNumber are
 * competition rooms; the weekly field types are the ones at or above 10.
 */
namespace Config
{
    public enum ChampionshipType
    {
        kDaily500K = 0,
        KDaily1M = 1,
        KDaily2M = 2,
        kChapionshipTypeNumber = 6,
        kWeekly5M = 10,
        kWeekly10M = 11,
    }
}
