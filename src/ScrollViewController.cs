using UnityEngine;

/// <summary>Puts a scroll view back at its start: its content (first child) at the top.</summary>
public class ScrollViewController : MonoBehaviour
{
    public void InitScroll()
    {
        if (transform.childCount > 0)
        {
            RectTransform content = transform.GetChild(0) as RectTransform;
            if (content != null)
            {
                content.anchoredPosition = Vector2.zero;
            }
        }
    }
}
