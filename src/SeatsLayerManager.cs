/*
 * Builds the empty-seat markers on the table layer and controls when they show. Init loads the
 * "Seat" prefab once per seat. In fast Sit-and-Go rooms it then adds an effect object on every
 * seat no player holds, and in the two championship room types it deactivates every object in the
 * list. The effect objects are kept in sitAndGoFlag, apart from the seat list, so SelfSitdown can
 * reposition both and Reload can clear them. Any room type above the general room keeps the seats
 * hidden.
 */
using UnityEngine;

public class SeatsLayerManager : LayerController {
    #region 常量
    // 冠亚军奖杯效果资源
    public const string competitionEffectAssetName = "SitAndGoAfterPopPlayer";
    /// <summary>
    /// Names the bundle that holds the effect prefab named above. It differs from the layer
    /// category used for seats.
    /// </summary>
    public const string competitionEffectAssetBundleName = "competitioneffect";
    #endregion

    static private string seatName = "Seat";
	/// <summary>
	/// Holds the effect objects created by ShowSitAndGoEffect. Clear only empties the list, while
	/// Reload passes it to ClearOtherObjects first.
	/// </summary>
	private System.Collections.Generic.List<GameObject> sitAndGoFlag = new System.Collections.Generic.List<GameObject>();

    // Use this for initialization
    void Start () {
        Init();
		Singleton<Player>.Instance.playerStandupHandler += PlayerStandup;
        Singleton<RoomEventSystem>.Instance.showSitAndGoPopPlayerEffectHandler += ShowSitAndGoPopPlayerEffect;
    }

	// 初始化
	public void Init() {
        // Read once before the request, so the callback uses the seat count from call time.
        byte seatCounts = Singleton<RoomDataCenter>.Instance.maxPlayers.Value;
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(seatName, category, requester => {
            if (requester != null) {
                Object prefab = requester.GetObject(seatName);
                if (prefab) {
                    for (byte i = 0; i < seatCounts; ++i) {
                        InitSeat(prefab, seatCounts, i);
                    }
                }
            }
            // The Sit-and-Go check relies on enum ordering and covers every RoomType value from
            // kRoomTypeSitAndGo100 to kRoomTypeSitAndGo5K inclusive. It runs even when requester
            // or prefab was null.
            if (Singleton<RoomManager>.Instance.roomType >= Config.RoomType.kRoomTypeSitAndGo100 && Singleton<RoomManager>.Instance.roomType <= Config.RoomType.kRoomTypeSitAndGo5K &&
                Singleton<RoomDataCenter>.Instance.fastRoomFlag.Value == 1) {
                for (byte i = 0; i < seatCounts; ++i) {
                    // A seat counts as taken if any player status carries that seat number. With 6
                    // seats and players on 0 and 3, effects appear on 1, 2, 4 and 5.
                    bool isTaken = false;
                    foreach (Model.PlayerStatusInfo player in Singleton<RoomDataCenter>.Instance.players.playersStatus) {
                        if (player.seatNo == i) {
                            isTaken = true;
                            break;
                        }
                    }
                    if (!isTaken) {
                        ShowSitAndGoEffect(i);
                    }
                }
            }
            if (Singleton<RoomManager>.Instance.roomType == Config.RoomType.kRoomTypeChampionship || Singleton<RoomManager>.Instance.roomType == Config.RoomType.kRoomTypeWeekChampionship) {
                foreach (var indicator in objects) {
                    indicator.SetActive(false);
                }
            }
        });
    }

