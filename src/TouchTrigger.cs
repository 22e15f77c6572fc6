using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>Calls onTouchHandler when the object is touched (pressed and released on it).</summary>
public class TouchTrigger : MonoBehaviour, IPointerUpHandler
{
    public Action onTouchHandler;

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onTouchHandler != null)
        {
            onTouchHandler();
        }
    }
}
