/*
 * Moves one reel cell each frame according to its SlotController: it wraps the cell up by height
 * below limitHeight, and lands a marked cell at y 0 while the reel shows its result.
 */
using UnityEngine;

public class SlotCell : BaseView
{
	public bool isToggle;
	public byte slotType;
	public byte index;
	public SlotController controller;

	public delegate void scrollDelegate();

	protected override void UpDate()
	{
		ScrollMove();
	}

	private void ScrollMove()
	{
		if (controller.isStop == false)
		{
			if (transform.localPosition.y < controller.limitHeight)
			{
				GetComponent<RectTransform>().anchoredPosition3D += new Vector3(0, controller.height, 0);
			}
			else if (isToggle && controller.isShowResult)
			{
				// The marked cell moves down by speed while above 0. Once at or below 0, it snaps
				// to 0 and reports through stopAction if y + speed reaches 0: with speed 20 and y
				// -5, 15 is reached, so it snaps.
				float posY = 0;
				if (transform.localPosition.y > posY)
				{
					GetComponent<RectTransform>().anchoredPosition3D += new Vector3(0, -controller.speed, 0);
				}
				else
				{
					var nextY = transform.localPosition.y + controller.speed;
					if (nextY >= posY)
					{
						GetComponent<RectTransform>().anchoredPosition3D = new Vector3(GetComponent<RectTransform>().anchoredPosition3D.x, 0);

						if (controller.stopAction != null)
						{
							controller.stopAction(controller);
						}

					}
					else
					{
						GetComponent<RectTransform>().anchoredPosition3D += new Vector3(0, -controller.speed, 0);
					}
				}
			}
			else
			{
				GetComponent<RectTransform>().anchoredPosition3D += new Vector3(0, -controller.speed, 0);
			}

		}
	}

	public void SetIsToggle(bool isToggle)
	{
		this.isToggle = isToggle;
	}
}
