/*
 * Holds the state of championships and sit-and-go games, turning server packets into that state
 * and into room popups. Requests go out as socket packets built by CreatePacket. Replies arrive
 * through SocketDataDecodeCompleted, which the constructor hooks onto PacketDataManager. Each
 * command stores its decoded object in a field before raising a popup, a banner or a callback. The
 * Show methods read those stored fields, so a field must be set before its popup is shown.
 */
using System;
using UnityEngine;
using Model;

/// <summary>
/// 锦标赛和坐满即玩：列表、报名、比赛中的涨盲、超时、排名和结束
/// </summary>
public class ChampionshipManager : Singleton<ChampionshipManager>
{
    public Config.RoomType roomType;
    public int roomId;
    public byte championshipType;

    public ChampionshipListInfo dailyChampionship;
    public ChampionshipListInfo weeklyChampionship;
    public ChampionshipApplyInfo championshipApplyInfo;
    public ChampionshipBlindChangeInfo blindChangeInfo;
    public TimeoutActionInfo timeoutActionInfo;
    public ChampionshipRankingInfo championshipRankingInfo;
    public SitAndGoRankingInfo sitAndGoRankingInfo;
    public ChampionshipRankingUpdateInfo championshipRankingUpdateInfo;
    public ChampionshipLastWinnerInfo lastWinnerInfo;
    private ChampionshipExtraDataList extraDataList;

    public Action weeklyChampionshipListCallback;
    public Action championshipApplyCallback;

    public bool isChampionshipFinish;
    public bool isTouchSitAndGoLogoutViewOkBtn;

    public ChampionshipManager()
    {
        Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod += SocketDataDecodeCompleted;
    }

    public void Init()
    {
    }

    #region 请求

    /// <summary>
    /// 请求锦标赛列表：1 每日赛，2 周赛
    /// </summary>
    public void ChampionshipList(int type)
    {
        // The body is a single byte, the list type; e.g. 2 asks for the weekly list, which
        // SocketDataDecodeCompleted stores in weeklyChampionship.
        ByteBuffer body = new ByteBuffer();
        body.WriteByte((byte)type);
        MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(CreatePacket(0x71A0, body));
    }

    /// <summary>
    /// 报名
    /// </summary>
    public void ChampionshipApply(uint fieldId)
    {
        // The body is the four-byte field id; success comes back as command 0x71A4.
        ByteBuffer body = new ByteBuffer();
        body.WriteUint(fieldId);
        MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(CreatePacket(0x71A3, body));
    }

    /// <summary>
    /// Sizes the packet as the header bytes, plus 2 for the body length, plus the body. An apply
    /// request with its 4-byte body, for example, needs the header plus 6 bytes.
    /// </summary>
    static Packet CreatePacket(int cmd, ByteBuffer body)
    {
        ByteBuffer header = SocketCode.PacketHeader(cmd);
        Packet packet = new Packet(header.reciveSize + 2 + body.reciveSize);
        packet.CopyBytes(header);
        // BitConverter gives the int length as four bytes; the 2 passed here matches the two bytes
        // reserved for the length in the size.
        packet.CopyBytes(BitConverter.GetBytes(body.reciveSize), 2);
        packet.CopyBytes(body);
        return packet;
    }

    #endregion

    public ChampionshipExtraDataList.ChampionshipExtraData GetChampionshipExtraData(uint field_id)
    {
        if (extraDataList == null)
        {
            return null;
        }
        // Returns the first entry with this field id, or null when no extra data packet has
        // arrived or none matches.
        return extraDataList.extraDatas.Find(d => d.field_id == field_id);
    }

    #region 比赛中

    public void RemoveTimeoutView()
    {
        // Clears the stored timeout, then closes the popup by its tag, the PopupType name that
        // BoxMangager gives the box.
        timeoutActionInfo = null;
        Singleton<PopupsManager>.Instance.Remove(PopupType.CompetitionTimeOutView.ToString());
    }

    void ShowTimeoutView()
    {
        PopupInfo info = new PopupInfo();
        // The timeout popup is not queued and is limited to room scenes.
        info.isQueue = false;
        info.type = PopupType.CompetitionTimeOutView;
        info.ResetApplyScenes_OnlyInRoom();
        Singleton<PopupsManager>.Instance.Add(info);
    }

