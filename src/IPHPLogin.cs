/*
 * Base for login components: subclasses start Facebook or UUID login over HTTP and report through
 * these handlers.
 */
using System;
using UnityEngine;

public abstract class IPHPLogin : MonoBehaviour
{
    public Action<string> PHPLoginFailedHandler;

    public Action<LoginResult> PHPLoginSuccessHandler;

    public Action PHPLoginReconnectFailedHandler;

    public abstract void HttpFBLogin();

    public abstract void HttpUUIDLogin();
}
