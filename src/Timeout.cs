using System;
using UnityEngine;

/// <summary>
/// A timeout on a GameObject: the callback runs when the seconds pass, unless the timeout is removed
/// or the object destroyed first.
/// </summary>
public static class Timeout
{
    const int defaultTimeoutSeconds = 15;

    public static void AddTimeoutTo(GameObject target, Action timeoutCallback, int timeoutSeconds = 0)
    {
        RemoveTimeout(target);
        Singleton<ScheduledDispatcher>.Instance.Dispatch(target, timeoutSeconds > 0 ? timeoutSeconds : defaultTimeoutSeconds, () =>
        {
            if (target != null && timeoutCallback != null)
            {
                timeoutCallback();
            }
        });
    }

    public static void RemoveTimeout(GameObject gameObject)
    {
        Singleton<ScheduledDispatcher>.Instance.Discard(gameObject);
    }
}
