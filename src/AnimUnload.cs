using UnityEngine;

/// <summary>
/// On an interaction's animation: when the animation is gone, unloads the asset bundle it came from (key).
/// </summary>
public class AnimUnload : MonoBehaviour
{
    public string key;

    void OnDestroy()
    {
        if (!string.IsNullOrEmpty(key) && MonoBehaviorSingleton<AssetManager>.Instance != null)
        {
            MonoBehaviorSingleton<AssetManager>.Instance.Unload(key);
        }
    }
}
