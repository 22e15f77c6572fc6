/*
 * Holds the client's copy of the current table in one instance, split into property holders and
 * small per-topic classes. ResetRoomData replaces all of it from a full RoomInfo; GameBegin starts
 * a new hand on top of that state, and PlayerChipIn applies each bet. The pot value starts from
 * the blinds and grows with each chip-in, while a seat's bet entry is replaced by its new total.
 * RoomLayoutManager and RoomEventSystem also write these fields directly, for example to zero the
 * pot or adjust a bankroll.
 */
using System.Collections.Generic;
using Model;

/// <summary>
/// 当前牌桌的状态：房间、盲注、玩家、手牌、公共牌、底池、下注，由房间消息更新
/// </summary>
public class RoomDataCenter : Singleton<RoomDataCenter>
{
    public class RoomBlindData
    {
        public uint smallBlind;
        public uint bigBlind;

        public void ResetBlind(uint smallBlind, uint bigBlind)
        {
            this.smallBlind = smallBlind;
            this.bigBlind = bigBlind;
        }
    }

    /// <summary>
    /// Players are matched by userId: AddPlayerData first removes any entry for the same user, so
    /// adding a player again replaces it instead of duplicating it. Lookups by user or by seat
    /// return the first match, or null.
    /// </summary>
    public class RoomPlayersData
    {
        public List<PlayerStatusInfo> playersStatus = new List<PlayerStatusInfo>();

        public PlayerStatusInfo GetPlayerStatusInfo(uint userId)
        {
            return playersStatus.Find(p => p.userId == userId);
        }

        public PlayerStatusInfo GetPlayerStatusInfo(byte seatNo)
        {
            return playersStatus.Find(p => p.seatNo == seatNo);
        }

        public void AddPlayerData(PlayerStatusInfo playerInfo)
        {
            RemovePlayer(playerInfo.userId);
            playersStatus.Add(playerInfo);
        }

        public void RemovePlayer(uint userId)
        {
            playersStatus.RemoveAll(p => p.userId == userId);
        }

        public void PlayerStandup(PlayerStandUpInfo info)
        {
            RemovePlayer(info.userId);
        }

        /// <summary>
        /// Maps each listed seat to the user sitting there; seats with no known player are skipped,
        /// and a repeated seat keeps its first user.
        /// </summary>
        public Dictionary<byte, uint> GetSitPlayerId(List<GameBeginInfo.SitInfo> sitPlayers)
        {
            Dictionary<byte, uint> result = new Dictionary<byte, uint>();
            foreach (GameBeginInfo.SitInfo sit in sitPlayers)
            {
                PlayerStatusInfo info = GetPlayerStatusInfo(sit.seatNo);
                if (info != null && !result.ContainsKey(sit.seatNo))
                {
                    result.Add(sit.seatNo, info.userId);
                }
            }
            return result;
        }
    }

    public class RoomHandCardsData
    {
        /// <summary>
        /// 1: 我有手牌
        /// </summary>
        public byte cardFlag;
        public byte card1;
        public byte card2;

        /// <summary>
        /// Only the local player's standup clears the hand; other players standing up leave it
        /// untouched.
        /// </summary>
        public void PlayerStandup(PlayerStandUpInfo info)
        {
            if (Singleton<Player>.Instance.IsMe(info.userId))
            {
                cardFlag = 0;
                card1 = 0;
                card2 = 0;
            }
        }
    }

    public class RoomPokersData
    {
        public byte[] publicPokers = new byte[5];

        /// <summary>
        /// Keys are board positions 0 to 4; keys of 5 or more are ignored, and positions not in the
        /// dictionary keep their old cards.
        /// </summary>
        public void AddPublickPokers(Dictionary<byte, byte> cards)
        {
            foreach (KeyValuePair<byte, byte> card in cards)
            {
                if (card.Key < publicPokers.Length)
                {
                    publicPokers[card.Key] = card.Value;
                }
            }
        }
    }

    public class RoomPoolsData
    {
        /// <summary>
        /// Running pot total: set from RoomInfo or the two blinds, raised by each chip-in, and
        /// zeroed by RoomLayoutManager at game over.
        /// </summary>
        public ulong willChangeToValue;
    }

    public class RoomBetsData
    {
        public List<RoomInfo.BetInfo> betData = new List<RoomInfo.BetInfo>();
    }

