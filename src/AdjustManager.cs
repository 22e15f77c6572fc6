/*
 * Reports three Adjust events (first login, purchase revenue and ten rounds in a day) and keeps
 * their once-only state in PlayerPrefs. Init must run first to give the Adjust component its app
 * token and environment. Login and daily-rounds events count as sent only when the SDK confirms
 * them through EventSuccessCallback, so until then each Report call tracks them again.
 */
using UnityEngine;
using com.adjust.sdk;
using System;

public class AdjustManager : Singleton<AdjustManager>
{
    /// <summary>
    /// The two sent flags hold 1 after a confirmed send, the time key holds a UTC-second timestamp
    /// as a string, and the rounds key holds today's count.
    /// </summary>
    private const string adjustEventLoginKey = "adjust_event_login_save";
    private const string adjustEventPlay10Key = "adjust_event_play_10_save";
    private const string adjustEventPlay10TimeKey = "adjust_event_play_10_time";
    private const string adjustEventPlay10RoundKey = "adjust_event_play_10_rounds";

    public Adjust adjust;

    public void Init(Adjust adjust)
    {
        this.adjust = adjust;
        this.adjust.appToken = AdjustConfigs.appToken;
        this.adjust.environment = AdjustEnvironment.Production;
        // Any server other than Formal reports to the Adjust sandbox.
        if(DevelopmentManager.server != ServerStatus.Formal)
        {
            this.adjust.environment = AdjustEnvironment.Sandbox;
        }
    }

    /// <summary>
    /// [首次登录成功]
    /// </summary>
    public void ReportLogin()
    {
        // GetInt returns 0 for a missing key, so a fresh install tracks the event.
        if(PlayerPrefs.GetInt(adjustEventLoginKey) != 0)
        {
            return;
        }
        AdjustEvent adjustEvent = new AdjustEvent(AdjustConfigs.login);
        Adjust.trackEvent(adjustEvent);

        // Starts the daily window that ReportPlayer10 parses back from this key.
        PlayerPrefs.SetString(adjustEventPlay10TimeKey, ApplicationManager.GetTimeStamp() + "");
    }

    /// <summary>
    /// 付费
    /// </summary>
    public void ReportBuyIAP(string productId)
    {
        // Price is found by position: the index of the matched id picks the entry in
        // productPrices. An id in neither list leaves 0, and nothing is tracked.
        double price = 0.0f;

        for (int i = 0; i < Singleton<ProductIds>.Instance.chipProductIds().Length; i++)
        {
            if (Singleton<ProductIds>.Instance.chipProductIds()[i].Equals(productId))
            {
                price = Convert.ToDouble(ProductIds.productPrices[i]);
                break;
            }
        }

        // A match here overwrites any price found in the chip list.
        for (int i = 0; i < Singleton<ProductIds>.Instance.coinProductIds().Length; i++)
        {
            if (Singleton<ProductIds>.Instance.coinProductIds()[i].Equals(productId))
            {
                price = Convert.ToDouble(ProductIds.productPrices[i]);
                break;
            }
        }

        if(price > 0.0f)
        {
            AdjustEvent adjustEvent = new AdjustEvent(AdjustConfigs.buyIAP);
            adjustEvent.setRevenue(price, "USD");
            Adjust.trackEvent(adjustEvent);
        }
    }

    /// <summary>
    /// 用户每日游戏局数大于等于10局
    /// </summary>
    public void ReportPlayer10()
    {
        long timeOld = long.Parse(PlayerPrefs.GetString(adjustEventPlay10TimeKey));
        long timeNew = ApplicationManager.GetTimeStamp();

        int rounds = PlayerPrefs.GetInt(adjustEventPlay10RoundKey);

        // A new day resets the stored start time, the sent flag and the count, so counting
        // restarts at 1 below.
        if (!isOneDay(timeOld, timeNew))
        {
            PlayerPrefs.SetString(adjustEventPlay10TimeKey, timeNew + "");
            PlayerPrefs.SetInt(adjustEventPlay10Key, 0);
            rounds = 0;
        }

        // Once today's event is confirmed, later rounds are not counted.
        if (PlayerPrefs.GetInt(adjustEventPlay10Key) != 0)
        {
            return;
        }

        rounds++;

        // Tracked on the tenth round and on every later round until the success callback sets the
        // flag.
        if(rounds >= 10)
        {
            AdjustEvent adjustEvent = new AdjustEvent(AdjustConfigs.play10);
            Adjust.trackEvent(adjustEvent);
        }

        PlayerPrefs.SetInt(adjustEventPlay10RoundKey, rounds);
        PlayerPrefs.Save();
    }

    private bool isOneDay(long fromTime, long toTime)
    {
        // True only when the gap is under 86400 seconds and the UTC time of day has not wrapped.
        // Example: from is 80000 s into a day and to is from + 10000, so to % 86400 = 3600, which
        // is below 80000, so this counts as a new day.
        long secondOneDay = 60 * 60 * 24;
        bool isBeyondOneDay = (toTime - fromTime) >= secondOneDay;
        bool isNotSameDay = (toTime % secondOneDay) < (fromTime % secondOneDay);
        return !isBeyondOneDay && !isNotSameDay;
    }

    public void EventSuccessCallback(string eventToken)
    {
        Log.PrintLog("++++++++++++++++++++++++++++++EventSuccessCallback: " + eventToken);

        switch (eventToken)
        {
            case AdjustConfigs.play10:
                PlayerPrefs.SetInt(adjustEventPlay10Key, 1);
                PlayerPrefs.Save();
                break;
            case AdjustConfigs.login:
                PlayerPrefs.SetInt(adjustEventLoginKey, 1);
                PlayerPrefs.Save();
                break;
            case AdjustConfigs.buyIAP:
                break;
        }
    }
}
