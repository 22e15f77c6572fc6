using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a handler after a delay in seconds, from the frame loop. Each handler is filed under its
/// owner; Discard(owner) drops the owner's handlers not yet run.
/// </summary>
public class ScheduledDispatcher : Singleton<ScheduledDispatcher>
{
    class Scheduled
    {
        public object target;
        public float time;
        public Handlers.ScheduleHandler handler;
        public object userData;
    }

    /// <summary>The component that gives the dispatcher its frames.</summary>
    class Ticker : MonoBehaviour
    {
        void Update()
        {
            Singleton<ScheduledDispatcher>.Instance.Tick();
        }
    }

    readonly List<Scheduled> scheduled = new List<Scheduled>();

    Ticker ticker;

    public void Dispatch(object target, double delay, Handlers.ScheduleHandler handler, object userData = null)
    {
        if (ticker == null)
        {
            ticker = new GameObject("ScheduledDispatcher").AddComponent<Ticker>();
        }
        Scheduled item = new Scheduled();
        item.target = target;
        item.time = Time.time + (float)delay;
        item.handler = handler;
        item.userData = userData;
        scheduled.Add(item);
    }

    public void Discard(object target)
    {
        scheduled.RemoveAll(item => item.target == target);
    }

    void Tick()
    {
        foreach (Scheduled item in scheduled.ToArray())
        {
            if (item.time <= Time.time && scheduled.Remove(item) && item.handler != null)
            {
                item.handler();
            }
        }
    }
}
