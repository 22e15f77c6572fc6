/*
 * Shows a tip loaded from an asset bundle. The load is asynchronous, so the tip is created in the
 * callback: there it is parented, given its message, and destroyed after two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short message over the screen (or over the given object) that goes away by itself.
/// </summary>
public static class NormalTipMessage
{
    public const string tipAssetName = "NormalTipMessage";
    public const string tipAssetBundleName = "normaltip";
    const float duration = 2f;

    public static void ShowNormalTipMessage(string message)
    {
        ShowNormalTipMessage(null, message);
    }

    public static void ShowNormalTipMessage(GameObject parent, string message)
    {
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(tipAssetName, tipAssetBundleName, (AssetLoadRequest requester) =>
        {
            // A failed load (a null requester or no prefab) returns silently, so no tip appears.
            Object prefab = requester == null ? null : requester.GetObject(tipAssetName);
            if (prefab == null)
            {
                return;
            }
            GameObject tip = Object.Instantiate(prefab) as GameObject;
            tip.name = tipAssetName;
            if (parent == null)
            {
                // Without a given parent, the tip goes under the scene's PopupCanvas; if no
                // PopupCanvas exists, it stays at the scene root.
                PopupCanvas canvas = Object.FindObjectOfType<PopupCanvas>();
                parent = canvas == null ? null : canvas.gameObject;
            }
            if (parent != null)
            {
                // Passing false keeps the prefab's local position, rotation and scale relative to
                // the new parent.
                tip.transform.SetParent(parent.transform, false);
            }
            tip.ReplaceTextContent("Msg", message);
            tip.transform.Find("Msg").GetComponent<Text>().ThaiTextFont();
            Object.Destroy(tip, duration);
        });
    }
}
