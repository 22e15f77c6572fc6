/*
 * Wires the five pre-select buttons so that a click reports its action type through
 * touchDefaultActionButtonHandler. Which buttons show depends on whether a call amount is pending.
 * RefreshActionBoard does the switching, SetDefaultButtons shows the no-call set, and CancelAuto
 * shows the set for ActionBoardManager's current autoCallValue.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 没轮到我时预选的动作：看牌、弃牌、跟注、跟任何注、看牌或弃牌
/// </summary>
public class DefaultButtonsController : MonoBehaviour
{
    [SerializeField] private Button checkButton;
    [SerializeField] private Button foldButton;
    [SerializeField] private Button callButton;
    [SerializeField] private Button callAnyButton;
    [SerializeField] private Button checkOrFoldButton;
    [SerializeField] private Text callText;

    /// <summary>
    /// Set by the owner; a click made while no handler is set does nothing.
    /// </summary>
    public Action<TouchDefaultActionButtonType> touchDefaultActionButtonHandler;

    void Awake()
    {
        Bind(checkButton, TouchDefaultActionButtonType.kTouchDefaultActionButtonTypeCheck);
        Bind(foldButton, TouchDefaultActionButtonType.kTouchDefaultActionButtonTypeFold);
        Bind(callButton, TouchDefaultActionButtonType.kTouchDefaultActionButtonTypeCall);
        Bind(callAnyButton, TouchDefaultActionButtonType.kTouchDefaultActionButtonTypeCallAny);
        Bind(checkOrFoldButton, TouchDefaultActionButtonType.kTouchDefaultActionButtonTypeCheckOrFold);
    }

    private void Bind(Button button, TouchDefaultActionButtonType type)
    {
        if (button != null)
        {
            // The lambda captures type, so each button reports its own action.
            button.onClick.AddListener(() =>
            {
                if (touchDefaultActionButtonHandler != null)
                {
                    touchDefaultActionButtonHandler(type);
                }
            });
        }
    }

    private static void Show(Button button, bool show)
    {
        if (button != null)
        {
            button.gameObject.SetActive(show);
        }
    }

    /// <summary>
    /// 有注要跟时：跟注、跟任何注、弃牌；否则：看牌、看牌或弃牌、跟任何注
    /// </summary>
    public void RefreshActionBoard(Model.ActionValueInfo info, uint autoCallValue)
    {
        // Any positive amount counts as a call. For example, 500 shows call and fold with the
        // formatted amount in callText, while 0 shows check and check-or-fold with empty text.
        bool haveCall = autoCallValue > 0;
        Show(callButton, haveCall);
        Show(foldButton, haveCall);
        Show(checkButton, !haveCall);
        Show(checkOrFoldButton, !haveCall);
        Show(callAnyButton, true);
        if (callText != null)
        {
            callText.text = haveCall ? NumberFormatter.ValueToStringIntKMB(autoCallValue, true) : string.Empty;
        }
    }

    public void SetDefaultButtons()
    {
        RefreshActionBoard(null, 0);
    }

    public void CancelAuto()
    {
        RefreshActionBoard(null, Singleton<ActionBoardManager>.Instance.autoCallValue);
    }
}
