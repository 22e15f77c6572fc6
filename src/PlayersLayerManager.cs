/*
 * Shows one player view object per seated player in a card-room UI layer and routes room, seat and
 * action-board events to the right view. Start builds the views from RoomDataCenter and then
 * subscribes every handler; RemoveHandlers detaches the same set. Views are created inside an
 * asset-bundle callback, placed at seat positions from RoomLayoutManager, and found again by a
 * linear search of the inherited objects list, keyed by user id or by seat number. Stand-up and
 * pop events remove views from that list and destroy them. The loserWillAddExp flag is set by one
 * event and used up by FromPotToPlayer.
 */
using UnityEngine;
using System.Collections.Generic;
using Model;

public class PlayersLayerManager : LayerController {

    /// <summary>
    /// Used both as the bundle name to load and as the object name read from the loaded request.
    /// </summary>
    private static string prefabName = "PlayerView";
    /// <summary>
    /// Set by the loserWillAddExp event and cleared by FromPotToPlayer, which shows the loser
    /// experience effect once each time the flag is set.
    /// </summary>
    public bool loserWillAddExp = false;

    /// <summary>
    /// Init starts an asynchronous load, so the handlers below may be attached before any view
    /// exists. Lookups made before the load finishes find nothing.
    /// </summary>
    void Start()
    {
        Init();

        RoomEventSystem.Instance.showChipInHandler += PlayerChipIn;
        RoomEventSystem.Instance.resetAllPlayerStatusHandler += ResetAllPlayerStatus;
        RoomEventSystem.Instance.resetAllAddExpFlagHandler += ResetAllAddExpFlag;
        RoomEventSystem.Instance.stopAllTimerHandler += StopAllTimer;
        RoomEventSystem.Instance.showPlayerWinEffectHandler += ShowPlayerWinEffect;
        RoomEventSystem.Instance.loserWillAddExpHandler += LoserWillAddExp;
        RoomEventSystem.Instance.playerBuyGiftHandler += PlayerBuyGift;
        RoomEventSystem.Instance.playCollectTableBetsAudioHandler += PlayCollectTableBetsAudio;
        RoomEventSystem.Instance.chatMessageIsLeftHandler += ChatMessageIsLeft;
        RoomEventSystem.Instance.fromPotToPlayerHandler += FromPotToPlayer;
        RoomEventSystem.Instance.showPlayerWinHandler += ShowPlayerWin;
        RoomEventSystem.Instance.playerGetFlyPokerHandler += PlayerGetFlyPoker;
        RoomEventSystem.Instance.recvSendChipsHandler += RecvSendChips;
        RoomEventSystem.Instance.synSendChipsHandler += SynSendChips;
        RoomEventSystem.Instance.showBottomPokersHandler += ShowBottomPokers;
        RoomEventSystem.Instance.showAllBottomPokersDarkHandler += ShowAllBottomPokersDark;
        RoomEventSystem.Instance.showWinerHandPokersHandler += ShowWinerHandPokers;
        RoomEventSystem.Instance.showSelfWinFullScreenHandler += ShowSelfWinFullScreen;
        RoomEventSystem.Instance.championshipLastWinnerHandler += ChampionshipLastWinner;
        
        RoomManager.Instance.gameBeginHandler += GameBegin;
        RoomManager.Instance.playerSitHandler += PlayerSit;
        RoomManager.Instance.playerStandupHandler += PlayerStandup;
        RoomManager.Instance.popPlayerHandler += PopPlayer;
        RoomManager.Instance.showHandCardHandler += ShowHand;
        ActionBoardManager.Instance.actionBoardChangedHandler += ActionBoardChanged;
    }

