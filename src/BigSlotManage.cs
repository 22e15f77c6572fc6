/*
 * Singleton state for the slot game, shared by its views. InitSlotManager subscribes to decoded
 * socket packets. The Send methods build requests through BigSlotCode. SocketDataDecodeCompleted
 * routes replies to the Fresh methods, which update money, free spins, line count and bet type and
 * then call the Get handlers. Property setters for state, line count and bet type call the
 * matching view delegates, so a view that assigns a property is also notified of it.
 */
using UnityEngine;
using Model;
using System.Collections.Generic;

public class BigSlotManage : Singleton<BigSlotManage> {
    public uint buyIN;//对应服务器数值
    public byte slotType;
    public byte freeTime;
    public ulong playerMoney;
    public byte freeFlag;
    public Model.BigSlotIniResultInfo iniResultInfo;
    public Model.BigSlotResultInfo resultInfo;
    public Model.BigSlotRankInfo rankInfo;
    public GetIniResultInfo GetIniResultHandle;
    public GetResultInfo GetResultInfoHandle;
    public GetRanking GetRankingHandle;
    /// <summary>
    /// Sent with each ranking request and replaced by the value in each ranking reply, so the first
    /// request sends 0.
    /// </summary>
    private ulong lastUpdateTime = 0;

    public delegate void stateDelegate();
    public stateDelegate stateHandle;
    public delegate void BgMusicDelegate();
    public BgMusicDelegate bgMusicDelegate;
    public delegate void SFXMusicDelegate();
    public SFXMusicDelegate sfxMusicDelegate;

    BigSlotState bigSlotState = BigSlotState.BigSlot_normal;
    /// <summary>
    /// stateHandle runs only when the value really changes; setting the current state again is
    /// silent.
    /// </summary>
    public BigSlotState BigSlotState {
        get {
            return bigSlotState;
        }
        set {
            if (bigSlotState != value) {
                bigSlotState = value;
                if (stateHandle != null) {
                    stateHandle();
                }
            }
        }
    }


    public delegate void bigSlotDelegate();
    public bigSlotDelegate showLineHandle;
    public bigSlotDelegate showBetTypeHandle;
    public bigSlotDelegate frameHandle;
    public bigSlotDelegate loadColorDateHandle;
    public const uint MegaWin = 20;
    public const uint BigWin = 10;

    public delegate void GetIniResultInfo(Model.BigSlotIniResultInfo info);
    public delegate void GetResultInfo(Model.BigSlotResultInfo info);
    public delegate void GetRanking(Model.BigSlotRankInfo info);

    byte lineNum = 9;
    public byte LineNum {
        get {
            return lineNum;
        }
        // Values outside 1 to 9 become 1, so 0 or 12 both give one line. Listeners are told only
        // in the normal state.
        set {

            if (value <= 9 && value >= 1) {
                lineNum = value;
            } else {
                lineNum = 1;
            }
            if (showLineHandle != null && BigSlotState == BigSlotState.BigSlot_normal) {
                showLineHandle();
            }

        }

    }
    public bool isShowSummary = false;
    public bool isShowScatterEffect = false;
    public bool isShowMegaWin = false;
    public bool isShowBigWin = false;
    public bool isShowFlyMoney = false;
    public bool isHasRuleView = false;

    BigSlotBetType betType = BigSlotBetType.BigSlot_Two;
    /// <summary>
    /// Any assignment recomputes buyIN from the bet table and notifies the view, even if the value
    /// is the same.
    /// </summary>
    public BigSlotBetType BetType {
        get {
            return betType;
        }
        set {
            betType = value;
            buyIN = GetBetTypeValue();
            if (showBetTypeHandle != null) {
                showBetTypeHandle();
            }
        }
    }
    public const int colorNum = 19;
    public List<ColorData> colors;
    public bool isMute = false;

    /// <summary>
    /// Must run before any reply can reach the Fresh methods; it also resets slotType to 1.
    /// </summary>
    public void InitSlotManager() {
        slotType = 1;
        Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod += SocketDataDecodeCompleted;
    }



    /// <summary>
    /// The handler fires only when the cache returns exactly colorNum (19) colours; any other count
    /// leaves the views untinted.
    /// </summary>
    public void LoadColorData() {
        colors = new List<ColorData>();
        colors = GameCache.GetColors(GameCache.colorURL);
        if (loadColorDateHandle != null && colors.Count == colorNum) {
            loadColorDateHandle();
        }
    }

    #region SendSocket
    /// <summary>
    /// The tip is shown only for a paid spin while free spins remain, but the bet is sent in either
    /// case.
    /// </summary>
    public void SendPlayRequire() {
        if (freeFlag == 0 && freeTime > 0) {
            NormalTipMessage.ShowNormalTipMessage("0x40A1:" + freeTime);
        }
        MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(BigSlotCode.RequestBetBigSlot(slotType, freeFlag, LineNum, buyIN));
    }

    public void GetRankData() {
        MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(BigSlotCode.RequestBigSlotRanking(lastUpdateTime));
    }

    public void SendIniBigSlot() {
        MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(BigSlotCode.RequestIniBigSlot(slotType));
    }
    #endregion

    #region DecodeSocket
    /// <summary>
    /// Each command casts objectStruct to its own model type, so a payload of another type makes
    /// the cast throw; 0x40A6 and unknown codes are ignored.
    /// </summary>
    public void SocketDataDecodeCompleted(ushort cmd, object objectStruct) {
        switch (cmd) {

            case 0x40A1:
                FreshResultInfo((Model.BigSlotResultInfo)objectStruct);
                break;

            case 0x40A2:
                FreshIniResultInfo((Model.BigSlotIniResultInfo)objectStruct);
                break;
            case 0x40AB:
                rankInfo = (Model.BigSlotRankInfo)objectStruct;
                FreshRankingInfo();
                break;

            case 0x40A6:
                break;

            default:
                break;
        }
    }
    #endregion

