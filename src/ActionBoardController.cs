/*
 * Drives which parts of the player's betting board are visible, and what they show, in response to
 * events from the ActionBoardManager, RoomManager and Player singletons. The board has three
 * button groups: default buttons, whose touches queue an automatic action; auto buttons; and
 * manual buttons with a raise view. A refresh picks which groups are active and then passes the
 * action data to all three. Handlers are attached in Awake and removed in OnDestroy, and the
 * manager's Init is called midway through subscribing so that its first board update reaches this
 * object. Touching a default button writes the chosen automatic action into the manager's
 * autoType, which the manager checks when this player's prompt arrives.
 */
using UnityEngine;

public class ActionBoardController : MonoBehaviour
{
	[SerializeField]private DefaultButtonsController defaultButtonsController;
    [SerializeField]private ManualButtonsController manualButtonsController;
    [SerializeField]private AutoButtonsController autoButtonsController;
    [SerializeField]private ShowHandCard showHandCardController;

    /// <summary>
    /// Subscribing in Awake puts the handlers in place before any Start method of the scene's
    /// objects runs.
    /// </summary>
    void Awake() {
        this.Init();
    }

    // Use this for initialization
    void Start () {

	}

    private void Init() {
        this.defaultButtonsController.touchDefaultActionButtonHandler += this.TouchDefaultActionButton;
        Singleton<ActionBoardManager>.Instance.showHandStatusChangeHandler += this.ShowHandStatusChange;
        Singleton<ActionBoardManager>.Instance.actionBoardChangedHandler += this.ActionBoardChanged;
        Singleton<ActionBoardManager>.Instance.autoChipinHandler += this.AutoChipin;
        Singleton<ActionBoardManager>.Instance.playerChipinHandler += this.PlayerChipin;
        Singleton<ActionBoardManager>.Instance.touchQuickBetHandler += this.TouchQuickBet;
        //Data must before logic 
        Singleton<ActionBoardManager>.Instance.Init();

        Singleton<RoomManager>.Instance.gameStateChangeHandler += this.GameStateChange;
        Singleton<Player>.Instance.playerStandupHandler += this.PlayerStandup;
        Singleton<ActionBoardManager>.Instance.cancelSelectAutoActionHandler += this.CancleSelectAutoAction;

        // The manager raises this before re-running its own Init, so the board is hidden and reset
        // before any rebuilt prompt arrives.
        Singleton<ActionBoardManager>.Instance.reloadActionBoard += this.ReloadRoom;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Quick-bet choices from the manager become an added bet on the manual buttons.
    /// </summary>
    public void TouchQuickBet(ulong betValue) {
        this.AddBetValue(betValue);
    }

    /// <summary>
    /// Raised by the manager from RequestChipIn, where autoType still holds any queued action, and
    /// at the end of DoAutoAction, where autoType has already been cleared, so the raise view is
    /// hidden here only in the first case with a queued action.
    /// </summary>
    public void AutoChipin(Config.ChipInType type) {
        if (Singleton<ActionBoardManager>.Instance.autoType != Config.AutoChipInType.kAutoChipInTypeNull) {
            this.HideRaiseView(true);
        }
        this.SetDefaultStatus();
    }

    /// <summary>
    /// Raised for every player's chip-in packet. A fold by this player hides the board and the
    /// show-hand card; any chip-in while seated closes the raise view.
    /// </summary>
    public void PlayerChipin(Config.ChipInType type, uint userId) {
        if (type == Config.ChipInType.kChipInTypeFold && Singleton<Player>.Instance.IsMe(userId)) {
            this.HideActionBoard(true);
            if (this.showHandCardController != null) {
                this.showHandCardController.gameObject.SetActive(false);
            }
            this.SetDefaultStatus();
        }
        if (Singleton<Player>.Instance.IsSitdown) {
            this.HideRaiseView(true);
        }
    }

    /// <summary>
    /// In the packet and game-begin paths the manager runs its RefreshActionBoard before raising
    /// this, so autoType and autoCallValue already reflect the new prompt; in the manager's Init
    /// this event comes first. The board is reshown, then hidden again for action type code 7.
    /// </summary>
    public void ActionBoardChanged(Model.ActionInfo info) {
        if (!Singleton<Player>.Instance.IsSitdown) {
            return;
        }

        this.HideRaiseView(true);
        this.HideActionBoard(false);

        if (info.avInfo.playerActionType == 7) {// 全下
            this.HideActionBoard(true);
        }

        // A full refresh happens only when no auto action is queued; with one queued, the auto and
        // default groups are refreshed below without changing which groups are active.
        if (Singleton<ActionBoardManager>.Instance.autoType == Config.AutoChipInType.kAutoChipInTypeNull) {
            this.RefreshActionBoard(info.avInfo, info.autoCallMoney);
        }

        // Uses the manager's stored autoCallValue rather than info.autoCallMoney, because for a
        // WaitCall prompt the manager has capped that value at the player's bankroll.
        this.RefreshAutoActionBoard((Config.BoardActionType)info.avInfo.playerActionType, Singleton<ActionBoardManager>.Instance.autoCallValue);
    }

    /// <summary>
    /// Only acts when the board object is active; an inactive board is left as it is.
    /// </summary>
    public void PlayerStandup(bool standup) {
        if (standup && this.gameObject.activeSelf) {
            this.ResetToDefault();
            this.HideActionBoard(true);
        }
    }

    public void EnterRoom() {
    }

    /// <summary>
    /// Resets all three groups, but only for a seated player.
    /// </summary>
    public void SetDefaultStatus() {
        if (Singleton<Player>.Instance.IsSitdown) {
            this.ResetToDefault();
        }
    }

    /// <summary>
    /// Check, Call, Fold and Allin show only the manual buttons; WaitCall and Wait show default and
    /// auto; Null shows only default. Unlisted codes leave visibility unchanged. All three groups
    /// then receive the data even when hidden, so they are current when shown later.
    /// </summary>
    public void RefreshActionBoard(Model.ActionValueInfo info, uint autoCallValue) {
        Log.PrintLog("ActionType:" + (Config.BoardActionType)info.playerActionType);
        switch ((Config.BoardActionType)info.playerActionType) {
            case Config.BoardActionType.kBoardActionTypeCheck:
                this.defaultButtonsController.gameObject.SetActive(false);
                this.autoButtonsController.gameObject.SetActive(false);
                this.manualButtonsController.gameObject.SetActive(true);
                break;
            case Config.BoardActionType.kBoardActionTypeCall:
				this.defaultButtonsController.gameObject.SetActive(false);
                this.autoButtonsController.gameObject.SetActive(false);
                this.manualButtonsController.gameObject.SetActive(true);
                break;
            case Config.BoardActionType.kBoardActionTypeFold:
				this.defaultButtonsController.gameObject.SetActive(false);
                this.autoButtonsController.gameObject.SetActive(false);
                this.manualButtonsController.gameObject.SetActive(true);
                break;
            case Config.BoardActionType.kBoardActionTypeAllin:
				this.defaultButtonsController.gameObject.SetActive(false);
                this.autoButtonsController.gameObject.SetActive(false);
                this.manualButtonsController.gameObject.SetActive(true);
                break;
            case Config.BoardActionType.kBoardActionTypeWaitCall:
                this.defaultButtonsController.gameObject.SetActive(true);
                this.autoButtonsController.gameObject.SetActive(true);
                this.manualButtonsController.gameObject.SetActive(false);
                break;
            case Config.BoardActionType.kBoardActionTypeWait:
                this.defaultButtonsController.gameObject.SetActive(true);
                this.autoButtonsController.gameObject.SetActive(true);
                this.manualButtonsController.gameObject.SetActive(false);
                break;
            case Config.BoardActionType.kBoardActionTypeNull:
                this.defaultButtonsController.gameObject.SetActive(true);
                this.autoButtonsController.gameObject.SetActive(false);
                this.manualButtonsController.gameObject.SetActive(false);
                break;
        }
        this.defaultButtonsController.RefreshActionBoard(info, autoCallValue);
        this.autoButtonsController.RefreshAutoActionBoard((Config.BoardActionType)info.playerActionType, autoCallValue);
        this.manualButtonsController.RefreshActionBoard(info);
    }

    /// <summary>
    /// Hiding first resets the buttons through SetDefaultStatus, so a later show starts from the
    /// default layout; showing does not reset.
    /// </summary>
    public void HideActionBoard(bool hide) {
        if (hide) {
			this.SetDefaultStatus();
        }
        this.gameObject.SetActive(!hide);
    }

    /// <summary>
    /// The default group is fed the manager's stored action values rather than a parameter, so it
    /// follows whatever actionInfo the manager last received.
    /// </summary>
    public void RefreshAutoActionBoard(Config.BoardActionType type, uint autoCallValue) {
        if (this.autoButtonsController != null) {
            this.autoButtonsController.RefreshAutoActionBoard(type, autoCallValue);
        }
        if (this.defaultButtonsController != null) {
			this.defaultButtonsController.RefreshActionBoard(Singleton<ActionBoardManager>.Instance.actionInfo.avInfo, autoCallValue);
        }
    }

    /// <summary>
    /// Unlike SetDefaultStatus, this resets whether or not the player is seated.
    /// </summary>
    private void ResetToDefault() {
        this.defaultButtonsController.SetDefaultButtons();
        this.manualButtonsController.SetDefaultButtons();
        this.autoButtonsController.SetDefaultButtons();
    }

    /// <summary>
    /// Maps a touched default button to an auto action; a touch type not listed leaves
    /// kAutoChipInTypeNull and so clears an earlier choice. The board then switches to the waiting
    /// layout and refreshes as WaitCall, e.g. touching Call with autoCallValue 200 queues an auto
    /// call and shows the auto group for 200.
    /// </summary>
    public void TouchDefaultActionButton(TouchDefaultActionButtonType type) {
        Log.PrintLog("TouchDefaultActionButtonType:" + type);
        Config.AutoChipInType autoType = Config.AutoChipInType.kAutoChipInTypeNull;
        switch (type) {
            case TouchDefaultActionButtonType.kTouchDefaultActionButtonTypeCheck:
                autoType = Config.AutoChipInType.kAutoChipInTypeCheck; 
                break;
            case TouchDefaultActionButtonType.kTouchDefaultActionButtonTypeFold:
                autoType = Config.AutoChipInType.kAutoChipInTypeFold;
                break;
            case TouchDefaultActionButtonType.kTouchDefaultActionButtonTypeCall:
                autoType = Config.AutoChipInType.kAutoChipInTypeCall; 
                break;
            case TouchDefaultActionButtonType.kTouchDefaultActionButtonTypeCallAny:
                autoType = Config.AutoChipInType.kAutoChipInTypeCallAny;
                break;
            case TouchDefaultActionButtonType.kTouchDefaultActionButtonTypeCheckOrFold:
                autoType = Config.AutoChipInType.kAutoChipInTypeCheckOrFold;
                break;
        }
        this.defaultButtonsController.gameObject.SetActive(true);
        this.autoButtonsController.gameObject.SetActive(true);
        this.manualButtonsController.gameObject.SetActive(false);
        // The manager reads this on the next prompt: its RefreshActionBoard may downgrade or clear
        // it, and DoAutoAction turns it into a chip-in request.
        Singleton<ActionBoardManager>.Instance.autoType = autoType;
       RefreshAutoActionBoard(Config.BoardActionType.kBoardActionTypeWaitCall, Singleton<ActionBoardManager>.Instance.autoCallValue);
    }

    public void AddBetValue(ulong betValue) {
        if (this.manualButtonsController != null) {
            this.manualButtonsController.AddBetValue(betValue);
        }
    }

    /// <summary>
    /// Clears the queued action in the manager first, then resets the manual and auto groups; the
    /// default group gets CancelAuto instead of SetDefaultButtons.
    /// </summary>
    public void CancleSelectAutoAction() {
        Singleton<ActionBoardManager>.Instance.autoType = Config.AutoChipInType.kAutoChipInTypeNull;
        if (this.defaultButtonsController != null) {
            this.defaultButtonsController.CancelAuto();
        }
        this.manualButtonsController.SetDefaultButtons();
        this.autoButtonsController.SetDefaultButtons();
        this.HideRaiseView(true);
    }
    public void HideRaiseView(bool hide) {
        this.manualButtonsController.HideRaiseView(hide);
    }

    /// <summary>
    /// Showing brings up the board and the show-hand card but hides the default group; hiding hides
    /// both, and HideActionBoard(!show) resets again on that path.
    /// </summary>
    private void ShowHandStatusChange(bool show) {
        this.SetDefaultStatus();
        this.HideActionBoard(!show);
        if (show) {
            this.defaultButtonsController.gameObject.SetActive(false);
        }
        this.showHandCardController.gameObject.SetActive(show);
    }
    
    /// <summary>
    /// CompareCard, NoStart and Over each reset and hide the board; other states are ignored here.
    /// </summary>
    private void GameStateChange(GameState gameState) {
        switch(gameState) {
            case GameState.CompareCard:
                this.SetDefaultStatus();
                this.HideActionBoard(true);
                break;
            case GameState.NoStart:
                this.SetDefaultStatus();
                this.HideActionBoard(true);
                break;
            case GameState.Over:
                this.SetDefaultStatus();
                this.HideActionBoard(true);
                break;
        }
    }

    /// <summary>
    /// Resets even when the player is not seated, because ResetToDefault skips the seated check
    /// that the reset inside HideActionBoard has.
    /// </summary>
    private void ReloadRoom() {
        this.HideActionBoard(true);
        this.ResetToDefault();
    }

	/// <summary>
	/// Removes every handler added in Init, so the singletons stop calling into this component once
	/// it is destroyed.
	/// </summary>
	void OnDestroy() {
        this.defaultButtonsController.touchDefaultActionButtonHandler -= this.TouchDefaultActionButton;
        Singleton<ActionBoardManager>.Instance.showHandStatusChangeHandler -= this.ShowHandStatusChange;
        Singleton<RoomManager>.Instance.gameStateChangeHandler -= this.GameStateChange;
        Singleton<Player>.Instance.playerStandupHandler -= this.PlayerStandup;
        Singleton<ActionBoardManager>.Instance.actionBoardChangedHandler -= this.ActionBoardChanged;
        Singleton<ActionBoardManager>.Instance.autoChipinHandler -= this.AutoChipin;
        Singleton<ActionBoardManager>.Instance.playerChipinHandler -= this.PlayerChipin;
        Singleton<ActionBoardManager>.Instance.touchQuickBetHandler -= this.TouchQuickBet;
        Singleton<ActionBoardManager>.Instance.cancelSelectAutoActionHandler -= this.CancleSelectAutoAction;

        Singleton<ActionBoardManager>.Instance.reloadActionBoard -= this.ReloadRoom;
    }
}
