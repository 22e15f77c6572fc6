/*
 * Tracks the activities the server reports as running and builds text and icons for chest awards.
 * A server payload passes through ParseActivityData into ParseActivityIds. That method keeps only
 * visible activity types and pushes each type's timing and settings into that activity's own
 * singleton manager. It then sorts the entries into the common, special and all-visible lists and
 * notifies listeners through ActivityRefreshDelegate. Socket results, subscribed in the
 * constructor, either forward recharge award data to three managers or drop ended Christmas
 * entries. Other helpers queue and build popups, keep per-day popup flags in PlayerPrefs, and turn
 * chest treasure config into text and images.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActivityManager : Singleton<ActivityManager>
{
    /// <summary>
    /// Server clock value taken from the "time" key of the activity payload; each remaining time
    /// below is endDate minus this, e.g. endDate 9000 and ServerTime 8400 give 600.
    /// </summary>
    public long ServerTime;
    /// <summary>
    /// Every call site checks it for null, so it may stay unassigned; ParseActivityIds and
    /// RemoveActivity(int) are the places that invoke it.
    /// </summary>
    public ActivityRefresh ActivityRefreshDelegate;
    public RechargePromotionManager rechargePromotionManager;
    public bool isOpenActivityDecorationed = false;
    public ActivityDecorateRefresh activityDecorateRefreshDelegate;
    public BackBtnStatus backBtnStatusDelegate;
    public GameObject ActivityObj;
    public ActivityType firstDisplayActivity = ActivityType.UnKnown;
    /// <summary>
    /// Visible activities whose type IsCommonActivity accepts, rebuilt on each ParseActivityIds
    /// call.
    /// </summary>
    public List<ActivityBase> commonActivitys = new List<ActivityBase>();
    /// <summary>
    /// Visible activities of the other types, including the first-recharge chest, which is added
    /// only for players whose isPay is 0.
    /// </summary>
    public List<ActivityBase> specialActivitys = new List<ActivityBase>();
    /// <summary>
    /// Every visible activity except the challenge type; Christmas activity entries are also
    /// removed from it when the end command arrives.
    /// </summary>
    public List<ActivityBase> allVisibleActivitys = new List<ActivityBase>();

    /// <summary>
    /// Set when the parsed list holds a challenge activity; it makes ParseActivityIds skip
    /// ActivityRefreshDelegate for that pass and is cleared at the end of it.
    /// </summary>
    private bool isRequestChallengeData = false;
    public SpecialActivityEndRefresh specialActivityEndRefresh;

    private string activityConfigUrl = Application.persistentDataPath + "/Activity.xml";
    /// <summary>
    /// Asset and bundle names whose textures ParseActivityIds starts loading when the recharge
    /// lottery or first-recharge chest activity is present.
    /// </summary>
    public string rechargeLotteryAssetsName = "recharge_promotion_bg";
    public string rechargeLotteryBundleName = "rechargepromotionbg";
    public string firstRechargeAssetsName = "first_recharge_gift_bg";
    public string firstRechargeBundleName = "firstrechargegiftbg";

    /// <summary>
    /// Treasure entries of the last chest ParseAward looked up; each ParseAward call clears and
    /// refills it.
    /// </summary>
    public List<XMLConfig.ChestTreasure> awardList = new List<XMLConfig.ChestTreasure>();

    /// <summary>
    /// Used as a format string for GetFlag and SaveFlag; with no {0} placeholder it yields the same
    /// key for any beginTime.
    /// </summary>
    public string CommonActivityPopupFlag = "CommonActivityPopupFlag";



    /// <summary>
    /// Creating the singleton subscribes SocketDataDecodeCompleted to PacketDataManager, so socket
    /// results reach this class from its first access onward.
    /// </summary>
    public ActivityManager()
    {
        rechargePromotionManager = new RechargePromotionManager();
        Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod += SocketDataDecodeCompleted;
    }

    public void Init()
    {
    }

    /// <summary>
    /// Dispatches decoded socket packets by command number; commands other than the two cases below
    /// are ignored.
    /// </summary>
    public void SocketDataDecodeCompleted(ushort cmd, object objectStruct)
    {
        switch (cmd)
        {
            case 16484:
                {
                    // The award payload arrives as a JSON string and only its "data" object is
                    // used. That object goes to the first-recharge chest, Christmas recharge and
                    // double-recharge managers in that order. The first two also receive this
                    // class's special and common lists.
                    Model.ActivityAwardInfo awardInfo = (Model.ActivityAwardInfo)objectStruct;
                    IDictionary info = (IDictionary)LitJson.JsonMapper.ToObject(awardInfo.jsonString);
                    foreach (string k in info.Keys)
                    {
                        if (k.Equals("data"))
                        {
                            IDictionary dataHash = (IDictionary)info[k];
                            //FirstRechargeChest
                            Singleton<FirstRechargeChestMananger>.Instance.FirstChargeResult(dataHash,specialActivitys);
                            //ChristmasRecharge
                            Singleton<ChristmasRechargeManager>.Instance.ChristmasRechargeResult(dataHash, commonActivitys);
                            //DoubleRecharge
                            Singleton<ActivityDoubleRecharge>.Instance.DoubleChargeResult(dataHash);
                        }
                    }
                }
                break;
            case 16494:
                // Here the object is a uint activity id; only the Christmas activity id is acted
                // on, and other ids fall through to break.
                uint activityId = (uint)objectStruct;
                if (activityId == (uint)ActivityType.kActivityTypeChristmasActivity && commonActivitys != null)
                {
                    for(int i = 0;i < commonActivitys.Count; i++)
                    {
                        if(commonActivitys[i].id == (int)ActivityType.kActivityTypeChristmasActivity)
                        {
                            allVisibleActivitys.Remove(commonActivitys[i]);
                            // RemoveAt(i--) steps the index back so the element shifted into slot
                            // i is still checked; the entry is first taken out of
                            // allVisibleActivitys by reference.
                            commonActivitys.RemoveAt(i--);
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

    public void AMFDataComplated(string className, string methodName)
    {
        switch (className)
        {
            case "TexasActivity":
                switch (methodName)
                {
                    case "mobiActivityStatus":
                        break;
                }
                break;
        }
    }

    public void ReqActivities()
    {
         // Only asks AMFManager for the activity list; no reply is parsed here.
         MonoBehaviorSingleton<AMFManager>.Instance.GetActivities();
	}
    public void ParseActivityData(IDictionary dict)
    {
        // Expects a "data" object holding a "time" number and an "activtiys" array; other keys at
        // either level are skipped.
        commonActivitys.Clear();
        specialActivitys.Clear();
        foreach (string k in dict.Keys)
        {
            if (k.Equals("data"))
            {
                IDictionary dataHash = (IDictionary)dict[k];
                foreach (string t in dataHash.Keys)
                {
                    // The time arrives as a double and is converted to long; ParseActivityIds uses
                    // ServerTime as it stands when the "activtiys" key is reached in the
                    // enumeration.
                    if (t.Equals("time")) ServerTime = Convert.ToInt64((double)dataHash[t]);
                    else if (t.Equals("activtiys"))
                    {
                        ArrayList data = (ArrayList)dataHash[t];
                        ParseActivityIds(data);
                    }
                }
            }
        }
    }

    void ParseActivityIds(ArrayList dataList)
    {
        // Rebuilds all three lists from the server array. Each id arrives as a double, and ids
        // IsVisibleActivity rejects are dropped. A visible entry gets start and end times parsed
        // from strings, then its type-specific setup, then list placement.
        commonActivitys.Clear();
        specialActivitys.Clear();
        allVisibleActivitys.Clear();
        foreach (IDictionary data in dataList)
        {
            ActivityBase activity = new ActivityBase();
            int id = Convert.ToInt32((double)data["id"]);
            if (IsVisibleActivity(id))
            {
                activity.id = id;
                activity.startDate = long.Parse((string)data["start_time"]);
                activity.endDate = long.Parse((string)data["end_time"]);
                // Chest setup runs only when isPay is 0; chest_id and start_at arrive as strings.
                if (id == (int)ActivityType.kActivityTypeFirstRechargeChest && Singleton<Player>.Instance.UserEx.isPay == 0)
                {
                    Singleton<FirstRechargeChestMananger>.Instance.chestId = int.Parse((string)data["chest_id"]);
                    Singleton<FirstRechargeChestMananger>.Instance.startChips = long.Parse((string)data["start_at"]);
                    Singleton<FirstRechargeChestMananger>.Instance.activity = activity;
                    Singleton<FirstRechargeChestMananger>.Instance.LeftTime = activity.endDate - ServerTime;
                }
                else if (id == (int)ActivityType.kActivityTypeRechargeLottery)
                {
                    foreach (string key in data.Keys)
                    {
                        // Each setting is copied only if its key is present, so a missing key
                        // leaves the value from an earlier parse in place.
                        if (key.Equals("min")) rechargePromotionManager.minPrize = Convert.ToInt64((double)data[key]);
                        else if (key.Equals("max")) rechargePromotionManager.maxPrize = Convert.ToInt64((double)data[key]);
                        else if (key.Equals("type")) rechargePromotionManager.type = Convert.ToInt32(data[key]);
                        else if (key.Equals("start_at")) rechargePromotionManager.startRecharge = long.Parse(Convert.ToString(data["start_at"]));
                    }
                }
                else if (id == (int)ActivityType.kActivityTypeChristmasRecharge)
                {
                    // Remaining time and the sync callback are set before recharge_times is read,
                    // and afterwards the order-one-free status is requested from AMFManager.
                    Singleton<ChristmasRechargeManager>.Instance.abm.LeftTime = activity.endDate - ServerTime;
                    Singleton<ChristmasRechargeManager>.Instance.abm.LeftTimeSynedDlegate = Singleton<ChristmasRechargeManager>.Instance.ChristmasRechargeLeftTime;
                    foreach (string key in data.Keys)
                    {
                        if (key.Equals("recharge_times"))
                        {
                            Singleton<ChristmasRechargeManager>.Instance.rechargeTimes = Convert.ToInt32((string)data[key]);
                        }
                    }
                    MonoBehaviorSingleton<AMFManager>.Instance.getOrderOneFreeActivityStatus();
				}
				else if (id == (int)ActivityType.kActivityTypeBigSlotRanking)
				{
                    // The old abm is discarded with the dispatcher before its LeftTime and
                    // callback are reset; countDown gets the same remaining time.
                    Singleton<ScheduledDispatcher>.Instance.Discard(Singleton<BigSlotRankActivityManager>.Instance.abm);
                    Singleton<BigSlotRankActivityManager>.Instance.abm.LeftTime = activity.endDate - ServerTime;
                    Singleton<BigSlotRankActivityManager>.Instance.countDown = activity.endDate - ServerTime;
                    Singleton<BigSlotRankActivityManager>.Instance.abm.LeftTimeSynedDlegate = Singleton<BigSlotRankActivityManager>.Instance.CountDown;
                    Singleton<BigSlotRankActivityManager>.Instance.haveBigSlotRankingActivity = true;
                    Singleton<BigSlotRankActivityManager>.Instance.activityEndDate = activity.endDate;
                    // When awards is present the points list is rebuilt. Each field goes through a
                    // string to Int16, so a value outside Int16 range throws OverflowException.
                    ArrayList awards = (ArrayList)data["awards"];
                    if (awards != null)
                    {
                        Singleton<BigSlotRankActivityManager>.Instance.pointsList.Clear();
                        foreach (IDictionary award in awards)
                        {
                            BigSlotRankItemModel.PointsModel pointsModel = new BigSlotRankItemModel.PointsModel();
                            pointsModel.high = Convert.ToInt16(Convert.ToString(award["rank_high"]));
                            pointsModel.low = Convert.ToInt16(Convert.ToString(award["rank_low"]));
                            pointsModel.point = Convert.ToInt16(Convert.ToString(award["award"]));
                            Singleton<BigSlotRankActivityManager>.Instance.pointsList.Add(pointsModel);
                            // Overwritten for each award, so it ends as the last award's
                            // rank_high: awards ranked 1-1 then 2-10 leave 10.
                            Singleton<BigSlotRankActivityManager>.Instance.prizePlayerNum = pointsModel.high;
                        }
                    }
                }
                else if (id == (int)ActivityType.kActivityTypeChristmasActivity)
                {
                    // The Christmas activity sends a data request packet over the socket instead
                    // of reading fields from this entry.
                    MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(ChristmasActivityData.ReqActivityData());
                }
                else if (id == (int)ActivityType.kActivityTypeSlotMachineRanking)
                {
                    MonoBehaviorSingleton<AMFManager>.Instance.SlotMachineRankingInfo();
                    Singleton<SlotMachineRankingManager>.Instance.startTime = activity.startDate;
                }
                else if (id == (int)ActivityType.kActivityTypeGuessCards)
                {
                    // The version arrives as a string, is parsed as a double and truncated to int,
                    // so "3.7" gives 3.
                    Singleton<GuessCardsManager>.Instance.GuessCardsNewVersion = (int)double.Parse((string)data["version"]);
                    // A countdown starts only when LeftTime is 0 or less, so re-parsing neither
                    // resets a running one nor adds the ActivityEnd handler again.
                    if (Singleton<GuessCardsManager>.Instance.abm.LeftTime <= 0L)
                    {
                        Singleton<GuessCardsManager>.Instance.abm.LeftTime = activity.endDate - ServerTime;
                        Singleton<GuessCardsManager>.Instance.abm.countdownEndDlegate += Singleton<GuessCardsManager>.Instance.ActivityEnd;
                    }
                }
                else if (id == (int)ActivityType.kActivityChallenge)
                {
                    // Marks the challenge open, records that its data was requested, and requests
                    // it; the record suppresses the refresh callback at the end of this method.
                    Singleton<ChallengeManager>.Instance.isChallengeOpen = true;
                    isRequestChallengeData = true;
                    Singleton<ChallengeManager>.Instance.RequestChallengeData();
                }
                //添加visibleActivity
                if (IsCommonActivity(id))
                {
                    if (id != (int)ActivityType.kActivityChallenge)
                    {
                        commonActivitys.Add(activity);
                    }
                    if (id == (int)ActivityType.kActivityTypeRechargeLottery)
                    {
                        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<Texture2D>(rechargeLotteryAssetsName, rechargeLotteryBundleName, null, delegate (AssetLoadRequest requester) { });
                    }
                }
                else if (id == (int)ActivityType.kActivityTypeFirstRechargeChest)
                {
                    // The chest joins specialActivitys and preloads its texture only for isPay 0;
                    // every other non-common visible type goes to specialActivitys without a
                    // condition.
                    if (Singleton<Player>.Instance.UserEx.isPay == 0)
                    {
                        specialActivitys.Add(activity);
                        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<Texture2D>(firstRechargeAssetsName, firstRechargeBundleName, null, delegate (AssetLoadRequest requester) { });
                    }
                }
                else specialActivitys.Add(activity);
                // Takes every visible id except the challenge, including a chest skipped above for
                // a paying player.
                if(id != (int)ActivityType.kActivityChallenge)allVisibleActivitys.Add(activity);
            }
        }
        // With a challenge present, the refresh is skipped and the flag is reset, so the next
        // parse starts clear.
        if (isRequestChallengeData)
        {
            isRequestChallengeData = false;
        }
        else if(ActivityRefreshDelegate != null)
        {
            ActivityRefreshDelegate();
        }
    }

    public bool IsCommonActivity(int activityId)
    {
        // Thirteen types count as common; the check only compares the id cast to ActivityType.
        ActivityType type = (ActivityType)activityId;
        return type == ActivityType.kActivityTypeFirstRecharge ||
               type == ActivityType.kActivityTypePlayLottery ||
               type == ActivityType.kActivityTypeRechargeLottery ||
               type == ActivityType.kActivityTypeTimePlay ||
               type == ActivityType.kActivityTypeHandReaward ||
               type == ActivityType.kActivityTypeFreeChips ||
               type == ActivityType.kActivityTypeChristmasActivity ||
               type == ActivityType.kActivityTypeChristmasRecharge ||
               type == ActivityType.kActivityTypeBigSlotRanking ||
               type == ActivityType.kActivityTypeSlotMachineRanking ||
               type == ActivityType.kActivityChallengeFourKing ||
               type == ActivityType.kActivityEaster ||
               type == ActivityType.kActivityTypeDoubleRecharge;
    }

    public void RemoveActivity(int activityId)
    {
        // Searches only the list chosen by the id's commonness and removes the first match. It
        // stops right away, because continuing to enumerate after Remove would throw. The refresh
        // callback fires whether or not anything was removed.
        bool isCommon = IsCommonActivity(activityId);
        List<ActivityBase> activityList = commonActivitys;
        if (!isCommon) activityList = specialActivitys;
        foreach (ActivityBase activity in activityList)
        {
            if (activity.id == activityId)
            {
                activityList.Remove(activity);
                break;
            }
        }
        if (ActivityRefreshDelegate != null) ActivityRefreshDelegate();
    }

    public void RemoveActivity(ActivityType type)
    {
        // Removes every common entry of the type, stepping i back after each removal. It neither
        // touches the special or visible lists nor calls ActivityRefreshDelegate.
        for (int i = 0; i < commonActivitys.Count; i++)
        {
            ActivityBase activity = commonActivitys[i];
            if (activity.id == (int)type)
            {
                commonActivitys.Remove(activity);
                i--;
            }
        }
    }

    public delegate void ActivityDecorateRefresh(bool isOpen);

    public delegate void ActivityRefresh();

    public delegate void BackBtnStatus(bool isEnable);

    public delegate void SpecialActivityEndRefresh(int activityId);

    public void ShowCommonActivitys()
    {
        // Only queues a PopupInfo of type CommonActivity with PopupsManager; nothing is loaded
        // here.
        PopupInfo info = new PopupInfo();
        info.type = PopupType.CommonActivity;
        info.ResetApplyScenes_NoInLogin();
        Singleton<PopupsManager>.Instance.Add(info);
    }
    public void ShowCommonActivitys(PopupInfo info)
    {
        // Loads the "Activity" prefab from the "activity" bundle, instantiates it and hands it to
        // PopupsManager with info; a null requester or missing object shows nothing.
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("Activity", "activity", delegate (AssetLoadRequest requester)
        {
            if (requester != null)
            {
                UnityEngine.Object gameObject = requester.GetObject("Activity");
                if (gameObject != null)
                {
                    GameObject instance = UnityEngine.Object.Instantiate(gameObject) as GameObject;
                    Singleton<PopupsManager>.Instance.Add(instance, info);
                }
            }
        });
    }

    public void havntActivity()
    {
        // Queues the no-activity tip with isQueue set to false; nothing is loaded here.
        PopupInfo info = new PopupInfo();
        info.isQueue = false;
        info.type = PopupType.HavntActivityTip;
        Singleton<PopupsManager>.Instance.Add(info);
    }
    public void havntActivity(PopupInfo info)
    {
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("SureView", "sureview", delegate (AssetLoadRequest requester)
        {
            if (requester != null)
            {
                UnityEngine.Object gameObject = requester.GetObject("SureView");
                if (gameObject != null)
                {
                    // Any existing "SureView" popup is removed before the new copy is added. The
                    // copy is renamed "SureView" so a later call can find and remove it.
                    // HavntActivity is attached after the copy is added.
                    Singleton<PopupsManager>.Instance.Remove("SureView");
                    GameObject instance = UnityEngine.Object.Instantiate(gameObject) as GameObject;
                    instance.name = "SureView";
                    Singleton<PopupsManager>.Instance.Add(instance, info);
                    instance.AddComponent<HavntActivity>();
                }
            }
        });
    }

    public static uint DecodeActivityEndData(ByteBuffer buffer)
    {
        // Reads the header, then one uint id at the body start, then moves readIndex to body start
        // plus bodyLen so unread body bytes are skipped. With the body at 12 and bodyLen 8,
        // readIndex ends at 20 after only 4 bytes are read.
        uint activityId = 0;
        Model.SocketHeader payloadHeader = Model.SocketDecode.DecodeHeader(buffer);
        int pos = buffer.readIndex;
        activityId = buffer.ReadUint();
        buffer.readIndex = pos + payloadHeader.bodyLen;

        return activityId;
    }

    public bool HaveChallenge()
    {
        // True when commonActivitys holds a kActivityChallengeFourKing entry; ParseActivityIds
        // keeps the kActivityChallenge type out of that list.
        foreach (ActivityBase activity in commonActivitys)
        {
            if (activity.id == (int)ActivityType.kActivityChallengeFourKing)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获取标记
    /// </summary>
    public int GetFlag(string flag, long beginTime)
    {
        // The key is flag with beginTime substituted for {0}; PlayerPrefs.GetInt returns 0 for an
        // unset key.
        var key = string.Format(flag, beginTime);
        return PlayerPrefs.GetInt(key);
    }
    /// <summary>
    /// 保存标记
    /// </summary>
    public void SaveFlag(string flag, long beginTime)
    {
        var key = string.Format(flag, beginTime);
        // The stored marker value is beginTime cast to int.
        PlayerPrefs.SetInt(key, (int)beginTime);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 保存活动弹出Flag
    /// </summary>
    public void SaveActivityPopupFlag(ActivityType type, long beginTime)
    {
        // The key joins the type name and beginTime, and the value is the current day number plus
        // 1. The day number is the timestamp divided by 86400.
        var key = type.ToString() + beginTime;
        var timeStamp = ApplicationManager.GetTimeStamp();
        // A timestamp of 172800 gives day 2, so 3 is stored; the +1 keeps a saved value apart from
        // the 0 PlayerPrefs returns for a missing key.
        var todayTime = timeStamp / (3600 * 24);
        PlayerPrefs.SetInt(key, (int)(todayTime + 1L));
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 监测活动弹出Flag
    /// </summary>
    public bool GetActivityPopupFlag(ActivityType type, long beginTime)
    {
        var key = type.ToString() + beginTime;
        var timeStamp = ApplicationManager.GetTimeStamp();
        var todayTime = timeStamp / (3600 * 24);
        // True unless the stored value equals today's day plus 1: a flag never saved, or saved on
        // an earlier day, returns true, and one saved today returns false.
        return PlayerPrefs.GetInt(key) != todayTime + 1;
    }

    /// <summary>
    /// 解析首充礼奖励内容
    /// </summary>
    public string ParseAward(int giftId)
    {
        // Builds one line of award text for chest giftId. When FindChest finds the chest, every
        // chestTreasureList entry with that chestId goes into awardList. Each entry is formatted
        // by ParseAwardType and punctuated by PointHandle. An unknown chest gives an empty string.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        List<XMLConfig.Prop> chestTreasureList = Singleton<XMLResourceConfig>.Instance.chestTreasureList;
        XMLConfig.Chest chest = FindChest(giftId);
        awardList.Clear();
        if (chest != null)
        {
            foreach (XMLConfig.ChestTreasure data in chestTreasureList)
            {
                if (data.chestId == giftId)
                {
                    awardList.Add(data);
                }
            }
        }

        for (int i = 0, Count = awardList.Count; i < Count; ++i)
        {
            XMLConfig.ChestTreasure item = awardList[i];
            // The amount passed is tId times amount, e.g. tId 1000 and amount 5 give 5000, while
            // tId also serves as the lookup id for card and gift types.
            sb.Append(PointHandle(ParseAwardType(
                item.objectType,
                item.tId,
                item.tId * item.amount)
                , i, Count));
        }
        return sb.ToString();
    }

    public string ParseAwardType(int awardType, int awardID, int amount)
    {
        // Returns an empty string for an unlisted type or a lookup that finds nothing. Chips and
        // coins put the amount into localized text, and the other types return the config item's
        // name.
        string res = string.Empty;
        switch ((Config.ObjectType)awardType)
        {
            /* 
        * 筹码
        */
            case Config.ObjectType.kObjectTypeChip:
                res = string.Format(LocalizeString.LocalizeStringKey("first_recharge_extra_chips"),NumberFormatter.ValueToStringAddCommaMoney(Convert.ToUInt64(amount), true));
                break;
            /* 
             * 金币
             */
            case Config.ObjectType.kObjectTypeCoin:
                res = string.Format(LocalizeString.LocalizeStringKey("first_recharge_extra_coins"), NumberFormatter.ValueToStringAddCommaMoney(Convert.ToUInt64(amount), false));
                break;
            /* 
             * 互动道具
             */
            case Config.ObjectType.kObjectTypeInteractive:
                XMLConfig.ExpressionCard expressionCard = Singleton<XMLResourceConfig>.Instance.FindExpressionCard(awardID);
                if(expressionCard != null)
                {
                    res = expressionCard.name;
                }
                break;
            /* 
             * 道具
             */
            case Config.ObjectType.kObjectTypeProp:
                XMLConfig.Gift gift = Singleton<GiftManager>.Instance.GetGift(awardID);
                if (gift != null)
                {
                    res = gift.name;
                }
                break;
            /*
             * 经验卡
             */ 
            case Config.ObjectType.kObjectTypeExpCard:
                XMLConfig.ExpCard expCard = Singleton<XMLResourceConfig>.Instance.FindExpCard(awardID);
                if (expCard != null)
                {
                    res = expCard.name;
                }
                break;
            /*
            * vip
            */
            case Config.ObjectType.kObjectTypeVIP:
                XMLConfig.VIPCard vipCard = Singleton<XMLResourceConfig>.Instance.FindVIPCard(awardID);
                if(vipCard != null)
                {
                    res = vipCard.name;
                }
                break;
        }
        return res;
    }

    public void ParseAwardAndSetImgTxt(XMLConfig.ChestTreasure item, 
                                    UnityEngine.UI.Image awardImg = null,
                                    UnityEngine.UI.Text awardDes = null,
                                    UnityEngine.UI.Text awardCount = null)
    {
        // Fills an optional image and two optional texts for one treasure entry; a null target is
        // skipped.
        string iconPath = null;
        string awardCountString = null;
        string awardDesString = null;
        /* 
        * 筹码
        */
        switch ((Config.ObjectType)item.objectType)
        {
            case Config.ObjectType.kObjectTypeChip:
                // Chip and coin entries get an icon and localized amount text but no count text.
                iconPath = "prize_purple_chip_img";
                awardDesString = string.Format(LocalizeString.LocalizeStringKey("first_recharge_extra_chips"), 
                                               NumberFormatter.ValueToStringAddCommaMoney(Convert.ToUInt64(item.tId * item.amount), true));
                break;
            /* 
             * 金币
             */
            case Config.ObjectType.kObjectTypeCoin:
                iconPath = "prize_coin_img";
                awardDesString = string.Format(LocalizeString.LocalizeStringKey("first_recharge_extra_coins"),
                                               NumberFormatter.ValueToStringAddCommaMoney(Convert.ToUInt64(item.tId * item.amount), false));
                break;
            /* 
             * 互动道具
             */
            case Config.ObjectType.kObjectTypeInteractive:
                iconPath = "prize_expression_img";
                XMLConfig.ExpressionCard expressionCard = Singleton<XMLResourceConfig>.Instance.FindExpressionCard(item.tId);
                if (expressionCard != null)
                {
                    awardDesString = expressionCard.name;
                }
                awardCountString = "x" + item.amount;
                break;
            /* 
             * 道具
             */
            case Config.ObjectType.kObjectTypeProp:
                // Prop entries set no iconPath; their icon comes through GiftManager further down.
                XMLConfig.Gift gift = Singleton<GiftManager>.Instance.GetGift(item.tId);
                if (gift != null)
                {
                    awardDesString = gift.name;
                }
                awardCountString = "x" + item.amount;
                break;
            /*
             * 经验卡
             */
            case Config.ObjectType.kObjectTypeExpCard:
                iconPath = "prize_exp_img";
                XMLConfig.ExpCard expCard = Singleton<XMLResourceConfig>.Instance.FindExpCard(item.tId);
                if (expCard != null)
                {
                    awardDesString = expCard.name;
                }
                awardCountString = "x " + item.amount;
                break;
            /*
            * vip
            */
            case Config.ObjectType.kObjectTypeVIP:
                iconPath = "prize_vip_img";
                XMLConfig.VIPCard vipCard = Singleton<XMLResourceConfig>.Instance.FindVIPCard(item.tId);
                if (vipCard != null)
                {
                    awardDesString = vipCard.name;
                }
                awardCountString = "x " + item.amount;
                break;
        }
        // Props load a Texture2D through GiftManager and turn it into a sprite. Other types load
        // the sprite named iconPath from an asset bundle. A type outside the switch leaves
        // iconPath null and loads nothing.
        if (item.objectType == (int)Config.ObjectType.kObjectTypeProp)
        {
            Singleton<GiftManager>.Instance.GetGiftIconTexture2D(awardImg, item.tId, (Texture2D texture) =>
            {
                if (texture != null)
                {
                    SetImageSprite(texture, awardImg);
                }
            });
        }
        else
        {
            if (!string.IsNullOrEmpty(iconPath))
            {
                MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<Texture2D>(iconPath, (AssetLoadRequest requester) =>
                {
                    if (requester != null)
                    {
                        if (this != null)
                        {
                            Sprite sprite = requester.GetSprite(iconPath);
                            if (sprite != null && awardImg != null)
                            {
                                awardImg.sprite = sprite;
                            }
                        }
                    }
                });
            }
        }
        // Text is written only when it is non-empty and the target exists; the description also
        // goes through ThaiTextFont.
        if (!string.IsNullOrEmpty(awardDesString) && awardDes != null)
        {
            awardDes.text = awardDesString;
            GameObjectUtility.ThaiTextFont(awardDes);
        }
        if (!string.IsNullOrEmpty(awardCountString) && awardCount != null)
        {
            awardCount.text = awardCountString;
        }
    }

    private void SetImageSprite(Texture2D texture, UnityEngine.UI.Image itemIcon)
    {
        // Wraps the whole texture in a new sprite with a centred pivot and assigns it to the
        // image.
        Sprite sprite = Sprite.Create(texture, new UnityEngine.Rect(0, 0, texture.width, texture.height), new UnityEngine.Vector2(0.5f, 0.5f));
        itemIcon.sprite = sprite;
    }

    public XMLConfig.Chest FindChest(int id)
    {
        // Linear search of the chest config, casting each Prop to Chest; returns the first id
        // match or null.
        XMLConfig.Chest res = null;
        List<XMLConfig.Prop> chestList = Singleton<XMLResourceConfig>.Instance.chestList;
        for (int i = 0, iCnt = chestList.Count; i < iCnt; ++i)
        {
            XMLConfig.Chest item = (XMLConfig.Chest)chestList[i];
            if (item.id == id)
            {
                res = item;
                break;
            }
        }
        return res;
    }

    private string PointHandle(string msg, int index, int len)
    {
        // Appends "," after every item but the last and "." after the last, so three items join as
        // "A,B,C."; an index outside 0..len-1 adds nothing.
        System.Text.StringBuilder sb = new System.Text.StringBuilder(msg);
        if (index < (len - 1))
        {
            sb.Append(",");
        }
        else if (index == (len - 1))
        {
            sb.Append(".");
        }
        return sb.ToString();
    }

    public bool PopupActivity(string activityFlag)
    {
        bool bRes = false;
        return bRes;
    }

    public bool IsVisibleActivity(int activityId)
    {
        // Ten types count as visible; ParseActivityIds drops every other id.
        ActivityType type = (ActivityType)activityId;
        return type == ActivityType.kActivityTypeRechargeLottery ||
               type == ActivityType.kActivityTypeFirstRechargeChest ||
               type == ActivityType.kActivityTypeBigSlotRanking ||
			   type == ActivityType.kActivityTypeChristmasActivity ||
			   type == ActivityType.kActivityTypeChristmasRecharge ||
               type == ActivityType.kActivityTypeSlotMachineRanking ||
               type == ActivityType.kActivityTypeGuessCards ||
               type == ActivityType.kActivityChallenge ||
               type == ActivityType.kActivityEaster ||
               type == ActivityType.kActivityTypeDoubleRecharge;
    }
}
