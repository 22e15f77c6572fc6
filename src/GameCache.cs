using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The player's settings, kept in PlayerPrefs (volume full, big-slot music on, big-slot sound
/// effects not muted until changed), and config lists cached as text files in the persistent data
/// folder under the file name of their URL: loading tips one a line, big-slot line colours one
/// "r g b" (0-255) a line in line order.
/// </summary>
public static class GameCache
{
    public static string colorURL = "bigslotcolors.txt";

    public static string tipsConfigURL = "loadingtips.txt";

    static string Key(GameSettingType type)
    {
        return "GameSetting_" + type;
    }

    static object DefaultSetting(GameSettingType type)
    {
        switch (type)
        {
            case GameSettingType.Volume:
                return 1f;
            case GameSettingType.BigSlotBgMusic:
                return true;
            default:
                return false;
        }
    }

    public static T ReadSetting<T>(GameSettingType type)
    {
        if (!PlayerPrefs.HasKey(Key(type)))
        {
            return (T)Convert.ChangeType(DefaultSetting(type), typeof(T), CultureInfo.InvariantCulture);
        }
        return (T)Convert.ChangeType(PlayerPrefs.GetString(Key(type)), typeof(T), CultureInfo.InvariantCulture);
    }

    public static void ModifySetting<T>(GameSettingType type, T value)
    {
        PlayerPrefs.SetString(Key(type), Convert.ToString(value, CultureInfo.InvariantCulture));
        PlayerPrefs.Save();
    }

    /// <summary>Where the file of the url is cached.</summary>
    public static string CachePath(string url)
    {
        return Path.Combine(Application.persistentDataPath, Path.GetFileName(url));
    }

    static string[] CachedLines(string url)
    {
        string path = CachePath(url);
        return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
    }

    public static List<string> GetTips(string url)
    {
        List<string> tips = new List<string>();
        foreach (string line in CachedLines(url))
        {
            if (line.Trim().Length > 0)
            {
                tips.Add(line.Trim());
            }
        }
        return tips;
    }

    /// <summary>Fetches the big-slot line colours from the server's config folder into the cache, as the loading tips are.</summary>
    public static void RequestColors()
    {
        string url = new ServerUrl(Singleton<ProtocolDefault>.Instance.http, Singleton<DomainDefault>.Instance.domain, PathDefault.resourceConfigPath, colorURL).GetServerUrl();
        HttpRequests.StartHttpRequest(url, null, (www, tag) =>
        {
            if (www.error == null && www.bytes != null)
            {
                File.WriteAllBytes(CachePath(colorURL), www.bytes);
            }
        });
    }

    public static List<ColorData> GetColors(string url)
    {
        List<ColorData> colors = new List<ColorData>();
        foreach (string line in CachedLines(url))
        {
            string[] rgb = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (rgb.Length < 3)
            {
                continue;
            }
            ColorData data = new ColorData();
            data.index = colors.Count;
            data.color = new Color(int.Parse(rgb[0]) / 255f, int.Parse(rgb[1]) / 255f, int.Parse(rgb[2]) / 255f);
            colors.Add(data);
        }
        return colors;
    }
}
