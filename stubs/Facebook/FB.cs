// Stand-in for the Facebook Unity SDK: FB (init, login, logout, app events) and its callback types.
// It reaches no Facebook: a login signs in only the user that the setting TEXAS_FB_USER names, with
// a token made from that name; with none set, the login is cancelled. App events are written to the log.
// Callbacks come on a later frame, from the SDK's plugin object, as they do from the native side.
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook;
using UnityEngine;

public delegate void InitDelegate();

public delegate void HideUnityDelegate(bool isUnityShown);

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
    public FBResult(string text, string error = null)
    {
        Text = text;
        Error = error;
    }

    public string Text { get; private set; }

    public string Error { get; private set; }
}

public sealed class FB : ScriptableObject
{
    static bool initialized;

    public static bool IsInitialized
    {
        get { return initialized; }
    }

    public static bool IsLoggedIn { get; private set; }

    public static string UserId { get; private set; } = "";

    public static string AccessToken { get; private set; } = "";

    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
    {
        FBComponentFactory.GetComponent<AndroidFacebook>().Later(() =>
        {
            initialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        });
    }

    public static void Login(string scope = "", FacebookDelegate callback = null)
    {
        string user = Environment.GetEnvironmentVariable("TEXAS_FB_USER");
        FBComponentFactory.GetComponent<AndroidFacebook>().Later(() =>
        {
            FBResult result;
            if (string.IsNullOrEmpty(user))
            {
                result = new FBResult("{\"cancelled\":true}");
            }
            else
            {
                IsLoggedIn = true;
                UserId = user;
                AccessToken = "stand-in-token-" + user;
                result = new FBResult("{\"user_id\":\"" + user + "\",\"access_token\":\"" + AccessToken + "\"}");
            }
            if (callback != null)
            {
                callback(result);
            }
        });
    }

    public static void Logout()
    {
        IsLoggedIn = false;
        UserId = "";
        AccessToken = "";
    }

    public static void ActivateApp()
    {
        Debug.Log("Facebook: app activated");
    }

    public sealed class AppEvents
    {
        public static void LogEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            string values = parameters == null ? "" : " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value));
            Debug.Log("Facebook: event " + logEvent + (valueToSum.HasValue ? " " + valueToSum.Value : "") + values);
        }
    }

    public abstract class CompiledFacebookLoader : MonoBehaviour
    {
        protected abstract IFacebook fb { get; }
    }

    public abstract class RemoteFacebookLoader : MonoBehaviour
    {
        protected abstract string className { get; }
    }
}
