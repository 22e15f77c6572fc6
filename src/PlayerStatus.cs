/// <summary>
/// Per-player betting state; WaitNextRound is 0, so it is the default.
/// </summary>
public enum PlayerStatus
{
    WaitNextRound = 0,
    WaitBet = 1,
    Call = 2,
    Raise = 3,
    Fold = 4,
    AllIn = 5,
    Check = 6,
}
