/*
 * Listens for decoded socket messages about challenges and turns them into state and UI. Challenge
 * lists are stored and copied into the activity center. Progress syncs update the player's chips
 * and may show a prize. Start and finish events show banners. Every handler does nothing while
 * isChallengeOpen is false. ShowChallengeTime estimates remaining time from deviceTime, which
 * ChallengeData.DecodeChallengeData sets when it parses a list, and bannerTime limits how often
 * each challenge's countdown banner appears.
 */
using System.Collections.Generic;
using System;
using Handlers;
using Model;
using Config;

class ChallengeManager : Singleton<ChallengeManager>
{
	public const string bundleName = "challenge";
	public ChallengeData challengeData;
	public ChallengeDataSync challengeDataSync;
	/// <summary>
	/// DateTime.Now.Ticks captured when the last challenge list was decoded; used to work out how
	/// many seconds have passed since the server's sysTime.
	/// </summary>
	public long deviceTime;
	public bool isChallengeOpen;
	public bool isClickChallengePush;

	/// <summary>
	/// Maps a challenge id string to the GetTimeStamp value from when its countdown banner was last
	/// shown.
	/// </summary>
	public Dictionary<string,long> bannerTime;

	public ChallengeManager()
	{
		// Subscribing here means every decoded packet reaches SocketDataDecodeCompleted as soon as
		// the singleton exists.
		PacketDataManager.Instance.SocketDataDecodeCompleteMethod += SocketDataDecodeCompleted;
		bannerTime = new Dictionary<string, long>();
	}

	public void Init()
	{

	}

	/// <summary>
	/// Dispatches on command number; each case casts objectStruct to the type that command carries,
	/// so a payload of another type would throw an InvalidCastException.
	/// </summary>
	public void SocketDataDecodeCompleted(ushort cmd,object objectStruct)
	{
		if(!ChallengeManager.Instance.isChallengeOpen)
		{
			return;
		}
		switch(cmd)
		{
		case 16599:
		{
			// Replaces the stored list, then rebuilds the activity center entries from it.
			challengeData = (ChallengeData)objectStruct;
			AddChallengeToActivityCenter();
			break;
		}
		case 16598:
		{
			challengeDataSync = (ChallengeDataSync)objectStruct;
			Player.Instance.GameChips = challengeDataSync.gamemoney;
			// Only the FourKing challenge shows a prize popup, with award as the count.
			if(challengeDataSync.id == (int)ChallengeData.ChallengeType.FourKing)
			{
				string prizesName = LocalizeString.LocalizeStringKey("challenge_prizes");
				uint count = challengeDataSync.award;
				PrizesInfo info = new PrizesInfo(prizesName,count,0,string.Empty,string.Empty,string.Empty,null);
				PrizesManager.Instance.ShowPrizesView(info);
			}
			break;
		}
		case 16600:
		{
			ChallengeStartSync info = (ChallengeStartSync)objectStruct;
			if(info.id == (int)ChallengeData.ChallengeType.FourKing)
			{
				ShowChallengeStart();
				// Re-fetches the challenge list after a random delay. It also clears the banner
				// throttle so this challenge's countdown banner can show again at once.
				DelayRequestChallenge();
				RemoveChallengeBannerTime(info.id.ToString());
			}
			break;
		}
		case 16494:
		{
			uint id = (uint)objectStruct;
			if(id == (uint)ActivityType.kActivityChallengeFourKing)
			{
				ShowChallengeFinish();
			}
			break;
		}
		default:
			break;
		}
	}

	public void RequestChallengeData()
	{
		SocketManager.Instance.SendPacket(ChallengeCode.RequestChallengeData());
	}

