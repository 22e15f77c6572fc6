/*
 * Handles dealer tips in both directions. TouchDealerTipButton sends a tip of one big blind,
 * asking for confirmation only the first time on this device through a PlayerPrefs flag.
 * SocketDataCompleted turns decoded command 16514 broadcasts into DealerTip.DoAnimation calls.
 * DealerTip calls back into DoKissAnimation, which shows the chip at the table and asks
 * dealerController, when set, for its kiss animation. KissController registers itself in
 * kissController.
 */
using UnityEngine;
using Model;

public class DealerTipManager : Singleton<DealerTipManager>
{
	public DealerController dealerController;

	public KissController kissController;

	public DealerTip dealerTip;

	public DealerTipManager ()
	{
		Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod += SocketDataCompleted;

	}

	public void Init ()
	{

	}

	public void GiveDealerTip ()
	{
		uint tips = Singleton<RoomDataCenter>.Instance.blind.bigBlind;
		MonoBehaviorSingleton<SocketManager>.Instance.SendPacket (DealerTipCode.RequestGiveDealerTip (tips));
	}



	public void SocketDataCompleted (ushort cmd, object objectStruct)
	{
		DealerTipInfo dealerTipInfo;
		switch (cmd) {
		case 16514:

			dealerTipInfo = (DealerTipInfo)objectStruct;
			// DealerTip is created once and kept, so its per-tipper history lasts across
			// broadcasts.
			if (dealerTip == null) {
				dealerTip = new DealerTip ();
			}
			dealerTip.DoAnimation (dealerTipInfo);	
			break;
		default:
			break;
		}
		
		
	}

	public void DoKissAnimation (DealerTipInfo info)
	{
		if (info == null)
			return;
		Singleton<RoomEventSystem>.Instance.ShowPlayerDealerChip (info);
		if (dealerController != null) {
			dealerController.DoAnimation (DealerAnimationType.Kiss, 0);
		}
	}

	public void PlayKiss ()
	{
		if (kissController != null) {
			kissController.PlayKiss ();
		}
	}

	public void TouchDealerTipButton ()
	{
		if (Singleton<Player>.Instance.GameChips < Singleton<RoomDataCenter>.Instance.blind.bigBlind) {
			StoreManager.NoMoneyTipShowStore (Config.StoreOpenType.kStoreOpenTypeChips);
			return;
		}

		// The flag is saved before the box opens, so the confirmation appears at most once even if
		// the player declines; every later touch sends immediately.
		if (GetTipPopupFlag () != "1") {
			SaveTipPopupFlag ();
			string content = LocalizeString.LocalizeStringKey ("dealer_sure");
			Singleton<BoxMangager>.Instance.CreateConfirmBox (content, null, false, PopupType.TouchDealerTip, delegate(string tag, ButtonIndex index) {
				if (index == ButtonIndex.Right) {
					GiveDealerTip ();
				}
			});
		} else {
			GiveDealerTip ();
		}
	}

	void SaveTipPopupFlag ()
	{
		PlayerPrefs.SetString ("TipPopupFlag", "1");
		PlayerPrefs.Save ();
	}

	string GetTipPopupFlag ()
	{
		return PlayerPrefs.GetString ("TipPopupFlag");
	}
}
