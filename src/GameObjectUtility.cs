/*
 * Most helpers do nothing, or return null, when the object, child path or component they look for
 * is missing. Sprite loading finishes later through an asset bundle callback, and the click effect
 * works through UUIEventListener press and release handlers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI helpers: texts and buttons found by name or child path, sprites from asset bundles, fonts.
/// </summary>
public static class GameObjectUtility
{
    const int nickNameMaxLength = 10;
    const string ellipsis = "...";
    const float pressedScale = 0.9f;

    /// <summary>
    /// Drops one trailing character at a time and appends the ellipsis, re-measuring preferredWidth
    /// after each change: "Hello" tries "Hell...", then "Hel...". If nothing fits, the text ends as
    /// the bare ellipsis.
    /// </summary>
    public static void TextReplacePoint(Text text, float maxWidth)
    {
        string content = text.text;
        if (text.preferredWidth <= maxWidth)
        {
            return;
        }
        while (content.Length > 0)
        {
            content = content.Substring(0, content.Length - 1);
            text.text = content + ellipsis;
            if (text.preferredWidth <= maxWidth)
            {
                return;
            }
        }
    }

    public static void LoadImgTextures(Image image, string assetName, string bundleName, MonoBehaviour requester)
    {
        // The sprite is set only if the request came back and the image still exists; otherwise
        // the old sprite stays.
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<Texture2D>(assetName, bundleName, requester, (AssetLoadRequest request) =>
        {
            if (request != null && image != null)
            {
                Sprite sprite = request.GetSprite(assetName);
                if (sprite != null)
                {
                    image.sprite = sprite;
                }
            }
        });
    }

    public static void GameObjectChildBindingButtonOnClick(GameObject gameObject, string childPath, Action onClick)
    {
        GameObjectBindingButtonOnClick(gameObject, childPath, onClick);
    }

    /// <summary>
    /// Returns null when childPath is not found, or when the child has no Button. Each call adds
    /// another listener, so binding the same button twice runs onClick twice.
    /// </summary>
    public static Button GameObjectBindingButtonOnClick(GameObject gameObject, string childPath, Action onClick)
    {
        Transform child = gameObject.transform.Find(childPath);
        if (child == null)
        {
            return null;
        }
        Button button = child.GetComponent<Button>();
        if (button != null)
        {
            button.onClick.AddListener(() => onClick());
        }
        return button;
    }

    public static void ReplaceTextContent(string objectName, string content)
    {
        GameObject go = GameObject.Find(objectName);
        if (go != null && go.GetComponent<Text>() != null)
        {
            go.GetComponent<Text>().text = content;
        }
    }

    public static void ReplaceTextContent(this GameObject go, string childPath, string content)
    {
        Transform child = go.transform.Find(childPath);
        if (child != null && child.GetComponent<Text>() != null)
        {
            child.GetComponent<Text>().text = content;
        }
    }

    public static void ReplaceTextContentLocalize(GameObject go, string childPath, string key)
    {
        go.ReplaceTextContent(childPath, LocalizeString.LocalizeStringKey(key));
    }

    public static void ReplaceButtonTextContent(GameObject go, string content)
    {
        Text text = go.GetComponentInChildren<Text>();
        if (text != null)
        {
            text.text = content;
        }
    }

    /// <summary>
    /// A twelve-letter name keeps its first ten letters plus "..."; null and names of ten or fewer
    /// characters come back unchanged.
    /// </summary>
    public static string cutNickName(string nickName)
    {
        if (nickName == null || nickName.Length <= nickNameMaxLength)
        {
            return nickName;
        }
        return nickName.Substring(0, nickNameMaxLength) + ellipsis;
    }

    /// <summary>The object shrinks while it is pressed.</summary>
    public static void AddClickEffect(GameObject gameObject)
    {
        // The scale is captured now, so release always restores it: a scale of 1 becomes 0.9 while
        // pressed.
        Vector3 scale = gameObject.transform.localScale;
        UUIEventListener listener = UUIEventListener.Get(gameObject);
        listener.onDown += (GameObject go) => { go.transform.localScale = scale * pressedScale; };
        listener.onUp += (GameObject go) => { go.transform.localScale = scale; };
    }

    /// <summary>Thai text takes the device's Thai font (or the one given); other text keeps its font.</summary>
    public static void ThaiTextFont(this Text text, Font font = null)
    {
        if (text == null || text.text == null)
        {
            return;
        }
        foreach (char c in text.text)
        {
            // U+0E00 to U+0E7F is the Unicode Thai block. The first Thai character switches the
            // font for the whole Text, and with no font given, a Tahoma OS font is created at the
            // current size.
            if (c >= '\u0E00' && c <= '\u0E7F')
            {
                text.font = font ?? Font.CreateDynamicFontFromOSFont("Tahoma", text.fontSize);
                return;
            }
        }
    }

    public static void SetToggleText(this GameObject go, bool isOn, Color selectColor, Color unSelectColor)
    {
        Text text = go.GetComponent<Text>() ?? go.GetComponentInChildren<Text>();
        if (text != null)
        {
            text.color = isOn ? selectColor : unSelectColor;
        }
    }
}
