/// <summary>
/// Banner priority levels, from timer countdown 0 through other 2, then Number 3.
/// </summary>
public enum BannerPriority
{
    kBannerPriorityTimerCountdown = 0,
    kBannerPriorityNormal = 1,
    kBannerPriorityOther = 2,
    kBannerPriorityNumber = 3,
}
