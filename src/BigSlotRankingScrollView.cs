/*
 * Main big-slot ranking list. Start subscribes to loadMainRankingList, draws whatever list the
 * manager already holds and then requests fresh rank data. Cells come from the
 * BigSlotRankingListItem prefab. RefreshCellData maps each visible cell's index to a list entry
 * and draws it as a RankingCell.
 */
using System.Collections.Generic;

public class BigSlotRankingScrollView : ReusingScrollView
{
    List<BigSlotRankItemModel> rankingList;

    private void Start()
    {
        Singleton<BigSlotRankActivityManager>.Instance.loadMainRankingList += GetListCallback;
        // Drawing at once avoids an empty list while the request is pending; a later
        // loadMainRankingList invocation reloads the list.
        GetListCallback();
        MonoBehaviorSingleton<AMFManager>.Instance.BigSlotMachineActivityRank();
    }

    protected override void InitReusingScrollViewCells(InitScrollViewCellsCallback callback)
    {
        AssetManager.Instance.GetAssetBundle<UnityEngine.GameObject>("BigSlotRankingListItem", "bigslotrankinglistitem", this,
            (requester) =>
            {
                if (requester != null)
                {
                    UnityEngine.Object prefabObject = requester.GetObject("BigSlotRankingListItem");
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
        // Cells whose index is out of range are skipped, e.g. index 10 when the list has 10
        // entries.
        foreach (ReusingScrollViewCell cell in reusingCells)
        {
            int rankingIndex = cell.index;
            if (rankingList.Count > rankingIndex && rankingIndex >= 0)
            {
                var item = rankingList[rankingIndex];

                // The cast needs the prefab to carry RankingCell; any other cell type throws an
                // InvalidCastException.
                RankingCell rankCell = (RankingCell)cell;
                rankCell.RefreshCell(item);
            }
        }
    }

    public void GetListCallback()
    {
        rankingList = Singleton<BigSlotRankActivityManager>.Instance.bigSlotRankList;
        Reload(rankingList);
    }

    public void RulesBtnClick()
    {
        PopupInfo info = new PopupInfo();
        info.isQueue = false;
        info.type = PopupType.BigSlotRankingRules;
        info.ResetApplyScenes_NoInLogin();
        Singleton<PopupsManager>.Instance.Add(info);
    }

    void OnDestroy()
    {
        Release();
        // Unsubscribing keeps the manager from calling back into a destroyed view.
        Singleton<BigSlotRankActivityManager>.Instance.loadMainRankingList -= GetListCallback;
    }
}
