/*
 * Tracks jackpot state on the client. From construction onward it listens to AMF callbacks and to
 * decoded socket packets. It keeps the purchase flags, the bank pot and the enable info, and pages
 * through the jackpot winner list. Paging starts with QueryDaJiaLeCount; its AMF reply clears the
 * cached player list and requests the first page, later pages come from QueryDaJiaLe, and each
 * list reply raises LoadJackpotListDelegate for the view. Purchase requests go out over the
 * socket, and the resulting flags come back through SocketDataDecodeCompleted, which raises the
 * status and bank callbacks.
 */
using System;
using UnityEngine;
using Model;

/// <summary>
/// 大家乐管理
/// </summary>
public class JackpotManager : Singleton<JackpotManager> {

    public const string jackPotBundleName   = "jackpot";
    public const string jackPotViewAssetName = "JackpotView";
    public const string jackPotPlayerCellAssetName = "JackpotPlayerCell";
    public const string jackPotBuyButtonAssetName = "BuyJackpotBtn";

    public const int buyJackpotCost = 1000;

    #region 委派
    /// <summary>
    /// Single-subscriber hooks that the list view sets with plain assignment, so a new view
    /// replaces whatever was there.
    /// </summary>
    public LoadJackpotList LoadJackpotListDelegate;
    public LoadJackpotCount LoadJackpotCountDelegate;

    public delegate void LoadJackpotList();
    public delegate void LoadJackpotCount();

    public JackPotBankCallback JackPotBankDelegate;
    public JackPotBankVisibleCallback JackPotBankVisibleDelegate;

    #endregion


    public System.Action<BuyJackPotInfo> playerBuyJackpotHandler;

    public JackPotBankInfo jackPotBankInfo { get; set; }

    /// <summary>
    /// Offset of the next page request; QueryDaJiaLeCount resets it to 0 and QueryDaJiaLe advances
    /// it by the cached player count.
    /// </summary>
    public uint startIndex = 0;

    /// <summary>
    /// Maximum number of entries per page request; QueryDaJiaLeCount resets it to 10.
    /// </summary>
    public uint length = 10;

    /// <summary>
    /// Null until the server's enable packet arrives; IsJackpotEnabled reports false until then.
    /// </summary>
    public JackPotEnabled jackPotEnabled;

    /// <summary>
    /// Set from the purchase reply and from the hand-start packet; at hand start its old value is
    /// read before being overwritten, to decide on the failure banner.
    /// </summary>
    public bool isBuyJackpot = false;

    public bool IsBuyJackpot
    {
        get { return isBuyJackpot; }
        set { isBuyJackpot = value; }
    }

    private bool isCurrentBuyJackpot = false;

    public BuyJackpotStatusChanged buyJackpotStatusChangedHandler;//委派

    /// <summary>
    /// Every set invokes buyJackpotStatusChangedHandler with the new value, even when the value is
    /// unchanged.
    /// </summary>
    public bool IsCurrentBuyJackpot
    {
        get { return isCurrentBuyJackpot; }
        set 
        {
            isCurrentBuyJackpot = value;
            if (buyJackpotStatusChangedHandler!=null) {
                buyJackpotStatusChangedHandler(isCurrentBuyJackpot);
            }
        }
    }

    public BuyJackpotButton buyJackpotBtn;

    public void Init()
    {
    }

    public JackpotManager()
    {
        // Subscriptions are made once, when the singleton is first built; this class never removes
        // them.
        MonoBehaviorSingleton<AMFManager>.Instance.AmfCallbackDelegate += AmfCallbackMethod;
        Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod += SocketDataDecodeCompleted;

        Singleton<Player>.Instance.playerStandupHandler += PlayerStandup;
    }

    public void PlayerStandup(bool standup) {
    }

