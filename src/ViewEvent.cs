/// <summary>
/// View events Open and Close; Open is 0 and so is the default.
/// </summary>
public enum ViewEvent
{
    Open = 0,
    Close = 1,
}
