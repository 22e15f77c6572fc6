/*
 * Keeps other players' dealer-tip animations from repeating. Each tipper's id and tip time sit in
 * playersDealerList, and old entries are pruned before every lookup. Only a tipper who is not
 * found is recorded and triggers DealerTipManager.DoKissAnimation. The local player's own tips
 * always animate and also set their chip count from the packet.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Model;

public class DealerTip
{
	/// <summary>
	/// Each entry is a two-element array holding the user id at index 0 and the timestamp at index
	/// 1.
	/// </summary>
	public List<long[]> playersDealerList;
	private long systemTime;
	private int listCount;
	private int intervalTime = 20;
	public DealerTip ()
	{
	}


	public void DoAnimation (DealerTipInfo info)
	{
		if (info == null)
			return;

		if (playersDealerList == null) {
			playersDealerList = new List<long[]> ();
		}

		if (!Singleton<Player>.Instance.IsMe (info.userId)) {
			systemTime = ApplicationManager.GetTimeStamp ();

			listCount = playersDealerList.Count;
			if (!isPlayerExist (info, playersDealerList)) {
				playersDealerList.Add (new long[] {
					(int)info.userId,
					systemTime
				});

				Singleton<DealerTipManager>.Instance.DoKissAnimation (info);
			}
		} else {
			if (Singleton<Player>.Instance.IsMe (info.userId)) {
				Singleton<Player>.Instance.GameChips = info.gameMoney;
			}
			Singleton<DealerTipManager>.Instance.DoKissAnimation (info);
		}
	}

	private bool isPlayerExist (DealerTipInfo info, List<long[]> playersDealerList)
	{
		if (playersDealerList == null || info == null)
			return false;
		RemoveExpireUser ();
		listCount = playersDealerList.Count;
		bool isExist = false;
		for (int i = 0; i < listCount; i++) {
			if (info.userId == playersDealerList [i] [0]) {
				isExist = true;
				break;
			}
		}
		return isExist;
	}

	private void RemoveExpireUser ()
	{
		systemTime = ApplicationManager.GetTimeStamp ();
		for (int i = 0; i < listCount; i++) {
			// Drops entries older than intervalTime. Stepping i back re-checks the element that
			// shifted into slot i; for example, with ages 25 and 5, both are checked and only the
			// first is removed.
			if (systemTime - playersDealerList [i] [1] > intervalTime) {
				playersDealerList.RemoveAt (i);
				i--;
				listCount = playersDealerList.Count;
			}
		}
	}


}
