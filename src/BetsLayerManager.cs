/*
 * Keeps one bet display per seat on the table layer and drives it from room events. Start builds
 * the per-seat objects from the "Bet" asset and subscribes eight handlers to the room event system
 * and room manager. RemoveHandlers detaches the same eight. Most methods index the inherited
 * objects list by seat number, so they rely on that list holding one entry per seat in seat order.
 * Game begin places the blind amounts, standing up hides that seat, and the query handlers report
 * active or inactive bets or one seat's total.
 */
using UnityEngine;
using System.Collections.Generic;

public class BetsLayerManager : LayerController {
    /// <summary>
    /// Used both as the asset bundle entry requested and as the prefab name taken from the loaded
    /// bundle.
    /// </summary>
    string betAssetName = "Bet";

    // Use this for initialization
    void Start () {
        Init();
        // Each subscription here is paired with a removal in RemoveHandlers. An added handler with
        // no matching removal would keep the singletons holding a reference to this component.
        Singleton<RoomEventSystem>.Instance.playerBetValueOnTableHandler += GetBetValue;
        Singleton<RoomEventSystem>.Instance.getDisactiveBetsHandler += GetDisactiveBets;
        Singleton<RoomEventSystem>.Instance.getActiveBetsHandler += GetActiveBets;
        Singleton<RoomEventSystem>.Instance.betFromPlayerToTableHandler += RecvFlyBet;
        Singleton<RoomEventSystem>.Instance.hideAllHandBetsHandler += HideAllBets;
        Singleton<RoomEventSystem>.Instance.resetAllBetsHandler += ResetAllBets;
        Singleton<RoomManager>.Instance.gameBeginHandler += GameBegin;
        Singleton<RoomManager>.Instance.playerStandupHandler += PlayerStandup;
	}


	// 初始化
	public void Init() {
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(betAssetName, LayerController.category, requester =>
        {
            // The callback can run after this component is destroyed. Unity's overloaded null
            // check on this stops it in that case.
            if (requester == null || this == null)
                return;
            Object prefab = requester.GetObject(betAssetName);
            if (prefab != null)
            {
                // Creates one bet object for each seat number from 0 to maxPlayers - 1. The byte
                // counter is compared with maxPlayers.Value on every pass.
                for (byte i = 0; i < Singleton<RoomDataCenter>.Instance.maxPlayers.Value; ++i)
                {
                    GameObject bet = Instantiate(prefab) as GameObject;
                    CreatLayoutObject(bet);
                    bet.transform.SetParent(gameObject.transform, false);
                    bet.GetComponent<Bet>().seatNo = i;
                    bet.GetComponent<Bet>().maxPlayers = Singleton<RoomDataCenter>.Instance.maxPlayers.Value;
                    bet.GetComponent<Bet>().Init();
                    bet.GetComponent<RectTransform>().anchoredPosition = Singleton<RoomLayoutManager>.Instance.GetBetPosition(i, Singleton<RoomDataCenter>.Instance.maxPlayers.Value); // 盲注布局
                }
            }
            // When the room state value is 1 at load time, each stored bet is restored onto its
            // seat. Its value is passed as both amount arguments.
            if (Singleton<RoomDataCenter>.Instance.state.Value == 1)
            {
                foreach (Model.RoomInfo.BetInfo betInfo in Singleton<RoomDataCenter>.Instance.bets.betData)
                {
                    GameObject bet = objects[betInfo.seatNo];
                    bet.GetComponent<Bet>().SetSmallBlind(betInfo.seatNo, betInfo.betValue, Singleton<RoomDataCenter>.Instance.maxPlayers.Value, betInfo.betValue);
                }
            }
        });
    }

    /// <summary>
    /// Passing true deactivates every bet object and passing false reactivates them all, whatever
    /// amounts they hold.
    /// </summary>
    public void HideAllBets(bool hide)
    {
        foreach (var bet in objects) {
            bet.SetActive(!hide);
        }
    }

    public void HideBet(byte seatNo, bool hide) {
        // Seat numbers at or past the count are ignored; with 6 objects, seat 6 does nothing.
        if (objects.Count > seatNo)
        {
            GameObject bet = objects[seatNo];
            if (bet != null)
            {
                bet.SetActive(!hide);
            }
        }
    }

    public void ResetAllBets() {
        foreach (var bet in objects) {
            bet.GetComponent<Bet>().Reset ();
        }
    }

	public void BetValueChange(byte seatNo, ulong totleValue, Config.ChipInType type) {
        // objects.Count - 1 is computed as an int, so an empty list gives -1 and any seat number
        // returns early.
        if (seatNo > objects.Count - 1)
        {
            return;
        }
		GameObject bet = objects[seatNo];
	}