    // 初始化座位
    void InitSeat(Object prefab, byte maxPlayers, byte seatNo) {
        GameObject seat = Instantiate(prefab) as GameObject;
        if (seat == null)
            return;

        seat.transform.SetParent(gameObject.transform, false);
        // The Seat component is added at runtime, and seatNo is set on that new component.
        seat.AddComponent(typeof(Seat));
        Seat component = seat.GetComponent<Seat>();
        if (component != null)
        {
            component.seatNo = seatNo;
        }
        RectTransform rectTransform = seat.GetComponent<RectTransform>();
        rectTransform.anchoredPosition = Singleton<RoomLayoutManager>.Instance.GetSeatPosition(seatNo, maxPlayers); // 座位布局
        CreatLayoutObject(seat); // 创建一个Layout
        // Seats show only while the local player is standing. The check below then overrides this
        // to hidden for any room type above kGeneralRoom.
        seat.SetActive(Singleton<Player>.Instance.IsSitdown == false); // 已经坐下隐藏座位
        // 如果是竞技场或者SNG，则隐藏
        if (Singleton<RoomManager>.Instance.roomType > Config.RoomType.kGeneralRoom)
        {
            seat.SetActive(false);
        }
    }

    public void HideAllSeats(bool hide)
    {
        // 如果是竞技场或者SNG，则将座位强制隐藏
        if (Singleton<RoomManager>.Instance.roomType > Config.RoomType.kGeneralRoom && hide == false)
        {
            foreach (var seat in objects)
            {
                seat.SetActive(false);
            }
            return;
        }
        foreach (var seat in objects)
        {
            seat.SetActive(!hide);
        }
    }

	public void AddSitAndGoFlag(GameObject obj) {
		sitAndGoFlag.Add (obj);
	}

	public void ClearSitAndGoFlag() {
		sitAndGoFlag.Clear ();
	}
	#region 入口离开网络请求

	/// <summary>
	/// 玩家起身
	/// </summary>
	public void PlayerStandup(bool standup) {
		// Standing up (true) shows the seats and sitting down (false) hides them.
		HideAllSeats (!standup);
	}

	#endregion

    public override void SelfSitdown()
    {
        // 重新创建座位
        foreach (var obj in objects)
        {
            // 布局
            RectTransform rect = obj.GetComponent<RectTransform>();
            // Seats keep their seatNo and only their layout position is recomputed. Each effect
            // object then resets its own position.
            Seat component = rect.GetComponent<Seat>();
            rect.anchoredPosition = Singleton<RoomLayoutManager>.Instance.GetSeatPosition(component.seatNo, Singleton<RoomDataCenter>.Instance.maxPlayers.Value); // 座位布局
        }

        foreach (var flag in sitAndGoFlag)
        {
            flag.GetComponent<SitAndGoFlag>().ResetPosition();
        }
    }

    public override void RemoveHandlers()
    {
        Singleton<Player>.Instance.playerStandupHandler -= PlayerStandup;
        Singleton<RoomEventSystem>.Instance.showSitAndGoPopPlayerEffectHandler -= ShowSitAndGoPopPlayerEffect;
    }

    void ShowSitAndGoPopPlayerEffect(byte seatNo)
    {
        ShowSitAndGoEffect(seatNo);
    }

    /// <summary>
    /// 显示坐下触发的sit and go效果
    /// </summary>
    /// <param name="seatNo"></param>
    public void ShowSitAndGoEffect(byte seatNo)
    {
        string name = competitionEffectAssetName;
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(name, competitionEffectAssetBundleName, requester =>
        {
            if (requester == null || this == null)
                return;
            Object prefab = requester.GetObject(name);
            if (prefab != null)
            {
                GameObject flag = Instantiate(prefab) as GameObject;
                flag.transform.SetParent(gameObject.transform, false);
                // The effect is added to sitAndGoFlag before its seat is set, and it is placed at
                // the same layout position as that seat.
                AddSitAndGoFlag(flag);
                flag.GetComponent<SitAndGoFlag>().seatNo = seatNo;
                RectTransform rectTransform = flag.GetComponent<RectTransform>();
                rectTransform.anchoredPosition = Singleton<RoomLayoutManager>.Instance.GetSeatPosition(seatNo, Singleton<RoomDataCenter>.Instance.maxPlayers.Value); // 座位布局
            }
        });
    }

    public override void Reload()
    {
        // Existing effect objects are cleared before Init creates the seats and any new effects.
        ClearOtherObjects(sitAndGoFlag);
        Init();
    }

	public override void Clear(){
		ClearSitAndGoFlag();
	}
}
