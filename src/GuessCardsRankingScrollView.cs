/*
 * Shows GuessCardsManager's ranking list in a reusing scroll view. Cells come from the
 * GuessCardsRankingItem prefab in the guesscardsrankingitem bundle, and each visible cell is
 * filled by its index. It reloads whenever the manager raises loadRankingList.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuessCardsRankingScrollView : ReusingScrollView
{
	private List<GuessCardsRankingItem> rankingList;

	void Start()
	{
		Singleton<GuessCardsManager>.Instance.loadRankingList += this.GetListCallback;
		// The direct call shows the list already held by the manager without waiting for the next
		// event.
		GetListCallback();
	}

	protected override void InitReusingScrollViewCells(InitScrollViewCellsCallback callback)
	{
		MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("GuessCardsRankingItem", "guesscardsrankingitem", this, delegate(AssetLoadRequest requester)
		{
			if (requester != null)
			{
				Object asset = requester.GetObject("GuessCardsRankingItem");
				// The callback runs only when the asset request returns a requester; otherwise no
				// cells are created.
				if (callback != null)
				{
					callback(asset);
				}
			}

		});
	}

	protected override void RefreshCellData()
	{
		if (rankingList == null)
		{
			return;
		}
		
		foreach (ReusingScrollViewCell cell in reusingCells)
		{
			int index = cell.index;
			// Cells whose index is outside the list are skipped and keep their old content.
			if (rankingList.Count > index && index >= 0)
			{
				GuessCardsRankingItem item = rankingList[index];
				// The cast requires the prefab's cell component to be a GuessCardsRankingCell.
				GuessCardsRankingCell cellTmp = (GuessCardsRankingCell)cell;
				cellTmp.RefreshCell(item);
			}
		}
	}

	public void GetListCallback()
	{
		rankingList = Singleton<GuessCardsManager>.Instance.playerRankingList;
		
		Reload(rankingList);
	}

	void OnDestroy()
	{
		Release();
		// Unsubscribing stops the manager from calling back into a destroyed view.
		Singleton<GuessCardsManager>.Instance.loadRankingList -= this.GetListCallback;
	}
}
