/*
 * Gives a device id that stays fixed once it is stored.
 */
using UnityEngine;

public class AndroidUUID : Singleton<AndroidUUID>
{
    private const string uuidKey = "UUID";

    public string checkUUID = string.Empty;

    public string GetAndroidId()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    public string GetUUID()
    {
        // The first call stores deviceUniqueIdentifier under "UUID"; later calls return that
        // stored value.
        string uuid = PlayerPrefs.GetString(uuidKey, string.Empty);
        if (string.IsNullOrEmpty(uuid))
        {
            uuid = GetAndroidId();
            PlayerPrefs.SetString(uuidKey, uuid);
            PlayerPrefs.Save();
        }
        return uuid;
    }
}
