using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class AMFDataCache : Singleton<AMFDataCache>
{
    public delegate void AMFDataCacheParsedComplated(string className, string methodName);

    public AMFDataCacheParsedComplated AMFDataCacheParsedComplatedDelegate;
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
                }
                break;
            case AMFKeys.AMF_CLASS_TEXASPOKER:
                switch (methodName)
                {
                    case AMFKeys.AMF_METHOD_TEXASPOKER_ALLHAPPYPLAYERCOUNTS:
                        jackPotCount = Fill(new JackpotData.JackpotCout(), result as IDictionary);
                        break;
                    case AMFKeys.AMF_METHOD_TEXASPOKER_ALLHAPPYPLAYERLIST:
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
        }
        if (AMFDataCacheParsedComplatedDelegate != null)
        {
            AMFDataCacheParsedComplatedDelegate(className, methodName);
        }
    }

    public void ResoulveMsg(SystemMsgInfo msgInfo)
    {
    }

    void ParseUserInfoEx(IDictionary data)
    {
        if (data != null && data.Contains("isPay"))
        {
            Singleton<Player>.Instance.UserEx.isPay = Convert.ToInt32(data["isPay"]);
        }
    }

    void ParseSystemMessages(IList data)
    {
        systemMessages.Clear();
        if (data == null)
        {
            return;
        }
        foreach (IDictionary row in data)
        {
            SystemMsgInfo msgInfo = Fill(new SystemMsgInfo(), row);
            ResoulveMsg(msgInfo);
            systemMessages.Add(msgInfo);
        }
    }

    void ParseChampionshipRank(IDictionary data)
    {
        topRankDataList.Clear();
        if (data == null)
        {
            return;
        }
        IDictionary user = data["user"] as IDictionary;
        userChampionshipData = user != null ? Fill(new ChampionshipRankData.UserChampionshipData(), user) : null;
        FillList(topRankDataList, data["top"] as IList);
    }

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
        if (row == null)
        {
            return item;
        }
        foreach (PropertyInfo property in typeof(T).GetProperties())
        {
            if (property.PropertyType == typeof(string) && property.CanWrite && row.Contains(property.Name))
            {
                property.SetValue(item, Convert.ToString(row[property.Name], System.Globalization.CultureInfo.InvariantCulture));
            }
        }
        return item;
    }
}
