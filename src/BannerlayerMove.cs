/*
 * Slides the banner in from above a sibling named "Target", holds it for its show time, slides it
 * back out and destroys it. StartMove starts that sequence and schedules a backup destroy after
 * the total time. BannerInfo must be set first. OnDestroy tells BannerManager the banner is over
 * and discards every dispatcher timer keyed on this component.
 */
using UnityEngine;

[RequireComponent(typeof(Move))]
public class BannerlayerMove : MonoBehaviour {
	
	public GameObject moveToTarget;
	private Vector2 moveInFrom;
	private Vector2 moveInTo;

	private Banner bannerInfo;
	public Banner BannerInfo
	{
		set
		{
			bannerInfo = value;
		}
		
		get
		{
			return bannerInfo;
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Example: a Target at local y=200 with height 100 and a banner 60 high give from = 200+50+30
	/// = 280 and to = 200+50-30 = 220, which puts the banner's top at the target's top. Without a
	/// parent both vectors keep their previous values, which start as zero.
	/// </summary>
	public void Init()
	{
		if(gameObject.transform.parent == null)
		{
			return ;
		}
		moveToTarget = gameObject.transform.parent.FindChild("Target").gameObject;

		RectTransform moveToTargetRectTransform = moveToTarget.GetComponent<RectTransform>();
		moveInFrom = new Vector2(0,moveToTargetRectTransform.localPosition.y + moveToTarget.GetComponent<RectTransform>().sizeDelta.y/2 + gameObject.GetComponent<RectTransform>().sizeDelta.y/2);
		moveInTo = new Vector2(0,moveToTargetRectTransform.localPosition.y + moveToTarget.GetComponent<RectTransform>().sizeDelta.y/2 - gameObject.GetComponent<RectTransform>().sizeDelta.y/2);
	}
	
	public void MoveIn() {

		Init();
		Move move = gameObject.GetComponent<Move>();
		move.MoveTo(moveInFrom, moveInTo, bannerInfo.moveInTime,(GameObject moveObject)=>{
			// The callback can arrive after the component is destroyed, and Unity's null
			// comparison catches that.
			if(this != null)
			{
				Wait();
			}
		});
	}
	
	public void Wait() {
		
		float showTime = bannerInfo.showTime;
		// Countdown banners stay for their maxTime instead of showTime.
		if(bannerInfo.type == BannerType.kBannerTypeTimeCountdown)
		{
			CountdownBanner countdownBanner = (CountdownBanner)bannerInfo;
			showTime = countdownBanner.maxTime;
		}
		Singleton<ScheduledDispatcher>.Instance.Dispatch(this, showTime, delegate()
		                                                 {
			if(this != null)
			{
				MoveOut();
			}
		}, null);
	}
	
	public void MoveOut() {
		
		Move move = gameObject.GetComponent<Move>();
		move.MoveTo(moveInTo, moveInFrom, bannerInfo.moveOutTime, (GameObject moveObject)=>{
			
			if(this != null)
			{
				Destroy(gameObject);
			}
		});
	}

	//移动开始 
	public void StartMove() {
		MoveIn();
		// The sum is truncated to int, so 3.5 + 0.5 + 0.8 = 4.8 becomes 4 seconds.
		int totalTime = (int)(bannerInfo.showTime + bannerInfo.moveInTime + bannerInfo.moveOutTime);
		if(bannerInfo.type == BannerType.kBannerTypeTimeCountdown)
		{
			CountdownBanner countdownBanner = (CountdownBanner)bannerInfo;
			totalTime =(int) (countdownBanner.maxTime + countdownBanner.moveInTime+ countdownBanner.moveOutTime);
		}

		Singleton<ScheduledDispatcher>.Instance.Dispatch(this, totalTime, delegate()
		                                                 {
			if(this != null && null != gameObject && gameObject.activeInHierarchy)
			{
				Destroy(gameObject);
			}
		}, null);
	}


	void OnDestroy()
	{
		// Discard(this) cancels both the Wait and the StartMove dispatches, because both use this
		// as their key.
		Singleton<BannerManager>.Instance.BannerShowOver();
		//退出界面取消定时器
		Singleton<ScheduledDispatcher>.Instance.Discard(this);
	}
}
