/// <summary>
/// Holds event name constants plus the iOS URL suffix, applink string and app id used elsewhere,
/// for example by DeeplinkUUID.
/// </summary>
public class IOSVersionDiffs
{
	public const string appToken = "appToken";
	public const string login = "login";
	public const string buyIAP = "buyIAP";
	public const string play10 = "play10";

	public static string iosURLSuffix = "ipadukraine";
	public static string applink = "evrebex-texaspoker-applink-YOUR_APP_STORE_ID";
	public static string appId = "YOUR_APP_STORE_ID";
}
