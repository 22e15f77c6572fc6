/// <summary>
/// Token states; Null is 0, so it is the default value.
/// </summary>
public enum TokenState
{
    Null = 0,
    Error = 1,
    Normal = 2,
    Requesting = 3,
}
