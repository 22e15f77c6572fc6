/*
 * Sends the weekly championship AMF requests. When AMFDataCache finishes parsing a reply of the
 * Texas poker class, it calls the callback matching the method. The handler is subscribed in the
 * constructor, so replies reach the callbacks only once the singleton exists.
 */
using System;

/// <summary>
/// 周赛总排行和往期结果的AMF请求
/// </summary>
public class ChampionshipAmfManage : Singleton<ChampionshipAmfManage>
{
    public Action championshipRankCallback;
    public Action weeklyChampionshipLastResultCallback;

    public ChampionshipAmfManage()
    {
        Singleton<AMFDataCache>.Instance.AMFDataCacheParsedComplatedDelegate += AMFDataCacheParsedComplated;
    }

    /// <summary>
    /// 周赛总排行（含自己的战绩）
    /// </summary>
    public void ChampionshipRank()
    {
        MonoBehaviorSingleton<AMFManager>.Instance.ChampionshipRank("1");
    }

    /// <summary>
    /// 周赛往期结果
    /// </summary>
    public void WeeklyChampionshipList()
    {
        MonoBehaviorSingleton<AMFManager>.Instance.WeeklyChampionshipList();
    }

    void AMFDataCacheParsedComplated(string className, string methodName)
    {
        if (className != AMFKeys.AMF_CLASS_TEXASPOKER)
        {
            return;
        }
        // The older list method name carries the overall ranking reply and fires
        // championshipRankCallback. The current name fires the past-results callback, and any
        // other method is ignored.
        if (methodName == AMFKeys.AMF_METHOD_TEXASPOKER_WEEKLYCHAMPIONSHIPLIST_OLD)
        {
            if (championshipRankCallback != null)
            {
                championshipRankCallback();
            }
        }
        else if (methodName == AMFKeys.AMF_METHOD_TEXASPOKER_WEEKLYCHAMPIONSHIPLIST)
        {
            if (weeklyChampionshipLastResultCallback != null)
            {
                weeklyChampionshipLastResultCallback();
            }
        }
    }
}
