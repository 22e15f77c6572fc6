/*
 * Holds the current action prompt and the automatic action queued for the seated player, and turns
 * decoded socket packets into board updates and chip-in requests. The constructor subscribes to
 * the packet decoder, the room manager and the room event system. For an action prompt packet the
 * order is: store actionInfo, adjust autoType and the chip amounts in RefreshActionBoard, notify
 * UI listeners through actionBoardChangedHandler, then let DoAutoAction send the queued move if
 * the prompt is for this player. The board controller shares autoType, autoCallValue, chipInValue
 * and actionInfo with this class, and writes autoType directly when an auto button is touched.
 */
using UnityEngine;
using Model;

public class ActionBoardManager : Singleton<ActionBoardManager>
{
    public delegate void ShowHandStatusChange(bool show);
    public ShowHandStatusChange showHandStatusChangeHandler;
    private bool showHand;
    public delegate void ReloadActionBoard();
    public ReloadActionBoard reloadActionBoard;

    public delegate void ActionBoardChanged(Model.ActionInfo info);
    public ActionBoardChanged actionBoardChangedHandler;
    public delegate void AutoChipin(Config.ChipInType type);
    public AutoChipin autoChipinHandler;
    public delegate void PlayerChipin(Config.ChipInType type, uint userId);
    public PlayerChipin playerChipinHandler;
    public delegate void QuickBetStatusChanged(bool show);
    public QuickBetStatusChanged quickBetStatusChangedHandler;
    private bool showQuickBet;
    public delegate void TouchQuickBet(ulong betValue);
    public TouchQuickBet touchQuickBetHandler;

    public delegate void CancelSelectAutoAction();
    public CancelSelectAutoAction cancelSelectAutoActionHandler;

    /// <summary>
    /// Subscriptions are made once, when the singleton is constructed; RemoveHandler detaches only
    /// the room manager ones.
    /// </summary>
    public ActionBoardManager() {
        Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod += SocketDataDecodeCompleted;
        Singleton<RoomManager>.Instance.gameBeginHandler += this.GameBegin;
        Singleton<RoomManager>.Instance.popPlayerHandler += this.PopPlayer;

        Singleton<RoomEventSystem>.Instance.reloadRoomHandler += this.ReloadRoom;
    }

    /// <summary>
    /// The setter notifies listeners on every assignment, even when the value is unchanged;
    /// ShowQuickBet below behaves the same way.
    /// </summary>
    public bool ShowHand {
        get {
            return this.showHand;
        }
        set {
            this.showHand = value;
            if (this.showHandStatusChangeHandler != null) {
                this.showHandStatusChangeHandler(this.showHand);
            }
        }
    }

    public bool ShowQuickBet {
        get {
            return this.showQuickBet;
        }
        set {
            this.showQuickBet = value;
            if (this.quickBetStatusChangedHandler != null) {
                this.quickBetStatusChangedHandler(this.showQuickBet);
            }
        }
    }

    public Config.AutoChipInType autoType; /**< 是否有自动操作 */
    /// <summary>
    /// Amount the queued auto call was made for; new call values are compared with it to decide
    /// whether the auto call still holds, and it is reset to 0 after an auto action.
    /// </summary>
    public uint autoCallValue = 0;
    /// <summary>
    /// Amount sent by RequestChipIn; set per prompt in RefreshActionBoard and replaced by the
    /// all-in amount for an all-in request.
    /// </summary>
    public uint chipInValue;
    public uint allInValue;

    public Model.ActionInfo actionInfo;

