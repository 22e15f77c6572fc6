/*
 * Loads the SafeBoxHelp prefab from the savebox bundle and instantiates it. It hands the view to
 * PopupsManager as an unqueued SafeboxHelp popup, and the SafeBoxHelpClose button removes that
 * same view.
 */
using UnityEngine;

/// <summary>
/// The safe box's help popup, closed by its close button.
/// </summary>
public static class SafeboxHelp
{
    public static void ShowSafeboxHelpView()
    {
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("SafeBoxHelp", "savebox", (requester) =>
        {
            // A null requester or a missing prefab shows nothing, and no popup is added.
            if (requester == null)
            {
                return;
            }
            GameObject prefs = requester.GetObject("SafeBoxHelp") as GameObject;
            if (prefs == null)
            {
                return;
            }
            GameObject view = Object.Instantiate(prefs) as GameObject;
            PopupInfo info = new PopupInfo();
            info.type = PopupType.SafeboxHelp;
            info.isQueue = false;
            GameObjectUtility.GameObjectBindingButtonOnClick(view, "SafeBoxHelpClose", () => Singleton<PopupsManager>.Instance.Remove(view));
            Singleton<PopupsManager>.Instance.Add(view, info);
        });
    }
}
