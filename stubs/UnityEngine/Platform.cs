// Stand-in for the Unity engine: Debug, PlayerPrefs (kept in a file), Input (no touches),
// Application, Screen and SystemInfo. AndroidJavaObject/AndroidJavaClass: there is no Java side
// on this machine; they reach nothing and answer defaults.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Messages go to standard output with a text prefix for errors and warnings, and no stack
        /// trace or context object as in Unity's console.
        /// </summary>
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] kv = line.Split('\t');
                            if (kv.Length == 2)
                            {
                                values[Uri.UnescapeDataString(kv[0])] = Uri.UnescapeDataString(kv[1]);
                            }
                        }
                    }
                }
                return values;
            }
        }

        /// <summary>
        /// Every set writes the whole file at once, while Unity keeps changes in memory until Save
        /// is called or the application quits.
        /// </summary>
        static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        static string Get(string key)
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : null;
        }

        public static float GetFloat(string key)
        {
            float f;
            return float.TryParse(Get(key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f) ? f : 0f;
        }

        /// <summary>
        /// All values are stored as text, so a key set with SetString("5") reads back here as 5,
        /// where Unity keeps the type and gives 0 for a key of another type.
        /// </summary>
        public static int GetInt(string key)
        {
            int i;
            return int.TryParse(Get(key), out i) ? i : 0;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            return Get(key) ?? defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString());
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)));
        }
    }

    public static class Input
    {
        static Touch[] current = new Touch[0];

        public static bool multiTouchEnabled { get; set; }

        /// <summary>The host's touches, as the frames that follow see them (none by default).</summary>
        public static void SetTouches(params Touch[] touches)
        {
            current = touches;
        }

        public static int touchCount
        {
            get { return current.Length; }
        }

        public static Touch[] touches
        {
            get { return (Touch[])current.Clone(); }
        }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= current.Length)
            {
                throw new ArgumentOutOfRangeException("index", "Index out of bounds.");
            }
            return current[index];
        }
    }

    public class Application
    {
        /// <summary>
        /// Always reports a local network, unlike Unity, which reports the device's actual
        /// connection.
        /// </summary>
        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        /// <summary>The folder of PlayerPrefs and saved files: UNITY_PERSISTENT_DATA_PATH, else a folder in the temp folder.</summary>
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "TexasHoldem")).FullName; }
        }

        /// <summary>No browser or mail client here: the URL is written to standard output.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        public static string productName
        {
            get { return "TexasHoldem"; }
        }

        public static string version
        {
            get { return "1.0.0"; }
        }
    }

    public sealed class SystemInfo
    {
        public static int systemMemorySize
        {
            // Counts the memory the .NET runtime can use, in whole megabytes, not the device's
            // installed memory that Unity reports.
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }

        /// <summary>An id of this machine and user, the same at every start.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }

    public sealed class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public class GUILayout
    {
        internal static readonly List<string> labels = new List<string>();

        /// <summary>
        /// The text is only kept in labels, not laid out or drawn as in Unity.
        /// </summary>
        public static void Label(string text)
        {
            labels.Add(text);
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal AndroidJavaObject()
        {
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return default(T);
        }
    }
}
