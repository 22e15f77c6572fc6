/*
 * Shared base for slot views: it builds a grid of reel cells, keeps one SlotController per reel
 * and lands the cells on a result with iTween. A subclass sets slotListNumber (reels) and
 * slotTypeNumber (cells per reel), then calls SetSlotController before InitSlot, because InitSlot
 * fills each controller's slotObjs. It also calls SetPos to get the start positions and fill
 * targetPositions. SlotCell moves the cells each frame; a landing cell calls StopSlot through
 * stopAction. CalcutePos gives a reel its result sprites and tweens it, and FinishAnimation raises
 * FinishSlotHandle once every cell's tween has ended.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

public class SlotBase : BaseView
{
	protected const float delayTime = 1.5f;

	protected GameObject slotCellPrefab;
	protected GameObject[,] objs;

	protected SlotController[] slots;
	protected int slotTypeNumber;
	protected int slotListNumber;

	public delegate void StopSlotCallBack();
	public delegate void StopSlotDelegate(SlotController slot);
	public StopSlotCallBack callback;
	public StopSlotCallBack resetHandle;
	public StopSlotCallBack FinishSlotHandle;

	protected float[] startTimes;
	protected float[] endTimes;
	protected float[] durationTimes;
	protected float slotSpeed;

	/// <summary>
	/// Result types per [reel, row], 1-based like SlotCell.slotType; CalcutePos subtracts one from
	/// each to index the sprite array.
	/// </summary>
	public byte[,] rewardResult;
	protected bool isStartPlay;
	protected bool isRun;

	protected bool isAutoState;
	protected int autoTimes;

	protected float rotationTime;
	protected float showAwardTime;
	protected int current_autoTimes;
	protected bool isNextTimes;
	protected byte current_showAwardControler;
	protected PlaySlotResult delayData;

	private Sprite[] sprArray;

	public int animationFinishTimes;

	protected Vector3[,] targetPos;
	public iTween.EaseType easetype;
	protected Dictionary<int, Vector3> coordinates = new Dictionary<int, Vector3>();
	/// <summary>
	/// Landing positions keyed by row, read by MoveToTarget. SetPos adds to this shared dictionary,
	/// so a second SetPos call with the same keys throws.
	/// </summary>
	protected Dictionary<int, Vector3> targetPositions = new Dictionary<int, Vector3>();

	/// <summary>
	/// Rows go upward from start in steps of imageHeight + spacing, and the targets go downward
	/// from row 2. With start 0, height 100, spacing 10 and 4 rows, the rows sit at 0, 110, 220 and
	/// 330 and the targets at 220, 110, 0 and -110. number must be at least 3.
	/// </summary>
	protected Dictionary<int, Vector3> SetPos(float start, int number, float imageHeight, float imageWidth, float spacing)
	{
		var positions = new Dictionary<int, Vector3>();

		for (int i = 0; i < number; i++)
		{
			var pos = new Vector3(imageWidth / 2, start + i * (imageHeight + spacing), 0);
			positions.Add(i, pos);
		}

		var topPos = positions[2];
		for (int i = 0; i < number; i++)
		{
			Vector3 keyPos = new Vector3(imageWidth / 2, topPos.y - i * (imageHeight + spacing), 0);
			targetPositions.Add(i, keyPos);
		}

		return positions;
	}

	protected Dictionary<int, Vector3> SetPos(int index, float start, int number, float imageHeight, float imageWidth, float spacing)
	{
		var positions = new Dictionary<int, Vector3>();

		for (int i = 0; i < number; i++)
		{
			var pos = new Vector3(imageWidth / 2, start + i * (imageHeight + spacing), 0);
			positions.Add(i, pos);
		}

		var topPos = positions[index];
		for (int i = 0; i < number; i++)
		{
			Vector3 keyPos = new Vector3(imageWidth / 2, topPos.y - i * (imageHeight + spacing), 0);
			targetPositions.Add(i, keyPos);
		}

		return positions;
	}

	/// <summary>
	/// x and y must not exceed slotListNumber and slotTypeNumber, the size of the random grid and
	/// of each slotObjs array. A cell shows the sprite for its 0-based type, but SlotCell.slotType
	/// stores that type plus one. Nothing is built when slotCellPrefab is null.
	/// </summary>
	protected void InitSlot(int x, int y, Transform[] node, Sprite[] sprites, GameObject[,] objs, Dictionary<int, Vector3> pos, SlotController[] slots)
	{
		this.sprArray = sprites;

		var types = GetNewRangeList();

		for (int i = 0; i < x; i++)
		{
			for (int j = 0; j < y; j++)
			{
				if (slotCellPrefab != null)
				{
					var cell = GameObject.Instantiate(slotCellPrefab);
					cell.transform.SetParent(node[i], false);
					objs[i, j] = cell;

					cell.GetComponent<Image>().sprite = sprites[types[i, j]];
					cell.GetComponent<Image>().SetNativeSize();
					cell.GetComponent<RectTransform>().anchoredPosition3D = pos[j];
					cell.AddComponent(typeof(SlotCell));
					cell.GetComponent<SlotCell>().controller = slots[i];
					slots[i].slotObjs[j] = cell;
					cell.GetComponent<SlotCell>().index = (byte)j;
					cell.GetComponent<SlotCell>().slotType = (byte)(types[i, j] + 1);
				}

			}
		}
	}

	protected void SetSlotController(int number, float speed, float height, float limitHeight)
	{
		slots = new SlotController[number];
		for (int i = 0; i < number; i++)
		{
			var slot = new SlotController(speed, height, limitHeight);
			slot.stopAction = StopSlot;
			slot.slotObjs = new GameObject[slotTypeNumber];
			slots[i] = slot;
		}
	}

	/// <summary>
	/// Marks the cells of reel i whose type equals types[i]. After InitSlot a reel holds each type
	/// once, so at most one cell per reel is marked, and only a marked cell can land in SlotCell.
	/// </summary>
	protected void SetSlotType(byte[] types, GameObject[,] objs, int x, int y)
	{
		for (int i = 0; i < x; i++)
		{
			for (int j = 0; j < y; j++)
			{
				var slotType = objs[i, j].GetComponent<SlotCell>().slotType;
				if (slotType == types[i])
				{
					objs[i, j].GetComponent<SlotCell>().SetIsToggle(true);
				}
				else
				{
					objs[i, j].GetComponent<SlotCell>().SetIsToggle(false);
				}
			}
		}
	}

	protected void SetSlotType(byte[,] types, GameObject[,] objs, int x, int y)
	{
		for (int i = 0; i < x; i++)
		{
			for (int j = 0; j < y; j++)
			{
				var slotType = objs[i, j].GetComponent<SlotCell>().slotType;
				if (slotType == types[i, j])
				{
					objs[i, j].GetComponent<SlotCell>().SetIsToggle(true);
				}
				else
				{
					objs[i, j].GetComponent<SlotCell>().SetIsToggle(false);
				}
			}
		}
	}

	protected void SetSlotType(GameObject[] objs)
	{
		for (int i = 0; i < objs.Length; i++)
		{
			if (i == 0)
			{
				objs[i].GetComponent<SlotCell>().SetIsToggle(true);
			}
			else
			{
				objs[i].GetComponent<SlotCell>().SetIsToggle(false);
			}
		}
	}

	/// <summary>
	/// The cell matching the reel's result goes to pos[0]; the other cells take pos[1], pos[2] and
	/// so on in array order.
	/// </summary>
	protected void ResetSlotPos(GameObject[,] objs, int x, int y, Dictionary<int, Vector3> pos, byte[] rewardResult)
	{
		if (rewardResult.Length != x)
		{
			Log.PrintLogError("开奖个数匹配错误");
			return;
		}

		for (int i = 0; i < x; i++)
		{
			int k = 1;
			for (int j = 0; j < y; j++)
			{
				if (rewardResult[i] == objs[i, j].GetComponent<SlotCell>().slotType)
				{
					objs[i, j].GetComponent<RectTransform>().anchoredPosition3D = pos[0];
				}
				else
				{
					objs[i, j].GetComponent<RectTransform>().anchoredPosition3D = pos[k++];
				}
			}
		}
	}

	protected void BeginSlot(SlotController slot, float speed)
	{
		slot.isPlay = true;
		slot.isStop = false;
		slot.calcuteTime = 0;
		slot.speed = speed;
	}

	protected void StopSlot(SlotController slot)
	{
		slot.isPlay = false;
		slot.isStop = true;
		slot.isShowResult = false;
		current_showAwardControler++;
	}

	protected void MaterialManage(bool isNeed, Material material)
	{
		if (isNeed)
		{
			foreach (var item in objs)
			{
				if (item.GetComponent<Image>().material != material)
				{
					item.GetComponent<Image>().material = material;
				}
			}
		}
		else
		{
			foreach (var item in objs)
			{
				item.GetComponent<Image>().material = null;
			}
		}
	}

	protected virtual IEnumerator PlaySlot()
	{
		yield return null;
	}

	protected virtual void SetSprite(Sprite[] sprites)
	{

	}

	protected void ReplaceSprite(GameObject targetA, GameObject targetB)
	{
		var spriteA = targetA.GetComponent<Image>().sprite;
		targetA.GetComponent<Image>().sprite = targetB.GetComponent<Image>().sprite;
		targetB.GetComponent<Image>().sprite = spriteA;
	}

	/// <summary>
	/// Keeps each reel's given rows, then fills its remaining rows up to slotTypeNumber with random
	/// types from 1 to slotTypeNumber that the reel doesn't hold yet. With 5 types and a row of 2,
	/// 4, the rest get 1, 3 and 5 in random order.
	/// </summary>
	protected byte[,] GetNewList()
	{
		byte[,] result = new byte[slotListNumber, slotTypeNumber];
		List<int> column = new List<int>();
		for (int i = rewardResult.GetLowerBound(0); i <= rewardResult.GetUpperBound(0); i++)
		{
			column.Clear();

			for (int j = rewardResult.GetLowerBound(1); j <= rewardResult.GetUpperBound(1); j++)
			{
				column.Add(rewardResult[i, j]);
				result[i, j] = rewardResult[i, j];
			}

			for (int j = rewardResult.GetUpperBound(1) + 1; j < slotTypeNumber; j++)
			{
				int value = GetValue(column, (slotTypeNumber + 1));
				column.Add(value);
				result[i, j] = (byte)value;
			}
		}
		return result;
	}

	private byte[,] GetNewRangeList()
	{
		byte[,] types = new byte[slotListNumber, slotTypeNumber];

		for (int i = types.GetLowerBound(0); i <= types.GetUpperBound(0); i++)
		{
			List<byte> remaining = new List<byte>();
			for (byte type = 0; type < slotTypeNumber; type++)
			{
				remaining.Add(type);
			}

			for (int j = types.GetLowerBound(1); j <= types.GetUpperBound(1); j++)
			{
				var pick = UnityEngine.Random.Range(0, remaining.Count);
				var picked = remaining[pick];

				remaining.RemoveAt(pick);
				types[i, j] = picked;
			}
		}

		return types;
	}

	/// <summary>
	/// The int form of Random.Range excludes its upper bound, so values run from 1 to len-1. The
	/// method retries until it finds a value not in arr, so arr must leave one free.
	/// </summary>
	private int GetValue(List<int> arr, int len)
	{
		int value = UnityEngine.Random.Range(1, len);
		if (arr.Contains(value))
		{
			value = GetValue(arr, len);
		}

		return value;
	}

	/// <summary>
	/// The swap passes order objs from highest to lowest world y. Row i then gets the sprite for
	/// rewardResult[index, i], which must be at least 1.
	/// </summary>
	protected void CalcutePos(GameObject[] objs, int index)
	{
		for (int i = 0; i < objs.Length; i++)
		{
			for (int j = 0; (objs.Length - j) > 1; j++)
			{
				if (objs[j].transform.position.y < objs[j + 1].transform.position.y)
				{
					var temp = objs[j];
					objs[j] = objs[j + 1];
					objs[j + 1] = temp;
				}
			}
		}

		for (int i = 0; i < objs.Length; i++)
		{
			int type = rewardResult[index, i];
			objs[i].GetComponent<Image>().sprite = sprArray[type - 1];
		}

		MoveToTarget(objs);
	}

	/// <summary>
	/// A temporary anchor with a top-left anchor point, under the cells' parent, turns each
	/// targetPositions entry into a world position for its tween. It is destroyed after every tween
	/// has been given its target.
	/// </summary>
	private void MoveToTarget(GameObject[] objs)
	{

		var anchor = new GameObject();
		anchor.AddComponent<RectTransform>();
		anchor.transform.SetParent(objs[0].transform.parent, false);
		anchor.GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
		anchor.GetComponent<RectTransform>().anchorMin = new Vector2(0, 1);

		for (int i = objs.Length - 1; i >= 0; i--)
		{
			anchor.GetComponent<RectTransform>().anchoredPosition3D = targetPositions[i];

			iTween.MoveTo(objs[i], iTween.Hash("time", rotationTime, "position", anchor.transform.position,
				"easetype", easetype, "oncomplete", "FinishAnimation", "oncompletetarget",
				base.gameObject, "islocal", false));
		}

		GameObject.Destroy(anchor);
	}

	/// <summary>
	/// Fires only when the count reaches exactly slotListNumber * slotTypeNumber, for example 15
	/// tweens for 3 reels of 5 cells. Nothing here resets the count, so it must be cleared before
	/// another round.
	/// </summary>
	void FinishAnimation()
	{
		animationFinishTimes++;
		if (animationFinishTimes == (this.slotListNumber * this.slotTypeNumber))
		{
			if (FinishSlotHandle != null)
			{
				FinishSlotHandle();
			}
		}
	}
}
