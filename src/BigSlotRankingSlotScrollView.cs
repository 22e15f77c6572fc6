/*
 * Slot-side ranking list. Unlike the main list, it only subscribes to loadSlotRankingList in Start
 * and loads nothing itself, so it stays empty until that event fires, e.g. from
 * BigSlotRankSlotRanking.LoadRanking. Visible cells are drawn as BigSlotRankSlotRankingCell from
 * the manager's shared list.
 */
using System.Collections.Generic;

public class BigSlotRankingSlotScrollView : ReusingScrollView
{
    List<BigSlotRankItemModel> rankingList;

    private void Start()
    {
        Singleton<BigSlotRankActivityManager>.Instance.loadSlotRankingList += GetListCallback;
    }

    protected override void InitReusingScrollViewCells(InitScrollViewCellsCallback callback)
    {
        AssetManager.Instance.GetAssetBundle<UnityEngine.GameObject>("BigSlotRankingToSlotViewCell", "bigslotrankingtoslotviewcell", this,
            (requester) =>
            {
                if (requester != null)
                {
                    UnityEngine.Object prefabObject = requester.GetObject("BigSlotRankingToSlotViewCell");
                    if (callback != null)
                    {
                        callback(prefabObject);
                    }
                }
            }
        );
    }

    protected override void RefreshCellData()
    {
        if (rankingList == null)
        {
            return;
        }
        foreach (ReusingScrollViewCell cell in reusingCells)
        {
            int rankingIndex = cell.index;
            // Skips cells whose index is negative or past the end of the list.
            if (rankingList.Count > rankingIndex && rankingIndex >= 0)
            {
                var item = rankingList[rankingIndex];

                BigSlotRankSlotRankingCell rankCell = (BigSlotRankSlotRankingCell)cell;
                rankCell.RefreshCell(item);
            }
        }
    }

    public void GetListCallback()
    {
        rankingList = Singleton<BigSlotRankActivityManager>.Instance.bigSlotRankList;
        Reload(rankingList);
    }

    void OnDestroy()
    {
        // Releases the cells and then unsubscribes, so the event no longer reaches this destroyed
        // view.
        Release();
        Singleton<BigSlotRankActivityManager>.Instance.loadSlotRankingList -= GetListCallback;
    }
}