    public void Init()
    {
        // The count is read now, before the load, so the loop in the callback runs this many times
        // and indexes the list as it stands when the callback fires.
        byte playerCounts = (byte)RoomDataCenter.Instance.players.playersStatus.Count;
        // The callback runs once the bundle is available. A null requester skips view creation but
        // still reaches the pending show-hand step below.
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(prefabName, category, delegate(AssetLoadRequest requester)
        {
            if (requester != null)
            {
                UnityEngine.Object prefab = requester.GetObject(prefabName);
                
                if (prefab)
                {
                    for (byte i = 0; i < playerCounts; i++)
                    {
                        PlayerStatusInfo playerStatus = RoomDataCenter.Instance.players.playersStatus[i];
                        InitPlayerView(prefab, playerStatus);
                    }
                    // When the room is already in the chip-betting state, for example on joining
                    // or reloading mid-hand, the countdown is restarted on the seat stored in
                    // timerPosition.
                    if(RoomDataCenter.Instance.state.Value == (byte)GameState.kChips)
                    {
                        StartTimer(RoomDataCenter.Instance.timerPosition.Value);
                    }
                }
            }
            // A show-hand event that arrived before the views existed is replayed here. ShowHand
            // clears the stored info, so it is replayed only once.
            if (RoomManager.Instance.showHandCardInfo != null)
            {
                ShowHand(RoomManager.Instance.showHandCardInfo);
            }
        });


    }

    public void LoserWillAddExp(bool willAdd)
    {
        loserWillAddExp = willAdd;
    }
    #region 
    
    public void PlayCollectTableBetsAudio()
    {
        AudioManager.Instance.PlayCollectTableBets(this.gameObject);
    }

    /// <summary>
    /// The timer is started before the status lookup, so the countdown still moves even when no
    /// player is found for info.timerNo and the method returns early.
    /// </summary>
    public void ActionBoardChanged(Model.ActionInfo info)
    {
        StartTimer(info.timerNo);
        PlayerStatusInfo statusInfo = RoomDataCenter.Instance.players.GetPlayerStatusInfo(info.timerNo);
        if (statusInfo == null)
        {
            Debug.LogWarning("No this seatNo player:" + info.timerNo);
            return;
        }
        uint userId = statusInfo.userId;
        // FindPlayerView may return null here, and that null is passed to PlayMyTurn as is.
        GameObject playObject = FindPlayerView(userId);
        AudioManager.Instance.PlayMyTurn(playObject, userId);
    }
    private void GameBegin(GameBeginInfo info)
    {
        StartTimer(info.acInfo.timerNo);
    }

    

    private void PlayerSit(PlayerSitInfo info)
    {
        PlayerSitdown(info);
    }

