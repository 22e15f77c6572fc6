/*
 * Deletes the GiftIcon folder under the persistent data path with everything in it, and does
 * nothing when the folder is absent.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// 礼物图标的本地缓存
/// </summary>
public class GiftIconCache : Singleton<GiftIconCache>
{
    private string CachePath
    {
        get { return Path.Combine(Application.persistentDataPath, "GiftIcon"); }
    }

    public void ClearAllCache()
    {
        if (Directory.Exists(CachePath))
        {
            Directory.Delete(CachePath, true);
        }
    }
}
