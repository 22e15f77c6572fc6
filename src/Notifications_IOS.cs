/*
 * Reads the stored remote-notification token and returns it URL-escaped; a missing PlayerPrefs key
 * gives an escaped empty string.
 */
using UnityEngine;

public class Notifications_IOS : MonoBehaviour
{
    public bool setDevToken = false;
    public static readonly string NotificationTypeCompetitionLocalNotify = "NotificationTypeCompetitionLocalNotify";
    void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public static string GetDevToken()
    {
        string token = PlayerPrefs.GetString("RemoteNotificationToken");
        if (token == null)
        {
            token = string.Empty;
        }
        return WWW.EscapeURL(token);
    }
}
