/*
 * Caches downloaded textures under a key made of the object type's number and the id; for example,
 * type 2 and id 15 give "2_15". A hit calls back at once. A miss downloads on the requester's
 * coroutine and calls back with the texture, or with null on an error or an empty body.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 下载并缓存商店道具（VIP、经验卡、表情）的图片，按类型和编号保存
/// </summary>
public class StoreObjectIconCache : Singleton<StoreObjectIconCache>
{
    private Dictionary<string, Texture2D> icons = new Dictionary<string, Texture2D>();

    public void LoadIcon(MonoBehaviour requester, uint id, Config.ObjectType type, string url, Action<Texture2D> callback)
    {
        string key = (int)type + "_" + id;
        Texture2D texture;
        if (icons.TryGetValue(key, out texture))
        {
            callback(texture);
            return;
        }
        requester.StartCoroutine(DownloadIcon(requester, key, url, callback));
    }

    IEnumerator DownloadIcon(MonoBehaviour requester, string key, string url, Action<Texture2D> callback)
    {
        WWW www = new WWW(url);
        yield return www;
        Texture2D texture = null;
        if (www.error == null && www.bytes != null && www.bytes.Length > 0)
        {
            texture = www.texture;
            icons[key] = texture;
        }
        // A requester destroyed during the download gets no callback, though a good texture is
        // still cached.
        if (requester != null)
        {
            callback(texture);
        }
    }

    public void ClearAllCache()
    {
        icons.Clear();
    }
}