    #endregion
    #region Init
    /// <summary>
    /// Instantiates one view, binds the status info and positions it at its seat. When the local
    /// player is seated, it also rotates the table layout around the local player's seat.
    /// </summary>
    private void InitPlayerView(UnityEngine.Object prefab, PlayerStatusInfo info)
    {
        GameObject go = Instantiate(prefab) as GameObject;
        if (go != null)
        {
            // Passing false keeps the prefab's local layout values rather than its world position,
            // so the view sits under this layer as authored.
            go.transform.SetParent(this.gameObject.transform, false);
            PlayerView view = go.GetComponent<PlayerView>();
            if (view != null)
            {
                view.playerInfo = info;
                view.RefreshPlayerView(info);
            }

            // The position depends on both the seat number and maxPlayers, so the same seat can
            // map to different spots in rooms of different sizes.
            go.GetComponent<RectTransform>().anchoredPosition = RoomLayoutManager.Instance.GetSeatPosition(info.seatNo,RoomDataCenter.Instance.maxPlayers.Value);
            CreatLayoutObject(go);

            if (Player.Instance.IsMe(info.userId))
            {
                Player.Instance.IsSitdown = true;
                // Starts loading the self-win effect bundle with an empty callback. RemovePlayer
                // unloads "selfwineffect" again once no self-win effects remain.
                MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("SelfWinEffect","selfwineffect", delegate(AssetLoadRequest requester) { });
            }
            // This check runs for every view created while the local player is seated, not only
            // for the local player's own view. The layout is therefore re-applied on each new
            // view.
            if (Player.Instance.isSitdown)
            {
                PlayerStatusInfo playerStatusInfo = RoomDataCenter.Instance.players.GetPlayerStatusInfo(Player.Instance.UserId);
                if (playerStatusInfo == null)
                {
                    Debug.LogWarning("No this player:" + Player.Instance.UserId);
                    return;
                }
                byte seatNo = playerStatusInfo.seatNo;
                RoomLayoutManager.Instance.SelfSitdown(seatNo, RoomDataCenter.Instance.maxPlayers.Value);
            }
        }
    }
    #endregion Init
    #region Sitdown和PopPlayer的动作
    /// <summary>
    /// Reloads the prefab bundle and builds the view only if RoomDataCenter already holds a status
    /// entry for the user. The sit effect, which uses the VIP flag, is shown only for other
    /// players.
    /// </summary>
    public void PlayerSitdown(PlayerSitInfo info)
    {
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(prefabName, category, delegate(AssetLoadRequest requester)
        {
            if (requester != null)
            {
                UnityEngine.Object prefab = requester.GetObject(prefabName);
                PlayerStatusInfo playerStatusInfo = RoomDataCenter.Instance.players.GetPlayerStatusInfo(info.playerInfo.userId);
                if (prefab != null && playerStatusInfo != null)
                {
                    InitPlayerView(prefab, playerStatusInfo);
                }
                if (!Player.Instance.IsMe(info.playerInfo.userId))
                {
                    GameObject playerViewObject = FindPlayerView(info.playerInfo.userId);
                    if (playerViewObject != null)
                    {
                        EffectManager.ShowOtherSitEffect(playerViewObject,info.playerInfo.VipFlag);
                    }
                }
                
            }
        });
    }

