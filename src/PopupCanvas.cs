using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The canvas the popups open on. Behind them lies a mask: a touch on it dismisses the top popup
/// unless that one is dismissed by its own buttons only.
/// </summary>
public class PopupCanvas : MonoBehaviour
{
    public bool initialized;

    GameObject mask;

    void Awake()
    {
        mask = new GameObject("Mask", typeof(RectTransform));
        mask.transform.SetParent(transform, false);
        mask.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0.6f);
        mask.AddComponent<Button>().onClick.AddListener(() => Singleton<PopupsManager>.Instance.TouchOutside());
        mask.SetActive(false);
    }

    void Start()
    {
        initialized = true;
    }

    internal void ShowMask(bool show)
    {
        if (mask != null)
        {
            mask.transform.SetAsFirstSibling();
            mask.SetActive(show);
        }
    }
}
