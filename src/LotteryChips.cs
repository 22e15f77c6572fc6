/// <summary>
/// Chip amounts; each member's integer value equals the number in its name.
/// </summary>
public enum LotteryChips
{
    k200 = 200,
    k500 = 500,
    k1000 = 1000,
    k2000 = 2000,
    k5000 = 5000,
    k1000000 = 1000000,
}
