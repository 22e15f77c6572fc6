/// <summary>
/// The prize popup's data: its title and the amount won.
/// </summary>
public class PrizesInfo
{
    public string title;
    public ulong count;

    public PrizesInfo(string title, ulong count, int objectType, string iconName, string bundleName, string desc, object userData)
    {
        this.title = title;
        this.count = count;
    }
}