    public Property<uint> roomId = new Property<uint>();
    public Property<byte> roomType = new Property<byte>();
    public Property<byte> fastRoomFlag = new Property<byte>();
    public Property<byte> maxPlayers = new Property<byte>();
    public Property<uint> minBuyIn = new Property<uint>();
    public Property<byte> state = new Property<byte>();
    public Property<byte> dealer = new Property<byte>();
    public Property<byte> timerPosition = new Property<byte>();
    /// <summary>
    /// Starts with a non-null ActionValueInfo, so action.Value is not null before any room data
    /// arrives.
    /// </summary>
    public Property<ActionValueInfo> action = new Property<ActionValueInfo> { Value = new ActionValueInfo() };
    public RoomBlindData blind = new RoomBlindData();
    public RoomPlayersData players = new RoomPlayersData();
    public RoomHandCardsData handCards = new RoomHandCardsData();
    public RoomPokersData pokers = new RoomPokersData();
    public RoomPoolsData pools = new RoomPoolsData();
    public RoomBetsData bets = new RoomBetsData();

    public void ResetRoomData(RoomInfo roomInfo)
    {
        roomId.Value = roomInfo.roomId;
        roomType.Value = roomInfo.roomType;
        fastRoomFlag.Value = roomInfo.fastRoomFlag;
        maxPlayers.Value = roomInfo.maxPlayers;
        minBuyIn.Value = roomInfo.minBuyIn;
        state.Value = roomInfo.state;
        dealer.Value = roomInfo.dealer;
        timerPosition.Value = roomInfo.timerPosition;
        action.Value = roomInfo.avInfo;
        blind.ResetBlind(roomInfo.smallBlind, roomInfo.bigBlind);
        // The copies keep later changes here from touching the lists inside roomInfo.
        players.playersStatus = new List<PlayerStatusInfo>(roomInfo.players);
        handCards.cardFlag = roomInfo.cardFlag;
        handCards.card1 = roomInfo.card1;
        handCards.card2 = roomInfo.card2;
        pokers.publicPokers = new byte[5];
        // Takes at most five board cards; positions without a card stay 0.
        for (int i = 0; i < roomInfo.cardDatas.Count && i < 5; i++)
        {
            pokers.publicPokers[i] = roomInfo.cardDatas[i];
        }
        pools.willChangeToValue = roomInfo.poolValue;
        bets.betData = new List<RoomInfo.BetInfo>(roomInfo.bets);
    }

    public void GameBegin(GameBeginInfo gInfo)
    {
        state.Value = (byte)GameState.kChips;
        dealer.Value = gInfo.dealerSeatNo;
        timerPosition.Value = gInfo.acInfo.timerNo;
        action.Value = gInfo.acInfo.avInfo;
        handCards.card1 = gInfo.card1;
        handCards.card2 = gInfo.card2;
        // Set to 1 only when both cards are nonzero, so a player dealt no cards counts as having
        // no hand.
        handCards.cardFlag = (byte)(gInfo.card1 != 0 && gInfo.card2 != 0 ? 1 : 0);
        pokers.publicPokers = new byte[5];
        // Example: blinds of 50 and 100 start the pot at 150.
        pools.willChangeToValue = gInfo.currentSmallBlind + gInfo.currentBigBlind;
        bets.betData.Clear();
        // Each player in the new hand is set to WaitBet with the bankroll sent for their seat;
        // seats with no known player are skipped.
        foreach (GameBeginInfo.SitInfo sit in gInfo.players)
        {
            PlayerStatusInfo info = players.GetPlayerStatusInfo(sit.seatNo);
            if (info != null)
            {
                info.status = (byte)PlayerStatus.WaitBet;
                info.BankRoll = sit.bankRoll;
            }
        }
        // Passed to AddBet as seat numbers; a blind of zero adds no entry.
        AddBet(gInfo.isSmallBlind, gInfo.currentSmallBlind);
        AddBet(gInfo.isBigBlind, gInfo.currentBigBlind);
    }

    public void PlayerChipIn(PlayerChipInInfo chipinInfo)
    {
        PlayerStatusInfo info = players.GetPlayerStatusInfo(chipinInfo.userId);
        // A chip-in from a user who isn't in the player list changes nothing, the pot included.
        if (info == null)
        {
            return;
        }
        info.Status = chipinInfo.userStatus;
        info.BankRoll = chipinInfo.bankRollLeft;
        // The pot grows by chipInValue only, while the seat's entry is replaced by
        // totleChipInValue; for example 200 and 300 add 200 to the pot and leave a single 300
        // entry for that seat.
        pools.willChangeToValue += chipinInfo.chipInValue;
        bets.betData.RemoveAll(b => b.seatNo == info.seatNo);
        AddBet(info.seatNo, chipinInfo.totleChipInValue);
    }

    private void AddBet(byte seatNo, ulong betValue)
    {
        // Zero bets are not recorded, so a seat whose total is 0 ends up with no entry.
        if (betValue == 0)
        {
            return;
        }
        RoomInfo.BetInfo bet = new RoomInfo.BetInfo();
        bet.seatNo = seatNo;
        bet.betValue = betValue;
        bets.betData.Add(bet);
    }
}
