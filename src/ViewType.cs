/// <summary>
/// View kinds; RaiseView is 0 and so is the default value.
/// </summary>
public enum ViewType
{
    RaiseView = 0,
    StoreView = 1,
}
