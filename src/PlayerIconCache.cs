/*
 * Hands out player avatar textures, downloading each one once per user id and answering later
 * requests from memory. The two public getters only build a URL and pass it to GetPlayerIcon. That
 * method either calls back at once with the cached texture or starts LoadIcon as a coroutine on
 * the requester. A successful download is stored under the user id and then handed to the
 * callback. Entries stay until they are cleared one by one or all together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 下载并缓存玩家头像（Facebook 或游客上传的头像）
/// </summary>
public class PlayerIconCache : Singleton<PlayerIconCache>
{
    /// <summary>
    /// Keyed by user id, not by URL, so a Facebook picture and an uploaded avatar for the same id
    /// share one entry.
    /// </summary>
    private Dictionary<uint, Texture2D> icons = new Dictionary<uint, Texture2D>();

    public void GetFBPlayerIcon(MonoBehaviour requester, string facebookId, uint userId, Action<Texture2D> callback)
    {
        GetPlayerIcon(requester, "https://graph.facebook.com/" + facebookId + "/picture?type=large", userId, callback);
    }

    public void GetVisitorPlayerIcon(MonoBehaviour requester, uint userId, Action<Texture2D> callback)
    {
        GetPlayerIcon(requester, Singleton<ServerAddressManager>.Instance.BaseFilePath + "avatar/" + userId + ".png", userId, callback);
    }

    void GetPlayerIcon(MonoBehaviour requester, string url, uint userId, Action<Texture2D> callback)
    {
        Texture2D texture;
        if (icons.TryGetValue(userId, out texture))
        {
            callback(texture);
            return;
        }
        // The coroutine runs on the requester, so it stops if the requester's object is destroyed
        // before the download ends.
        requester.StartCoroutine(LoadIcon(requester, url, userId, callback));
    }

    IEnumerator LoadIcon(MonoBehaviour requester, string url, uint userId, Action<Texture2D> callback)
    {
        WWW www = new WWW(url);
        yield return www;
        // A failed or empty download caches nothing and never calls back.
        if (www.error == null && www.bytes != null && www.bytes.Length > 0)
        {
            icons[userId] = www.texture;
            // The texture is cached before this check, so a requester destroyed during the
            // download still leaves a filled cache; only its callback is skipped.
            if (requester != null)
            {
                callback(www.texture);
            }
        }
    }

    public void ClearPlayerIcon(uint userId)
    {
        icons.Remove(userId);
    }

    public void ClearAllCache()
    {
        icons.Clear();
    }
}
