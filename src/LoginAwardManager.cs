/// <summary>
/// Singleton that holds login award data as an untyped object in awardInfo.
/// </summary>
public class LoginAwardManager : Singleton<LoginAwardManager>
{
    public object awardInfo;

    public static void Test()
    {
    }
}
