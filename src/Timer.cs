using System;
using UnityEngine;

/// <summary>Countdowns on objects and their texts.</summary>
public static class Timer
{
    /// <summary>The seconds as hours, minutes and seconds, two digits each.</summary>
    public static string[] GetCountDownTime3String(float time)
    {
        int seconds = time > 0f ? (int)time : 0;
        int hours = Math.Min(seconds / 3600, 99);
        return new[] { hours.ToString("00"), (seconds / 60 % 60).ToString("00"), (seconds % 60).ToString("00") };
    }

    /// <summary>The seconds as the six digits of hh mm ss; a day or more: one element, the whole days.</summary>
    public static string[] GetCountDownTime(float countDownTime)
    {
        if (countDownTime >= 86400f)
        {
            return new[] { ((int)countDownTime / 86400).ToString() };
        }
        string digits = string.Concat(GetCountDownTime3String(countDownTime));
        string[] result = new string[digits.Length];
        for (int i = 0; i < digits.Length; i++)
        {
            result[i] = digits[i].ToString();
        }
        return result;
    }

    /// <summary>
    /// Starts the target's CountDownTimer (added if missing): countDownTime seconds left at ticks,
    /// counting to endTime, then countDownEndCallback.
    /// </summary>
    public static void CountDown(CountDownType type, float countDownTime, float endTime, long ticks, GameObject target, Action countDownEndCallback)
    {
        CountDownTimer timer = target.GetComponent<CountDownTimer>();
        if (timer == null)
        {
            timer = target.AddComponent<CountDownTimer>();
        }
        timer.type = type;
        timer.startTime = countDownTime;
        timer.endTime = endTime;
        timer.localTime = ticks;
        timer.countDownEndCallback = countDownEndCallback;
        timer.SetStart();
    }
}
