/*
 * Shows a winner's hand name in a Text; with no Text assigned, refreshing does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 赢家的牌型
/// </summary>
public class WinerPokerTypeController : MonoBehaviour
{
    [SerializeField] private Text pokerTypeText;

    public void RefreshPokerType(string pokerTypeString)
    {
        if (pokerTypeText != null)
        {
            pokerTypeText.text = pokerTypeString;
        }
    }
}