    public void AmfCallbackMethod(string className,string methodName,object data)
    {
        switch (className)
        {
            case "TexasPoker":
                switch (methodName)
                {
                    case "queryDaJiaLe":
                        if (LoadJackpotListDelegate != null)
                        {
                            LoadJackpotListDelegate();
                        }
                        break;
                    case "queryDaJiaLeCount":
                        // Emptying the cache makes QueryDaJiaLe add 0 to the freshly reset
                        // startIndex, so the first page starts at offset 0.
                        Singleton<AMFDataCache>.Instance.jackPotPlayers.Clear();

                        QueryDaJiaLe();

                        if (LoadJackpotCountDelegate != null)
                        {
                            LoadJackpotCountDelegate();

                        }
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }
    }

    public void SocketDataDecodeCompleted(ushort cmd, object objectStruct) {
        switch (cmd) {
            // Purchase reply: a non-zero type sets IsBuyJackpot and a non-zero currentType sets
            // IsCurrentBuyJackpot, and the second assignment raises the status callback.
            case 16437:
                BuyJackPotInfo info = (BuyJackPotInfo)objectStruct;
                IsBuyJackpot = info.type != 0;
                IsCurrentBuyJackpot = info.currentType != 0;
                break;
            case 16438:
                break;
            case 16439:
                // The bank info is kept for later reads, and its pot value is pushed to the bank
                // callback.
                jackPotBankInfo = (JackPotBankInfo)objectStruct;
                if (JackPotBankDelegate!=null) {
                    JackPotBankDelegate(jackPotBankInfo.pot);
                }
                break;
            case 16393:
                Model.GameBeginInfo beginInfo = (GameBeginInfo)objectStruct;

                // Hand start: if happyIsBuy is 0 while IsBuyJackpot is still set, the failure
                // banner appears, so this check must run before the flag is overwritten below;
                // otherwise chips sync to happySyncMoney.
                if (beginInfo.happyIsBuy == 0)
                {
                    if (IsBuyJackpot)
                    {
                        Singleton<BannerManager>.Instance.ShowNormalBannerText(LocalizeString.LocalizeStringKey("all_happy_failed"));
                    }
                }
                else 
                {
                    Singleton<Player>.Instance.GameChips = beginInfo.happySyncMoney;
                }

                IsBuyJackpot = beginInfo.happyIsBuy != 0;

                // The current-hand flag mirrors the standing flag, which also raises the status
                // callback.
                IsCurrentBuyJackpot = IsBuyJackpot;
                break;
            case 16588:
                Log.PrintLog("++++++++++++++++++++++Server_JackPot_Enabled");
                jackPotEnabled = (Model.JackPotEnabled)objectStruct;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only sends the request; the resulting flags arrive later as a socket packet and are applied
    /// in SocketDataDecodeCompleted.
    /// </summary>
    public void BuyJackPot(Config.JackPotType type)
    {
        MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(JackPotCode.RequestJackPot(type));
    }

    /// <summary>
    /// Nothing is sent until the count reply fills all_count, or once startIndex reaches the total.
    /// The last page is clipped: with all_count 25, length 10 and startIndex 20, realLength is 25 -
    /// 20 = 5. uint.Parse throws if all_count is not a plain unsigned number.
    /// </summary>
    public void QueryDaJiaLe()
    {
        if (string.IsNullOrEmpty(Singleton<AMFDataCache>.Instance.jackPotCount.all_count)) return;

        // The offset moves forward by the number of players the cache holds right now; after the
        // reset in the count reply that number is 0.
        startIndex += (uint)Singleton<AMFDataCache>.Instance.jackPotPlayers.Count;

        uint allCount = uint.Parse(Singleton<AMFDataCache>.Instance.jackPotCount.all_count);

        Log.PrintLog("++++++++++++++++++++++++++++allCount" + allCount);


        if (allCount <= startIndex)
        {
            return;
        }

        uint realLength = startIndex + length <= allCount ? length : allCount - startIndex;

        Log.PrintLog("++++++++++++++++++++++++++++" + startIndex + "," + realLength);



        // This overload always passes "0" as isFriend.
        QueryDaJiaLe("0", "" + startIndex, "" + realLength);
    }

    public void QueryDaJiaLe(string isFriend,string startIndex,string length)
    {
        MonoBehaviorSingleton<AMFManager>.Instance.QueryDaJiaLe(isFriend,startIndex,length);    
    }

    /// <summary>
    /// Restarts paging from offset 0 with pages of 10 and asks for the total; the reply in
    /// AmfCallbackMethod sends the first page request.
    /// </summary>
    public void QueryDaJiaLeCount()
    {
        startIndex = 0;
        length = 10;
        MonoBehaviorSingleton<AMFManager>.Instance.QueryDaJiaLeCount();
    }


    /// <summary>
    /// Queues a JackpotView popup with isQueue false and the scene setting from
    /// ResetApplyScenes_OnlyInRoom.
    /// </summary>
    public static void ShowJackpotView()
    {
        PopupInfo info = new PopupInfo();
        info.type = PopupType.JackpotView;
        info.isQueue = false;
        info.ResetApplyScenes_OnlyInRoom();
        Singleton<PopupsManager>.Instance.Add(info);
    }

    /// <summary>
    /// Loads the view prefab from the jackpot bundle asynchronously and registers the instance with
    /// PopupsManager under the given info; a failed load or a missing asset adds nothing.
    /// </summary>
    public static void ShowJackpotView(PopupInfo info)
    {
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(jackPotViewAssetName,
            jackPotBundleName, (requester) =>
            {
                if (requester != null)
                {
                    UnityEngine.Object loadedObj = requester.GetObject(jackPotViewAssetName);
                    if (loadedObj != null)
                    {
                        GameObject go = UnityEngine.Object.Instantiate(loadedObj) as GameObject;
                        Singleton<PopupsManager>.Instance.Add(go, info);
                    }
                }
            });
    }

    public delegate void BuyJackpotStatusChanged(bool buy);

    public delegate void JackPotBankCallback(uint potValue);

    public delegate void JackPotBankVisibleCallback(bool isShow);

    /// <summary>
    /// Releases the purchase button when one is set; the field keeps its reference.
    /// </summary>
    public void Clear()
    {
        if (buyJackpotBtn != null)
        {
            buyJackpotBtn.Release();
        }
    }

    /// <summary>
    /// Clears both flags through their fields, so buyJackpotStatusChangedHandler is not called.
    /// </summary>
    public void ResetStatus() {
        isCurrentBuyJackpot = false;
        isBuyJackpot = false;
    }

    /// <summary>
    /// True only after the enable packet has arrived, when Utility.IsCompetition accepts the
    /// current room type and the packet's roomId equals the current room.
    /// </summary>
    public bool IsJackpotEnabled() {
        bool enabled = false;
        if (jackPotEnabled == null)
        {
            return enabled;
        }

        if (Utility.IsCompetition(Singleton<RoomDataCenter>.Instance.roomType.Value) && 
            jackPotEnabled.roomId == Singleton<RoomDataCenter>.Instance.roomId.Value)
        {
            return true;
        }
        return enabled;
    }
}
