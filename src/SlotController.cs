/*
 * Holds per-reel scroll state that SlotCell reads every frame, plus plain data holders for a
 * delayed result and for scroll timing settings.
 */
using UnityEngine;

public class SlotController
{
	/// <summary>
	/// A new controller starts stopped, so its cells don't move until BeginSlot clears isStop.
	/// </summary>
	public SlotController(float speed, float height, float limitHeight)
	{
		this.speed = speed;
		this.isStop = true;
		this.isShowResult = false;
		this.isPlay = false;
		this.height = height;
		this.limitHeight = limitHeight;
		this.calcuteTime = 0;
	}

	public float speed;
	public bool isStop;
	public bool isShowResult;
	public bool isPlay;
	public bool isShowAward;
	public float calcuteTime;
	public float limitHeight;
	public float height;
	/// <summary>
	/// One cell per row of this reel, sized to slotTypeNumber by SlotBase and filled by InitSlot.
	/// </summary>
	public GameObject[] slotObjs;

	public SlotBase.StopSlotDelegate stopAction;

	/// <summary>
	/// Bubble-sorts slotObjs by world y from lowest to highest, the reverse of the order CalcutePos
	/// uses.
	/// </summary>
	public void ResetIndex()
	{
		for (int i = slotObjs.Length - 1; i > 0; i--)
		{
			for (int j = 0; j < i; j++)
			{
				if (slotObjs[j].GetComponent<Transform>().position.y > slotObjs[j + 1].GetComponent<Transform>().position.y)
				{
					var temp = slotObjs[j];
					slotObjs[j] = slotObjs[j + 1];
					slotObjs[j + 1] = temp;
				}
			}
		}
	}
}

public class PlaySlotResult
{
	public byte index;
	public bool isDelay;
}

public class SlotScrollModel
{
	public float[] accelerateTimes;
	public float[] durationTimes;
	public float[] decelerateTimes;
	public float scrollSpeed;
	public float extraTime;
	public Material material;

	public SlotScrollModel(float[] accelerateTimes, float[] durationTimes, float[] decelerateTimes, float speed, float extraTime, Material material)
	{
		this.scrollSpeed = speed;
		this.accelerateTimes = accelerateTimes;
		this.decelerateTimes = decelerateTimes;
		this.durationTimes = durationTimes;
		this.extraTime = extraTime;
		this.material = material;
	}
}
