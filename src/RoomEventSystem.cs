/*
 * A hub of delegate fields that other code assigns and that managers call to drive the table's
 * views. Each Send or Show method checks its handlers for null before calling them, so an event
 * with no subscriber does nothing, and SendPlayerBetValueOnTableEvent returns 0 then. Every field
 * is a single delegate that can be overwritten or combined; for a Func holding several, only the
 * last return value comes back. Two methods change data rather than only forwarding: the same-room
 * chip transfer calls a handler only when both players share the room, and the dealer tip updates
 * a bankroll in RoomDataCenter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 房间事件：牌桌各层订阅的事件和触发它们的方法
/// </summary>
public class RoomEventSystem : Singleton<RoomEventSystem>
{
    public Action reloadRoomHandler;
    public Action<Model.PlayerChipInInfo> showChipInHandler;
    public Action resetAllPlayerStatusHandler;
    public Action resetAllAddExpFlagHandler;
    public Action stopAllTimerHandler;
    public Action<Model.CompareCardTypePlayerInfo> showPlayerWinEffectHandler;
    public Action<bool> loserWillAddExpHandler;
    public Action<uint, uint> playerBuyGiftHandler;
    public Action playCollectTableBetsAudioHandler;
    public Func<byte, byte, bool> chatMessageIsLeftHandler;
    public Action<FlyPot> fromPotToPlayerHandler;
    public Action<uint, byte> showPlayerWinHandler;
    public Action<GameObject> playerGetFlyPokerHandler;
    public Action<ulong, uint> recvSendChipsHandler;
    public Action<ulong, ulong, uint> synSendChipsHandler;
    public Action<Model.CompareCardTypePlayerInfo> showBottomPokersHandler;
    public Action showAllBottomPokersDarkHandler;
    public Action<Model.CompareCardTypePlayerInfo, int> showWinerHandPokersHandler;
    public Action<byte> showSelfWinFullScreenHandler;
    public Action championshipLastWinnerHandler;
    public Action<byte> showSitAndGoPopPlayerEffectHandler;
    public Func<byte, GameObject> getHandPokersHandler;
    public Action<byte, bool> hideHandPokersHandler;
    public Action<GameObject, bool> hideHandPokersObjectHandler;
    public Action<bool> hideAllHandPokersHandler;
    public Action<byte> showWinCardTypeHandler;
    public Action showEnvelopeHandler;
    public Func<byte, ulong> playerBetValueOnTableHandler;
    public Func<List<GameObject>> getDisactiveBetsHandler;
    public Func<List<GameObject>> getActiveBetsHandler;
    public Action<Bet> betFromPlayerToTableHandler;
    public Action<bool> hideAllHandBetsHandler;
    public Action resetAllBetsHandler;
    public Func<bool> isQuickBetShowHandler;

    public void SendReloadRoomEvent()
    {
        if (reloadRoomHandler != null)
        {
            reloadRoomHandler();
        }
    }

    /// <summary>
    /// The argument is not read; a new hand resets player statuses first and then the add-exp
    /// flags.
    /// </summary>
    public void SendGameBeginEvent(object objectStruct)
    {
        if (resetAllPlayerStatusHandler != null)
        {
            resetAllPlayerStatusHandler();
        }
        if (resetAllAddExpFlagHandler != null)
        {
            resetAllAddExpFlagHandler();
        }
    }

    /// <summary>
    /// Clears the table in a set order: timers stop, bets reset, every hand's cards are hidden,
    /// then player statuses reset.
    /// </summary>
    public void SendGameOverClearTableEvent()
    {
        if (stopAllTimerHandler != null)
        {
            stopAllTimerHandler();
        }
        if (resetAllBetsHandler != null)
        {
            resetAllBetsHandler();
        }
        if (hideAllHandPokersHandler != null)
        {
            hideAllHandPokersHandler(true);
        }
        if (resetAllPlayerStatusHandler != null)
        {
            resetAllPlayerStatusHandler();
        }
    }

    /// <summary>
    /// Returns 0 when no handler is set, which a caller cannot tell apart from a real zero bet.
    /// </summary>
    public ulong SendPlayerBetValueOnTableEvent(byte seatNo)
    {
        if (playerBetValueOnTableHandler != null)
        {
            return playerBetValueOnTableHandler(seatNo);
        }
        return 0;
    }

    public void SendHideHandPokersObjectEvent(GameObject obj, bool hide)
    {
        if (hideHandPokersObjectHandler != null)
        {
            hideHandPokersObjectHandler(obj, hide);
        }
    }

    public void SendPlayerGetFlyPokerEvent(GameObject flyPokerObj)
    {
        if (playerGetFlyPokerHandler != null)
        {
            playerGetFlyPokerHandler(flyPokerObj);
        }
    }

    public void HidePlayerHandPokers(byte seatNo, bool hide)
    {
        if (hideHandPokersHandler != null)
        {
            hideHandPokersHandler(seatNo, hide);
        }
    }

    public void ShowSitAndGoEffect(byte seatNo)
    {
        if (showSitAndGoPopPlayerEffectHandler != null)
        {
            showSitAndGoPopPlayerEffectHandler(seatNo);
        }
    }

    /// <summary>
    /// 同房间送筹码：收到的玩家桌上筹码更新
    /// </summary>
    public void SendSendChipToPlayerEvent(Model.SendChipInfo sendChipInfo)
    {
        // A transfer to a player in another room (inTheSameRoom of 0) is not shown at this table.
        if (sendChipInfo.inTheSameRoom == 0)
        {
            return;
        }
        if (synSendChipsHandler != null)
        {
            // Passes the receiver's current money, the amount that went through and the receiver's
            // id, in that order.
            synSendChipsHandler(sendChipInfo.currMoneyReceiver, sendChipInfo.successMoney, sendChipInfo.receiverId);
        }
    }

    /// <summary>
    /// 给荷官小费：从玩家桌上的筹码中扣除
    /// </summary>
    public void ShowPlayerDealerChip(Model.DealerTipInfo info)
    {
        Model.PlayerStatusInfo player = Singleton<RoomDataCenter>.Instance.players.GetPlayerStatusInfo(info.userId);
        // The tip is taken only when the player is known and can cover it; a larger tip leaves the
        // bankroll as it is, so it never goes below zero.
        if (player != null && player.BankRoll >= info.tipAmount)
        {
            player.BankRoll -= info.tipAmount;
        }
    }
}
