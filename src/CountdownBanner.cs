/*
 * Banner with a room type and id that counts down once per second through ScheduledDispatcher and
 * reports the remaining time to an optional handler.
 */
using UnityEngine;

public class CountdownBanner : Banner
{
	public float maxTime;

	private float currentTime;

	public byte roomType;

	public ushort roomId;

	public delegate void CountdownBannerChangeValue(float time);


	public CountdownBanner.CountdownBannerChangeValue countdownBannerChangeValueHandler;

	public CountdownBanner(BannerType type, BannerPriority priority, BannerIconType iconType, float time) : base(type, priority, iconType)
	{
		this.maxTime = time;
		this.currentTime = time;
		this.mayTouch = true;
	}
	
	/// <summary>
	/// Each tick reschedules itself until the time reaches 0, and the handler runs after every
	/// tick. For example, a start of 3 reports 2, 1, 0, and a start of 2.5 reports 1.5, 0.5, then
	/// -0.5 clamped to 0.
	/// </summary>
	public void Countdown()
	{
		Singleton<ScheduledDispatcher>.Instance.Dispatch(this, 1.0, delegate
		{
			this.currentTime -= 1f;
			if (this.currentTime <= 0f)
			{
				this.currentTime = 0f;
			}
			else
			{
				this.Countdown();
			}

			if(countdownBannerChangeValueHandler != null)
			{
				countdownBannerChangeValueHandler(currentTime);
			}
		}, null);
	}
	
	public void Stop()
	{
		// Discards every dispatch keyed on this banner, which ends the countdown.
		Singleton<ScheduledDispatcher>.Instance.Discard(this);
	}
}
