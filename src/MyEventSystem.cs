/*
 * Tints buttonImage and iconImage grey while a pointer is held on this object and back to white on
 * release. Either image may be left unassigned; a null one is skipped.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MyEventSystem : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Image buttonImage;
    public Image iconImage;
	void Start ()
    {
	
	}

    void Update ()
    {
	
	}

    public void  OnPointerDown ( PointerEventData eventData )
    {
        // 200 of 255 per channel is about 78% brightness, with alpha fully opaque.
        Color pressedColor = new Color32(200, 200, 200, 255);
        if (buttonImage != null)
        {
            buttonImage.color = pressedColor;
        }
        if (iconImage != null)
        {
            iconImage.color = pressedColor;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Color releasedColor = new Color32(255, 255, 255, 255);
        if (buttonImage != null)
        {
            buttonImage.color = releasedColor;
        }
        if (iconImage != null)
        {
            iconImage.color = releasedColor;
        }
    }
}
