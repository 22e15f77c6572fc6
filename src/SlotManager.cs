/*
 * Singleton that sends spin requests, opens the slot view and keeps the chosen slot level with its
 * pot value. InitSlotManager must run first so decoded socket messages reach
 * SocketDataDecodeCompleted, which stores a spin result or pot sync and passes it to the
 * subscribed handlers. Each level maps to a fixed chip value, and that value is what SendPlaySlot
 * puts in the request.
 */
using UnityEngine;
using Model;

public class SlotManager : Singleton<SlotManager>
{
	public const string slotBundleName = "slotview";
	public const string slotAssetName = "SlotView";

	public delegate void SlotStatus(SlotDebug.SlotStatus status);
	public SlotStatus SlotStatusHandle;
	public delegate void SlotDebugResult(SlotResultInfo info);
	public SlotDebugResult SlotDebugResultHandle;
	public delegate void GetSlotResult(SlotResultInfo info);
	public GetSlotResult GetSlotResultHandle;
	public delegate void GetSynSlotPotInfo(SynSlotPotInfo info);
	public GetSynSlotPotInfo GetSynSlotPotInfoHandle;

	public delegate void GetSlotWinMssageInfo(SlotWinMssageInfo info);
	public GetSlotWinMssageInfo GetSlotWinMssageInfoHandle;

	public SlotLevel slotLevel;

	public uint potMoney;

	public SlotResultInfo slotResultInfo;

	public SynSlotPotInfo synSlotPotInfo;

	public SlotWinMssageInfo slotWinMessageInfo;

	public Vector3 startPos;

	public GameObject slotMachine;

	public bool isOpen;

	public int currentRoomId;

	public void InitSlotManager()
	{
		Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod += SocketDataDecodeCompleted;
	}

	public void SendPlaySlot()
	{
		MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(SlotCode.RequestTurnSlot(GetSlotLevelValue(slotLevel)));
	}

	/// <summary>
	/// Opens only when the small blind is at least 20, the player is seated and the view isn't
	/// already open. The prefab is loaded and placed under Canvas/SlotLayer only when no instance
	/// exists yet; otherwise only isOpen is set.
	/// </summary>
	public void ShowSlotView()
	{
		if (Singleton<RoomDataCenter>.Instance.blind.smallBlind >= 20)
		{
			if (Singleton<Player>.Instance.IsSitdown)
			{
				if (!Singleton<SlotManager>.Instance.isOpen)
				{
					// Set before the load callback runs, so repeated calls during loading don't
					// start a second load.
					Singleton<SlotManager>.Instance.isOpen = true;

					if (slotMachine == null)
					{
                        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(slotAssetName, slotBundleName, delegate (AssetLoadRequest requester)
                        {

							if (requester != null)
							{
								var prefabObject = requester.GetObject(slotAssetName);
								if (prefabObject != null)
								{
									var view = GameObject.Instantiate(prefabObject) as GameObject;
									slotMachine = view;
									var node = GameObject.Find("Canvas/SlotLayer");
									if (node != null)
									{
										view.transform.SetParent(node.transform, false);
									}
								}
							}

						});
					}
				}
			}
			else
			{
				NormalTipMessage.ShowNormalTipMessage(LocalizeString.LocalizeStringKey("slot_toast_sitdown"));
			}
		}
		else
		{
			NormalTipMessage.ShowNormalTipMessage(LocalizeString.LocalizeStringKey("slot_toast"));
		}

	}

	public void SetSlotLevelValue(SlotLevel slotLevel)
	{
		this.slotLevel = slotLevel;
	}

	/// <summary>
	/// With no level chosen, the level follows the small blind's range, and in the same room the
	/// level is kept. In a new room it stores the room id and compares the player's chips with the
	/// current level's value and the blind-based value. Enough chips for both picks the larger
	/// value, enough for only one picks the smaller, and too few leaves the level unchanged.
	/// </summary>
	public void SlotLevelInit()
	{
		if (slotLevel == SlotLevel.Slot_Default)
		{
			var smallBlind = Singleton<RoomDataCenter>.Instance.blind.smallBlind;
			if (smallBlind < 200)
			{
				SetSlotLevelValue(SlotLevel.Slot_Two_hundred);
			}
			else if (smallBlind >= 200 && smallBlind < 2000)
			{
				SetSlotLevelValue(SlotLevel.Slot_Two_thousand);
			}
			else if (smallBlind >= 2000 && smallBlind < 20000)
			{
				SetSlotLevelValue(SlotLevel.Slot_Twenty_thousand);
			}
			else if (smallBlind >= 20000 && smallBlind < 200000)
			{
				SetSlotLevelValue(SlotLevel.Slot_TwoHundred_thousand);
			}
			else if (smallBlind >= 200000)
			{
				SetSlotLevelValue(SlotLevel.Slot_Two_million);
			}
			else
			{
				Log.PrintLog("level error");
			}
		}
		else if (Singleton<RoomDataCenter>.Instance.roomId.Value == (ulong)currentRoomId)
		{
			SetSlotLevelValue(slotLevel);
		}
		else
		{
			currentRoomId = (int)Singleton<RoomDataCenter>.Instance.roomId.Value;

			// Example: with a level value of 200000 and a blind-based value of 20000, 300000 chips
			// give 200000, 50000 chips give 20000, and 10000 chips change nothing.
			if (Singleton<Player>.Instance.GameChips >= GetSlotLevelValue(slotLevel) && Singleton<Player>.Instance.GameChips >= GetSlotLevelChips())
			{
				int gameChips = (int)Mathf.Max(GetSlotLevelValue(slotLevel), GetSlotLevelChips());
				SetDefaultSlotLevel(gameChips);
			}
			else if (Singleton<Player>.Instance.GameChips >= Mathf.Min(GetSlotLevelValue(slotLevel), GetSlotLevelChips())
				&& Singleton<Player>.Instance.GameChips < Mathf.Max(GetSlotLevelValue(slotLevel), GetSlotLevelChips()))
			{
				int gameChips = (int)Mathf.Min(GetSlotLevelValue(slotLevel), GetSlotLevelChips());
				SetDefaultSlotLevel(gameChips);
			}
		}
	}

