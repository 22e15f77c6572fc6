using UnityEngine;
using UnityEngine.UI;

/// <summary>Makes an object and its children let touches through.</summary>
public static class RemoveTouchEvents
{
    public static void RemoveRaycastTarget(GameObject obj)
    {
        foreach (Graphic graphic in obj.GetComponentsInChildren<Graphic>())
        {
            graphic.raycastTarget = false;
        }
    }
}
