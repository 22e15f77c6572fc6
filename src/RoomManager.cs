/*
 * Runs the client side of a poker room. It queues scene-loading task chains for quick start,
 * entering a room and leaving a room, and it sends sit and stand requests. It also handles the
 * server's room replies. The constructor subscribes SocketDataDecodeCompleted to the packet
 * decoder, so every decoded command passes through one switch. That switch updates the shared room
 * data, the hand evaluator, the table views and the local player's chips, then fires the matching
 * public delegate. The task chains and the socket handler meet through task names: the enter-room
 * and out-room replies mark CMD_Quick_Start, CMD_Enter_Room and CMD_Out_Room completed. Clear
 * detaches four of the listeners and unloads the room's assets.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 房间类
/// </summary>
public class RoomManager : Singleton<RoomManager>
{
    public delegate void RefreshLayer();
    public RefreshLayer refreshLayerHandler;
    /// <summary>
    /// 游戏开始触发事件
    /// </summary>
    public GameBegin gameBeginHandler;
    /// <summary>
    /// 游戏开始数据
    /// </summary>
    public Model.GameBeginInfo gInfo;
    /// <summary>
    /// 玩家站起
    /// </summary>
    public PlayerStandup playerStandupHandler;
    /// <summary>
    /// 移除玩家
    /// </summary>
    public PopPlayers popPlayerHandler;
    /// <summary>
    /// 玩家坐下
    /// </summary>
    public PlayerSit playerSitHandler;
    /// <summary>
    /// Fired from the State setter with the new value; Clear sets it to null.
    /// </summary>
    public GameStateChange gameStateChangeHandler;
    /// <summary>
    /// Backing field for State; writing it through the property is what notifies
    /// gameStateChangeHandler.
    /// </summary>
    private GameState state;
    /// <summary>
    /// Holds the most recent sit payload, stored before it is passed to PlayerSitDown and
    /// playerSitHandler.
    /// </summary>
    private Model.PlayerSitInfo playerSitInfo;
    /// <summary>
    /// Set from the enter-room reply, which also copies it to ChampionshipManager.roomType.
    /// </summary>
    public Config.RoomType roomType;
    /// <summary>
    /// Set to true by an out-room reply whose exitFlag is 1. The next enter-room reply resets it to
    /// false, and if the Room scene is still current, that reply reloads the room in place instead.
    /// </summary>
    private bool isChangeRoom = false;
    public ShowHandCard showHandCardHandler;
    /// <summary>
    /// Holds the last hand-card payload, stored before showHandCardHandler runs so it can also be
    /// read from here.
    /// </summary>
    public Model.ShowHandCardInfo showHandCardInfo;
    public Model.PlayerChipInInfo chipinInfo;
    /// <summary>
    /// Turns true on any chip-in reply and is set back to false only by Clear.
    /// </summary>
    public bool havePlayerChipin = false;
    public bool roomDestroyed = true;
    public bool isSendEnterRoomCmd = false;
    public OutRoomType outType;

    public delegate void GameBegin(Model.GameBeginInfo info);
    public delegate void PlayerStandup(Model.PlayerStandUpInfo info);
    public delegate void PopPlayers(Model.PopPlayersInfo info);
    public delegate void PlayerSit(Model.PlayerSitInfo info);
    public delegate void GameStateChange(GameState gameState);
    public delegate void ShowHandCard(Model.ShowHandCardInfo info);
    /// <summary>
    /// Every decoded packet reaches SocketDataDecodeCompleted through this subscription, including
    /// commands that have no case there.
    /// </summary>
    public RoomManager():base()
    {
        Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod += SocketDataDecodeCompleted;
    }
    /// <summary>
    /// 游戏状态更改
    /// </summary>
    public GameState State
    {
        get { return this.state; }
        // The setter always notifies, even when the value is unchanged: two consecutive game-begin
        // replies each set Playing and call gameStateChangeHandler twice.
        set
        {
            this.state = value;
            if (gameStateChangeHandler != null)
            {
                gameStateChangeHandler(state);
            }
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {

    }

    //快速加入房间
    public void QuickStart()
    {
        // Quick start is refused with a banner when the player holds fewer than 20 game chips, so
        // 19 is refused and 20 passes; nothing is queued on refusal.
        if (Singleton<Player>.Instance.GameChips < 20)
        {
            Singleton<BannerManager>.Instance.ShowNormalBannerText(LocalizeString.LocalizeStringKey("money_less_chips_than_buy"));
            return;
        }
        // A chain is queued only when ResetTaskManager returns true; otherwise the request is
        // dropped with no feedback. Each task after the loading banner is built with the name of
        // the step before it. RoomPreloadTask is given CMD_Quick_Start, the name that
        // SocketDataDecodeCompleted marks completed on the enter-room reply.
        if (MonoBehaviorSingleton<TaskManager>.Instance.ResetTaskManager())
        {
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new ChangeLoadingState(LoadingState.Normal, TaskName.ShowLoading, 0, TaskName.Null));
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new UnloadSceneTask(10, TaskName.Null));
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new QuickStartTask(20, TaskName.UnloadScene));
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new RoomPreloadTask(30, TaskName.CMD_Quick_Start));
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new LoadRoomSceneTask(40, TaskName.Room_Preload));
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new ChangeLoadingState(LoadingState.Null, TaskName.HideLoading, 0, TaskName.LoadScene_Room));
            MonoBehaviorSingleton<TaskManager>.Instance.StartTasks();
        }
    }

    /// <summary>
    /// Same chain as QuickStart, with EnterRoomTask carrying the room type and id in place of the
    /// quick-start request. RoomPreloadTask is given CMD_Enter_Room, which the enter-room reply
    /// also marks completed. No chip check is made here.
    /// </summary>
    public void EnterRoom(Config.RoomType rType, uint rId)
    {
        if (MonoBehaviorSingleton<TaskManager>.Instance.ResetTaskManager())
        {
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new ChangeLoadingState(LoadingState.Normal, TaskName.ShowLoading, 0, TaskName.Null));
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new UnloadSceneTask(10, TaskName.Null));
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new EnterRoomTask(rType, rId, 20, TaskName.UnloadScene));
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new RoomPreloadTask(30, TaskName.CMD_Enter_Room));
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new LoadRoomSceneTask(40, TaskName.Room_Preload));
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new ChangeLoadingState(LoadingState.Null, TaskName.HideLoading, 0, TaskName.LoadScene_Room));
            MonoBehaviorSingleton<TaskManager>.Instance.StartTasks();
        }
    }
    /// <summary>
    /// Only forwards to EnterRoom; no extra step is added.
    /// </summary>
    public void EnterRoomDelaySidown(Config.RoomType rType, uint rId)
    {
        EnterRoom(rType, rId);
    }
    /// <summary>
    /// Chain with no server request: RoomPreloadTask is given UnloadScene rather than a CMD name,
    /// and LoadRoomSceneTask gets 60 instead of 40.
    /// </summary>
    public void EnterRoom()
    {
        if (MonoBehaviorSingleton<TaskManager>.Instance.ResetTaskManager())
        {
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new ChangeLoadingState(LoadingState.Normal, TaskName.ShowLoading, 0, TaskName.Null));
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new UnloadSceneTask(10, TaskName.Null));
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new RoomPreloadTask(30, TaskName.UnloadScene));
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new LoadRoomSceneTask(60, TaskName.Room_Preload));
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new ChangeLoadingState(LoadingState.Null, TaskName.HideLoading, 0, TaskName.LoadScene_Room));
            MonoBehaviorSingleton<TaskManager>.Instance.StartTasks();
        }
    }
    /// <summary>
    /// 退出房间
    /// </summary>
    public void OutRoom()
    {
        // The first three tasks are shared by every branch. What follows the CMD_Out_Room step
        // depends on flags checked in a fixed priority: friend room, move from a normal room to a
        // competition, big slot view, a competition room type, and otherwise the room list.
        if (MonoBehaviorSingleton<TaskManager>.Instance.ResetTaskManager())
        {
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new ChangeLoadingState(LoadingState.Normal, TaskName.ShowLoading, 0, TaskName.Null));
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new UnloadSceneTask(10, TaskName.Null));
            MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new NormalRoomOutTask(30, TaskName.UnloadScene));
            // 在好友房间群聊时退出
            if (Singleton<InviteFriendManager>.Instance.isJoinFriendRoom)
            {
                // Leaves, then enters the friend's room: EnterRoomTask is given CMD_Out_Room, so
                // re-entry is tied to the out-room reply. The flag is cleared while queueing, so a
                // later OutRoom takes another branch.
                MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new EnterRoomTask(Singleton<InviteFriendManager>.Instance.roomType, Singleton<InviteFriendManager>.Instance.roomId, 20, TaskName.CMD_Out_Room));
                MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new RoomPreloadTask(10, TaskName.CMD_Enter_Room));
                MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new LoadRoomSceneTask(30, TaskName.Room_Preload));
                MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new ChangeLoadingState(LoadingState.Null, TaskName.HideLoading, 0, TaskName.LoadScene_Room));
                Singleton<InviteFriendManager>.Instance.isJoinFriendRoom = false;
            }
            else if (Singleton<BannerManager>.Instance.isFromNormalRoomToCompetitionRoom)
            {
                // Same leave-then-enter tail, using the target type and id kept by BannerManager;
                // the enter-room reply also clears this flag.
                MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new EnterRoomTask(Singleton<BannerManager>.Instance.willEnterRoomType, Singleton<BannerManager>.Instance.willEnterRoomId, 20, TaskName.CMD_Out_Room));
                MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new RoomPreloadTask(10, TaskName.CMD_Enter_Room));
                MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new LoadRoomSceneTask(30, TaskName.Room_Preload));
                MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new ChangeLoadingState(LoadingState.Null, TaskName.HideLoading, 0, TaskName.LoadScene_Room));
                Singleton<BannerManager>.Instance.isFromNormalRoomToCompetitionRoom = false;
            }
            else if (Singleton<BigSlotRankActivityManager>.Instance.isEnterBigSlotView)
            {
                // Unlike the two branches above, this branch does not clear isEnterBigSlotView.
                MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new LoadBigSlotSceneTask(60, TaskName.CMD_Out_Room));
                MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new ChangeLoadingState(LoadingState.Null, TaskName.HideLoading, 0, TaskName.LoadScene_BigSlot));
            }
            else if (Utility.IsCompetition(Singleton<RoomDataCenter>.Instance.roomType.Value))
            {
                MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new LoadCompetitionSceneTask(60, TaskName.CMD_Out_Room));
                MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new ChangeLoadingState(LoadingState.Null, TaskName.HideLoading, 0, TaskName.LoadScene_Competition));
            }
            else
            {
                MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new LoadRoomlistSceneTask(60, TaskName.CMD_Out_Room));
                MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new ChangeLoadingState(LoadingState.Null, TaskName.HideLoading, 0, TaskName.LoadScene_Roomlist));
            }

            // Runs after exactly one branch has added its tail tasks.
            MonoBehaviorSingleton<TaskManager>.Instance.StartTasks();
        }
    }

    /// <summary>
    /// 请求坐下
    /// </summary>
    /// <param name="type"></param>
    /// <param name="seatNo"></param>
    /// <param name="minBuyin"></param>
    public void Sitdown(Config.BuyInType type, byte seatNo, UInt32 minBuyin)
    {
        Debug.LogWarning("sit seatno:" + seatNo);
        // Only sends the request. The seat is filled when the sit reply reaches
        // SocketDataDecodeCompleted, which calls PlayerSitDown and playerSitHandler.
        MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(RoomCode.RequestSit(type, seatNo, minBuyin));
    }
    /// <summary>
    /// 请求站起
    /// </summary>
    public void Standup()
    {
        // Only sends the request; the stand-up reply updates room data and fires
        // playerStandupHandler.
        MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(RoomCode.RequestStandup());
    }

    /// <summary>
    /// 玩家坐下
    /// </summary>
    /// <param name="info"></param>
    public void PlayerSitDown(Model.PlayerSitInfo info)
    {
        // Adds the seated player to RoomDataCenter. The socket handler that calls this does the
        // local chip update and the handler call itself.
        Singleton<RoomDataCenter>.Instance.players.AddPlayerData(info.playerInfo);
    }
    /// <summary>
    /// 移除玩家
    /// </summary>
    /// <param name="info"></param>
    public void RemovePlayers(Model.PopPlayersInfo info)
    {
        // For the local player, the chip count is taken from the payload and the championship
        // timeout view is closed first. Every listed player, local or not, is then removed by
        // userId.
        foreach (Model.PopPlayer player in info.players)
        {
            if (Singleton<Player>.Instance.IsMe(player.userId))
            {
                Singleton<Player>.Instance.GameChips = player.gameChips;
                Singleton<ChampionshipManager>.Instance.RemoveTimeoutView();
            }
            Singleton<RoomDataCenter>.Instance.players.RemovePlayer(player.userId);
        }
    }
    /// <summary>
    /// 自动买入功能
    /// </summary>
    /// <param name="info"></param>
    public void AutoBuyinSucesse(Model.AutoBuyInInfo info)
    {
        // Linear search of playersStatus for the payload's userId; only the first match is
        // updated, then the loop stops. If no seated player matches, nothing changes, including
        // the local chip count.
        foreach (Model.PlayerStatusInfo player in Singleton<RoomDataCenter>.Instance.players.playersStatus)
        {
            if (info.userId == player.userId)
            {
                player.BankRoll = info.bankroll;
                if (Singleton<Player>.Instance.IsMe(info.userId))
                {
                    Singleton<Player>.Instance.GameChips = info.gameChips;
                }
                break;
            }
        }
    }
    /// <summary>
    /// 比赛涨盲
    /// </summary>
    /// <param name="smallBlind"></param>
    /// <param name="bigBlind"></param>
    public void CompetitionChangeBlinds(uint smallBlind, uint bigBlind)
    {
        // The blind fields are first copied from ChampionshipManager.blindChangeInfo, which must
        // be non-null here; the out-room reply nulls it when exitFlag is 0. ResetBlind then
        // receives the parameter values.
        Singleton<RoomDataCenter>.Instance.blind.smallBlind = Singleton<ChampionshipManager>.Instance.blindChangeInfo.smallBlind;
        Singleton<RoomDataCenter>.Instance.blind.bigBlind = Singleton<ChampionshipManager>.Instance.blindChangeInfo.bigBlind;
        Singleton<RoomDataCenter>.Instance.blind.ResetBlind(smallBlind, bigBlind);
    }
    /// <summary>
    /// 接收方法，由socket触发
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="objectStruct"></param>
    public void SocketDataDecodeCompleted(ushort cmd, System.Object objectStruct)
    {
        // Each case casts objectStruct to that command's payload type, and a payload of another
        // type throws InvalidCastException. Commands with no case are ignored.
        switch (cmd)
        {
            case 16386:// 进入房间
                {
                    Model.EnterRoomSuccessInfo info = (Model.EnterRoomSuccessInfo)objectStruct;
                    Singleton<RoomDataCenter>.Instance.ResetRoomData(info.roomInfo);
                    roomType = (Config.RoomType)info.roomInfo.roomType;
                    Singleton<BannerManager>.Instance.isFromNormalRoomToCompetitionRoom = false;
                    Singleton<ChampionshipManager>.Instance.roomType = roomType;
                    // If the Room scene is already current and isChangeRoom is set, the room is
                    // reloaded in place. A new chain preloads the room and then sends the reload
                    // event, with no scene load.
                    if (MonoBehaviorSingleton<SceneLoaderManager>.Instance.currentSceneName == LoadingType.Room.ToString())
                    {
                        if (isChangeRoom)
                        {
                            isChangeRoom = false;
                            if (MonoBehaviorSingleton<TaskManager>.Instance.ResetTaskManager())
                            {
                                MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new RoomPreloadTask(50, TaskName.Null));
                                MonoBehaviorSingleton<TaskManager>.Instance.AddTask(new CallbackTask(() =>
                                {
                                    Singleton<RoomEventSystem>.Instance.SendReloadRoomEvent();
                                }, 50, TaskName.Room_Preload));
                                MonoBehaviorSingleton<TaskManager>.Instance.StartTasks();
                            }
                        }
                    }
                    // Chat and jackpot are reset on every enter-room reply, whether or not the
                    // room was reloaded above.
                    Singleton<ChatManager>.Instance.ClearChatMsg();
                    Singleton<JackpotManager>.Instance.ResetStatus();
                    // Both names are completed because the QuickStart chain and the EnterRoom
                    // chain both wait on this same reply.
                    MonoBehaviorSingleton<TaskManager>.Instance.TaskCompleted(TaskName.CMD_Quick_Start);
                    MonoBehaviorSingleton<TaskManager>.Instance.TaskCompleted(TaskName.CMD_Enter_Room);
                } break;
            case 16390:
                {
                    // Payload is kept in playerSitInfo before the data update, the local chip
                    // update and the handler call.
                    playerSitInfo = (Model.PlayerSitInfo)objectStruct;
                    PlayerSitDown(playerSitInfo);
                    if (Singleton<Player>.Instance.IsMe(playerSitInfo.playerInfo.userId))
                    {
                        // totleMoney replaces the local chip count only when the seated player is
                        // the local one.
                        Singleton<Player>.Instance.GameChips = playerSitInfo.playerInfo.totleMoney;
                    }
                    if (playerSitHandler != null)
                    {
                        playerSitHandler(playerSitInfo);
                    }
                    Singleton<ChatManager>.Instance.ShowGameMsg(GameMsgFormat.GameMsgType.kJoinRoom, playerSitInfo.playerInfo.nickName, 0, 0, string.Empty, null);
                } break;
            case 16391:// 有玩家站起
                {
                    Model.PlayerStandUpInfo info = (Model.PlayerStandUpInfo)objectStruct;
                    // Room data and hand cards are updated before playerStandupHandler runs, so
                    // listeners see the updated state.
                    Singleton<RoomDataCenter>.Instance.players.PlayerStandup(info);
                    Singleton<RoomDataCenter>.Instance.handCards.PlayerStandup(info);
                    if (Singleton<Player>.Instance.IsMe(info.userId))
                    {
                        Singleton<Player>.Instance.GameChips = info.gameChips;
                    }
                    if (playerStandupHandler != null)
                    {
                        playerStandupHandler(info);
                    }
                } break;
            case 16393:// 游戏开始
                {
                    Singleton<RoomLayoutManager>.Instance.isCompareCard = false;
                    // RoomDataCenter.GameBegin runs before Deal, which reads playersStatus, so the
                    // deal uses this round's seats.
                    gInfo = (Model.GameBeginInfo)objectStruct;
                    Singleton<RoomDataCenter>.Instance.GameBegin(gInfo);

                    Singleton<PokerManager>.Instance.ClearTable(false);
                    Singleton<PokerManager>.Instance.Deal(Singleton<RoomDataCenter>.Instance.players.playersStatus, gInfo.card1, gInfo.card2);
                    // State is set after the deal, so gameStateChangeHandler fires once cards are
                    // on the table.
                    State = GameState.Playing;
                    Singleton<PokerTypeCalculate>.Instance.Reset();
                    // Both hole-card bytes must be non-zero for the evaluator to receive them and
                    // for the two reports to be sent. If either is 0, the evaluator stays empty
                    // after Reset.
                    if (gInfo.card1 != 0 && gInfo.card2 != 0)
                    {
                        List<Poker> pokers = new List<Poker>();
                        pokers.Add(new Poker(gInfo.card1));
                        pokers.Add(new Poker(gInfo.card2));
                        Singleton<PokerTypeCalculate>.Instance.AddPokers(pokers);

                        Singleton<AdjustManager>.Instance.ReportPlayer10();
                        Singleton<StepChangeManager>.Instance.SendStepChange(StepChange.beginPlay);
                    }
                    Singleton<RoomLayoutManager>.Instance.GameBegin(gInfo);
                    if (gameBeginHandler != null)
                    {
                        gameBeginHandler(gInfo);
                    }
                    // When the payload's action type is below 5, chat and the guess-cards view are
                    // closed; the round-over case reopens them if their auto flags are set.
                    if (gInfo.acInfo.avInfo.playerActionType < 5)
                    {
                        Singleton<ChatManager>.Instance.CloseChatView();
                        Singleton<GuessCardsManager>.Instance.Hide();
                    }
                } break;
            case 16395:
                {
                    // Three cards fill community slots 0 to 2; the two single-card commands use
                    // slots 3 and 4. The evaluator only receives cards while the local player is
                    // seated.
                    Model.TurnThreePoker turn = (Model.TurnThreePoker)objectStruct;
                    Dictionary<byte, byte> cardDic = new Dictionary<byte, byte>();
                    cardDic.Add(0, turn.card1);
                    cardDic.Add(1, turn.card2);
                    cardDic.Add(2, turn.card3);
                    Singleton<RoomDataCenter>.Instance.pokers.AddPublickPokers(cardDic);
                    if (Singleton<Player>.Instance.IsSitdown)
                    {
                        List<Poker> pokers = new List<Poker>();
                        pokers.Add(new Poker(turn.card1));
                        pokers.Add(new Poker(turn.card2));
                        pokers.Add(new Poker(turn.card3));
                        Singleton<PokerTypeCalculate>.Instance.AddPokers(pokers);
                    }
                } break;
            case 16396:
                {
                    // Single card placed in community slot 3.
                    Model.TurnOnePoker turn = (Model.TurnOnePoker)objectStruct;
                    Dictionary<byte, byte> cardDic = new Dictionary<byte, byte>();
                    cardDic.Add(3, turn.card);
                    Singleton<RoomDataCenter>.Instance.pokers.AddPublickPokers(cardDic);
                    if (Singleton<Player>.Instance.IsSitdown)
                    {
                        List<Poker> pokers = new List<Poker> { new Poker(turn.card) };
                        Singleton<PokerTypeCalculate>.Instance.AddPokers(pokers);
                    }
                }
                break;
            case 16397:
                {
                    // Single card placed in community slot 4.
                    Model.TurnOnePoker turn = (Model.TurnOnePoker)objectStruct;
                    Dictionary<byte, byte> cardDic = new Dictionary<byte, byte>();
                    cardDic.Add(4, turn.card);
                    Singleton<RoomDataCenter>.Instance.pokers.AddPublickPokers(cardDic);
                    if (Singleton<Player>.Instance.IsSitdown)
                    {
                        List<Poker> pokers = new List<Poker> { new Poker(turn.card) };
                        Singleton<PokerTypeCalculate>.Instance.AddPokers(pokers);
                    }
                }
                break;
            case 16398:
                {
                    // The payload is stored on the public field before the layout and data
                    // managers receive it.
                    chipinInfo = (Model.PlayerChipInInfo)objectStruct;
                    havePlayerChipin = true;
                    Singleton<RoomLayoutManager>.Instance.PlayerChipIn(chipinInfo);
                    Singleton<RoomDataCenter>.Instance.PlayerChipIn(chipinInfo);
                }
                break;
            case 16401://全押，直接显示所有公共牌
                {
                    Model.AllPokers info = (Model.AllPokers)objectStruct;
                    List<Poker> pokerList = new List<Poker>();
                    Dictionary<byte, byte> allPokers = new Dictionary<byte, byte>();

                    // Cards are keyed by their index, so five cards fill slots 0 to 4.
                    // AddPublickPokers is called inside the loop with the dictionary built so far:
                    // for three cards it is called three times, with keys {0}, {0,1} and {0,1,2}.
                    for (int i = 0; i < info.cards.Count; i++)
                    {
                        byte card = info.cards[i];
                        pokerList.Add(new Poker(card));
                        allPokers.Add((byte)i, card);
                        Singleton<RoomDataCenter>.Instance.pokers.AddPublickPokers(allPokers);
                    }
                    // The evaluator receives the whole list once, after the loop, and only if the
                    // local player is seated.
                    if (Singleton<Player>.Instance.IsSitdown)
                    {
                        Singleton<PokerTypeCalculate>.Instance.AddPokers(pokerList);
                    }
                }
                break;
            case 16403:
                {
                    // Table views are cleared and the clear event is sent before State becomes
                    // Over, so gameStateChangeHandler runs after the clear.
                    Singleton<RoomLayoutManager>.Instance.GameRoundOverClearTable();
                    Singleton<PokerManager>.Instance.ClearTable(true);
                    Singleton<RoomEventSystem>.Instance.SendGameOverClearTableEvent();

                    State = GameState.Over;
                    Singleton<PokerTypeCalculate>.Instance.Reset();
                    // Chat and guess cards are reopened only if their auto flags are set, matching
                    // the close done at game begin.
                    if (Singleton<ChatManager>.Instance.isAutoClose)
                    {
                        ChatManager.ShowChatView();
                    }
                    if (Singleton<GuessCardsManager>.Instance.isAutoHide)
                    {
                        Singleton<GuessCardsManager>.Instance.ShowGuessCardsView();
                    }
                    Singleton<Player>.Instance.IsPlaying = false;
                }
                break;
            case 16404: // 结果
                {
                    // Sets CompareCard state, hands the pot values to PotManager and calls the
                    // GameOver overload for this payload type.
                    Model.CompareCardTypeInfo info = (Model.CompareCardTypeInfo)objectStruct;
                    State = GameState.CompareCard;//比牌
                    Singleton<PotManager>.Instance.PotValueDatas = info.pools;
                    Singleton<RoomLayoutManager>.Instance.GameOver(info);
                    Singleton<RoomDataCenter>.Instance.state.Value = 0;//游戏结束，系统摆放右下的的jackpot状态
                }
                break;
            case 16405:
                {
                    // Same steps as the previous case, with the payload type that selects the
                    // other GameOver overload.
                    Model.DiscompareCardTypeInfo info = (Model.DiscompareCardTypeInfo)objectStruct;
                    State = GameState.CompareCard;
                    Singleton<PotManager>.Instance.PotValueDatas = info.pools;
                    Singleton<RoomLayoutManager>.Instance.GameOver(info);
                    Singleton<RoomDataCenter>.Instance.state.Value = 0;//游戏结束，系统摆放右下的的jackpot状态
                }
                break;
            case 16416: // 退出房间
                {
                    // CMD_Out_Room is completed before the payload is read, so it is marked even
                    // if the rest of this case fails.
                    MonoBehaviorSingleton<TaskManager>.Instance.TaskCompleted(TaskName.CMD_Out_Room);
                    Model.PlayerOutRoomInfo info = (Model.PlayerOutRoomInfo)objectStruct;
                    Singleton<Player>.Instance.GameChips = info.gameChips;
                    // exitFlag 0 sets the championship roomId to 9999 and clears blindChangeInfo.
                    // exitFlag 1 marks a room change for the next enter-room reply. Any other
                    // value changes neither.
                    if (info.exitFlag == 0)
                    {
                        Singleton<ChampionshipManager>.Instance.roomId = 9999;
                        Singleton<ChampionshipManager>.Instance.blindChangeInfo = null;
                    }
                    else if (info.exitFlag == 1)
                    {
                        isChangeRoom = true;
                    }
                    // In a sit-and-go room, the Competition scene is loaded directly without a
                    // task chain unless the logout view's OK flag is set. That flag is reset to
                    // false in every case.
                    if (Utility.IsSitAndGoRoom(Singleton<RoomDataCenter>.Instance.roomType.Value))
                    {
                        if (!Singleton<ChampionshipManager>.Instance.isTouchSitAndGoLogoutViewOkBtn)
                            SceneLoaderManager.LoadNoTaskOnlyScene(LoadingType.Competition.ToString());
                    }
                    Singleton<ChampionshipManager>.Instance.isTouchSitAndGoLogoutViewOkBtn = false;
                }
                break;
            case 16426: // 移除玩家
                {
                    Model.PopPlayersInfo info = (Model.PopPlayersInfo)objectStruct;
                    // RemovePlayers updates data and local chips before popPlayerHandler sees the
                    // payload.
                    RemovePlayers(info);
                    if (popPlayerHandler != null)
                    {
                        popPlayerHandler(info);
                    }
                } break;
            case 16455: // 展示手牌
                {
                    // Stored before the handler runs; nothing else is done with this payload here.
                    showHandCardInfo = (Model.ShowHandCardInfo)objectStruct;
                    if (showHandCardHandler != null)
                    {
                        showHandCardHandler(showHandCardInfo);
                    }
                } break;
            case 16495: // 自动买入功能
                {
                    Model.AutoBuyInInfo info = (Model.AutoBuyInInfo)objectStruct;
                    // Updates the matching seat's bankroll and, for the local player, the chip
                    // count.
                    AutoBuyinSucesse(info);
                }
                break;
            default: break;
        }
    }

    public void Clear()
    {
        // Only these four delegates are detached; gameBeginHandler, popPlayerHandler and
        // refreshLayerHandler stay attached.
        playerStandupHandler = null;
        playerSitHandler = null;
        gameStateChangeHandler = null;
        showHandCardHandler = null;
        Singleton<RoomManager>.Instance.havePlayerChipin = false;
        // Asset bundles are unloaded only when AssetManager has an instance; the managers below
        // are cleared either way.
        if (MonoBehaviorSingleton<AssetManager>.Instance != null)
        {
            MonoBehaviorSingleton<AssetManager>.Instance.Unload(LayerController.category);
            MonoBehaviorSingleton<AssetManager>.Instance.Unload("layoutposition");
            MonoBehaviorSingleton<AssetManager>.Instance.Unload("audioroom");
            AudioManager.UnloadAssetBundle();
            EffectManager.UnloadAssetBundle_PlayerEffect();
        }
        Singleton<ChatManager>.Instance.UnloadAssetBundle();
        Singleton<ActionBoardManager>.Instance.Clear();
        Singleton<JackpotManager>.Instance.Clear();
        Singleton<PotManager>.Instance.Clear();
        Singleton<RoomLayoutManager>.Instance.Clear();
        Singleton<ChampionshipManager>.Instance.timeoutActionInfo = null;
        // The backing field is reset directly rather than through the IsSitdown property.
        Singleton<Player>.Instance.isSitdown = false;
        Singleton<PokerManager>.Instance.Clear();
    }
    public void ExecuteOutRoom()
    {
        // Chooses how leaving starts, checked in order. A sit-and-go room logs out, and a seated
        // player in a championship fast room with fastRoomFlag 1 tries back. A finished
        // championship enters the championship. Only otherwise does the OutRoom chain run.
        if (Utility.IsSitAndGoRoom(Singleton<RoomDataCenter>.Instance.roomType.Value))
        {
            Singleton<ChampionshipManager>.Instance.SitAndGoLogout();
        }
        else if (Utility.IsChampionship(Singleton<RoomDataCenter>.Instance.roomType.Value) && Singleton<Player>.Instance.IsSitdown && Singleton<RoomDataCenter>.Instance.fastRoomFlag.Value == 1)
        {
            Singleton<ChampionshipManager>.Instance.SitAndGoTryBack();
        }
        else if (Singleton<ChampionshipManager>.Instance.isChampionshipFinish)
        {
            Singleton<ChampionshipManager>.Instance.EnterChampionship();
        }
        else
        {
            Singleton<RoomManager>.Instance.OutRoom();
        }
    }

}
