/*
 * Debug view that listens to SlotManager. A status event sets a marker text. A result event shows
 * the result's ToString line and turns each value into a count of active children. It subscribes
 * in Init and unsubscribes in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;
using Model;
using System.Collections.Generic;

public class SlotDebug : SlotBase
{
	public enum SlotStatus
	{
		Init,//初始状态
		Sloting,	//正在摇奖
		SlotFinish,	//摇奖完成
	}

	public Text status;
	public Text checkSum;

	public GameObject types;
	public GameObject slots1;
	public GameObject slots2;
	public GameObject slots3;

	protected override void Init()
	{
		Singleton<SlotManager>.Instance.SlotDebugResultHandle += SetSlotDebugResult;
		Singleton<SlotManager>.Instance.SlotStatusHandle += SetSlotStatus;
		SetSlotStatus(SlotStatus.Init);
	}

	protected override void UpDate()
	{
	}

	private void OnDisable()
	{
		Singleton<SlotManager>.Instance.SlotDebugResultHandle -= SetSlotDebugResult;
		Singleton<SlotManager>.Instance.SlotStatusHandle -= SetSlotStatus;
	}

	public void SetSlotStatus(SlotStatus slotStatus)
	{
		switch (slotStatus)
		{
			case SlotStatus.Init:
				this.status.text = string.Empty;
				break;
			case SlotStatus.Sloting:
				this.status.text = "*";
				break;
			case SlotStatus.SlotFinish:
				this.status.text = "**";
				break;

			default: break;
		}
	}

	/// <summary>
	/// Hides every child first, then activates the first slotType children of types and the first
	/// slotData[i] children of slots1 to slots3. For example, a second reel value of 3 shows the
	/// first three children of slots2. Entries past the third are ignored.
	/// </summary>
	private void SetSlotDebugResult(SlotResultInfo info)
	{
		SetSlotStatus(SlotStatus.Sloting);
		ResetSlot();
		var type = info.slotType;
		List<byte> list = info.slotData;
		checkSum.text = info.ToString();

		SetSlotData(types, type, true);

		for (int i = 0; i < list.Count; i++)
		{
			if (i == 0)
			{
				SetSlotData(slots1, list[i], true);
			}
			if (i == 1)
			{
				SetSlotData(slots2, list[i], true);
			}
			if (i == 2)
			{
				SetSlotData(slots3, list[i], true);
			}
		}
	}

	private void SetSlotData(GameObject go, int count, bool active)
	{
		var parent = go.transform;
		var childCount = parent.childCount;
		// Capped at the child count, so a larger value just shows all children.
		var num = Mathf.Min(childCount, count);

		for (int i = 0; i < num; i++)
		{
			parent.GetChild(i).gameObject.SetActive(active);
		}
	}

	private void ResetSlot()
	{
		checkSum.text = string.Empty;
		SetSlotData(types, types.transform.childCount, false);
		SetSlotData(slots1, slots1.transform.childCount, false);
		SetSlotData(slots2, slots2.transform.childCount, false);
		SetSlotData(slots3, slots3.transform.childCount, false);
	}
}
