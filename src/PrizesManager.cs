/*
 * Shows a prize popup for a PrizesInfo. The popup info is built first, then the prize view is
 * loaded from its bundle; the load callback instantiates it, fills the title, the amount message
 * and a localized OK label, and passes the object and info to PopupsManager.Add. If the request or
 * the asset comes back null, no popup is shown. The OK button removes that same object from
 * PopupsManager.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 奖品弹窗
/// </summary>
public class PrizesManager : Singleton<PrizesManager>
{
    public const string prizesBundleName = "prizesview";
    public const string prizesAssetName = "PrizesView";

    public void ShowPrizesView(PrizesInfo prizes)
    {
        PopupInfo info = new PopupInfo();
        info.isQueue = false;
        info.dimissType = PopupInfo.DimissType.kDimissTypeButton;
        info.type = PopupType.PrizesView;
        info.ResetApplyScenes_NoInLogin();
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(prizesAssetName, prizesBundleName, delegate (AssetLoadRequest requester)
        {
            if (requester != null)
            {
                Object asset = requester.GetObject(prizesAssetName);
                if (asset != null)
                {
                    GameObject go = Object.Instantiate(asset) as GameObject;
                    go.name = prizesAssetName;
                    GameObjectUtility.ReplaceTextContent(go, "Title", prizes.title);
                    GameObjectUtility.ReplaceTextContent(go, "Msg", messagePrizes(prizes));
                    GameObjectUtility.ReplaceTextContentLocalize(go, "Sure/Text", "OK");
                    // The button's delegate captures go, so each popup removes only itself.
                    GameObjectUtility.GameObjectChildBindingButtonOnClick(go, "Sure", delegate ()
                    {
                        Singleton<PopupsManager>.Instance.Remove(go);
                    });
                    Singleton<PopupsManager>.Instance.Add(go, info);
                }
            }
        });
    }

    public string messagePrizes(PrizesInfo prizes)
    {
        // Builds the title, a colon, then the localized prizes_msg format with the amount put in
        // after NumberFormatter.ValueToStringAddCommaMoney formats the count.
        return prizes.title + ":" + string.Format(LocalizeString.LocalizeStringKey("prizes_msg"), NumberFormatter.ValueToStringAddCommaMoney(prizes.count, true));
    }
}