	/// <summary>
	/// Chip value for the small blind's range, with brackets split at 200, 2000, 20000 and 200000;
	/// a blind of 500 gives 2000.
	/// </summary>
	public uint GetSlotLevelChips()
	{
		uint chips = 200;
		var smallBlind = Singleton<RoomDataCenter>.Instance.blind.smallBlind;
		if (smallBlind < 200)
		{
			chips = GetSlotLevelValue(SlotLevel.Slot_Two_hundred);
		}
		else if (smallBlind >= 200 && smallBlind < 2000)
		{
			chips = GetSlotLevelValue(SlotLevel.Slot_Two_thousand);
		}
		else if (smallBlind >= 2000 && smallBlind < 20000)
		{
			chips = GetSlotLevelValue(SlotLevel.Slot_Twenty_thousand);
		}
		else if (smallBlind >= 20000 && smallBlind < 200000)
		{
			chips = GetSlotLevelValue(SlotLevel.Slot_TwoHundred_thousand);
		}
		else if (smallBlind >= 200000)
		{
			chips = GetSlotLevelValue(SlotLevel.Slot_Two_million);
		}

		return chips;
	}

	/// <summary>
	/// Picks the lowest level whose value is at least chips, bounds included. 20000 gives
	/// Slot_Twenty_thousand and 20001 gives Slot_TwoHundred_thousand; anything up to 200, negatives
	/// too, gives Slot_Two_hundred.
	/// </summary>
	public void SetDefaultSlotLevel(int chips)
	{
		if (chips <= 200)
		{
			SetSlotLevelValue(SlotLevel.Slot_Two_hundred);
		}
		else if (chips > 200 && chips <= 2000)
		{
			SetSlotLevelValue(SlotLevel.Slot_Two_thousand);
		}
		else if (chips > 2000 && chips <= 20000)
		{
			SetSlotLevelValue(SlotLevel.Slot_Twenty_thousand);
		}
		else if (chips > 20000 && chips <= 200000)
		{
			SetSlotLevelValue(SlotLevel.Slot_TwoHundred_thousand);
		}
		else if (chips > 200000)
		{
			SetSlotLevelValue(SlotLevel.Slot_Two_million);
		}
	}

	public uint GetSlotLevelValue()
	{
		return GetSlotLevelValue(slotLevel);
	}

	/// <summary>
	/// Slot_Default and any other unlisted value fall back to 200.
	/// </summary>
	public uint GetSlotLevelValue(SlotLevel slotLevel)
	{
		uint chip = 0;

		switch (slotLevel)
		{
			case SlotLevel.Slot_Two_hundred:
				chip = 200;
				break;
			case SlotLevel.Slot_Two_thousand:
				chip = 2000;
				break;
			case SlotLevel.Slot_Twenty_thousand:
				chip = 20000;
				break;
			case SlotLevel.Slot_TwoHundred_thousand:
				chip = 200000;
				break;
			case SlotLevel.Slot_Two_million:
				chip = 2000000;
				break;

			default:
				chip = 200;
				break;
		}

		return chip;
	}

	/// <summary>
	/// Uses the level's numeric value minus one as the index into pots, so every level above
	/// Slot_Default must map into the five-entry list. Subscribers get the whole message.
	/// </summary>
	public void FreshSynSlotPotInfo()
	{
		if (slotLevel > SlotLevel.Slot_Default)
		{
			potMoney = synSlotPotInfo.pots[(int)slotLevel - 1];
		}

		if (GetSynSlotPotInfoHandle != null)
		{
			GetSynSlotPotInfoHandle(synSlotPotInfo);
		}
	}

	/// <summary>
	/// Updates potMoney the same way from the result's pot values, then notifies the result handler
	/// and the debug handler.
	/// </summary>
	public void FreshSlotResultInfo()
	{
		if (slotLevel > SlotLevel.Slot_Default)
		{
			potMoney = slotResultInfo.allPotValue[(int)slotLevel - 1];
		}

		if (GetSlotResultHandle != null)
		{
			GetSlotResultHandle(slotResultInfo);
		}

		if (SlotDebugResultHandle != null)
		{
			SlotDebugResultHandle(slotResultInfo);
		}


	}

	/// <summary>
	/// ReturnSlotWinMessage is accepted but nothing is stored or raised; other commands are
	/// ignored.
	/// </summary>
	public void SocketDataDecodeCompleted(ushort cmd, object objectStruct)
	{
		switch (cmd)
		{
			case (ushort)SocketMessageCode.ReturnTurnSlot:
				slotResultInfo = (SlotResultInfo)objectStruct;
				FreshSlotResultInfo();
				break;
			case (ushort)SocketMessageCode.ReturnSlotPot:
				synSlotPotInfo = (SynSlotPotInfo)objectStruct;
				FreshSynSlotPotInfo();
				break;
			case (ushort)SocketMessageCode.ReturnSlotWinMessage:
				break;
			default:

				break;
		}
	}
}
