/// <summary>
/// Server environment choice; Formal is 0 and therefore the default.
/// </summary>
public enum ServerStatus
{
    Formal = 0,
    Local = 1,
    Test = 2,
}
