/*
 * Forwards four pointer callbacks from Unity's event system to assignable delegates, passing the
 * listener's GameObject instead of the PointerEventData, so one delegate can serve many objects
 * and tell them apart by that argument; an unassigned delegate leaves its event unhandled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Pointer events of a UI object as delegates: press, release, drag and drag end.
/// </summary>
public class UUIEventListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IEndDragHandler
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onDown;
    public VoidDelegate onUp;
    public VoidDelegate onDrag;
    public VoidDelegate onDragEnd;

    /// <summary>
    /// Returns the listener already on go or adds one, so repeated calls share one component and
    /// keep delegates assigned earlier.
    /// </summary>
    public static UUIEventListener Get(GameObject go)
    {
        UUIEventListener listener = go.GetComponent<UUIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UUIEventListener>();
        }
        return listener;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null)
        {
            onDown(gameObject);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null)
        {
            onUp(gameObject);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null)
        {
            onDrag(gameObject);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (onDragEnd != null)
        {
            onDragEnd(gameObject);
        }
    }
}
