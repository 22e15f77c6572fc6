/*
 * Builds the privacy page link and the support mail address from the configured protocol and
 * domain, and opens a mail draft.
 */
using UnityEngine;

/// <summary>
/// 隐私政策和客服邮件
/// </summary>
public static class AppVersionManager
{
    public static void OpenPrivacy()
    {
        Application.OpenURL(Singleton<ProtocolDefault>.Instance.http + "://" + Singleton<DomainDefault>.Instance.domain + "/privacy.html");
    }

    public static string GetServiceEmail()
    {
        return "support@" + Singleton<DomainDefault>.Instance.domain;
    }

    public static void SendEmail()
    {
        // Subject and body are URL-escaped for the mailto link; the body carries the player's uid.
        string subject = WWW.EscapeURL(LocalizeString.LocalizeStringKey("login_error_feedback"));
        string body = WWW.EscapeURL("uid:" + Singleton<Player>.Instance.UserId);
        Application.OpenURL("mailto:" + GetServiceEmail() + "?subject=" + subject + "&body=" + body);
    }
}
