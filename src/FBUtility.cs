/// <summary>
/// Initialises the Facebook SDK if it is not ready yet, then hands the user id and access token to
/// LoginManager. It does this directly if already logged in; otherwise it runs a login asking for
/// profile, email and friends and passes the result's error along. CallFBLogout logs out only when
/// logged in.
/// </summary>
public class FBUtility : Singleton<FBUtility>
{
    private const string loginScope = "public_profile,email,user_friends";

    public void CallFBInit()
    {
        if (FB.IsInitialized)
        {
            OnInitComplete();
        }
        else
        {
            FB.Init(OnInitComplete);
        }
    }

    private void OnInitComplete()
    {
        if (FB.IsLoggedIn)
        {
            MonoBehaviorSingleton<LoginManager>.Instance.GetFbSessionCallBack(FB.UserId, FB.AccessToken);
        }
        else
        {
            FB.Login(loginScope, LoginCallback);
        }
    }

    private void LoginCallback(FBResult result)
    {
        MonoBehaviorSingleton<LoginManager>.Instance.GetFbSessionCallBack(FB.UserId, FB.AccessToken, result.Error);
    }

    public void CallFBLogout()
    {
        if (FB.IsLoggedIn)
        {
            FB.Logout();
        }
    }
}
