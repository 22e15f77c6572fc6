/*
 * Places the table's pieces on an ellipse turned so the local player's seat sits at the bottom,
 * and runs the end of each hand. Each GameOver overload stores its result, collects the table
 * bets, fires RoomEventSystem handlers for the showdown effects, settles every player's bankroll
 * and winnings, and zeroes the pot in RoomDataCenter. GameBegin drops the last result,
 * GameRoundOverClearTable resets round data for the next hand, and Clear resets the seat and
 * result state. SelfSitdown has to run when the local player sits, or positions stay turned to
 * seat 0.
 */
using UnityEngine;
using Model;

/// <summary>
/// 牌桌布局：座位、下注、手牌、庄家标志的位置（自己坐下后自己的座位转到下方），
/// 以及一手牌结束时的比牌结果和结算表现
/// </summary>
public class RoomLayoutManager : Singleton<RoomLayoutManager>
{
    public CompareCardTypeInfo compareCardTypeInfo;
    public DiscompareCardTypeInfo discompareCardTypeInfo;
    public bool isCompareCard;
    /// <summary>
    /// Seat drawn at the bottom; 0 until SelfSitdown changes it.
    /// </summary>
    private byte selfSeatNo;

    private Vector2 GetPosition(byte seatNo, byte maxPlayers, float scale, float offsetX)
    {
        if (maxPlayers == 0)
        {
            return Vector2.zero;
        }
        // Example: with 9 seats and self at seat 3, seat 1 gives (1 - 3 + 9) % 9 = 7 places
        // around; adding maxPlayers first keeps the result from going negative.
        int place = (seatNo - selfSeatNo + maxPlayers) % maxPlayers;
        // Place 0 is at minus pi/2, the bottom of the ellipse, and each further place moves
        // counterclockwise by an equal share of the circle; with 4 seats, place 1 lies at angle 0,
        // to the right.
        double angle = -System.Math.PI / 2 + place * 2 * System.Math.PI / maxPlayers;
        // The ellipse has radii 450 by 250 times scale, and offsetX shifts x only; bets at scale
        // 0.6 sit on a 270 by 150 ellipse inside the seats.
        return new Vector2((float)System.Math.Cos(angle) * 450f * scale + offsetX, (float)System.Math.Sin(angle) * 250f * scale);
    }

    public Vector2 GetSeatPosition(byte seatNo, byte maxPlayers)
    {
        return GetPosition(seatNo, maxPlayers, 1f, 0f);
    }

    public Vector2 GetBetPosition(byte seatNo, byte maxPlayers)
    {
        return GetPosition(seatNo, maxPlayers, 0.6f, 0f);
    }

    public Vector2 GetHandPokerPosition(byte seatNo, byte maxPlayers)
    {
        return GetPosition(seatNo, maxPlayers, 1f, 50f);
    }

    public Vector2 GetMakersPosition(byte seatNo, byte maxPlayers)
    {
        return GetPosition(seatNo, maxPlayers, 0.75f, 60f);
    }

    public void SelfSitdown(byte seatNo, byte maxPlayers)
    {
        // Sitting again in the current seat, or with a seat number of maxPlayers or more, changes
        // nothing and skips the layer update.
        if (selfSeatNo == seatNo || seatNo >= maxPlayers)
        {
            return;
        }
        selfSeatNo = seatNo;
        LayerController.SelfSitdownLayers();
    }

    public void GameBegin(GameBeginInfo gInfo)
    {
        compareCardTypeInfo = null;
        discompareCardTypeInfo = null;
    }

    public void PlayerChipIn(PlayerChipInInfo chipinInfo)
    {
        if (Singleton<RoomEventSystem>.Instance.showChipInHandler != null)
        {
            Singleton<RoomEventSystem>.Instance.showChipInHandler(chipinInfo);
        }
    }

    public void GameOver(CompareCardTypeInfo info)
    {
        // Records a compared result for later readers and clears the other kind, so only one
        // result is held at a time.
        isCompareCard = true;
        compareCardTypeInfo = info;
        discompareCardTypeInfo = null;
        RoomEventSystem events = Singleton<RoomEventSystem>.Instance;
        CollectTableBets();
        if (events.showAllBottomPokersDarkHandler != null)
        {
            events.showAllBottomPokersDarkHandler();
        }
        // Becomes true when any loser gains experience, and is reported once after the loop.
        bool loserWillAddExp = false;
        foreach (CompareCardTypePlayerInfo player in info.players)
        {
            // Every player's bottom cards are shown; the winner effects that follow run only for
            // players that IsWiner accepts.
            if (events.showBottomPokersHandler != null)
            {
                events.showBottomPokersHandler(player);
            }
            if (!CompareCardTypePlayerInfo.IsWiner(player))
            {
                loserWillAddExp |= player.addExp > 0;
                continue;
            }
            if (events.showWinerHandPokersHandler != null)
            {
                events.showWinerHandPokersHandler(player, player.highLightPokers);
            }
            if (events.showPlayerWinEffectHandler != null)
            {
                events.showPlayerWinEffectHandler(player);
            }
            if (events.showPlayerWinHandler != null)
            {
                events.showPlayerWinHandler(player.userId, player.cardType);
            }
            if (events.showWinCardTypeHandler != null)
            {
                events.showWinCardTypeHandler(player.cardType);
            }
            // The full-screen win is shown only when the winner is the local player.
            if (Singleton<Player>.Instance.IsMe(player.userId) && events.showSelfWinFullScreenHandler != null)
            {
                events.showSelfWinFullScreenHandler(player.cardType);
            }
        }
        if (events.loserWillAddExpHandler != null)
        {
            events.loserWillAddExpHandler(loserWillAddExp);
        }
        // Settlement runs in a second pass, after every player's showdown effects have fired.
        foreach (CompareCardTypePlayerInfo player in info.players)
        {
            SettlePlayer(player.userId, player.seatNo, player.bankRoll, player.winChips, player.addExp);
        }
        // The pot is zeroed after settlement in both overloads.
        Singleton<RoomDataCenter>.Instance.pools.willChangeToValue = 0;
    }

