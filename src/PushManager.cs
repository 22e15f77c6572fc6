/*
 * Handles values left for the app at launch and login. A stored applink is read from PlayerPrefs
 * and cleared, and a Facebook login award from the login result is shown once as a banner. The iOS
 * remote-notification hook has an empty body.
 */
using LocalizeKeys;
using UnityEngine;

public class PushManager : Singleton<PushManager>
{
    private const string applinkKey = "Applink";

    public void ParseApplinkData()
    {
        string applink = PlayerPrefs.GetString(applinkKey, string.Empty);
        if (string.IsNullOrEmpty(applink))
        {
            return;
        }
        PlayerPrefs.SetString(applinkKey, string.Empty);
        PlayerPrefs.Save();
    }

    public void ParseRemoteNotifIOS()
    {
    }

    public void ShowFbLoginAward(object info)
    {
        LoginResult result = MonoBehaviorSingleton<LoginManager>.Instance.loginResult;
        ulong award;
        // Returns without a banner when there is no login result or the award is missing, not a
        // number, or zero; clearing it afterwards makes later calls do nothing.
        if (result == null || !ulong.TryParse(result.fb_login_award, out award) || award == 0)
        {
            return;
        }
        result.fb_login_award = null;
        Singleton<BannerManager>.Instance.ShowNormalBannerText(string.Format(LocalizeString.LocalizeStringKey(LoginKeys.fbFirstLoginAward), NumberFormatter.ValueToStringAddCommaMoney(award, true)));
    }
}