    /// <summary>
    /// Rebuilds the prompt from the room data center when its state value is 1. Unlike the packet
    /// path, listeners are notified before RefreshActionBoard adjusts autoType and the amounts, and
    /// the call value is used both as the auto call amount and as the pending amount.
    /// </summary>
    public void Init() {
        if (Singleton<RoomDataCenter>.Instance.state.Value == 1) {
            Model.ActionInfo info = new Model.ActionInfo();
            info.timerNo = Singleton<RoomDataCenter>.Instance.timerPosition.Value;
            info.autoCallMoney = Singleton<RoomDataCenter>.Instance.action.Value.callValue;
            info.avInfo = Singleton<RoomDataCenter>.Instance.action.Value;
            this.actionInfo = info;

            this.RefreshActionBoardChanged(this.actionInfo);
            this.RefreshActionBoard(info.avInfo, info.avInfo.callValue, Singleton<RoomDataCenter>.Instance.timerPosition.Value);
        }

    }
    private void RefreshActionBoardChanged(Model.ActionInfo info)
    {
        if (actionBoardChangedHandler != null)
        {
            actionBoardChangedHandler(info);
        }
    }

    /// <summary>
    /// Clears any queued auto action first so a choice from the previous hand cannot fire in the
    /// new one, then refreshes and notifies in the same order as the packet path.
    /// </summary>
    private void GameBegin(Model.GameBeginInfo info) {
        this.autoType = Config.AutoChipInType.kAutoChipInTypeNull;
        this.actionInfo = info.acInfo;
        RefreshActionBoard(info.acInfo.avInfo, info.acInfo.autoCallMoney, info.acInfo.timerNo);
        this.RefreshActionBoardChanged(this.actionInfo);
    }

    public void RemoveHandler() {
        Singleton<RoomManager>.Instance.gameBeginHandler -= this.GameBegin;
        Singleton<RoomManager>.Instance.popPlayerHandler -= this.PopPlayer;
    }

    /// <summary>
    /// Stops at the first removed player who is this user, hiding the quick bet and clearing the
    /// queued auto action.
    /// </summary>
    public void PopPlayer(Model.PopPlayersInfo info) {
        foreach(Model.PopPlayer player in info.players) {
            if (Singleton<Player>.Instance.IsMe(player.userId)) {
                this.HideQuickBet(true);
                this.autoType = Config.AutoChipInType.kAutoChipInTypeNull;
                break;
            }
        }
    }

    public void GameOver() {
        this.HideQuickBet(true);
    }

