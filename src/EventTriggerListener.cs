/*
 * Get attaches at most one listener to an object, reusing an existing one. Each pointer-down then
 * calls onDown with that object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The press of a UI object as a delegate.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerDownHandler
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onDown;

    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Presses made before onDown is set are ignored.
        if (onDown != null)
        {
            onDown(gameObject);
        }
    }
}