    /// <summary>
    /// 锦标赛结束，显示名次
    /// </summary>
    public void ChampionshipRank()
    {
        // The finished flag stays set until EnterChampionship clears it.
        isChampionshipFinish = true;
        PopupInfo info = new PopupInfo();
        info.type = PopupType.ChampionshipRankingView;
        info.ResetApplyScenes_OnlyInRoom();
        Singleton<PopupsManager>.Instance.Add(info);
    }

    /// <summary>
    /// 坐满即玩结束，显示名次
    /// </summary>
    public void SitAndGoRanking()
    {
        PopupInfo info = new PopupInfo();
        info.type = PopupType.SitAndGoRanking;
        info.ResetApplyScenes_OnlyInRoom();
        Singleton<PopupsManager>.Instance.Add(info);
    }

    /// <summary>
    /// 超时框：第几次超时，255 为离开牌桌；按钮回到牌局
    /// </summary>
    public void ShowCompetitionTimeOutView(PopupInfo info)
    {
        // timeoutActionInfo must be set, and RemoveTimeoutView nulls it. current_num 255 selects
        // the leave message; any other number is shown as current/total, e.g. 2/3.
        string content = timeoutActionInfo.current_num == 255 ? LocalizeString.LocalizeStringKey("timeout_leave_game") : string.Format(LocalizeString.LocalizeStringKey("timeout_trust"), timeoutActionInfo.current_num + "/" + timeoutActionInfo.total_num);
        // A null left title gives a single button. Both handlers are null, so pressing it only
        // closes the box.
        Singleton<BoxMangager>.Instance.CreateConfirmBox(content, string.Empty, null, LocalizeString.LocalizeStringKey("back_game"), false, PopupType.CompetitionTimeOutView, null, null, info);
    }

    /// <summary>
    /// 锦标赛名次框：名次和奖金
    /// </summary>
    public void ShowChampionshipRankingView(PopupInfo info)
    {
        // championshipRankingInfo must already hold the 0x71A5 packet.
        string title = string.Format(LocalizeString.LocalizeStringKey("championship_gameover_title"), championshipRankingInfo.ranking);
        // A positive award shows the formatted amount; zero or less shows the no-award text.
        string content = championshipRankingInfo.award_money > 0 ? string.Format(LocalizeString.LocalizeStringKey("championship_gameover_title2"), NumberFormatter.ValueToStringAddCommaMoney((ulong)championshipRankingInfo.award_money, true)) : LocalizeString.LocalizeStringKey("championship_rank_no_award_money");
        Singleton<BoxMangager>.Instance.CreateConfirmBoxOneOkButton(content, title, false, PopupType.ChampionshipRankingView, null, info);
    }

    /// <summary>
    /// 坐满即玩名次框：前三名的名次和奖金
    /// </summary>
    public void ShowSitAndGoRankingView(PopupInfo info)
    {
        // The place key is chosen as rank minus 1, and only when money is positive, so rank must
        // then be 1 to 3; e.g. rank 2 gives eliminiation_second.
        string[] places = { "eliminiation_first", "eliminiation_second", "eliminiation_third" };
        string content = sitAndGoRankingInfo.money > 0 ? string.Format(LocalizeString.LocalizeStringKey("eliminiation_third_award"), LocalizeString.LocalizeStringKey(places[sitAndGoRankingInfo.rank - 1]), NumberFormatter.ValueToStringAddCommaMoney((ulong)sitAndGoRankingInfo.money, true)) : LocalizeString.LocalizeStringKey("championship_rank_no_award_money");
        Singleton<BoxMangager>.Instance.CreateConfirmBoxOneOkButton(content, string.Empty, false, PopupType.SitAndGoRanking, null, info);
    }

    /// <summary>
    /// 退出坐满即玩：确认后离开，离开后不回比赛大厅
    /// </summary>
    public void SitAndGoLogout()
    {
        // Only the right (OK) button acts. The flag set before leaving is the only difference from
        // SitAndGoTryBack, which shows the same box under the same popup type, so an open box of
        // either is removed before the other shows.
        Singleton<BoxMangager>.Instance.CreateConfirmBox(LocalizeString.LocalizeStringKey("championship_giveup_dialog_title"), string.Empty, false, PopupType.SitAndGoTryBack, delegate(string tag, ButtonIndex index)
        {
            if (index == ButtonIndex.Right)
            {
                isTouchSitAndGoLogoutViewOkBtn = true;
                Singleton<RoomManager>.Instance.OutRoom();
            }
        });
    }

