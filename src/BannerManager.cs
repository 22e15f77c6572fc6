/*
 * Queues broadcast banners and shows them one at a time. Banners wait in one list per
 * BannerPriority. ShowBanner appends a banner and starts display only when none is current.
 * FindNextBanner takes the head of the countdown list first, then normal, then other. InitBanner
 * then loads the prefab asynchronously, parents it under bannerLayerParent and starts its
 * movement. Someone must call BannerShowOver when a banner finishes, so it is dropped from its
 * list and the next one shown. Server broadcasts arrive through SocketDataDecodeCompleted and
 * become localized messages in the Show helpers.
 */
using Config;
using Model;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BannerManager : Singleton<BannerManager>
{
    /// <summary>
    /// Both banner prefabs are loaded from this one bundle.
    /// </summary>
    public const string bannerAssetBundleName = "banner";//资源包名
    public const string bannerLayerAssetName = "BannerLayer";//资源名
    public const string normalBannerLayerAssetName = "NormalBannerLayer";
    public const string bannerLayerParentAssetName = "BannerLayerParent";


    /// <summary>
    /// One list per priority, indexed by the BannerPriority value and kept in arrival order.
    /// </summary>
    private List<List<Banner>> banners = new List<List<Banner>>();

    /// <summary>
    /// The banner being shown, or null when idle. It stays at the head of its list while shown;
    /// only BannerShowOver removes it.
    /// </summary>
    private Banner currentBanner;


    /// <summary>
    /// Set by BannerCanvas in its Start. While it is null, ShowNext shows nothing and banners wait
    /// until ResumeShowBanner is called.
    /// </summary>
    public GameObject bannerLayerParent;

    /// <summary>
    /// Chosen in InitBanner and read again inside its load callback. It is used to fetch the object
    /// and to pick which layer component receives the banner.
    /// </summary>
    private string assetName;

    public bool isFromNormalRoomToCompetitionRoom = false;
    public ushort willEnterRoomId;
	public RoomType willEnterRoomType=RoomType.kRoomTypeChampionship;
    /// <summary>
    /// Color tag passed to Utility.FormatKeywordColor for every formatted broadcast message.
    /// </summary>
    private string bannerKeyWordColor = "<color=#ffd21e>";


    public BannerManager()
    {
        // One list per priority below kBannerPriorityNumber, so banners[(int)priority] is valid
        // for each of them.
        for (int i = 0; i < (int)BannerPriority.kBannerPriorityNumber; i++)
        {
            banners.Add(new List<Banner>());
        }

        Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod += SocketDataDecodeCompleted;
    }

    public void Init()
    {
    }

    /// <summary>
    /// Maps the icon type to a sprite name. kBannerIconTypeNull and any value not listed return
    /// null.
    /// </summary>
    public string GetBannerIconTypeImage(Banner banner)
    {
        string image = null;
        switch (banner.iconType)
        {
            case BannerIconType.kBannerIconTypeNull:
                break;
            case BannerIconType.kBannerIconTypeJackpot:
                image = "banner_jackpot";
                break;
            case BannerIconType.kBannerIconType777:
                image = "banner_slot_777";
                break;
            case BannerIconType.kBannerIconTypeBigSlot:
                image = "banner_bigSlot";
                break;
            case BannerIconType.kBannerIconTypeBarBarBar:
                image = "banner_slot_bar";
                break;
            case BannerIconType.kBannerIconTypeCompetitionFirst:
                image = "banner_first";
                break;
            case BannerIconType.kBannerIconTypeCompetitionWillBegin500k:
                image = "banner_500k";
                break;
            case BannerIconType.kBannerIconTypeCompetitionWillBegin1000k:
                image = "banner_1000k";
                break;
            case BannerIconType.kBannerIconTypeCompetitionWillBegin2000k:
                image = "banner_2000k";
                break;
            case BannerIconType.kBannerIconTypeCompetitionWillBeginWeeklyCompetition:
                image = "banner_will_begin";
                break;
            case BannerIconType.kBannerIconTypeChallenge:
                image = "banner_challenge";
                break;
        }
        return image;
    }

    /// <summary>
    /// Returns false for every banner.
    /// </summary>
    public bool EnableTouch(Banner banner)
    {
        bool enable = false;

        return enable;
    }

    /// <summary>
    /// Takes the earliest-added banner of the first non-empty list, in the order countdown, normal,
    /// other, and returns null when all three are empty. The banner stays in its list.
    /// </summary>
    private Banner FindNextBanner()
    {
        Banner banner = null;
        List<Banner> countdownBanners = banners[(int)BannerPriority.kBannerPriorityTimerCountdown];
        if (countdownBanners.Count > 0)
        {
            banner = countdownBanners[0];
        }
        else
        {
            List<Banner> normalBanners = banners[(int)BannerPriority.kBannerPriorityNormal];
            if (normalBanners.Count > 0)
            {
                banner = normalBanners[0];
            }
            else
            {
                List<Banner> otherBanners = banners[(int)BannerPriority.kBannerPriorityOther];
                if (otherBanners.Count > 0)
                {
                    banner = otherBanners[0];
                }
            }
        }
        return banner;
    }

    private void InitBanner(Banner banner)
    {
        if (null == banner)
        {
            return;
        }

        // Normal-text banners use the NormalBannerLayer prefab; every other type uses BannerLayer.
        assetName = BannerManager.bannerLayerAssetName;

        if (banner.type == BannerType.kBannerTypeNormalText)
        {
            assetName = BannerManager.normalBannerLayerAssetName;
        }

        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(assetName, BannerManager.bannerAssetBundleName, (AssetLoadRequest requester) => {
            // If the request, the parent or the object is null, nothing is built and currentBanner
            // stays set. Later banners then wait until BannerShowOver or ResumeShowBanner runs.
            if (null != requester && null!=bannerLayerParent)
            {
                UnityEngine.Object obj = requester.GetObject(assetName);
                if (null != obj)
                {
                    GameObject bannerLayer = UnityEngine.Object.Instantiate(obj) as GameObject;
                    
                    // Passing false for worldPositionStays keeps the prefab's local layout under
                    // the parent.
                    bannerLayer.transform.SetParent(bannerLayerParent.transform, false);
                    if (assetName == bannerLayerAssetName)
                    {
                        // The callback hands over currentBanner as it is when the load completes,
                        // not the banner passed to InitBanner.
                        bannerLayer.GetComponent<Bannerlayer>().BannerInfo = currentBanner;
                    }
                    else{
                        bannerLayer.GetComponent<NormalBannerlayer>().BannerInfo = currentBanner;
                    }
                    bannerLayer.GetComponent<BannerlayerMove>().BannerInfo = currentBanner;

                    // A countdown banner must be a CountdownBanner, or the cast throws. It always
                    // gets the BannerLayer prefab, so the Bannerlayer component and its timer are
                    // present. The countdown starts before the timer subscribes; the timer's Init
                    // draws maxTime first.
                    if (currentBanner.type == BannerType.kBannerTypeTimeCountdown)
                    {
                        CountdownBanner countdownBanner = (CountdownBanner)currentBanner;
                        countdownBanner.Countdown();
                        bannerLayer.GetComponent<Bannerlayer>().timer.BannerInfo = countdownBanner;
                        bannerLayer.GetComponent<Bannerlayer>().AddTouched();
                    }

                    // Movement starts only after every component has its BannerInfo.
                    bannerLayer.GetComponent<BannerlayerMove>().StartMove();

                }
            }
        });
    }

    public void ShowBanner(Banner banner)
    {
        // A priority at or above kBannerPriorityNumber makes this indexer throw
        // ArgumentOutOfRangeException.
        List<Banner> banners = this.banners[(int)(banner.priority)];

        banners.Add(banner);
        
        // Starts display only when idle. Otherwise the banner waits for BannerShowOver to advance
        // the queue.
        if (null == this.currentBanner)
        {
            ShowNext();
        }
        
    }
    private void ShowNext()
    {
        // With no parent nothing is picked, and currentBanner keeps its value.
        if (null==bannerLayerParent)
        {
            return ;
        }

        currentBanner = FindNextBanner();

        if (null != currentBanner)
        {
            InitBanner(currentBanner);
        }
    }
    /// <summary>
    /// Picks the queue head again and loads it, even if a banner is already current.
    /// </summary>
    public void ResumeShowBanner()
    {
        ShowNext();
    }
    /// <summary>
    /// Removes the finished banner from its priority list, clears currentBanner and shows the next
    /// banner. Does nothing when no banner is current.
    /// </summary>
    public void BannerShowOver()
    {
        if (null == currentBanner)
        {
            return;
        }

        List<Banner> banners = this.banners[(int)(currentBanner.priority)];
        banners.Remove(currentBanner);
        this.currentBanner = null;
        ShowNext();
    }

    /// <summary>
    /// Plain text at normal priority with no icon. BannedChatManager and ShowBlindChange send their
    /// messages through here.
    /// </summary>
    public void ShowNormalBannerText(string message)
    {
        Banner banner = new Banner(BannerType.kBannerTypeNormalText, BannerPriority.kBannerPriorityNormal, BannerIconType.kBannerIconTypeNull);
        banner.message = message;
        ShowBanner(banner);
    }

    public void ShowCompetitionWillBegin(ChampionshipType championshipType)
    {
        Banner banner = new Banner(BannerType.kBannerTypeWillBegin, BannerPriority.kBannerPriorityOther, GetWillBeginBannerIconType(championshipType));

        string format = Utility.FormatKeywordColor(LocalizeString.LocalizeStringKey("broadcast_championship_start"), bannerKeyWordColor);
        // Weekly 5M and 10M use the start1 text; every other type uses the default start text. The
        // championship name is the one format argument.
        if (championshipType == ChampionshipType.kWeekly5M || championshipType == ChampionshipType.kWeekly10M)
        {
            format = Utility.FormatKeywordColor(LocalizeString.LocalizeStringKey("broadcast_championship_start1"), bannerKeyWordColor);
        }
        banner.message = string.Format(format, GetChampionshipName(championshipType));
        if (banner.message != null)
        {
            ShowBanner(banner);
        }
    }

    public void ShowWinJackpotPrize(Model.JackPotPrizeInfo prize)
    {
        Banner banner = new Banner(BannerType.kBannerTypeJackpot, BannerPriority.kBannerPriorityOther, BannerIconType.kBannerIconTypeJackpot);

        string format = null;
        // For the player's own win, the message holds the amount and the hand name. For anyone
        // else's win, it holds the shortened nickname and the amount.
        if (Singleton<Player>.Instance.IsMe(prize.uid))
        {
            format = Utility.FormatKeywordColor(LocalizeString.LocalizeStringKey("broadcast_jackpot_my"), bannerKeyWordColor);
            banner.message = string.Format(format, NumberFormatter.ValueToStringAddCommaMoney(prize.prize, true),Utility.CardTypeName1((PokerType)prize.winType));
        }
        else
        {
            format = Utility.FormatKeywordColor(LocalizeString.LocalizeStringKey("broadcast_jackpot_others"), bannerKeyWordColor);
            banner.message = string.Format(format, GameObjectUtility.cutNickName(prize.nickName), NumberFormatter.ValueToStringAddCommaMoney(prize.prize, true));
        }
		// userData carries the payload that BannerIcon.RefreshIcon casts back according to the
		// banner type.
		banner.userData = prize;
        if (banner.message != null)
        {
            ShowBanner(banner);
        }
    }

    /// <summary>
    /// slot多次赢
    /// </summary>
    /// <param name="prize"></param>
    public void ShowWinSlotPrize(Model.SlotWinMssageInfo prize)
    {
        BannerIconType bannerIconType = BannerIconType.kBannerIconType777;
        // Gift combos get the bar icon; every other combo gets the 777 icon.
        if (prize.comoType == (byte)ActivityTypeEnum.Gift)
        {
            bannerIconType = BannerIconType.kBannerIconTypeBarBarBar;
        }

        Banner banner = new Banner(BannerType.kBannerTypeSlot, BannerPriority.kBannerPriorityOther, bannerIconType);
        string format = null;
        // Same split as the jackpot banner: the player's own win shows only the amount, while
        // another player's win adds the shortened nickname.
        if (Singleton<Player>.Instance.IsMe(prize.uid))
        {
            format = Utility.FormatKeywordColor(LocalizeString.LocalizeStringKey("broadcast_slot_my"), bannerKeyWordColor);
            banner.message = string.Format(format, NumberFormatter.ValueToStringAddCommaMoney(prize.winMoney, true));
        }
        else
        {
            format = Utility.FormatKeywordColor(LocalizeString.LocalizeStringKey("broadcast_slot"), bannerKeyWordColor);
            banner.message = string.Format(format, GameObjectUtility.cutNickName(prize.nickName), NumberFormatter.ValueToStringAddCommaMoney(prize.winMoney, true));
        }

		banner.userData = prize;
        if (banner.message != null)
        {
            ShowBanner(banner);
        }
    }

    public void ShowWinCompetitionPrize(Model.CompetitionResultBroadcastInfo prize)
    {
        Banner banner = new Banner(BannerType.kBannerTypeCompetition, BannerPriority.kBannerPriorityOther, BannerIconType.kBannerIconTypeCompetitionFirst);

        string format = null;

        format = Utility.FormatKeywordColor(LocalizeString.LocalizeStringKey("broadcast_championship_winner"), bannerKeyWordColor);
        // Format arguments are the shortened nickname, the championship name and the bonus, in
        // that order.
        banner.message = string.Format(format, GameObjectUtility.cutNickName(prize.nickName), GetChampionshipName((ChampionshipType)prize.competitionType), NumberFormatter.ValueToStringAddCommaMoney(prize.bonus, true));

		banner.userData = prize;
        if (banner.message != null)
        {
            ShowBanner(banner);
        }
    }

    public void ShowWinBigSlotPrize(Model.BigSlotRankBroadcastInfo prize)
    {
        Banner banner = new Banner(BannerType.kBannerTypeBigSlot, BannerPriority.kBannerPriorityOther, BannerIconType.kBannerIconTypeBigSlot);

        string format = null;
        format = Utility.FormatKeywordColor(LocalizeString.LocalizeStringKey("hall_slot_machine_win_chip02"), bannerKeyWordColor);
        // Format arguments are the shortened nickname and gameMoney.
        banner.message = string.Format(format, GameObjectUtility.cutNickName(prize.nickName), NumberFormatter.ValueToStringAddCommaMoney(prize.gameMoney, false));
        banner.userData = prize;
        if (banner.message != null)
        {
            ShowBanner(banner);
        }
    }

	//广播特训
	public void ShowChallengeTime(Model.ChallengeData.ChallengeInfo prize)
	{
		Banner banner = new Banner(BannerType.kBannerTypeChallenge, BannerPriority.kBannerPriorityOther, BannerIconType.kBannerIconTypeChallenge);
		
		// The text takes no format arguments; the challenge info travels only in userData.
		banner.message = LocalizeString.LocalizeStringKey("challenge_banner_time");
		banner.userData = prize;
		if (banner.message != null)
		{
			ShowBanner(banner);
		}
	}
	
    /// <summary>
    /// 显示倒计时
    /// </summary>
    public void ShowCompetitionCountdown(Model.ChampionshipBroadcastInfo info)
    {
        // In the Room scene, a room type above kChapionshipTypeNumber skips the countdown banner
        // entirely.
        if ("Room" == MonoBehaviorSingleton<SceneLoaderManager>.Instance.currentSceneName)
        {
            if (Singleton<RoomDataCenter>.Instance.roomType.Value > (byte)ChampionshipType.kChapionshipTypeNumber)
            {
                return;
            }
        }

        // Countdown banners go to the countdown list, which FindNextBanner checks first. They have
        // a 10 second max time and an icon chosen by championship type.
        CountdownBanner banner = new CountdownBanner(BannerType.kBannerTypeTimeCountdown, BannerPriority.kBannerPriorityTimerCountdown, GetWillBeginBannerIconType((ChampionshipType)info.field_type) , 10f);
        banner.roomId = info.field_id;
        banner.roomType = info.field_type;
        string format = null;

		string msgKeyStr=string.Empty;
		// Mini and train championships use the keys ending in 1. In both groups, 5 or more minutes
		// left picks the enter3 text, above 1 and below 5 the enter2 text, and otherwise the
		// enter1 text. Example: left_minute 3 on a daily room gives
		// broadcast_championship_start_enter2.
		if(info.field_type==(byte)Config.RoomType.kRoomTypeMiniChampionShip || info.field_type==(byte)Config.RoomType.kRoomTypeTrainChampionShip)
		{
			msgKeyStr="broadcast_championship_start_enter11";
			if(info.left_minute>=5)
			{
				msgKeyStr="broadcast_championship_start_enter31";
				
			}
			else if(info.left_minute>1 && info.left_minute<5)
			{
				msgKeyStr="broadcast_championship_start_enter21";
			}
		}
		else
		{
			msgKeyStr="broadcast_championship_start_enter1";
			if(info.left_minute>=5)
			{
				msgKeyStr="broadcast_championship_start_enter3";
				
			}
			else if(info.left_minute>1 && info.left_minute<5)
			{
				msgKeyStr="broadcast_championship_start_enter2";
			}
		}
		format = Utility.FormatKeywordColor(LocalizeString.LocalizeStringKey(msgKeyStr), bannerKeyWordColor);
        // Format arguments are the championship name and the minutes left. GetChampionshipName
        // returns null for types it does not list, and string.Format prints that as empty.
        banner.message = string.Format(format, GetChampionshipName((ChampionshipType)info.field_type), info.left_minute);
        banner.userData = info;
        banner.maxTime = 10f;
        if (banner.message != null)
        {
            ShowBanner(banner);
        }
    }
    public void ShowBlindChange(uint smallBlind, uint bigBlind)
    {
        // Both blinds are shortened by ValueToStringIntKMB and joined as small/big.
        string blind = string.Format("{0}/{1}", NumberFormatter.ValueToStringIntKMB(smallBlind, true), NumberFormatter.ValueToStringIntKMB(bigBlind, true));
        string msg = string.Format(LocalizeString.LocalizeStringKey("eliminiation_blind_change"),blind);
        // Sit-and-go rooms get the blind_change text; championship rooms and all others get the
        // elimination text.
        if (Utility.IsChampionship(Singleton<RoomDataCenter>.Instance.roomType.Value))
        {
           msg = string.Format(LocalizeString.LocalizeStringKey("eliminiation_blind_change"),blind);
        }
        else if (Utility.IsSitAndGoRoom(Singleton<RoomDataCenter>.Instance.roomType.Value))
        {
			msg = string.Format(LocalizeString.LocalizeStringKey("blind_change"), blind);
        }
      
        ShowNormalBannerText(msg);
    }
    /// <summary>
    /// 获得即将开始图片
    /// </summary>
    /// <param name="championshipType"></param>
    /// <returns></returns>
    BannerIconType GetWillBeginBannerIconType(ChampionshipType championshipType)
    {
        // Weekly types and any type not listed keep the weekly will-begin icon.
        BannerIconType bannerIconType = BannerIconType.kBannerIconTypeCompetitionWillBeginWeeklyCompetition;
        switch (championshipType)
        {
            case ChampionshipType.kWeekly5M:
            case ChampionshipType.kWeekly10M:
                break;
            case ChampionshipType.kDaily500K:
                bannerIconType = BannerIconType.kBannerIconTypeCompetitionWillBegin500k;
                break;
            case ChampionshipType.KDaily1M:
                bannerIconType = BannerIconType.kBannerIconTypeCompetitionWillBegin1000k;
                break;
            case ChampionshipType.KDaily2M:
                bannerIconType = BannerIconType.kBannerIconTypeCompetitionWillBegin2000k;
                break;
        }
        return bannerIconType;
    }
	
    public string GetChampionshipName(ChampionshipType championshipType)
    {
        // Types not listed return null.
        string name = null;
        switch (championshipType)
        {
            case ChampionshipType.kWeekly5M:
            case ChampionshipType.kWeekly10M:
                name=LocalizeString.LocalizeStringKey("championship_btn_list2");
				break;
            case ChampionshipType.kDaily500K:
                name=LocalizeString.LocalizeStringKey("championship_name_50w");
                break;
            case ChampionshipType.KDaily1M:
                name=LocalizeString.LocalizeStringKey("championship_name_100w");
                break;
            case ChampionshipType.KDaily2M:
                name=LocalizeString.LocalizeStringKey("championship_name_200w");
                break;
        }
        return name;
    }

    public void SocketDataDecodeCompleted(ushort cmd, object objectStruct)
    {
        switch (cmd)
        {
            // Each case casts the decoded object to the struct that its command carries.
            case (ushort)SocketCMD.SC_CHAMPIONSHIP_RANK_FINISH_BORADCAST:
                {
                    CompetitionResultBroadcastInfo prize = (CompetitionResultBroadcastInfo)objectStruct;
                    ShowWinCompetitionPrize(prize);
                }
                break;
            case (ushort)SocketCMD.SC_SLOT_WIN_INFO:
                {
                    SlotWinMssageInfo combo = (SlotWinMssageInfo)objectStruct;

                    // Only gift and combo slot wins become banners.
                    if (combo.comoType == (byte)ActivityTypeEnum.Gift || combo.comoType == (byte)ActivityTypeEnum.Combo)
                    {
                        ShowWinSlotPrize(combo);
                    }
                }
                break;
            case (ushort)SocketCMD.SC_WIN_JACKPOT_INFO_ON_ROOM:
                {
                    Model.JackPotPrizeInfo prize = (Model.JackPotPrizeInfo)objectStruct;
                    // The player's own jackpot win always shows. Other players' wins show only for
                    // a royal flush or straight flush.
                    if (Singleton<Player>.Instance.IsMe(prize.uid))
                    {
                        ShowWinJackpotPrize(prize);
                    }
                    else if (prize.winType == (int)PokerType.kPokerTypeRoyalFlush || prize.winType == (int)PokerType.kPokerTypeStraightFlush)
                    {
                        ShowWinJackpotPrize(prize);
                    }
                }
                break;
            case (ushort)SocketCMD.SC_CHAMPIONSHIP_REMAIN_MINUTE_BORADCAST:
                {
                    ChampionshipBroadcastInfo info = (ChampionshipBroadcastInfo)objectStruct;
                    ShowCompetitionCountdown(info);
                }
                break;
            case (ushort)SocketCMD.SC_CHAMPIONSHIP_PREPARE_START_NOTICE:
                {
                    CompetitionPrepareBeginInfo info = (CompetitionPrepareBeginInfo)objectStruct;
                    ShowCompetitionWillBegin((ChampionshipType)info.matchType);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Empties every queue but leaves currentBanner as it is. A banner still on screen can then
    /// call BannerShowOver, whose Remove finds nothing before the queue moves on.
    /// </summary>
    public void Clear()
    {

        for (int i = 0; i < (int)BannerPriority.kBannerPriorityNumber; i++)
        {
            List<Banner> banners = this.banners[i];
            banners.Clear();
        }
    }
}
