using UnityEngine;
using UnityEngine.UI;
using ConfirmationBox;

/// <summary>
/// Confirm boxes: a message, an optional title, one OK button or a left and a right button, and an
/// optional close button. A pressed button calls its handler with its ButtonIndex, then the box
/// closes; the close button only closes it. One box of a PopupType is open at a time. A popup's
/// builder hands the box its PopupInfo, and the box is that popup (its queue, its scenes); without
/// one the box opens at once, in every scene.
/// </summary>
public class BoxMangager : Singleton<BoxMangager>
{
    public const string boxAssetName = "ConfirmBox";
    public const string boxAssetBundleName = "confirmbox";

    public void CreateConfirmBoxOneOkButton(string content, string title, bool withClose, PopupType popupType, TouchBoxButton handler, PopupInfo info = null)
    {
        Create(content, title, null, LocalizeString.LocalizeStringKey("OK"), withClose, popupType, null, handler, info);
    }

    public void CreateConfirmBox(string content, string title, bool withClose, PopupType popupType, TouchBoxButton handler)
    {
        CreateConfirmBox(content, title, LocalizeString.LocalizeStringKey("dialog_cancel"), LocalizeString.LocalizeStringKey("OK"), withClose, popupType, handler);
    }

    public void CreateConfirmBox(string content, string title, string leftButtonTitle, string rightButtonTitle, bool withClose, PopupType popupType, TouchBoxButton handler)
    {
        CreateConfirmBox(content, title, leftButtonTitle, rightButtonTitle, withClose, popupType, handler, handler);
    }

    public void CreateConfirmBox(string content, string title, string leftButtonTitle, string rightButtonTitle, bool withClose, PopupType popupType, TouchBoxButton leftHandler, TouchBoxButton rightHandler, PopupInfo info = null)
    {
        Create(content, title, leftButtonTitle, rightButtonTitle, withClose, popupType, leftHandler, rightHandler, info);
    }

    /// <summary>A null leftButtonTitle makes a box with the right (OK) button alone.</summary>
    void Create(string content, string title, string leftButtonTitle, string rightButtonTitle, bool withClose, PopupType popupType, TouchBoxButton leftHandler, TouchBoxButton rightHandler, PopupInfo info)
    {
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(boxAssetName, boxAssetBundleName, (AssetLoadRequest requester) =>
        {
            if (requester == null)
            {
                return;
            }
            Object prefab = requester.GetObject(boxAssetName);
            if (prefab == null)
            {
                return;
            }
            string tag = popupType.ToString();
            Singleton<PopupsManager>.Instance.Remove(tag);
            GameObject box = Object.Instantiate(prefab) as GameObject;
            box.name = tag;
            box.ReplaceTextContent("Msg", content);
            box.ReplaceTextContent("Title", title ?? string.Empty);
            box.transform.Find("Title").gameObject.SetActive(!string.IsNullOrEmpty(title));
            box.transform.Find("Close").gameObject.SetActive(withClose);
            box.transform.Find("Cancel").gameObject.SetActive(leftButtonTitle != null);
            box.ReplaceTextContent("Cancel/Text", leftButtonTitle ?? string.Empty);
            box.ReplaceTextContent("Sure/Text", rightButtonTitle);
            GameObjectUtility.GameObjectChildBindingButtonOnClick(box, "Cancel", () => Touch(box, leftHandler, ButtonIndex.Left));
            GameObjectUtility.GameObjectChildBindingButtonOnClick(box, "Sure", () => Touch(box, rightHandler, ButtonIndex.Right));
            GameObjectUtility.GameObjectChildBindingButtonOnClick(box, "Close", () => Singleton<PopupsManager>.Instance.Remove(box));
            foreach (Text text in box.GetComponentsInChildren<Text>())
            {
                text.ThaiTextFont();
            }

            if (info == null)
            {
                info = new PopupInfo();
                info.type = popupType;
                info.isQueue = false;
            }
            info.dimissType = PopupInfo.DimissType.kDimissTypeButton;
            Singleton<PopupsManager>.Instance.Add(box, info);
        });
    }

    void Touch(GameObject box, TouchBoxButton handler, ButtonIndex index)
    {
        Singleton<PopupsManager>.Instance.Remove(box);
        if (handler != null)
        {
            handler(box.name, index);
        }
    }
}