    /// <summary>
    /// 快速锦标赛中离开
    /// </summary>
    public void SitAndGoTryBack()
    {
        Singleton<BoxMangager>.Instance.CreateConfirmBox(LocalizeString.LocalizeStringKey("championship_giveup_dialog_title"), string.Empty, false, PopupType.SitAndGoTryBack, delegate(string tag, ButtonIndex index)
        {
            if (index == ButtonIndex.Right)
            {
                Singleton<RoomManager>.Instance.OutRoom();
            }
        });
    }

    /// <summary>
    /// 锦标赛结束后回到比赛大厅
    /// </summary>
    public void EnterChampionship()
    {
        // Clears the flag set by ChampionshipRank before leaving the room.
        isChampionshipFinish = false;
        Singleton<RoomManager>.Instance.OutRoom();
    }

    #endregion

    public void SocketDataDecodeCompleted(ushort cmd, object objectStruct)
    {
        // Each command casts objectStruct to its own decoded type, so a mismatched object throws
        // InvalidCastException; commands not listed are ignored.
        switch (cmd)
        {
            case 0x71A1: // 锦标赛列表
                {
                    ChampionshipListInfo info = (ChampionshipListInfo)objectStruct;
                    // listType 2 is the weekly list and the only one with a callback; every other
                    // value is stored as the daily list.
                    if (info.listType == 2)
                    {
                        weeklyChampionship = info;
                        if (weeklyChampionshipListCallback != null)
                        {
                            weeklyChampionshipListCallback();
                        }
                    }
                    else
                    {
                        dailyChampionship = info;
                    }
                }
                break;
            case 0x71A2: // 锦标赛附加数据
                // Replaces the whole extra data list that GetChampionshipExtraData searches.
                extraDataList = (ChampionshipExtraDataList)objectStruct;
                break;
            case 0x71A4: // 报名成功
                {
                    championshipApplyInfo = (ChampionshipApplyInfo)objectStruct;
                    // Either list may not have arrived yet, so nulls are skipped. A field id
                    // present in both lists is marked in both, and its player count takes
                    // apply_num.
                    foreach (ChampionshipListInfo list in new ChampionshipListInfo[] { dailyChampionship, weeklyChampionship })
                    {
                        if (list == null)
                        {
                            continue;
                        }
                        foreach (ChampionshipListInfo.ChampionshipInfo c in list.championshipInfos)
                        {
                            if (c.field_id == championshipApplyInfo.field_id)
                            {
                                c.isRegisted = true;
                                c.player_num = championshipApplyInfo.apply_num;
                            }
                        }
                    }
                    if (championshipApplyCallback != null)
                    {
                        championshipApplyCallback();
                    }
                }
                break;
            case 0x71A5: // 锦标赛名次
                championshipRankingInfo = (ChampionshipRankingInfo)objectStruct;
                // The info is stored before the popup is added, because
                // ShowChampionshipRankingView reads it.
                ChampionshipRank();
                break;
            case 0x71A6: // 坐满即玩名次
                sitAndGoRankingInfo = (SitAndGoRankingInfo)objectStruct;
                // Stored first for the same reason: ShowSitAndGoRankingView reads
                // sitAndGoRankingInfo.
                SitAndGoRanking();
                break;
            case 0x71A7: // 超时
                timeoutActionInfo = (TimeoutActionInfo)objectStruct;
                ShowTimeoutView();
                break;
            case 0x71A8: // 涨盲
                blindChangeInfo = (ChampionshipBlindChangeInfo)objectStruct;
                Singleton<BannerManager>.Instance.ShowBlindChange(blindChangeInfo.smallBlind, blindChangeInfo.bigBlind);
                break;
            case 0x71A9: // 比赛中排名
                {
                    championshipRankingUpdateInfo = (ChampionshipRankingUpdateInfo)objectStruct;
                    // FindObjectOfType searches the loaded scenes on every update; with no tips
                    // view open, the new ranking is only stored.
                    ChampionshipBeginTipsView tips = UnityEngine.Object.FindObjectOfType<ChampionshipBeginTipsView>();
                    if (tips != null)
                    {
                        tips.UpdateRankingInfo();
                    }
                }
                break;
            case 0x7150: // 上届冠军
                // 0x7150 is also the request command in ChampionshipCode. The info is kept even
                // when no room handler is set.
                lastWinnerInfo = (ChampionshipLastWinnerInfo)objectStruct;
                if (Singleton<RoomEventSystem>.Instance.championshipLastWinnerHandler != null)
                {
                    Singleton<RoomEventSystem>.Instance.championshipLastWinnerHandler();
                }
                break;
            default:
                break;
        }
    }
}
