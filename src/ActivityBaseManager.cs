/*
 * Holds an activity's remaining time and counts it down one step per scheduled tick, reporting
 * each new value and signalling when the time reaches zero.
 */
using UnityEngine;

public class ActivityBaseManager
{
	public delegate void CountdownEnd();
	public delegate void LeftTimeSyned(long leftTime);
	public LeftTimeSyned LeftTimeSynedDlegate;
	public CountdownEnd countdownEndDlegate;
	private long leftTime;
	public long pausePointTime;
	private long pauseBackTime;

	public long PauseBackTime
	{
		get
		{
			return pauseBackTime; 
		}
		set
		{
			pauseBackTime = value;
			// Resuming subtracts the paused gap straight from the field, skipping the LeftTime
			// checks: leftTime 100, pausePointTime 50 and PauseBackTime 80 give 70.
			leftTime = leftTime - (pauseBackTime - pausePointTime);
		}
	}

	public long LeftTime
	{
		get
		{
			return leftTime;
		}
		set
		{
			leftTime = value;
			if (leftTime <= 0)
			{
				ActivityTimeOver();
				leftTime = 0;
			}
			else
			{
				Countdown();
			}
		}
	}

	public virtual void ActivityTimeOver()
	{
		if (countdownEndDlegate != null)
		{
			countdownEndDlegate();
		}
	}

	private void Countdown()
	{
		// Each tick decrements through the LeftTime setter, which either schedules the next tick
		// or, at zero, ends the countdown.
		Singleton<ScheduledDispatcher>.Instance.Dispatch(this, 1, delegate() 
			{
				LeftTime--;
				if (LeftTimeSynedDlegate != null)
				{
					LeftTimeSynedDlegate(LeftTime);
				}
			}
		);
	}
}
