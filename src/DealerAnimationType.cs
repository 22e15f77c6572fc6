/// <summary>
/// Dealer animation states: idle, kiss and deal, numbered 0 to 2.
/// </summary>
public enum DealerAnimationType
{
    Idle = 0,
    Kiss = 1,
    Deal = 2,
}
