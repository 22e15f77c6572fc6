/*
 * Routes each incoming packet by its cmd. DecodePacket reads the cmd from the header without
 * consuming it, looks up a decoder in a static table, and lets that decoder read the whole packet,
 * header included. The result goes first to DataCenter and then to every method added to
 * SocketDataDecodeCompleteMethod, each time with the cmd, so listeners cast the object according
 * to the cmd. A cmd without a table entry reaches them as a bare SocketHeader.
 */
using System;
using System.Collections.Generic;
using Model;

/// <summary>
/// Decodes each packet from the game socket with the Model decoder of its cmd and hands the
/// decoded object to DataCenter and to every subscriber. A cmd without a decoder hands on its header.
/// </summary>
public class PacketDataManager : Singleton<PacketDataManager>
{
    /// <summary>
    /// Handlers get the cmd with an object whose type depends on it: the decoder's result, or a
    /// SocketHeader for a cmd the table lacks.
    /// </summary>
    public delegate void SocketDataDecodeCompleteDelegate(ushort cmd, object objectStruct);

    public SocketDataDecodeCompleteDelegate SocketDataDecodeCompleteMethod;

    /// <summary>
    /// The table holds one decoder per cmd, with keys written in hex, in decimal or as named
    /// constants. A collection initializer calls Add, so a cmd listed twice throws while the static
    /// table is built, and the class then cannot be used. Several cmds may share a decoder, as
    /// 16396 and 16397 do. Each decoder is handed the buffer positioned at the header's first byte.
    /// </summary>
    static readonly Dictionary<ushort, Func<ByteBuffer, object>> decoders = new Dictionary<ushort, Func<ByteBuffer, object>>
    {
        { 0x4000, SocketError.DecodeSocketError },
        { 0x6002, LevelDataInfo.DecodeLevelDataInfo },
        { 0x6004, LoginSocketServerSucceseInfo.DecodeLogin },
        { 0x6005, PlayerLoginAndEnterRoomInfo.DecodePlayerLoginAndEnterRoomInfo },
        { 0x6008, RoomListInfo.DecodeRoomListNew },
        { 16386, EnterRoomSuccessInfo.DecodeEnterRoomSuccessInfo },
        { 16390, PlayerSitInfo.DecodePlayerSitInfo },
        { 16391, PlayerStandUpInfo.DecodePlayerStandUpInfo },
        { 16393, GameBeginInfo.DecodeGameBeginInfo },
        { 16395, TurnThreePoker.DecodeTurnThreePoker },
        { 16396, TurnOnePoker.DecodeTurnOnePoker },
        { 16397, TurnOnePoker.DecodeTurnOnePoker },
        { 16398, PlayerChipInInfo.DecodePlayerChipInInfo },
        { 16399, BoardActionInfo.DecodeBoardActionInfo },
        { 16401, AllPokers.DecodeAllPokers },
        { 16404, CompareCardTypeInfo.DecodeCompareCardTypeInfo },
        { 16405, DiscompareCardTypeInfo.DecodeDiscompareCardTypeInfo },
        { 16416, PlayerOutRoomInfo.DecodePlayerOutRoomInfo },
        { 16424, SendChipInfo.DecodeSendChipInfo },
        { 16426, PopPlayersInfo.DecodePopPlayersInfo },
        { 16428, LevelUpInfo.DecodeLevelUpInfo },
        { 16437, BuyJackPotInfo.DecodeBuyJackPotInfo },
        { 16439, JackPotBankInfo.DecodeJackPotBankInfo },
        { 16455, ShowHandCardInfo.DecodeShowHandCardInfo },
        { 16484, ActivityAwardInfo.DecodeActivityAwardInfo },
        { 16494, buffer => ActivityManager.DecodeActivityEndData(buffer) },
        { 16495, AutoBuyInInfo.DecodeAutoBuyInInfo },
        { 16514, DealerTipInfo.DecodeDealerTipInfo },
        { 16588, JackPotEnabled.DecodeJackPotEnabled },
        { 16596, ChristmasActivityInfo.DecodeChristmasActivityInfo },
        { 16597, ChristmasActivityInfo.DecodeChristmasActivityAward },
        { 16598, ChallengeDataSync.DecodeChallengeDataSync },
        { 16599, ChallengeData.DecodeChallengeData },
        { 16600, ChallengeStartSync.DecodeChallengeStartSync },
        { 0x40A1, BigSlotResultInfo.DecodeBigSlotResultInfo },
        { 0x40A2, BigSlotIniResultInfo.DecodeBigSlotIniResultInfo },
        { 0x40A6, BigSlotRankBroadcastInfo.DecodeBigSlotRankBroadcastInfo },
        { 0x40AB, BigSlotRankInfo.DecodeBigSlotRankInfo },
        { 0x71A1, ChampionshipListInfo.DecodeChampionshipListInfo },
        { 0x71A2, ChampionshipExtraDataList.DecodeChampionshipExtraDataList },
        { 0x71A4, ChampionshipApplyInfo.DecodeChampionshipApplyInfo },
        { 0x71A5, ChampionshipRankingInfo.DecodeChampionshipRankingInfo },
        { 0x71A6, SitAndGoRankingInfo.DecodeSitAndGoRankingInfo },
        { 0x71A7, TimeoutActionInfo.DecodeTimeoutActionInfo },
        { 0x71A8, ChampionshipBlindChangeInfo.DecodeChampionshipBlindChangeInfo },
        { 0x71A9, ChampionshipRankingUpdateInfo.DecodeChampionshipRankingUpdateInfo },
        { 0x7150, ChampionshipLastWinnerInfo.DecodeChampionshipLastWinnerInfo },
        { SocketCMD.SC_CHAMPIONSHIP_RANK_FINISH_BORADCAST, CompetitionResultBroadcastInfo.DecodeCompetitionResultBroadcastInfo },
        { SocketCMD.SC_CHAMPIONSHIP_REMAIN_MINUTE_BORADCAST, ChampionshipBroadcastInfo.DecodeChampionshipBroadcastInfo },
        { SocketCMD.SC_CHAMPIONSHIP_PREPARE_START_NOTICE, CompetitionPrepareBeginInfo.DecodeCompetitionPrepareBeginInfo },
        { SocketCMD.SC_WIN_JACKPOT_INFO_ON_ROOM, JackPotPrizeInfo.DecodeJackPotPrizeInfo },
        { SocketMessageCode.ReturnTurnSlot, SlotResultInfo.DecodeSlotResultInfo },
        { SocketMessageCode.ReturnSlotPot, SynSlotPotInfo.DecodeSynSlotPotInfo },
        { SocketMessageCode.ReturnSlotWinMessage, SlotWinMssageInfo.DecodeSlotWinMssageInfo },
        { SocketCMD.SC_SLOT_WIN_INFO, SlotWinMssageInfo.DecodeSlotWinMssageInfo },
        { SocketCMD.SC_CHAT_STOP, BannedChatModel.DecodeBannedChatModel },
        { SocketCMD.SC_BANKUPT_INFO, BankuptInfo.DecodeBankuptInfo },
        { DefineFactory.SERVER_NEW_TIP_INFO_NOTICE, MessageInfo.DecodeMessageInfo },
        { DefineFactory.SERVER_GET_MAINTAIN_INFO_RES, ServerMaintainInfo.DecodeServerMaintainInfo },
        { DefineFactory.SERVER_ONLINE_AWARD_ANS, OnlineAwardInfo.DecodeOnlineAwardInfo },
        { DefineFactory.SERVER_ONLINE_AWARD_TIME_MSG, OnlineTimeInfo.DecodeOnlineTimeInfo },
        { DefineFactory.SERVER_ONLINE_OR_NEXT_DAY_RES, OnlineTimeInfo.DecodeOnlineTimeInfo },
        { 0x71AA, ChampionshipRankListInfo.DecodeChampionshipRankListInfo },
        { 0x71D0, ChatInfo.DecodeChatInfo },
        { (ushort)Protocol.C2S_BANK_SAVEGET, SaveGetChipsResult.DecodeSaveGetChipsResult },
    };

    /// <summary>Decodes one whole packet (header and body) read off the socket.</summary>
    public void DecodePacket(ByteBuffer buffer)
    {
        // The header is read only to learn the cmd, and readIndex is then put back, because every
        // decoder reads the header itself; without the rewind, a decoder would read the body as a
        // header.
        int start = buffer.readIndex;
        ushort cmd = SocketDecode.DecodeHeader(buffer).cmd;
        buffer.readIndex = start;

        Func<ByteBuffer, object> decoder;
        object objectStruct;
        if (decoders.TryGetValue(cmd, out decoder))
        {
            objectStruct = decoder(buffer);
        }
        else
        {
            // For an unknown cmd only the header is read, so listeners get cmd and bodyLen but no
            // body fields.
            objectStruct = SocketDecode.DecodeHeader(buffer);
        }

        // DataCenter always sees the object before the subscribers do.
        Singleton<DataCenter>.Instance.SocketDataDecodeCompleted(cmd, objectStruct);
        // Invoking a null delegate throws, so subscribers are called only when at least one is
        // attached; all attached handlers run in the order they were added.
        if (SocketDataDecodeCompleteMethod != null)
        {
            SocketDataDecodeCompleteMethod(cmd, objectStruct);
        }
    }
}
