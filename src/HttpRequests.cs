/*
 * Runs downloads as coroutines on the AssetManager object, and turns config bytes into text by
 * inflating them with zlib and reading them as UTF-8.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Text;

public static class HttpRequests
{
    public static void StartHttpRequest(string url, string tag, Action<WWW, string> callback)
    {
        MonoBehaviorSingleton<AssetManager>.Instance.StartCoroutine(Request(url, tag, callback));
    }

    static IEnumerator Request(string url, string tag, Action<WWW, string> callback)
    {
        WWW www = new WWW(url);
        yield return www;
        if (callback != null)
        {
            callback(www, tag);
        }
        // The WWW is disposed right after the callback returns, so a callback must take the bytes
        // or texture it needs before then.
        www.Dispose();
    }

    // The config files' cipher is not part of this code: the bytes are left as they are.
    public static void Decrypt(byte[] bytes)
    {
    }

    public static string DecodeZLib(byte[] bytes)
    {
        using (ZLibStream zlib = new ZLibStream(new MemoryStream(bytes), CompressionMode.Decompress))
        using (StreamReader reader = new StreamReader(zlib, Encoding.UTF8))
        {
            return reader.ReadToEnd();
        }
    }
}
