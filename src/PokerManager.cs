/*
 * Resets the 3D board of the table, both when a new hand is dealt and when the table is cleared.
 * The board controller is found in the scene on first use and kept; Clear drops it so the next
 * reset searches the scene again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 发牌和清理牌桌上的公共牌
/// </summary>
public class PokerManager : Singleton<PokerManager>
{
    /// <summary>
    /// Found lazily by ClearTable; null until then or after Clear.
    /// </summary>
    private Card3DController board;

    public void Deal(List<Model.PlayerStatusInfo> playersStatus, byte card1, byte card2)
    {
        ClearTable(false);
    }

    public void ClearTable(bool gameOver)
    {
        if (board == null)
        {
            // The search runs only while no board is held, so a board missing from the scene is
            // looked for again on each call.
            board = Object.FindObjectOfType<Card3DController>();
        }
        if (board != null)
        {
            board.Reset();
        }
    }

    public void Clear()
    {
        board = null;
    }
}