	public void ShowChallengeTime()
	{

		if(!ChallengeManager.Instance.isChallengeOpen)
		{
			return;
		}

		if(challengeData == null)
		{
			return;
		}
		foreach(ChallengeData.ChallengeInfo info in challengeData.infos)
		{
			// Entries with a positive values[3] get no countdown banner.
			if(info.values[3] > 0)
			{
				continue;
			}
			// Remaining seconds are (endTime - sysTime) minus the seconds the device has run since
			// decoding. For example, 600 at decode and 100 seconds later gives 500, so the banner
			// is still eligible.
			long left = (long)(info.endTime - challengeData.sysTime);
			long delta = (System.DateTime.Now.Ticks - ChallengeManager.Instance.deviceTime) / TimeSpan.TicksPerSecond;
			left -= delta;
			if(left > 0)
			{
				string key = info.id.ToString();
				// Zero when the banner was never shown, so the first check passes.
				long lastShowTime = 0;						
				if(bannerTime.ContainsKey(key))
				{
					lastShowTime = bannerTime[key];	
				}
				// Shows the banner at most once per 1200 GetTimeStamp units per challenge; the old
				// entry is removed first because Dictionary.Add throws on a duplicate key.
				if(ApplicationManager.GetTimeStamp() - lastShowTime > 1200)
				{
					BannerManager.Instance.ShowChallengeTime(info);
					RemoveChallengeBannerTime(key);
					bannerTime.Add(key,ApplicationManager.GetTimeStamp());
				}
			}
		}
	}

	void RemoveChallengeBannerTime(string key)
	{
		if(bannerTime.ContainsKey(key))
		{
			bannerTime.Remove(key);
		}				
	}

	public void ShowChallengeFinish()
	{
		// Without data a single finish banner is shown. Otherwise one is shown for each entry
		// whose values[3] is zero, which can mean several banners or none.
		if(challengeData == null)
		{
			string finishString = LocalizeString.LocalizeStringKey("challenge_banner_finish");
			BannerManager.Instance.ShowNormalBannerText(finishString);
			return;
		}
		foreach(var info in challengeData.infos)
		{
			if(info.values[3] <= 0)
			{
				string finishString = LocalizeString.LocalizeStringKey("challenge_banner_finish");
				BannerManager.Instance.ShowNormalBannerText(finishString);
			}
		}
	}

	public void ShowChallengeStart()
	{
		string startString = LocalizeString.LocalizeStringKey("challenge_banner_time");
		BannerManager.Instance.ShowNormalBannerText(startString);
	}

	void DelayRequestChallenge()
	{
		// UnityEngine.Random.Range with float bounds gives a delay between 1 and 3 seconds
		// inclusive.
		float delay = UnityEngine.Random.Range(1f, 3f);
		ScheduledDispatcher.Instance.Dispatch(this, delay, ()=>{
			if(this != null)
			{
				RequestChallengeData();
			}
		});
	}

	void AddChallengeToActivityCenter()
	{
		if(ChallengeManager.Instance.isChallengeOpen)
		{
			AddChallengeInfo();
			if(ActivityManager.Instance.ActivityRefreshDelegate != null)
			{
				ActivityManager.Instance.ActivityRefreshDelegate();
			}
		}
	}

	void AddChallengeInfo()
	{
		// Removes earlier FourKing entries first so repeated lists do not stack duplicates. It
		// then adds one ActivityChallenge per stored entry, with index recording its position in
		// infos.
		ActivityManager.Instance.RemoveActivity(ActivityType.kActivityChallengeFourKing);
		if(ChallengeManager.Instance.challengeData != null)
		{
			List<ChallengeData.ChallengeInfo> infos = ChallengeManager.Instance.challengeData.infos;
			for(int i = 0;i < infos.Count;i++)
			{
				ChallengeData.ChallengeInfo info = infos[i];
				ActivityChallenge challenge = new ActivityChallenge();
				challenge.id = (int)ActivityType.kActivityChallengeFourKing;
				challenge.startDate = (long)info.startTime;
				challenge.endDate = (long)info.endTime;
				challenge.info = info;
				challenge.index = i;
				ActivityManager.Instance.commonActivitys.Add(challenge);
			}
		}		
	}
}