    #region Method

    /// <summary>
    /// Goes from the highest enum index down to 1 and picks the first bet type whose value times
    /// 2000 is within the player's chips. For example, a type worth 20 needs at least 40,000 chips.
    /// Index 0 is never tested; BigSlot_Two is the fallback.
    /// </summary>
    void LevelInit() {
        int len = System.Enum.GetNames(typeof(BigSlotBetType)).Length;
        for (int i = len - 1; i > 0; i--) {
            if (Singleton<Player>.Instance.GameChips >= 2000u * GetBetTypeValue((BigSlotBetType)i)) {
                BetType = (BigSlotBetType)i;
                return;
            }
        }
        BetType = BigSlotBetType.BigSlot_Two;
    }

    /// <summary>
    /// Resets to nine lines and no free spins. If any entry has free spins left, the first such
    /// entry restores count, lines and bet and returns early: LevelInit is skipped and the state is
    /// left unchanged. Otherwise the bet is chosen from chips and the state returns to normal.
    /// </summary>
    public void FreshIniResultInfo(Model.BigSlotIniResultInfo iniResultInfo) {
        playerMoney = iniResultInfo.gameMoney;
        LineNum = 9;
        freeTime = 0;


        int length = iniResultInfo.slotFreeDatas.Count;
        // More than one entry only adds a tip showing the count; just the first entry with spins
        // left is used.
        if (length > 0) {
            if (length > 1) {
                NormalTipMessage.ShowNormalTipMessage("0x40A2:" + length);
            }
            foreach (BigSlotFreeSubData data in iniResultInfo.slotFreeDatas) {
                if (data.free_times > 0) {
                    freeTime = data.free_times;
                    LineNum = data.line_num;
                    // The buy-in is mapped back to a bet type, so the BetType setter recomputes
                    // buyIN from the table.
                    BetType = GetBetValue(data.buyIn);
                    if (GetIniResultHandle != null) {
                        GetIniResultHandle(iniResultInfo);
                    }
                    return;
                }
            }
        }
        LevelInit();
        if (GetIniResultHandle != null) {
            GetIniResultHandle(iniResultInfo);
        }
        BigSlotState = BigSlotState.BigSlot_normal;

    }

    /// <summary>
    /// On success the player's chips are replaced by the server's total before handlers run; on
    /// error the stored result still holds the failed reply.
    /// </summary>
    public void FreshResultInfo(Model.BigSlotResultInfo info) {
        resultInfo = info;
        // Free spins are the remaining count plus spins added by the special symbol, cast to byte:
        // 250 + 10 wraps to 4.
        if (resultInfo.err == 0) {
            //显示数据
            freeTime = (byte)(info.leftFreeTime + info.specialSymbolTimes);//服务器这么做的
            playerMoney = info.gameMoney;
            Singleton<Player>.Instance.GameChips = playerMoney;
            if (GetResultInfoHandle != null) {
                GetResultInfoHandle(info);
            }
        } else {
            // An error tip shows the localized text and the numeric code, and the state goes back
            // to normal so play can resume.
            NormalTipMessage.ShowNormalTipMessage(LocalizeString.LocalizeStringKey("data_error") + ":" + info.err);
            BigSlotState = BigSlotState.BigSlot_normal;
        }
    }

    /// <summary>
    /// Stores the reply's timestamp so the next GetRankData sends it back.
    /// </summary>
    public void FreshRankingInfo() {
        lastUpdateTime = rankInfo.lastUpdataTime;
        if (GetRankingHandle != null) {
            GetRankingHandle(rankInfo);
        }
    }

    public uint GetBetTypeValue() {
        return GetBetTypeValue(betType);
    }

    /// <summary>
    /// Maps each bet type to its stake; an unlisted type counts as 2.
    /// </summary>
    public uint GetBetTypeValue(BigSlotBetType type) {
        uint value = 0;
        switch (type) {
            case BigSlotBetType.BigSlot_Two:
                value = 2;
                break;
            case BigSlotBetType.BigSlot_Twenty:
                value = 20;
                break;
            case BigSlotBetType.BigSlot_Two_hundred:
                value = 200;
                break;
            case BigSlotBetType.BigSlot_Two_thousand:
                value = 2000;
                break;
            case BigSlotBetType.BigSlot_Twenty_thousand:
                value = 20000;
                break;
            case BigSlotBetType.BigSlot_TwoHundred_thousand:
                value = 200000;
                break;
            default:
                value = 2;
                break;
        }
        return value;
    }

    /// <summary>
    /// Reverse lookup over all enum values; a stake that matches none, such as 7, gives
    /// BigSlot_Two.
    /// </summary>
    BigSlotBetType GetBetValue(uint value) {
        BigSlotBetType type = BigSlotBetType.BigSlot_Two;
        BigSlotBetType[] typeList = (BigSlotBetType[])System.Enum.GetValues(typeof(BigSlotBetType));
        foreach (BigSlotBetType enumUnit in typeList) {
            if (value == GetBetTypeValue(enumUnit)) {
                type = enumUnit;
                break;
            }
        }
        return type;
    }
    #endregion

    #region TEST
    /// <summary>
    /// Shows the win banner with fixed sample data.
    /// </summary>
    public void TestBigSlotBanner() {
        Model.BigSlotRankBroadcastInfo info = new BigSlotRankBroadcastInfo();
        info.gameMoney = 34567890;
        info.nickName = "xxxxxx";
        Singleton<BannerManager>.Instance.ShowWinBigSlotPrize(info);
    }
    #endregion
}
