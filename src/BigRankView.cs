/*
 * Shows the big-slot weekly ranking as a scrolling list of cells created from a prefab. Init sets
 * the title and defaults and loads the prefab. Once the prefab arrives, FreshData is registered as
 * BigSlotManage's ranking callback, the data is requested and a loading effect appears. FreshData
 * caps the entry count at 10, sizes the content, spawns the first batch and initializes scrolling,
 * and cur_index tracks the next rank entry to spawn. Disabling the view clears the callback and
 * the cell dictionary.
 */
using Config;
using Model;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BigRankView : BaseView{
    public Transform parentNode;
    public Sprite[] rankSprites;//排名图片
    /// <summary>
    /// Keyed by rank. A duplicate rank is neither stored nor flagged, although its cell is still
    /// created and cur_index still advances.
    /// </summary>
    public Dictionary<int, GameObject> objs;
    public Text rankTitle;//title
    public int cell_totalNum;//cell数量
    public int cur_index;//当前index
    public int inti_num;//初始化显示数量
    /// <summary>
    /// Height of one cell along the scroll axis; it is used for both the content height and the
    /// scroll-step count.
    /// </summary>
    public float cellWidth;//size
    private GameObject objPrefab;
    public ScrollRect sr;//scroll
    private LoadEffect loadEffect;
    public Button ChangeBtn;//切换按钮

    protected override void Init()
    {
        GameObjectUtility.ThaiTextFont(rankTitle);
        rankTitle.text = LocalizeString.LocalizeStringKey("hall_slot_machine_week_rank");
        inti_num = 10;
        cur_index = 0;
        cellWidth = 146f;
        objs = new Dictionary<int, GameObject>();
        InitPrefab();
        //active
        if(Singleton<BigSlotRankActivityManager>.Instance.haveBigSlotRankingActivity && ChangeBtn != null)
        {
            ChangeBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Value is the scroll offset. For example, with value 300 the offset is 2 cells, and with
    /// cur_index 9 the result is statusSize = 2+9-9 = 2, so two more cells spawn unless
    /// cell_totalNum is reached first.
    /// </summary>
    public void FreshInstanceByStep(float value)
    {
        if (cur_index == cell_totalNum)//全部被加载 就返回
        {
            return;
        }
        int size = Mathf.FloorToInt(value / cellWidth);//在滚动条上移动了的格子数
        int statusSize = size + (inti_num - 1) - cur_index;
        if (statusSize > 0)//移动了的可视格子数大于现有格子数
        {
            for (int i = 0; i < statusSize; i++)
            {
                if (cur_index >= cell_totalNum)
                {
                    return;
                }
                SpawnInstance();
            }
        }
    }

    /// <summary>
    /// This reads rankDatas[cur_index], so cur_index must be below the data count. The medal sprite
    /// follows spawn order rather than data.rank, and the first three spawns need rankSprites to
    /// hold at least three entries.
    /// </summary>
    public void SpawnInstance()
    {
        GameObject bigSlotRankCell = GameObject.Instantiate(objPrefab);
        bigSlotRankCell.transform.SetParent(parentNode,false);
        bigSlotRankCell.AddComponent<BigSlotRankCell>();
        BigSlotRankUserData data = Singleton<BigSlotManage>.Instance.rankInfo.rankDatas[cur_index];
        bigSlotRankCell.GetComponent<BigSlotRankCell>().userData = data;
        //放到字典里
        if (!objs.ContainsKey(data.rank))
        {
            objs.Add(data.rank, bigSlotRankCell);
            switch(cur_index)
            {
                case 0:
                    SetRankFlag(rankSprites[0], bigSlotRankCell);
                    break;
                case 1:
                    SetRankFlag(rankSprites[1], bigSlotRankCell);
                    break;
                case 2:
                    SetRankFlag(rankSprites[2], bigSlotRankCell);
                    break;
                default:
                    SetRankFlag(null, bigSlotRankCell);
                    break;
            }
        }

        cur_index++;
    }

    /// <summary>
    /// Spawns up to inti_num cells starting at cur_index and stops at cell_totalNum.
    /// </summary>
    public void FreshInstanceByStep()//复位刷新
    {
        int lastIndex = cur_index + inti_num;
        for (int i = cur_index; i < cell_totalNum && i < (lastIndex); i++)
        {
            SpawnInstance();
        }
    }
    
    /// <summary>
    /// 设置排行标志
    /// </summary>
    public void SetRankFlag(Sprite rankSprite,GameObject target)
    {
        Transform rankFlagTrans = target.GetComponent<BigSlotRankCell>().transform.FindChild("RankFlag");
        Image rankFlagImage = rankFlagTrans.GetComponent<Image>();
        if (rankSprite != null)
        {
            rankFlagTrans.gameObject.SetActive(true);
            rankFlagImage.sprite = rankSprite;
        }
        else
        {
            rankFlagTrans.gameObject.SetActive(false);
        }
    }
    


    /// <summary>
    /// If the request or the prefab object is null, nothing further happens: no data is requested
    /// and no loading effect appears.
    /// </summary>
    public void InitPrefab()
    {
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("BigSlotRankCell", "bigslotrankcell", (AssetLoadRequest requester) =>
        {
            if(requester != null)
            {
                UnityEngine.Object prefabObject = requester.GetObject("BigSlotRankCell");
                if (prefabObject != null)
                {
                    objPrefab = prefabObject as GameObject;

                    Singleton<BigSlotManage>.Instance.GetRankingHandle = FreshData;
                    Singleton<BigSlotManage>.Instance.GetRankData();
                    loadEffect = Singleton<LoadEffectManage>.Instance.LoadEffect(new Vector2(0, 0), gameObject.transform.FindChild("RankingListView"));
                }
            }
        });
    }

    /// <summary>
    /// A null info is ignored and leaves the loading effect running. For example, 7 entries give a
    /// content height of 7 × 146 = 1022.
    /// </summary>
    private void FreshData(BigSlotRankInfo info)
    {
        if (info != null)
        {
            FinishLoad();
            loadEffect = null;
            cell_totalNum = info.rankDatas.Count;
            if (cell_totalNum > 10)
            {
                cell_totalNum = 10;
            }
            parentNode.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, cell_totalNum * cellWidth);//scroll长度
            FreshInstanceByStep();
            sr.GetComponent<ScrollViewController>().InitScroll();
        }
    }
    private void FinishLoad()
    {
        if (loadEffect != null)
        {
            loadEffect.FinishLoad();
        }
    }

    /// <summary>
    /// 按钮切换界面
    /// </summary>
    public void ChangeBtnClick()
    {
        //open new view
        PopupInfo info = new PopupInfo();
        // The new popup bypasses the queue and is limited to big-slot scenes, and this view
        // removes itself afterwards.
        info.isQueue = false;
        info.type = PopupType.BigSlotRankingToSlotView;
        info.ResetApplyScenes_OnlyInBigSlot();
        Singleton<PopupsManager>.Instance.Add(info);
        //close this
        Singleton<PopupsManager>.Instance.Remove(this.gameObject);
    }

    void OnDisable()
    {
        // Running CloseWindow on disable makes hiding the view unregister the callback as well.
        CloseWindow();
    }

    protected override void CloseWindow()
    {
        Singleton<BigSlotManage>.Instance.GetRankingHandle = null;
        // Only the dictionary references are cleared; the cell objects stay under parentNode.
        objs.Clear();
    }
}