    /// <summary>
    /// Returns the first view in objects whose playerInfo.userId matches, or null. Destroyed
    /// entries compare equal to null under Unity's equality, and objects without a PlayerView are
    /// skipped.
    /// </summary>
    private GameObject FindPlayerView(uint userId)
    {
        GameObject result = null;
        foreach (GameObject go in objects)
        {
            if (go != null)
            {
                PlayerView view = go.GetComponent<PlayerView>();
                if (view != null && view.playerInfo.userId == userId)
                {
                    result = go;
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// This overload matches on seat number and returns the component rather than the GameObject.
    /// Callers choose the key by argument type: a byte goes here, a uint goes to the user-id
    /// search.
    /// </summary>
    public PlayerView FindPlayerView(byte seatNo)
    {
        PlayerView result = null;
        foreach (GameObject go in objects)
        {
            if (go != null)
            {
                PlayerView view = go.GetComponent<PlayerView>();
                if (view != null && view.playerInfo.seatNo == seatNo)
                {
                    result = view;
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// For the local player, GameChips is updated before the view is removed. After removal, the
    /// buy-in view is offered at the same seat only in room types up to kGeneralRoom and only when
    /// chips reach minBuyIn. For example, with minBuyIn 1000, 1500 chips shows the offer and 800
    /// does not.
    /// </summary>
    public void PopPlayer(PopPlayersInfo info)
    {
        foreach (PopPlayer player in info.players)
        {
            if (Player.Instance.IsMe(player.userId))
            {
                Player.Instance.GameChips = player.gameChips;
            }
            RemovePlayer(player.userId);
            if (Player.Instance.IsMe(player.userId))
            {
                if (RoomManager.Instance.roomType <= Config.RoomType.kGeneralRoom
                    && Player.Instance.GameChips >= RoomDataCenter.Instance.minBuyIn.Value)
                {
                    BuyInManager.Instance.ShowBuyInView(player.seatNo);
                }
            }
        }
    }

    public void PlayerStandup(PlayerStandUpInfo info)
    {
        RemovePlayer(info.userId);
    }
    /// <summary>
    /// Removes the view from objects before destroying it, so later lookups cannot return it. For
    /// the local player it clears the seated flag and the hand-card flag before the leave message
    /// is posted.
    /// </summary>
    private void RemovePlayer(uint userId)
    {
        GameObject playerViewObject = FindPlayerView(userId);
        if (playerViewObject != null)
        {
            PlayerView view = playerViewObject.GetComponent<PlayerView>();
            if (Player.Instance.IsMe(view.playerInfo.userId))
            {
                Player.Instance.IsSitdown = false;
                RoomDataCenter.Instance.handCards.cardFlag = 0;
            }
            ChatManager.Instance.ShowGameMsg(GameMsgFormat.GameMsgType.kLeaveRoom, view.playerInfo.nickName, 0, 0, string.Empty, null);
            objects.Remove(playerViewObject);
            UnityEngine.Object.Destroy(playerViewObject);      
            if (RoomManager.Instance.roomType >= Config.RoomType.kFastBeginner
                && RoomManager.Instance.roomType <= Config.RoomType.kFastHighGrade
                && RoomDataCenter.Instance.fastRoomFlag.Value == 1)
            {
                // In the fast room types with fastRoomFlag equal to 1, the vacated seat gets the
                // sit-and-go effect. view.playerInfo is still readable here because Destroy does
                // not clear C# fields.
                RoomEventSystem.Instance.ShowSitAndGoEffect(view.playerInfo.seatNo);
            }
        }

        // Runs even when no view was found. The self-win bundle is unloaded only when the effect
        // list exists and is empty.
        if (EffectManager.Instance.selfWinEffects != null && EffectManager.Instance.selfWinEffects.Count == 0)
        {
            MonoBehaviorSingleton<AssetManager>.Instance.Unload("selfwineffect");
        }
    }

    #endregion
    #region CHIP_IN
    /// <summary>
    /// Applies the bet to the view and stops that player's countdown, since acting ends the turn.
    /// </summary>
    public void PlayerChipIn(PlayerChipInInfo info)
    {
        GameObject go = FindPlayerView(info.userId);
        if (go != null)
        {
            PlayerView view = go.GetComponent<PlayerView>();
            if (view != null)
            {
                view.PlayerChipIn(info);
                view.StopTimer();
            }
        }
    }
    #endregion
    /// <summary>
    /// Maps seat number to user id for each listed seat that currently has a view. Seats without a
    /// view are left out. A seat number repeated in sitPlayers makes Dictionary.Add throw an
    /// ArgumentException.
    /// </summary>
    public Dictionary<byte, uint> GetSitPlayerId(List<GameBeginInfo.SitInfo> sitPlayers)
    {
        Dictionary<byte, uint> result = new Dictionary<byte, uint>();
        foreach (GameBeginInfo.SitInfo info in sitPlayers)
        {
            foreach (GameObject go in objects)
            {
                if (go != null)
                {
                    PlayerView view = go.GetComponent<PlayerView>();
                    if (view != null)
                    {
                        if (info.seatNo == view.playerInfo.seatNo)
                        {
                            result.Add(info.seatNo, view.playerInfo.userId);
                            break;
                        }
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Returns 100 when the user has no view, so callers can tell "not seated" apart from a real
    /// seat number.
    /// </summary>
    public byte GetPlayerSeatNo(uint userId)
    {
        GameObject go = FindPlayerView( userId);
        if (go == null)
        {
            return 100;
        }
        PlayerView view = go.GetComponent<PlayerView>();
        return view.playerInfo.seatNo;
    }

    /// <summary>
    /// Returns 0 when no view occupies the seat.
    /// </summary>
    public uint GetPlayerUserId(byte seatNo)
    {
        PlayerView view = FindPlayerView(seatNo);
        if (view == null)
        {
            return 0;
        }
        return view.playerInfo.userId;
    }

    #region 收筹码
    /// <summary>
    /// The flying card object carries its FlyPoker data on a FlyPokerAnimation component. The
    /// object is handed to the view of the recipient named by toUid, and nothing happens when that
    /// data is null.
    /// </summary>
    public void PlayerGetFlyPoker(GameObject flyPoker)
    {
        FlyPoker info = flyPoker.GetComponent<FlyPokerAnimation>().flyPoker;
        if (info != null)
        {
            GameObject go = FindPlayerView(info.toUid);
            if (go != null)
            {
                PlayerView view = go.GetComponent<PlayerView>();
                view.PokerFlyToPlayer(flyPoker);
            }
        }
        else
        {
        }
    }
    #endregion
    #region STAGE_COMPARECARDs
    /// <summary>
    /// Stops at the first view whose user id matches, so at most one view shows the cards.
    /// </summary>
    public void ShowBottomPokers(CompareCardTypePlayerInfo info)
    {
        foreach (GameObject go in objects)
        {
            if (go != null)
            {
                PlayerView view = go.GetComponent<PlayerView>();
                if (info.userId == view.playerInfo.userId)
                {
                    view.ShowBottomPokers(info);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Darkens the bottom cards on every live view, whether or not that player is still in the
    /// hand.
    /// </summary>
    public void ShowAllBottomPokersDark()
    {
        foreach (GameObject go in objects)
        {
            if (go != null)
            {
                PlayerView view = go.GetComponent<PlayerView>();
                view.ShowAllBottomPokersDark();
            }
        }
    }

    /// <summary>
    /// Same first-match search by user id as ShowBottomPokers, forwarding the win effect.
    /// </summary>
    public void ShowPlayerWinEffect(CompareCardTypePlayerInfo info)
    {
        foreach (GameObject go in objects)
        {
            if (go != null)
            {
                PlayerView view = go.GetComponent<PlayerView>();
                if (info.userId == view.playerInfo.userId)
                {
                    view.ShowPlayerWinEffect(info);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// highLightPokers is passed through unchanged for the view to decide which cards to highlight.
    /// </summary>
    public void ShowWinerHandPokers(CompareCardTypePlayerInfo info, int highLightPokers)
    {
        foreach (GameObject go in objects)
        {
            if (go != null)
            {
                PlayerView view = go.GetComponent<PlayerView>();
                if (info.userId == view.playerInfo.userId)
                {
                    view.ShowWinerHandPokers(info, highLightPokers);
                    break;
                }
            }
        }
    }

    #endregion
    /// <summary>
    /// Resets the status display on every live view, for example between hands.
    /// </summary>
    public void ResetAllPlayerStatus()
    {
        foreach (GameObject go in objects)
        {
            if (go != null)
            {
                PlayerView view = go.GetComponent<PlayerView>();
                view.AllStatusReset();
            }
        }
    }
    #region STAGE_COLLECT_MONEY
    /// <summary>
    /// The winner is found by seat and then checked against the pot's user id, so a seat that now
    /// holds a different player gets nothing. Experience is shown at once with 2.5f, the chip
    /// add-money text 0.1 seconds later, and RaiseChips runs immediately.
    /// </summary>
    public void FromPotToPlayer(FlyPot pot)
    {
        PlayerView playerView = FindPlayerView(pot.seatNo);  //Winner
        if (playerView != null && pot.userId == playerView.playerInfo.userId)
        {
            if (playerView != null)
            {
                playerView.ShowPlayerAddExp(pot.addExp, 2.5f);
            }
            
            ScheduledDispatcher.Instance.Dispatch(this, 0.1, delegate
            {
                // The delayed callback re-checks the view, because Unity's null check turns true
                // if the view is destroyed during the 0.1 second wait.
                if (playerView != null)
                {
                    playerView.ShowPlayerAddMoney(pot.chipValue);
                }
            });
            playerView.RaiseChips(pot.chipValue);
        }
        // The flag is cleared before the effect runs, so a pot split into several FromPotToPlayer
        // calls shows the loser effect only for the first one.
        if (loserWillAddExp)
        {
            loserWillAddExp = false;
            ShowLoserAddExpEffect();
        }
    }
    /// <summary>
    /// Clears each view's isAddedExp flag.
    /// </summary>
    public void ResetAllAddExpFlag()
    {
        foreach (GameObject go in objects)
        {
            if (go != null)
            {
                PlayerView view = go.GetComponent<PlayerView>();
                if (view != null)
                {
                    view.isAddedExp = false;
                }
            }
        }
    }

    /// <summary>
    /// Uses the compare-card result when present, and otherwise the no-compare result. A loser is a
    /// player for whom IsWiner is false, or whose id differs from winnerId, and only losers with
    /// addExp above zero are shown. The second argument is 0 here, while the winner path uses 2.5f.
    /// </summary>
    public void ShowLoserAddExpEffect()
    {
        if (RoomLayoutManager.Instance.compareCardTypeInfo != null)
        {
            foreach (CompareCardTypePlayerInfo info in RoomLayoutManager.Instance.compareCardTypeInfo.players)
            {
                if (!CompareCardTypePlayerInfo.IsWiner(info) && info.addExp > 0)
                {
                    PlayerView playerView = FindPlayerView(info.seatNo);
                    if (playerView != null)
                    {
                        playerView.ShowPlayerAddExp(info.addExp, 0);
                    }
                }
            }
        }
        else if (RoomLayoutManager.Instance.discompareCardTypeInfo != null)
        {
            foreach (DiscompareCardTypePlayerInfo info in RoomLayoutManager.Instance.discompareCardTypeInfo.players)
            {
                if (info.userId != RoomLayoutManager.Instance.discompareCardTypeInfo.winnerId && info.addExp > 0)
                {
                    PlayerView playerView = FindPlayerView(info.seatNo);
                    if (playerView != null)
                    {
                        playerView.ShowPlayerAddExp(info.addExp, 0);
                    }
                }
            }
        }
    }
    #endregion
    /// <summary>
    /// Leaves at most the matching seat's countdown running and stops every other view's timer. A
    /// seat number with no view stops all timers.
    /// </summary>
    public void StartTimer(byte seatNo)
    {
        foreach (GameObject go in objects)
        {
            if (go != null)
            {
                PlayerView view = go.GetComponent<PlayerView>();

                if (view.playerInfo.seatNo == seatNo)
                {
                    view.StartTimer();
                }
                else
                {
                    view.StopTimer();
                }
            }
        }
    }

    public void StopAllTimer()
    {
        foreach (GameObject go in objects)
        {
            if (go != null)
            {
                PlayerView view = go.GetComponent<PlayerView>();
                view.StopTimer();
            }
        }
    }

    /// <summary>
    /// Called after the local player sits, when the seat layout has rotated. Every view is moved to
    /// its recomputed seat position and its gift direction is reset for the new side of the table.
    /// </summary>
    public override void SelfSitdown()
    {
        foreach (GameObject go in objects)
        {
            if (go != null)
            {
                RectTransform recttrans = go.GetComponent<RectTransform>();
                PlayerView view = go.GetComponent<PlayerView>();
                view.ResetGiftDirection();
                recttrans.anchoredPosition = RoomLayoutManager.Instance.GetSeatPosition(view.playerInfo.seatNo,RoomDataCenter.Instance.maxPlayers.Value);
            }
        }
    }

    public void PlayerBuyGift(uint userId, uint giftId)
    {
        GameObject go = FindPlayerView(userId);
        if (go != null)
        {
            PlayerView view = go.GetComponent<PlayerView>();
            view.BuyGift(giftId);
        }
    }

    #region COMMUNITY FINISH EFFECT
    /// <summary>
    /// The view may be null when the user has no seat. The third argument is false for the normal
    /// in-seat effect.
    /// </summary>
    public void ShowPlayerWin(uint userId, byte cardType)
    {
        EffectManager.ShowPlayerWin(FindPlayerView(userId),Player.Instance.IsMe(userId),false,cardType);
    }

    /// <summary>
    /// Same effect for the local player with the full-screen flag set to true.
    /// </summary>
    public void ShowSelfWinFullScreen(byte cardType)
    {
        EffectManager.ShowPlayerWin(FindPlayerView(Player.Instance.UserId), true, true, cardType);
    }

    #endregion

    /// <summary>
    /// Reveals the two cards only on other players' views and hides that seat's hand cards through
    /// the event system. The pending info is cleared in every case, so Init does not replay it.
    /// </summary>
    public void ShowHand(ShowHandCardInfo info)
    {
        if (!Player.Instance.IsMe(info.userId))
        {
            GameObject go = FindPlayerView(info.userId);
            if (go != null)
            {
                PlayerView view = go.GetComponent<PlayerView>();
                view.ShowBottomPokers(info.card1, info.card2);
                RoomEventSystem.Instance.HidePlayerHandPokers(view.playerInfo.seatNo, true);
            }
        }
        RoomManager.Instance.showHandCardInfo = null;
    }

    #region take_send chips
    /// <summary>
    /// Adds the amount to the bankroll after casting the ulong to uint, then refreshes the text.
    /// The effect shows only the added amount.
    /// </summary>
    public void RecvSendChips(ulong chipsValue, uint userId)
    {
        GameObject go = FindPlayerView(userId);
        if (go != null)
        {
            PlayerView view = go.GetComponent<PlayerView>();
            view.playerInfo.BankRoll += (uint)chipsValue;
            view.RefreshChipText(view.playerInfo.BankRoll);
            EffectManager.ShowChipsChangeEffect(go, (uint)chipsValue,false,view.isMe);
        }
    }

    /// <summary>
    /// Unlike RecvSendChips, the bankroll is overwritten with the synced total, while the effect
    /// shows sendChips. For example, synChips 5000 and sendChips 200 show 5000 in the text and 200
    /// in the effect.
    /// </summary>
    public void SynSendChips(ulong synChips, ulong sendChips, uint userId)
    {
        GameObject go = FindPlayerView(userId);
        if (go != null)
        {
            PlayerView view = go.GetComponent<PlayerView>();
            view.playerInfo.BankRoll = (uint)synChips;
            view.RefreshChipText(view.playerInfo.BankRoll);
            EffectManager.ShowChipsChangeEffect(go, (uint)sendChips,false,view.isMe);
        }
    }

    /// <summary>
    /// Overwrites the bankroll and refreshes the text without any effect.
    /// </summary>
    public void RefreshPlayerChips(ulong chipsValue, uint userId)
    {
        GameObject go = FindPlayerView(userId);
        if (go != null)
        {
            PlayerView view = go.GetComponent<PlayerView>();
            view.playerInfo.BankRoll = (uint)chipsValue;
            view.RefreshChipText(view.playerInfo.BankRoll);
        }
    }

    #endregion
    #region Chat message is left or not
    /// <summary>
    /// Returns an empty string when the user has no view.
    /// </summary>
    public string GetPlayerNickName(uint userId)
    {
        GameObject go = FindPlayerView(userId);
        if (go != null)
        {
            PlayerView view = go.GetComponent<PlayerView>();
            return view.playerInfo.nickName;
        }
        return string.Empty;
    }
    /// <summary>
    /// Returns true when the sender's anchored x is greater than the receiver's. For example,
    /// sender 200 and receiver -150 give 350 &gt; 0, so true. Equal x, or a missing view for either
    /// seat, gives false.
    /// </summary>
    public bool ChatMessageIsLeft(byte senderSeatNo, byte receiverSeatNo)
    {
        bool result = false;
        GameObject senderGo = null;
        GameObject receiverGo = null;
        PlayerView senderView = FindPlayerView(senderSeatNo);
        PlayerView receiverView = FindPlayerView(receiverSeatNo);
        if (senderView != null)
        {
            senderGo = senderView.gameObject;
        }
        if (receiverView != null)
        {
            receiverGo = receiverView.gameObject;
        }
        if (senderGo != null && receiverGo != null)
        {
            if(senderGo.GetComponent<RectTransform>().anchoredPosition.x - receiverGo.GetComponent<RectTransform>().anchoredPosition.x > 0)
            {
                result = true;
            }
            else
            {
                result = false;
            }
        }
        return result;
    }
    #endregion

    /// <summary>
    /// Each view refreshes its championship last-winner flag from its own user id.
    /// </summary>
    public void ChampionshipLastWinner()
    {
        foreach(GameObject go in objects)
        {
            if(go != null)
            {
                PlayerView view = go.GetComponent<PlayerView>();
                if(view != null)
                {
                    view.RefreshChampionshipLastWinnerFlag(view.playerInfo.userId);
                }
            }
        }
    }
    #region LAYER_CONTROLLER_METHOD
    /// <summary>
    /// Only re-runs Init, which creates a view for each entry in the current room data.
    /// </summary>
    public override void Reload()
    {
        Init();
    }
    /// <summary>
    /// Detaches every handler that Start attached, for both RoomEventSystem and RoomManager and for
    /// the action board.
    /// </summary>
    public override void RemoveHandlers()
    {
        RoomEventSystem.Instance.showChipInHandler -= PlayerChipIn;
        RoomEventSystem.Instance.resetAllPlayerStatusHandler -= ResetAllPlayerStatus;
        RoomEventSystem.Instance.resetAllAddExpFlagHandler -= ResetAllAddExpFlag;
        RoomEventSystem.Instance.stopAllTimerHandler -= StopAllTimer;
        RoomEventSystem.Instance.showPlayerWinEffectHandler -= ShowPlayerWinEffect;
        RoomEventSystem.Instance.showWinerHandPokersHandler -= ShowWinerHandPokers;

        RoomManager.Instance.gameBeginHandler -= GameBegin;
        RoomManager.Instance.playerSitHandler -= PlayerSit;
        RoomManager.Instance.playerStandupHandler -= PlayerStandup;
        RoomManager.Instance.popPlayerHandler -= PopPlayer;
        RoomManager.Instance.showHandCardHandler -= ShowHand;
        ActionBoardManager.Instance.actionBoardChangedHandler -= ActionBoardChanged;
        RoomEventSystem.Instance.loserWillAddExpHandler -= LoserWillAddExp;
        RoomEventSystem.Instance.playerBuyGiftHandler -= PlayerBuyGift;
        RoomEventSystem.Instance.playCollectTableBetsAudioHandler -= PlayCollectTableBetsAudio;
        RoomEventSystem.Instance.chatMessageIsLeftHandler -= ChatMessageIsLeft;
        RoomEventSystem.Instance.fromPotToPlayerHandler -= FromPotToPlayer;
        RoomEventSystem.Instance.showPlayerWinHandler -= ShowPlayerWin;
        RoomEventSystem.Instance.playerGetFlyPokerHandler -= PlayerGetFlyPoker;
        RoomEventSystem.Instance.recvSendChipsHandler -= RecvSendChips;
        RoomEventSystem.Instance.synSendChipsHandler -= SynSendChips;
        RoomEventSystem.Instance.showBottomPokersHandler -= ShowBottomPokers;
        RoomEventSystem.Instance.showAllBottomPokersDarkHandler -= ShowAllBottomPokersDark;
        RoomEventSystem.Instance.showSelfWinFullScreenHandler -= ShowSelfWinFullScreen;
        RoomEventSystem.Instance.championshipLastWinnerHandler -= ChampionshipLastWinner;
    }
    public override void Clear()
    {

    }
    #endregion
}