    public void RecvFlyBet(Bet bet)
    {
        // Uses the same range guard as above, then hands the incoming flying bet to the bet object
        // already on that seat, which does the receiving.
        if (bet.seatNo > objects.Count - 1)
        {
            return;
        }
        GameObject seatBet = objects[bet.seatNo];

        seatBet.GetComponent<Bet>().RecvFlyBet(bet);
    }

    /// <summary>
    /// Builds a new list on each call and tests Bet.IsActive rather than the GameObject's active
    /// flag. GetDisactiveBets returns the complement over the same objects.
    /// </summary>
    public List<GameObject> GetActiveBets() {
        List<GameObject> activeBets = new List<GameObject>();
        foreach (var bet in objects) {
            if (bet.GetComponent<Bet>().IsActive()) {
                activeBets.Add (bet);
            }
        }
        return activeBets;
    }

	public List<GameObject> GetDisactiveBets() {
        List<GameObject> disactiveBets = new List<GameObject>();
        foreach (var bet in objects) {
            if (!bet.GetComponent<Bet>().IsActive()) {
                disactiveBets.Add (bet);
            }
        }
		return disactiveBets;
	}

	#region 游戏流程

	private void GameBegin(Model.GameBeginInfo info)
    {
        // Both blind seats must be in range before either is touched, so an out-of-range big blind
        // also skips the small blind.
        if (objects.Count <= info.isSmallBlind || objects.Count <= info.isBigBlind)
            return;
        GameObject bet = objects[info.isSmallBlind];
        // Each blind seat is activated before its amount is set, because HideBet or HideAllBets
        // may have deactivated it.
        bet.SetActive(true);
        bet.GetComponent<Bet>().SetSmallBlind(info.isSmallBlind, info.currentSmallBlind, Singleton<RoomDataCenter>.Instance.maxPlayers.Value, info.currentSmallBlind);
        bet = objects[info.isBigBlind];
        bet.SetActive(true);
        // The big blind seat goes through the same SetSmallBlind call, with the big blind amount
        // in both value arguments.
        bet.GetComponent<Bet>().SetSmallBlind(info.isBigBlind, info.currentBigBlind, Singleton<RoomDataCenter>.Instance.maxPlayers.Value, info.currentBigBlind);
    }

    public void PlayerStandup(Model.PlayerStandUpInfo info)
    {
        HideBet(info.seatNo, true);
    }
    #endregion

    /// <summary>
    /// Runs after the local player sits down. Each bet keeps its seatNo, is told its seat changed,
    /// and is moved to the layout position for that seat.
    /// </summary>
    public override void SelfSitdown()
    {
        // 重新创建座位上的筹码
        foreach (var obj in objects)
        {
            Log.PrintLog("bet self sitdown");
            // 布局
            RectTransform rect = obj.GetComponent<RectTransform>();
            Bet component = obj.GetComponent<Bet>();
            component.SeatChanged();
            rect.anchoredPosition = Singleton<RoomLayoutManager>.Instance.GetBetPosition(component.seatNo, Singleton<RoomDataCenter>.Instance.maxPlayers.Value); // 座位布局
        }
    }

    /// <summary>
    /// Returns the total of the first active object whose seat matches. A hidden object and a
    /// missing seat both give 0.
    /// </summary>
    public ulong GetBetValue(byte seatNo)
    {
        foreach (var obj in objects)
        {
            Bet component = obj.GetComponent<Bet>();
            if (obj.activeSelf && component.seatNo == seatNo)
            {
                return component.totleValue;
            }
        }
        return 0ul;
    }

    /// <summary>
    /// Reloading reruns the asset load and seat setup in Init.
    /// </summary>
    public override void Reload()
    {
        Init();
    }

    public override void RemoveHandlers()
    {
        Singleton<RoomEventSystem>.Instance.playerBetValueOnTableHandler -= GetBetValue;
        Singleton<RoomEventSystem>.Instance.getDisactiveBetsHandler -= GetDisactiveBets;
        Singleton<RoomEventSystem>.Instance.getActiveBetsHandler -= GetActiveBets;
        Singleton<RoomEventSystem>.Instance.betFromPlayerToTableHandler -= RecvFlyBet;
        Singleton<RoomEventSystem>.Instance.hideAllHandBetsHandler -= HideAllBets;
        Singleton<RoomEventSystem>.Instance.resetAllBetsHandler -= ResetAllBets;
        Singleton<RoomManager>.Instance.gameBeginHandler -= GameBegin;
        Singleton<RoomManager>.Instance.playerStandupHandler -= PlayerStandup;
    }

    public override void Clear(){
    }
}
