using System;
using UnityEngine;

/// <summary>
/// Counts down in real time: startTime seconds were left at localTime (DateTime ticks). CurrentTime
/// is what is left now; when it reaches the end time the end callback runs once.
/// </summary>
public class CountDownTimer : MonoBehaviour
{
    public float startTime;

    public long localTime;

    internal CountDownType type;

    internal float endTime;

    internal Action countDownEndCallback;

    bool counting;

    public float CurrentTime
    {
        get
        {
            float left = startTime - (float)TimeSpan.FromTicks(DateTime.Now.Ticks - localTime).TotalSeconds;
            return left > endTime ? left : endTime;
        }
    }

    public void SetStart()
    {
        counting = true;
    }

    void Update()
    {
        if (counting && CurrentTime <= endTime)
        {
            counting = false;
            if (countDownEndCallback != null)
            {
                countDownEndCallback();
            }
        }
    }
}
