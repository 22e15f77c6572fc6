/// <summary>
/// Horizontal direction whose values, -1, 0 and +1, work as a sign factor.
/// </summary>
public enum MoveDirection
{
    none = 0,
    Right = 1,
    Left = -1,
}
