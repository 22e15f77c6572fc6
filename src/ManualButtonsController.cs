/*
 * Drives the player's action buttons on their turn. Awake wires fold, check, call and all-in
 * straight to ActionBoardManager.RequestChipIn, and wires the raise button to TouchRaise.
 * RefreshActionBoard stores the server's ActionValueInfo, picks the visible buttons from its
 * playerActionType, and resets the pending raise to the minimum. AddBetValue sets the raise amount
 * within that info's range, and TouchRaise sends it. SetDefaultButtons sets the raise to zero and
 * hides the raise panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 轮到我时的动作：弃牌、看牌或跟注、加注（加注面板）、全下
/// </summary>
public class ManualButtonsController : MonoBehaviour
{
    [SerializeField] private Button foldButton;
    [SerializeField] private Button checkButton;
    [SerializeField] private Button callButton;
    [SerializeField] private Button raiseButton;
    [SerializeField] private Button allinButton;
    [SerializeField] private GameObject raiseView;
    [SerializeField] private Text raiseText;

    private Model.ActionValueInfo info;
    private ulong raiseValue;

    void Awake()
    {
        Bind(foldButton, () => Singleton<ActionBoardManager>.Instance.RequestChipIn(Config.ChipInType.kChipInTypeFold));
        Bind(checkButton, () => Singleton<ActionBoardManager>.Instance.RequestChipIn(Config.ChipInType.kChipInTypeCheck));
        Bind(callButton, () => Singleton<ActionBoardManager>.Instance.RequestChipIn(Config.ChipInType.kChipInTypeCall));
        Bind(allinButton, () => Singleton<ActionBoardManager>.Instance.RequestChipIn(Config.ChipInType.kChipInTypeAllin));
        Bind(raiseButton, TouchRaise);
    }

    /// <summary>
    /// A button not assigned in the inspector is skipped instead of throwing. Show below follows
    /// the same rule.
    /// </summary>
    private static void Bind(Button button, UnityEngine.Events.UnityAction action)
    {
        if (button != null)
        {
            button.onClick.AddListener(action);
        }
    }

    private static void Show(Button button, bool show)
    {
        if (button != null)
        {
            button.gameObject.SetActive(show);
        }
    }

    public void RefreshActionBoard(Model.ActionValueInfo info)
    {
        this.info = info;
        Config.BoardActionType type = (Config.BoardActionType)info.playerActionType;
        // Raising is offered only when the action type is check or call and the maximum raise is
        // above 0. A raiseMaxValue of 0 hides the raise button.
        bool canRaise = (type == Config.BoardActionType.kBoardActionTypeCheck || type == Config.BoardActionType.kBoardActionTypeCall) && info.raiseMaxValue > 0;
        // Fold is shown for every action type.
        Show(foldButton, true);
        Show(checkButton, type == Config.BoardActionType.kBoardActionTypeCheck);
        // Call shows for the call, fold and all-in types alike. All-in shows only for the all-in
        // type.
        Show(callButton, type == Config.BoardActionType.kBoardActionTypeCall || type == Config.BoardActionType.kBoardActionTypeFold || type == Config.BoardActionType.kBoardActionTypeAllin);
        Show(raiseButton, canRaise);
        Show(allinButton, type == Config.BoardActionType.kBoardActionTypeAllin);
        // Each refresh starts the raise at raiseMinValue, so an amount chosen on an earlier turn
        // is not carried over.
        raiseValue = info.raiseMinValue;
        RefreshRaiseText();
    }

    /// <summary>
    /// 第一次点击打开加注面板，再次点击以选定的值加注
    /// </summary>
    private void TouchRaise()
    {
        // While the panel is hidden, the first press only opens it and sends nothing. With no
        // raiseView assigned, every press sends at once.
        if (raiseView != null && !raiseView.activeSelf)
        {
            HideRaiseView(false);
            return;
        }
        ActionBoardManager manager = Singleton<ActionBoardManager>.Instance;
        // When IsAllIn accepts the chosen amount, the request goes out as all-in instead of a
        // raise.
        if (manager.IsAllIn(raiseValue))
        {
            manager.RequestChipIn(Config.ChipInType.kChipInTypeAllin);
            return;
        }
        // chipInValue is set before RequestChipIn, so the amount is in place when the raise
        // request is made.
        manager.chipInValue = (uint)raiseValue;
        manager.RequestChipIn(Config.ChipInType.kChipInTypeRaise);
    }

    public void AddBetValue(ulong betValue)
    {
        // Setting a bet value also opens the raise panel.
        HideRaiseView(false);
        raiseValue = betValue;
        if (info != null)
        {
            // Clamps the value to the range from raiseMinValue to raiseMaxValue. With min 200 and
            // max 1000, a bet of 50 becomes 200 and 5000 becomes 1000. Before the first
            // RefreshActionBoard, info is null and the value is kept as given.
            raiseValue = System.Math.Max(info.raiseMinValue, System.Math.Min(info.raiseMaxValue, raiseValue));
        }
        RefreshRaiseText();
    }

    private void RefreshRaiseText()
    {
        if (raiseText != null)
        {
            raiseText.text = NumberFormatter.ValueToStringIntKMB((uint)raiseValue, true);
        }
    }

    public void HideRaiseView(bool hide)
    {
        if (raiseView != null)
        {
            raiseView.SetActive(!hide);
        }
    }

    public void SetDefaultButtons()
    {
        raiseValue = 0;
        // With the panel hidden, the next raise press reopens it before anything is sent.
        HideRaiseView(true);
    }
}
