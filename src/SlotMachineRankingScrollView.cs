/*
 * Shows the ranking list in a reusing scroll view bound to SlotMachineRankingManager.rankingList.
 * Start loads the current list and subscribes to loadRankingList, so each manager notification
 * re-reads the list and reloads the view. OnDestroy releases the cells and unsubscribes.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlotMachineRankingScrollView : ReusingScrollView
{
    private List<SlotMachineRankingItem> rankingList;

    void Start()
    {
        rankingList = Singleton<SlotMachineRankingManager>.Instance.rankingList;

        Reload(rankingList);

        Singleton<SlotMachineRankingManager>.Instance.loadRankingList += GetListCallback;
    }

    /// <summary>
    /// Loads the row prefab and hands it to the base-class callback; a null request leaves the
    /// callback uncalled.
    /// </summary>
    protected override void InitReusingScrollViewCells(InitScrollViewCellsCallback callback)
    {
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("SlotMachineRankingListItem", "slotmachinerankinglistitem", this, delegate (AssetLoadRequest requester)
        {
            if (requester != null)
            {
                UnityEngine.Object prefabObject = requester.GetObject("SlotMachineRankingListItem");

                if (callback != null)
                {
                    callback(prefabObject);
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

            // Each reused cell shows the list entry at its own index, and cells past the end are
            // left as they are.
            if (rankingList.Count > index && index >= 0)
            {
                SlotMachineRankingItem item = rankingList[index];

                var itemCell = (SlotMachineRankingCell)cell;

                itemCell.RefreshCell(item);
            }
        }
    }

    public void GetListCallback()
    {
        // Reads the manager's field again instead of the stored reference, so a replaced list is
        // picked up.
        rankingList = Singleton<SlotMachineRankingManager>.Instance.rankingList;

        Reload(rankingList);
    }

    void OnDestroy()
    {
        Release();

        Singleton<SlotMachineRankingManager>.Instance.loadRankingList -= GetListCallback;
    }
}
