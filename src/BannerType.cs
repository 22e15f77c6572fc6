/// <summary>
/// Kinds of banner, numbered 0 to 7, from plain text up to challenge.
/// </summary>
public enum BannerType
{
    kBannerTypeNormalText = 0,
    kBannerTypeJackpot = 1,
    kBannerTypeSlot = 2,
    kBannerTypeCompetition = 3,
    kBannerTypeTimeCountdown = 4,
    kBannerTypeWillBegin = 5,
    kBannerTypeBigSlot = 6,
    kBannerTypeChallenge = 7,
}