    public void GameOver(DiscompareCardTypeInfo info)
    {
        isCompareCard = false;
        discompareCardTypeInfo = info;
        compareCardTypeInfo = null;
        RoomEventSystem events = Singleton<RoomEventSystem>.Instance;
        CollectTableBets();
        bool loserWillAddExp = false;
        foreach (DiscompareCardTypePlayerInfo player in info.players)
        {
            // Without a comparison, a loser is anyone whose id differs from winnerId.
            loserWillAddExp |= player.userId != info.winnerId && player.addExp > 0;
        }
        if (events.loserWillAddExpHandler != null)
        {
            events.loserWillAddExpHandler(loserWillAddExp);
        }
        foreach (DiscompareCardTypePlayerInfo player in info.players)
        {
            SettlePlayer(player.userId, player.seatNo, player.bankRoll, player.winChips, player.addExp);
        }
        Singleton<RoomDataCenter>.Instance.pools.willChangeToValue = 0;
        // 不比牌赢了，可以亮出手牌
        if (Singleton<Player>.Instance.IsMe(info.winnerId) && Singleton<RoomDataCenter>.Instance.handCards.cardFlag == 1)
        {
            Singleton<ActionBoardManager>.Instance.ShowHand = true;
        }
    }

    /// <summary>
    /// Shared by both GameOver overloads: timers stop, the collect sound plays, the bet objects
    /// reset, then the recorded bets are cleared so the data matches the emptied table.
    /// </summary>
    private void CollectTableBets()
    {
        RoomEventSystem events = Singleton<RoomEventSystem>.Instance;
        if (events.stopAllTimerHandler != null)
        {
            events.stopAllTimerHandler();
        }
        if (events.playCollectTableBetsAudioHandler != null)
        {
            events.playCollectTableBetsAudioHandler();
        }
        if (events.resetAllBetsHandler != null)
        {
            events.resetAllBetsHandler();
        }
        Singleton<RoomDataCenter>.Instance.bets.betData.Clear();
    }

    /// <summary>
    /// 结算：更新玩家桌上的筹码，赢家收到底池
    /// </summary>
    private void SettlePlayer(uint userId, byte seatNo, uint bankRoll, ulong winChips, int addExp)
    {
        PlayerStatusInfo status = Singleton<RoomDataCenter>.Instance.players.GetPlayerStatusInfo(userId);
        if (status != null)
        {
            status.BankRoll = bankRoll;
        }
        // The bankroll is updated even when nothing is won; the flying-chips effect runs only for
        // a nonzero win with a handler set.
        if (winChips == 0 || Singleton<RoomEventSystem>.Instance.fromPotToPlayerHandler == null)
        {
            return;
        }
        // The FlyPot carries seat, user, experience and chips to the handler; Object.Destroy
        // removes it at the end of the frame, so a handler must not keep it past that.
        GameObject potObject = new GameObject("FlyPot");
        FlyPot pot = potObject.AddComponent<FlyPot>();
        pot.seatNo = seatNo;
        pot.userId = userId;
        pot.addExp = addExp;
        pot.chipValue = winChips;
        Singleton<RoomEventSystem>.Instance.fromPotToPlayerHandler(pot);
        Object.Destroy(potObject);
    }

    public void GameRoundOverClearTable()
    {
        isCompareCard = false;
        // State 0 ends the round; the board cards, bets and hand flag are reset, while the card
        // values themselves are left as they are.
        Singleton<RoomDataCenter>.Instance.state.Value = 0;
        Singleton<RoomDataCenter>.Instance.pokers.publicPokers = new byte[5];
        Singleton<RoomDataCenter>.Instance.bets.betData.Clear();
        Singleton<RoomDataCenter>.Instance.handCards.cardFlag = 0;
    }

    public void Clear()
    {
        // Seat 0 returns to the bottom until the next SelfSitdown.
        selfSeatNo = 0;
        isCompareCard = false;
        compareCardTypeInfo = null;
        discompareCardTypeInfo = null;
    }
}