    /// <summary>
    /// Adjusts the queued auto action and the amounts to fit the new prompt. The quick bet is
    /// hidden first, and only the Check and Call cases can show it again. Nothing changes when the
    /// player is not seated.
    /// </summary>
    public void RefreshActionBoard(Model.ActionValueInfo info, uint autoCallValue, byte timerNo) {
        if (!Singleton<Player>.Instance.IsSitdown) {
            return;
        }
         
        this.HideQuickBet(true);
        switch ((Config.BoardActionType)info.playerActionType) {
            case Config.BoardActionType.kBoardActionTypeCheck:
                // With nothing to call, an auto call is dropped and check-or-fold becomes a plain
                // check.
                if (this.autoType == Config.AutoChipInType.kAutoChipInTypeCall) {
                    this.autoType = Config.AutoChipInType.kAutoChipInTypeNull;
                }
                else if (this.autoType == Config.AutoChipInType.kAutoChipInTypeCheckOrFold) {
                    this.autoType = Config.AutoChipInType.kAutoChipInTypeCheck;
                }
                // The quick bet shows only for a real raise range: min 100 and max 400 shows it,
                // min 200 and max 200 hides it again, and min 0 leaves it hidden.
                if (info.raiseMinValue > 0) {
                    this.HideQuickBet(false);
                }
                if (info.raiseMinValue == info.raiseMaxValue) {
                    this.HideQuickBet(true);
                }
                // For a Check prompt the amount sent is the minimum raise.
                this.chipInValue = info.raiseMinValue;
                break;
            case Config.BoardActionType.kBoardActionTypeCall:
                if (this.autoType == Config.AutoChipInType.kAutoChipInTypeCheck) {
                    this.autoType = Config.AutoChipInType.kAutoChipInTypeNull;
                }
                else if (this.autoType == Config.AutoChipInType.kAutoChipInTypeCall &&  info.callValue > this.autoCallValue) {
                    this.autoType = Config.AutoChipInType.kAutoChipInTypeNull;
                }
                else if (this.autoType == Config.AutoChipInType.kAutoChipInTypeCheckOrFold) {
                    this.autoType = Config.AutoChipInType.kAutoChipInTypeFold;
                }
                this.chipInValue = info.callValue;
                this.HideQuickBet(false);
                break;

            case Config.BoardActionType.kBoardActionTypeFold:
                if (this.autoType == Config.AutoChipInType.kAutoChipInTypeCall && info.callValue > this.autoCallValue) {
                    this.autoType = Config.AutoChipInType.kAutoChipInTypeNull;
                }
                if (this.autoType == Config.AutoChipInType.kAutoChipInTypeCheck) {
                    this.autoType = Config.AutoChipInType.kAutoChipInTypeNull;
                }
                else if (this.autoType == Config.AutoChipInType.kAutoChipInTypeCheckOrFold) {
                    this.autoType = Config.AutoChipInType.kAutoChipInTypeFold;
                }
                this.chipInValue = info.callValue;
                break;
            // Same rules as Fold, except that an auto call is compared with the all-in amount,
            // e.g. queued for 200 with allInValue 500 it is dropped.
            case Config.BoardActionType.kBoardActionTypeAllin:
                if (this.autoType == Config.AutoChipInType.kAutoChipInTypeCall && info.allInValue > this.autoCallValue) {  // 全下
                    this.autoType = Config.AutoChipInType.kAutoChipInTypeNull;
                }
                if (this.autoType == Config.AutoChipInType.kAutoChipInTypeCheck) {
                    this.autoType = Config.AutoChipInType.kAutoChipInTypeNull;
                }
                else if (this.autoType == Config.AutoChipInType.kAutoChipInTypeCheckOrFold) {
                    this.autoType = Config.AutoChipInType.kAutoChipInTypeFold;
                }
                this.allInValue = info.allInValue;
                this.chipInValue = info.callValue;
                break;
            // Not this player's turn yet: the autoCallValue parameter is the amount now pending,
            // while this.autoCallValue is the amount stored with the queued call. An auto call is
            // dropped when more is now pending, and an auto check when anything is pending.
            case Config.BoardActionType.kBoardActionTypeWaitCall:
                if (this.autoType == Config.AutoChipInType.kAutoChipInTypeCall && this.autoCallValue < autoCallValue) {
                    this.autoType = Config.AutoChipInType.kAutoChipInTypeNull;
                }
                else if (this.autoType == Config.AutoChipInType.kAutoChipInTypeCheck && autoCallValue > 0) {
                    this.autoType = Config.AutoChipInType.kAutoChipInTypeNull;
                }
                // The stored amount is capped at the bankroll, e.g. a bankroll of 500 with 800
                // pending stores 500 as both chipInValue and autoCallValue.
                uint bankRoll = Singleton<RoomDataCenter>.Instance.players.GetPlayerStatusInfo(Singleton<Player>.Instance.UserId).BankRoll;
                this.chipInValue = System.Math.Min(bankRoll, autoCallValue);
                this.autoCallValue = chipInValue;
                break;
            case Config.BoardActionType.kBoardActionTypeWait:
                break;
            case Config.BoardActionType.kBoardActionTypeNull:
                break;
        }
    }
        
    /// <summary>
    /// Acts only when the player at the prompt's timer position is this user and an auto action is
    /// queued; otherwise nothing is sent and no listener is notified.
    /// </summary>
    public void DoAutoAction() {
        Model.PlayerStatusInfo info = Singleton<RoomDataCenter>.Instance.players.GetPlayerStatusInfo(this.actionInfo.timerNo);
        if (info != null) {
            uint userId = info.userId;
            if (Singleton<Player>.Instance.IsMe(userId)) {
                if (this.autoType != Config.AutoChipInType.kAutoChipInTypeNull) {
                    this.DoAutoAction((Config.BoardActionType)this.actionInfo.avInfo.playerActionType);
                }
            }
        }
    }

