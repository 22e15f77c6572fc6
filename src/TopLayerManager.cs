/*
 * Runs the top table layer: it applies pending championship blind changes and shows the winning
 * hand type. Init subscribes to game begin and to the win-card-type event. Each game begin and
 * each Reload apply any blind change stored on ChampionshipManager and then clear it, so each
 * change is applied once. Each win-type display is appended to winPokerTypes and removed three
 * seconds later.
 */
using UnityEngine;

public class TopLayerManager : LayerController {

    public TopLayerButtons topLayerButtons;
    /// <summary>
    /// Oldest first: each timer removes index 0, so displays leave in the order they were added.
    /// </summary>
    System.Collections.Generic.List<GameObject> winPokerTypes = new System.Collections.Generic.List<GameObject>();

	// Use this for initialization
	void Start () {
		Init ();
	}

    // 初始化
    public void Init()
    {
        ResetBlinds();
        Singleton<RoomManager>.Instance.gameBeginHandler += GameBegin;
        Singleton<RoomEventSystem>.Instance.showWinCardTypeHandler += ShowWinPokerType;
    }

    private void GameBegin(Model.GameBeginInfo info)
    {
        ResetBlinds();
    }

    private void ResetBlinds()
    {
        // 比赛场下才获得盲注信息
        if (Singleton<RoomManager>.Instance.roomType > Config.RoomType.kGeneralRoom
            && Singleton<ChampionshipManager>.Instance.blindChangeInfo != null)
        {
            Singleton<RoomManager>.Instance.CompetitionChangeBlinds(Singleton<ChampionshipManager>.Instance.blindChangeInfo.smallBlind,
                Singleton<ChampionshipManager>.Instance.blindChangeInfo.bigBlind);
            // Cleared after use so that a later game begin does not apply it again.
            Singleton<ChampionshipManager>.Instance.blindChangeInfo = null;
        }
    }

    // 显示赢牌类型
    public void ShowWinPokerType(byte pokerType)
    {
        // The name is computed before the load, so the callback uses the type passed to this call.
        string pokerTypeString = Utility.CardTypeName((Config.PokerType)pokerType);
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("WinerPokerType", LayerController.category, requester =>
        {
            if (requester == null || this == null)
                return;
            Object prefab = requester.GetObject("WinerPokerType");
            if (prefab != null)
            {
                GameObject type = Instantiate(prefab) as GameObject;
                type.transform.SetParent(gameObject.transform, false);
                winPokerTypes.Add(type);
                WinerPokerTypeController winPokerTypeController = type.GetComponent<WinerPokerTypeController>();
                if (winPokerTypeController != null)
                {
                    winPokerTypeController.RefreshPokerType(pokerTypeString);
                }
                // Every display schedules its own removal. With two shown a second apart, the
                // first timer removes the older one and the second removes the newer.
                Singleton<ScheduledDispatcher>.Instance.Dispatch(this, 3d,// 3秒退出
                     new Handlers.ScheduleHandler(() =>
                     {
                         // An empty list makes the timer do nothing.
                         if (winPokerTypes.Count > 0)
                         {
                             GameObject go = winPokerTypes[0];
                             if (go != null)
                             {
                                 Destroy(go);
                             }
                             winPokerTypes.RemoveAt(0);
                         }
                         return;
                     }
                     ));
            }
        });
    }

    /// <summary>
    /// 清除所有赢牌类型
    /// </summary>
    public void ClearAllWinPokerType()
    {

    }

	// Update is called once per frame
	void Update () {
	
	}

    public override void Reload()
    {
        ResetBlinds();
    }

    public override void SelfSitdown()
    {

    }

    public override void RemoveHandlers()
    {
        // Removes both subscriptions that Init made.
        Singleton<RoomManager>.Instance.gameBeginHandler -= GameBegin;
        Singleton<RoomEventSystem>.Instance.showWinCardTypeHandler -= ShowWinPokerType;
    }

    public override void Clear() {
		topLayerButtons = null;
	}
}
