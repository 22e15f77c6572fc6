/*
 * Handles the parsed replies of AMF calls. AmfCallbackComplated reads returnNo and reports any
 * nonzero code through the failed delegate. Otherwise it picks a parser by class and method name,
 * then fires the completed delegate. Parsers either refill this cache's own lists, which views
 * read afterwards, or write straight into other singletons such as SlotMachineRankingManager,
 * Player and BankStatus. Rows arrive as dictionaries, and Fill copies their values into the string
 * properties of model objects by matching key names. ResoulveMsg builds each system message's
 * display text while the message list is parsed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class AMFDataCache : Singleton<AMFDataCache>
{
    /// <summary>
    /// Called with the class and method names after a reply with returnNo 0 has been handled,
    /// whether or not any parser matched it.
    /// </summary>
    public delegate void AMFDataCacheParsedComplated(string className, string methodName);

    public AMFDataCacheParsedComplated AMFDataCacheParsedComplatedDelegate;
    /// <summary>
    /// Receives the class name, method name, nonzero returnNo and the reply's msg text; no parser
    /// runs in that case.
    /// </summary>
    public Action<string, string, int, string> AMFDataCacheParsedFailedDelegate;

    public List<SystemMsgInfo> systemMessages = new List<SystemMsgInfo>();
    public List<JackpotData.JackpotPlayerData> jackPotPlayers = new List<JackpotData.JackpotPlayerData>();
    public JackpotData.JackpotCout jackPotCount = new JackpotData.JackpotCout();
    public ChampionshipRankData.UserChampionshipData userChampionshipData;
    public List<ChampionshipRankData.TopRankData> topRankDataList = new List<ChampionshipRankData.TopRankData>();
    public List<WeeklyChampionshipListData> weeklyChampionshipList = new List<WeeklyChampionshipListData>();

    public void AmfCallbackComplated(string className, string methodName, object data)
    {
        IDictionary reply = data as IDictionary;
        // A reply that is not a dictionary, or has no returnNo, counts as success (0), and its
        // data is then null.
        int returnNo = reply != null && reply.Contains("returnNo") ? Convert.ToInt32(reply["returnNo"]) : 0;
        if (returnNo != 0)
        {
            if (AMFDataCacheParsedFailedDelegate != null)
            {
                AMFDataCacheParsedFailedDelegate(className, methodName, returnNo, Convert.ToString(reply["msg"]));
            }
            return;
        }
        object result = reply != null ? reply["data"] : null;
        switch (className)
        {
            case AMFKeys.AMF_CLASS_TEXASUSER:
                switch (methodName)
                {
                    case AMFKeys.AMF_METHOD_TEXASUSER_LOADUSEREXP:
                        ParseUserInfoEx(result as IDictionary);
                        break;
                    case AMFKeys.AMF_METHOD_TEXASUSER_MESSAGE:
                        ParseSystemMessages(result as IList);
                        break;
                    case AMFKeys.AMF_METHOD_TEXASUSER_GETCUSTOMPROFILESTATUS:
                        // Assumes data is a dictionary; any nonzero nickname_custom sets
                        // isChangeName.
                        Singleton<PersonInfoChangeManager>.Instance.isChangeName = Convert.ToInt32(((IDictionary)result)["nickname_custom"]) != 0;
                        break;
                }
                break;
            case AMFKeys.AMF_CLASS_TEXASPOKER:
                switch (methodName)
                {
                    case AMFKeys.AMF_METHOD_TEXASPOKER_ALLHAPPYPLAYERCOUNTS:
                        // A new object is made each time, so string fields absent from the reply
                        // go back to their defaults.
                        jackPotCount = Fill(new JackpotData.JackpotCout(), result as IDictionary);
                        break;
                    case AMFKeys.AMF_METHOD_TEXASPOKER_ALLHAPPYPLAYERLIST:
                        // Cleared before FillList, which only appends.
                        jackPotPlayers.Clear();
                        FillList(jackPotPlayers, result as IList);
                        break;
                    case AMFKeys.AMF_METHOD_TEXASPOKER_WEEKLYCHAMPIONSHIPLIST:
                        weeklyChampionshipList.Clear();
                        FillList(weeklyChampionshipList, result as IList);
                        break;
                    case AMFKeys.AMF_METHOD_TEXASPOKER_WEEKLYCHAMPIONSHIPLIST_OLD:
                        ParseChampionshipRank(result as IDictionary);
                        break;
                }
                break;
            case AMFKeys.AMF_CLASS_TEXASFEEDBACK:
                switch (methodName)
                {
                    case AMFKeys.AMF_METHOD_FEEDBACK_FEEDBACKLIST:
                        // A fresh list is built and kept, so a later feedback detail reply can
                        // find its entry by id.
                        feedbackDatas = new List<FeedbackData.DataInfo>();
                        FillList(feedbackDatas, result as IList);
                        Singleton<FeedbackManage>.Instance.ReloadFeedbackCells(feedbackDatas);
                        break;
                    case AMFKeys.AMF_METHOD_FEEDBACK_FEEDBACKTDETAIL:
                        ParseFeedbackDetail(result as IList);
                        break;
                }
                break;
            case AMFKeys.AMF_CLASS_TEXASBANK:
                switch (methodName)
                {
                    case AMFKeys.AMF_METHOD_TEXASPOKER_OPENBANK:
                        IDictionary bank = (IDictionary)result;
                        // This returnNo comes from inside data, not from the outer reply, which
                        // had to be 0 to get here.
                        Singleton<BankStatus>.Instance.ReturnNo = Convert.ToInt32(bank["returnNo"]);
                        Singleton<BankStatus>.Instance.GameMoney = Convert.ToUInt64(bank["gameMoney"]);
                        break;
                }
                break;
            case AMFKeys.AMF_CLASS_TEXASACTIVITY:
                switch (methodName)
                {
                    case AMFKeys.AMF_METHOD_TEXASACTIVITY_SLOTMACHINEACTIVITYINFO:
                        ParseSlotMachineRankingInfo(result as IDictionary);
                        break;
                    case AMFKeys.AMF_METHOD_TEXASACTIVITY_SLOTMACHINEACTIVITYRANK:
                        ParseSlotMachineRanking(result as IDictionary);
                        break;
                    case AMFKeys.AMF_METHOD_TEXASACTIVITY_SLOTMACHINEACTIVITYPOINTAWARD:
                        ParseSlotMachineRankingPointAward(result as IDictionary);
                        break;
                    case AMFKeys.AMF_METHOD_TEXASACTIVITY_BIGSLOTMACHINEACTIVITYRANK:
                        Singleton<BigSlotRankActivityManager>.Instance.ParseRanking(result as IDictionary);
                        break;
                    case AMFKeys.AMF_METHOD_TEXASACTIVITY_GETMOBILEACTIVITYSTATUS:
                        // This parser gets the whole reply, not just its data.
                        Singleton<ActivityManager>.Instance.ParseActivityData(reply);
                        break;
                }
                break;
        }
        if (AMFDataCacheParsedComplatedDelegate != null)
        {
            AMFDataCacheParsedComplatedDelegate(className, methodName);
        }
    }

    /// <summary>
    /// 消息的显示文字：好友请求、加好友结果、赠送筹码或物品、购买到账，其余为原文
    /// </summary>
    public void ResoulveMsg(SystemMsgInfo msgInfo)
    {
        // A null msg becomes one empty field. The amount is the third comma-separated field, so
        // "x,y,1500" gives the formatted 1500; with fewer than three fields it is empty.
        string[] values = (msgInfo.msg ?? string.Empty).Split(',');
        string amount = values.Length > 2 ? NumberFormatter.ValueToStringAddCommaMoney(ulong.Parse(values[2])) : string.Empty;
        // value picks the text first: REQ is the friend request that AddFriendManager counts, and
        // R and A both mean the friend was added.
        switch (msgInfo.value)
        {
            case "REQ":
                msgInfo.formatMassage = string.Format(LocalizeString.LocalizeStringKey("addfriend_someone_request"), msgInfo.f_nickname);
                return;
            case "R":
            case "A":
                msgInfo.formatMassage = string.Format(LocalizeString.LocalizeStringKey("addfriend_success"), msgInfo.f_nickname);
                return;
            case "M":
                msgInfo.formatMassage = string.Format(LocalizeString.LocalizeStringKey("givemoney_give"), msgInfo.f_nickname, amount);
                return;
            case "P":
                msgInfo.formatMassage = string.Format(LocalizeString.LocalizeStringKey("msg_send"), msgInfo.f_nickname, amount);
                return;
        }
        // Type 7 messages carry JSON: a gamemoney above zero shows the chips text, otherwise
        // gamegold is shown as coins.
        if (msgInfo.type == "7")
        {
            IDictionary money = (IDictionary)LitJson.JsonMapper.ToObject(msgInfo.msg);
            ulong chips = ulong.Parse(money["gamemoney"].ToString());
            if (chips > 0)
            {
                msgInfo.formatMassage = string.Format(LocalizeString.LocalizeStringKey("msg_purchase_success_chips"), NumberFormatter.ValueToStringAddCommaMoney(chips));
            }
            else
            {
                msgInfo.formatMassage = string.Format(LocalizeString.LocalizeStringKey("msg_purchase_success_coins"), NumberFormatter.ValueToStringAddCommaMoney(ulong.Parse(money["gamegold"].ToString())));
            }
            return;
        }
        // Any other message is shown as it was sent.
        msgInfo.formatMassage = msgInfo.msg;
    }

    /// <summary>
    /// Filled by the feedback list reply and searched by ParseFeedbackDetail; it is replaced, not
    /// cleared, on each list reply.
    /// </summary>
    private List<FeedbackData.DataInfo> feedbackDatas = new List<FeedbackData.DataInfo>();

    /// <summary>
    /// 一个问题的回复，按 parent_id 放进列表中的那条反馈
    /// </summary>
    void ParseFeedbackDetail(IList rows)
    {
        if (rows == null || rows.Count == 0)
        {
            return;
        }
        // All rows are taken to belong to the parent_id of the first row.
        string parentId = Convert.ToString(((IDictionary)rows[0])["parent_id"]);
        FeedbackData.DataInfo info = feedbackDatas.Find(d => d.id == parentId);
        // With no matching entry, for example before any feedback list has loaded, the reply is
        // dropped.
        if (info == null)
        {
            return;
        }
        // New replies replace the entry's earlier ones rather than adding to them.
        info.subDatas.Clear();
        foreach (IDictionary row in rows)
        {
            info.subDatas.Add(Fill(new FeedbackData.SubDataInfo(), row));
        }
    }

    void ParseUserInfoEx(IDictionary data)
    {
        // isPay stays unchanged when the key is absent.
        if (data != null && data.Contains("isPay"))
        {
            Singleton<Player>.Instance.UserEx.isPay = Convert.ToInt32(data["isPay"]);
        }
    }

    void ParseSystemMessages(IList data)
    {
        // Cleared before the null check, so a null list empties the messages.
        systemMessages.Clear();
        if (data == null)
        {
            return;
        }
        foreach (IDictionary row in data)
        {
            SystemMsgInfo msgInfo = Fill(new SystemMsgInfo(), row);
            // Each message gets its display text before it joins the list.
            ResoulveMsg(msgInfo);
            systemMessages.Add(msgInfo);
        }
    }

    void ParseChampionshipRank(IDictionary data)
    {
        // On null data only the top list is cleared; userChampionshipData keeps its last value
        // then.
        topRankDataList.Clear();
        if (data == null)
        {
            return;
        }
        IDictionary user = data["user"] as IDictionary;
        // Set to null when the reply has no user dictionary.
        userChampionshipData = user != null ? Fill(new ChampionshipRankData.UserChampionshipData(), user) : null;
        FillList(topRankDataList, data["top"] as IList);
    }

    // The slot machine ranking: its info, list and point award.
    void ParseSlotMachineRankingInfo(IDictionary data)
    {
        if (data == null)
        {
            return;
        }
        SlotMachineRankingManager ranking = Singleton<SlotMachineRankingManager>.Instance;
        ranking.isActivityStop = Convert.ToInt32(data["is_stop"]);
        ranking.awardPoint = Convert.ToInt32(data["award_point"]);
        ranking.pointAward = Convert.ToInt64(data["point_award"]);
        ranking.userPointAward = Convert.ToInt64(data["user_point_award"]);
        ranking.userRankAward = Convert.ToInt64(data["user_rank_award"]);
        // The countdown delegate is attached before LeftTime is set; remainSecond then copies the
        // value back from abm.
        ranking.abm.LeftTimeSynedDlegate = ranking.CountDown;
        ranking.abm.LeftTime = Convert.ToInt64(data["remain_second"]);
        ranking.remainSecond = ranking.abm.LeftTime;
        ranking.awardList.Clear();
        // A missing awards list counts as empty, which leaves awardList cleared.
        foreach (IDictionary row in (data["awards"] as IList) ?? new ArrayList())
        {
            SlotMachineRankingAwardItem award = new SlotMachineRankingAwardItem();
            award.ranking = Convert.ToInt32(row["ranking"]);
            award.award = Convert.ToInt64(row["award"]);
            ranking.awardList.Add(award);
        }
        // The info reply also carries user_point and rank, so the ranking parser reads the same
        // dictionary.
        ParseSlotMachineRanking(data);
    }

    void ParseSlotMachineRanking(IDictionary data)
    {
        if (data == null)
        {
            return;
        }
        SlotMachineRankingManager ranking = Singleton<SlotMachineRankingManager>.Instance;
        ranking.userPoint = Convert.ToInt64(data["user_point"]);
        ranking.rankingList.Clear();
        foreach (IDictionary row in (data["rank"] as IList) ?? new ArrayList())
        {
            SlotMachineRankingItem item = new SlotMachineRankingItem();
            // Rank is the zero-based position in the reply: the first row gets 0, the third gets
            // 2. A ranking field in the row is not read.
            item.ranking = ranking.rankingList.Count;
            item.userId = Convert.ToInt32(row["uid"]);
            item.playerName = Convert.ToString(row["name"]);
            item.points = Convert.ToInt64(row["point"]);
            ranking.rankingList.Add(item);
        }
        // Views are told only after the list is fully rebuilt.
        if (ranking.loadRankingList != null)
        {
            ranking.loadRankingList();
        }
    }

    void ParseSlotMachineRankingPointAward(IDictionary data)
    {
        if (data == null)
        {
            return;
        }
        SlotMachineRankingManager ranking = Singleton<SlotMachineRankingManager>.Instance;
        ranking.userPointAward = Convert.ToInt64(data["award"]);
        ranking.userPoint = Convert.ToInt64(data["user_point"]);
        // The player's chips are set to the reply's money total.
        Singleton<Player>.Instance.GameChips = Convert.ToUInt64(data["money"]);
    }

    /// <summary>
    /// Appends one filled item per row without clearing. A null list adds nothing, and each row
    /// must be a dictionary.
    /// </summary>
    static void FillList<T>(List<T> list, IList rows) where T : new()
    {
        if (rows == null)
        {
            return;
        }
        foreach (IDictionary row in rows)
        {
            list.Add(Fill(new T(), row));
        }
    }

    // Sets each string property from the value of the same name in the row.
    static T Fill<T>(T item, IDictionary row)
    {
        // A null row returns the item untouched.
        if (row == null)
        {
            return item;
        }
        // Uses the declared type T, so properties found only on a derived runtime type are
        // skipped. Non-string properties, and keys with no matching property, are ignored.
        foreach (PropertyInfo property in typeof(T).GetProperties())
        {
            if (property.PropertyType == typeof(string) && property.CanWrite && row.Contains(property.Name))
            {
                // Converted with the invariant culture, so a number 1.5 becomes "1.5" whatever the
                // device locale.
                property.SetValue(item, Convert.ToString(row[property.Name], System.Globalization.CultureInfo.InvariantCulture));
            }
        }
        return item;
    }
}
