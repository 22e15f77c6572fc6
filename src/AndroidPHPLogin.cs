/*
 * Logs in over HTTP with either Facebook credentials or a device UUID. The chosen fields are
 * posted to the login URL, the XML reply is parsed, and the outcome goes to the success, failure
 * or reconnect-failed handler.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml.Linq;
using UnityEngine;

public class AndroidPHPLogin : IPHPLogin
{
    private const int reconnectTimes = 3;

    private const float reconnectDelay = 1f;

    private const string successNo = "0";

    public override void HttpFBLogin()
    {
        Player player = Singleton<Player>.Instance;
        // Both values are URL-escaped so that characters such as & or = cannot split the posted
        // fields.
        StartCoroutine(Login("fbid=" + WWW.EscapeURL(player.FacebookId) + "&access_token=" + WWW.EscapeURL(player.FacebookToken)));
    }

    public override void HttpUUIDLogin()
    {
        StartCoroutine(Login("uuid=" + WWW.EscapeURL(Singleton<AndroidUUID>.Instance.GetUUID())));
    }

    private IEnumerator Login(string postData)
    {
        string url = new ServerUrl(Singleton<ProtocolDefault>.Instance.http, Singleton<DomainDefault>.Instance.domain, PathDefault.loginPath, ServerFileNameDefault.loginFile).GetServerUrl();
        // Up to three tries, waiting one second after each network error, the last one included,
        // before reporting failure.
        for (int i = 0; i < reconnectTimes; i++)
        {
            WWW www = new WWW(url, Encoding.UTF8.GetBytes(postData));
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                // Any reply that arrives stops the retries, even when it turns out to be a failed
                // login.
                ParseLoginResult(www.text);
                yield break;
            }
            yield return new WaitForSeconds(reconnectDelay);
        }
        if (PHPLoginReconnectFailedHandler != null)
        {
            PHPLoginReconnectFailedHandler();
        }
    }

    private void ParseLoginResult(string text)
    {
        string returnNo = null;
        string returnMsg = null;
        LoginResult result = new LoginResult();
        try
        {
            XElement root = XElement.Parse(text);
            // A missing element casts to null rather than throwing.
            returnNo = (string)root.Element("returnNo");
            returnMsg = (string)root.Element("returnMsg");
            XElement data = root.Element("data");
            if (data != null)
            {
                result.uid = (string)data.Element("uid");
                result.token = (string)data.Element("token");
                result.game_server_ip = (string)data.Element("game_server_ip");
                result.game_server_port = (string)data.Element("game_server_port");
                result.fb_login_award = (string)data.Element("fb_login_award");
            }
        }
        catch (Exception e)
        {
            // Unparsable XML leaves returnNo null, so it is reported as a failure carrying the
            // exception message.
            returnMsg = e.Message;
        }

        // Only a returnNo of exactly "0" succeeds; fields missing from data stay null in the
        // result.
        if (returnNo == successNo)
        {
            if (PHPLoginSuccessHandler != null)
            {
                PHPLoginSuccessHandler(result);
            }
        }
        else if (PHPLoginFailedHandler != null)
        {
            PHPLoginFailedHandler(returnMsg);
        }
    }
}
