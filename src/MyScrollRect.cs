/*
 * A scroll rect that locks each drag to its first dominant direction. Vertical drags scroll
 * normally. Horizontal drags do not move the rect; when they end, they notify the SlipEvent on
 * ActivityManager's activity object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MyScrollRect : ScrollRect
{
    private bool v_drag = false;
    private bool h_drag = false;
	private SlipEvent slipEvent;

	[SerializeField]
	bool isEnd = false;

	protected override void Start()
	{
		base.Start();
	}

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        // Both flags start set, so the first OnDrag decides which one survives.
        v_drag = true;
        h_drag = true;
    }

    public override void OnDrag(PointerEventData eventData)
    {
        // Ties count as horizontal. A horizontal first move clears v_drag, and later vertical
        // moves are then ignored. A vertical first move clears h_drag, and later horizontal moves
        // are then ignored.
        if (Mathf.Abs(eventData.delta.x) >= Mathf.Abs(eventData.delta.y))
        {
            if (h_drag)
                v_drag = false;
        }
        else
        {
            if (v_drag)
            {
                h_drag = false;
				base.OnDrag(eventData);
            }
        }
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        if (h_drag)
        {
     		// The SlipEvent is found lazily and cached. It stays null if ActivityObj is null at
     		// that moment, and the lookup is retried at the next drag end.
     		if(slipEvent == null)
			{
				GetSlipNode();
			}

			if(slipEvent != null)
			{
				slipEvent.MyOnDragEnd(slipEvent.gameObject);
			}
			
            h_drag = false;
        }

        if (v_drag)
            base.OnEndDrag(eventData);
    }

	private void GetSlipNode()
	{
		if(Singleton<ActivityManager>.Instance.ActivityObj != null)
		{
			slipEvent = Singleton<ActivityManager>.Instance.ActivityObj.GetComponent<SlipEvent>();
		}
	}
}
