/*
 * Draws a strike line across a Text once, at start-up.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 删除线：在文字中间横画一条与文字同色的线（商店里的原价）
/// </summary>
public class DeleteLine : MonoBehaviour
{
    void Start()
    {
        Text text = GetComponent<Text>();
        GameObject line = new GameObject("DeleteLine", typeof(RectTransform));
        RectTransform rect = (RectTransform)line.transform;
        rect.SetParent(transform, false);
        // The anchors stretch the line across the full width at mid-height, and sizeDelta gives it
        // a height of 2 units with no extra width.
        rect.anchorMin = new Vector2(0f, 0.5f);
        rect.anchorMax = new Vector2(1f, 0.5f);
        rect.sizeDelta = new Vector2(0f, 2f);
        Image image = line.AddComponent<Image>();
        // If there is no Text component, the line keeps the Image's default colour.
        if (text != null)
        {
            image.color = text.color;
        }
    }
}