    /// <summary>
    /// Maps the queued auto action to a chip-in type and sends it, then clears the queued state and
    /// notifies listeners. Call-any checks on a Check prompt and calls on Call, Fold or Allin
    /// prompts. Check-or-fold has no case because RefreshActionBoard has already turned it into
    /// Check or Fold for those prompts.
    /// </summary>
    public void DoAutoAction(Config.BoardActionType boardType) {
        
        Config.ChipInType chipInType = Config.ChipInType.kChipInTypeNull;
        if (this.autoType != Config.AutoChipInType.kAutoChipInTypeNull) {
            switch (this.autoType) {
                case Config.AutoChipInType.kAutoChipInTypeNull:
                    break;
                case Config.AutoChipInType.kAutoChipInTypeCheck:
                    chipInType = Config.ChipInType.kChipInTypeCheck;
                    break;
                case Config.AutoChipInType.kAutoChipInTypeFold:
                    chipInType = Config.ChipInType.kChipInTypeFold;
                    break;
                case Config.AutoChipInType.kAutoChipInTypeCall:
                    chipInType = Config.ChipInType.kChipInTypeCall;
                    break;
                case Config.AutoChipInType.kAutoChipInTypeCallAny:
                    switch (boardType) {
                        case Config.BoardActionType.kBoardActionTypeCheck:
                            chipInType = Config.ChipInType.kChipInTypeCheck;
                            break;
                        case Config.BoardActionType.kBoardActionTypeCall:
                        case Config.BoardActionType.kBoardActionTypeFold:
                        case Config.BoardActionType.kBoardActionTypeAllin:
                            chipInType = Config.ChipInType.kChipInTypeCall;
                            break;
                    }
                    break;
            }
            this.RequestChipIn(chipInType);
        }
            
        // Cleared whether or not a request was sent. When one was sent, autoChipinHandler fires
        // twice: once inside RequestChipIn with autoType still set, and again here after it is
        // cleared.
        this.autoType = Config.AutoChipInType.kAutoChipInTypeNull;
        autoCallValue = 0;
        chipInValue = 0;
        if (autoChipinHandler != null) {
            autoChipinHandler(chipInType);
        }
    }

    public void HideQuickBet(bool hide) {
        this.ShowQuickBet = !hide;
    }

    public void SelectQuickBet(ulong betValue) {
        if (this.touchQuickBetHandler != null) {
            this.touchQuickBetHandler(betValue);
        }
    }

    /// <summary>
    /// Listeners are told before the packet is sent. The amount is chipInValue as
    /// RefreshActionBoard left it: the minimum raise for a Check prompt, the call value for the
    /// others, and the bankroll-capped pending amount for WaitCall.
    /// </summary>
    public void RequestChipIn(Config.ChipInType type) {
        if (type == Config.ChipInType.kChipInTypeAllin) {  // 全下
            this.chipInValue = this.actionInfo.avInfo.allInValue;

        }

        this.HideQuickBet(true);
        if (autoChipinHandler != null) {
            autoChipinHandler(type);
        }

        MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(ActionBoardCode.RequestChipIn(type, this.chipInValue));

        // Views closed automatically when the prompt arrived are reopened once the player has
        // acted.
        if (Singleton<ChatManager>.Instance.isAutoClose) {
            ChatManager.ShowChatView();
        }
        if (Singleton<GuessCardsManager>.Instance.isAutoHide) {
            Singleton<GuessCardsManager>.Instance.ShowGuessCardsView();
        }
    }

