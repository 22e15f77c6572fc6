/// <summary>
/// Internal betting-chip selection with zero-based values, so each maps to an index.
/// </summary>
internal enum SelectBettingChips
{
    One = 0,
    Two = 1,
    Three = 2,
    Four = 3,
}
