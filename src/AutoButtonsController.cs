/*
 * Shows the pre-selected auto action from ActionBoardManager and lets the player cancel it through
 * that manager's handler.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 已预选的动作：显示选中的动作，点击取消
/// </summary>
public class AutoButtonsController : MonoBehaviour
{
    [SerializeField] private Button cancelButton;
    [SerializeField] private Text selectedText;

    void Awake()
    {
        if (cancelButton != null)
        {
            // The handler is looked up on each click, so a handler set later is still used.
            cancelButton.onClick.AddListener(() =>
            {
                if (Singleton<ActionBoardManager>.Instance.cancelSelectAutoActionHandler != null)
                {
                    Singleton<ActionBoardManager>.Instance.cancelSelectAutoActionHandler();
                }
            });
        }
    }

    public void RefreshAutoActionBoard(Config.BoardActionType type, uint autoCallValue)
    {
        // The display comes from autoType: the cancel button shows only while an auto action is
        // set, and the text is the enum name, or empty for none.
        Config.AutoChipInType autoType = Singleton<ActionBoardManager>.Instance.autoType;
        if (cancelButton != null)
        {
            cancelButton.gameObject.SetActive(autoType != Config.AutoChipInType.kAutoChipInTypeNull);
        }
        if (selectedText != null)
        {
            selectedText.text = autoType == Config.AutoChipInType.kAutoChipInTypeNull ? string.Empty : autoType.ToString();
        }
    }

    public void SetDefaultButtons()
    {
        RefreshAutoActionBoard(Config.BoardActionType.kBoardActionTypeNull, 0);
    }
}