    /// <summary>
    /// Only two command codes are handled; objectStruct must be the matching decoded type, or the
    /// cast throws.
    /// </summary>
    public void SocketDataDecodeCompleted(ushort cmd, System.Object objectStruct) {
        switch(cmd) {
            case 16399:
                Model.BoardActionInfo boardInfo = (Model.BoardActionInfo)objectStruct;
                this.actionInfo = boardInfo.acInfo;
                this.RefreshActionBoard(this.actionInfo.avInfo, this.actionInfo.autoCallMoney, this.actionInfo.timerNo);
                this.RefreshActionBoardChanged(this.actionInfo);
                // Chat and guess-card views are closed for prompts with an action type code below
                // 5 when no auto action is queued; RequestChipIn reopens them.
                if (this.actionInfo.avInfo.playerActionType < 5 && this.autoType == Config.AutoChipInType.kAutoChipInTypeNull) {
                    Singleton<ChatManager>.Instance.CloseChatView();
                    Singleton<GuessCardsManager>.Instance.Hide();
                }
                // Runs after UI listeners have refreshed, so a queued move is sent while the board
                // already shows the prompt.
                this.DoAutoAction();
                break;
            case 16398:
                Model.PlayerChipInInfo playerChipInInfo = (Model.PlayerChipInInfo)objectStruct;
                if (this.playerChipinHandler != null) {
                    this.playerChipinHandler((Config.ChipInType)playerChipInInfo.chipInType, playerChipInInfo.userId);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only records the prompt; nothing is refreshed and no listener is notified.
    /// </summary>
    public void PlayerLoginEnterRoom(Model.PlayerLoginAndEnterRoomInfo prInfo) {
        if (prInfo.roomInfo.state == 1) {
            Model.ActionInfo info = new Model.ActionInfo();
            info.timerNo = prInfo.roomInfo.timerPosition;
            info.autoCallMoney = prInfo.roomInfo.avInfo.callValue;
            info.avInfo = prInfo.roomInfo.avInfo;
            this.actionInfo = info;
        }
    }

    /// <summary>
    /// True when the bet covers the bankroll plus what is already on the table: with a bankroll of
    /// 700 and 300 on the table, 1000 is an all-in and 999 is not. Returns false when the player is
    /// not seated or has no status.
    /// </summary>
    public bool IsAllIn(ulong betValue) {
        if (!Singleton<Player>.Instance.IsSitdown) {
            return false;
        }
        Model.PlayerStatusInfo statusInfo = Singleton<RoomDataCenter>.Instance.players.GetPlayerStatusInfo(Singleton<Player>.Instance.UserId);
        if (statusInfo == null) {
            Debug.LogWarning("No this player:" + Singleton<Player>.Instance.UserId);
            return false;
        }
        byte seatNo = statusInfo.seatNo;
        ulong bankRoll = Singleton<RoomDataCenter>.Instance.players.GetPlayerStatusInfo(Singleton<Player>.Instance.UserId).BankRoll;
        ulong betValueTable = Singleton<RoomEventSystem>.Instance.SendPlayerBetValueOnTableEvent(seatNo);
        return (bankRoll + betValueTable <= betValue);
    }

    /// <summary>
    /// Listeners are dropped before ShowQuickBet is reset, so that reset notifies no one. The
    /// show-hand, quick-bet touch, cancel and reload delegates keep their subscribers.
    /// </summary>
    public void Clear() {
        this.actionBoardChangedHandler = null;
        this.autoChipinHandler = null;
        this.playerChipinHandler = null;
        this.quickBetStatusChangedHandler = null;
        this.ShowQuickBet = false;
    }

    /// <summary>
    /// Same sum as IsAllIn but without the seated check; returns 0 when no status is found.
    /// </summary>
    public ulong GetMyRollAndBetValue()
    {
        Model.PlayerStatusInfo statusInfo = Singleton<RoomDataCenter>.Instance.players.GetPlayerStatusInfo(Singleton<Player>.Instance.UserId);
        if (statusInfo == null)
        {
            Debug.LogWarning("No this player:" + Singleton<Player>.Instance.UserId);
            return 0;
        }
        byte seatNo = statusInfo.seatNo;
        ulong bankRoll = Singleton<RoomDataCenter>.Instance.players.GetPlayerStatusInfo(Singleton<Player>.Instance.UserId).BankRoll;

        ulong betValueTable = Singleton<RoomEventSystem>.Instance.SendPlayerBetValueOnTableEvent(seatNo);

        return (bankRoll + betValueTable);
    }

    /// <summary>
    /// Listeners reset first, then Init rebuilds the prompt from the room data center; the queued
    /// autoType is left as it was.
    /// </summary>
    private void ReloadRoom() {
        if (this.reloadActionBoard != null) {
            this.reloadActionBoard();
        }
        this.ShowQuickBet = false;
        this.Init();
    }
}
