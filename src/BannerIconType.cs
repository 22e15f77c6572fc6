/// <summary>
/// Numbers the icon a banner shows, from none (0) through jackpot, slot combos and competition
/// starts up to challenge (10).
/// </summary>
public enum BannerIconType
{
    kBannerIconTypeNull = 0,
    kBannerIconTypeJackpot = 1,
    kBannerIconType777 = 2,
    kBannerIconTypeBigSlot = 3,
    kBannerIconTypeBarBarBar = 4,
    kBannerIconTypeCompetitionFirst = 5,
    kBannerIconTypeCompetitionWillBegin500k = 6,
    kBannerIconTypeCompetitionWillBegin1000k = 7,
    kBannerIconTypeCompetitionWillBegin2000k = 8,
    kBannerIconTypeCompetitionWillBeginWeeklyCompetition = 9,
    kBannerIconTypeChallenge = 10,
}
