/*
 * Jackpot modes as numbered values: cancel is 0, loop is 1.
 */
namespace Config
{
    public enum JackPotType
    {
        kCancel = 0,
        kLoop = 1,
    }
}
