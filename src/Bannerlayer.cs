/*
 * Shows one banner in the UI. Setting BannerInfo finds the child widgets by name, shows or hides
 * the icon, player icon and timers according to the banner type, loads the icon sprite
 * asynchronously and writes the message text. After AddTouched, a tap on a countdown banner stores
 * the target room in BannerManager, then either leaves the current room or enters the championship
 * room directly, and destroys the banner. A single-finger upward swipe also destroys it, while the
 * required BannerlayerMove component handles the motion.
 */
using UnityEngine;
using UnityEngine.UI;
using ChallengeInfo = Model.ChallengeData.ChallengeInfo;

[RequireComponent(typeof(BannerlayerMove))]
public class Bannerlayer : MonoBehaviour
{
	private Banner bannerInfo;
	/// <summary>
	/// The setter runs Init before Refresh because Refresh dereferences the child components that
	/// Init looks up. Refresh also reads banner.type, so it needs a non-null banner.
	/// </summary>
	public Banner BannerInfo
	{
		set
		{
			bannerInfo = value;
			Init();
			Refresh(bannerInfo);
		}
		
		get
		{
			return bannerInfo;
		}
	}
	private BannerIcon bannerIconAndPlayerIcon;
	
	/// <summary>
	/// Public so it can be assigned in the inspector; Init only searches for it while it is still
	/// null.
	/// </summary>
	public BannerTimer timer;

	private Text contentText;
	
	private Image bannerIcon;

	private BannerTimerChallenge timerChallenge;

	void Start () 
	{
	}

	private string bannerIconAndPlayerIconPath = "BannerIconAndPlayerIcon";
	private string bannerIconPath = "BannerIcon";
	private string timerPath = "Timer";
	private string contentTextPath = "ContentText";
	private string timerChallengePath = "TimerChallenge";
	/// <summary>
	/// Each lookup runs only while its field is null, so the repeated calls made by every
	/// BannerInfo assignment find each child once. If a child name is absent, FindChild returns
	/// null and the .gameObject access throws.
	/// </summary>
	public void Init()
	{
		if(bannerIconAndPlayerIcon == null)
		{
			bannerIconAndPlayerIcon = gameObject.transform.FindChild(bannerIconAndPlayerIconPath).gameObject.GetComponent<BannerIcon>();
		}

		if(timer == null)
		{
			timer = gameObject.transform.FindChild(timerPath).gameObject.GetComponent<BannerTimer>();
		}
		if (timerChallenge == null)
		{
			timerChallenge = gameObject.transform.FindChild(timerChallengePath).gameObject.GetComponent<BannerTimerChallenge>();
		}

		if(bannerIcon == null)
		{
			bannerIcon = gameObject.transform.FindChild(bannerIconPath).gameObject.GetComponent<Image>();
		}

		if(contentText == null)
		{
			contentText = gameObject.transform.FindChild(contentTextPath).gameObject.GetComponent<Text>();
		}
	}

	/// <summary>
	/// Reuses an existing TouchTrigger or adds one, and each call adds one more OnTouched
	/// subscription to it.
	/// </summary>
	public void AddTouched()
	{
		TouchTrigger triggerScript = gameObject.GetComponent<TouchTrigger>() ;
		if(triggerScript == null)
		{
			triggerScript = gameObject.AddComponent<TouchTrigger>();
		}
		triggerScript.onTouchHandler += OnTouched;
	}
	
	private void OnTouched()
	{
		// Inside the Room scene, a touch is ignored when the current room type is above
		// kGeneralRoom.
		if (MonoBehaviorSingleton<SceneLoaderManager>.Instance.currentSceneName == "Room" && Singleton<RoomDataCenter>.Instance.roomType.Value > (byte)Config.RoomType.kGeneralRoom)
		{
			return ;
		}
		// The cast requires the banner to be a CountdownBanner; any other Banner throws
		// InvalidCastException here.
		CountdownBanner countdownBanner = (CountdownBanner)bannerInfo;
		Singleton<BannerManager>.Instance.willEnterRoomId = countdownBanner.roomId;
		// A roomType of 10 or more selects the weekly championship and anything lower selects the
		// championship, so 12 gives kRoomTypeWeekChampionship and 3 gives kRoomTypeChampionship;
		// the raw byte also goes to ChampionshipManager.
		if(countdownBanner.roomType >= 10)
		{
			Singleton<BannerManager>.Instance.willEnterRoomType = Config.RoomType.kRoomTypeWeekChampionship;
		}else
		{
			Singleton<BannerManager>.Instance.willEnterRoomType = Config.RoomType.kRoomTypeChampionship;
		}
		Singleton<ChampionshipManager>.Instance.championshipType = countdownBanner.roomType;
		// From the Room scene, the current room is left first and the flag marks that exit as
		// leading to the competition room; anywhere else, the room is entered at once with the
		// type and id stored above.
		if("Room" == MonoBehaviorSingleton<SceneLoaderManager>.Instance.currentSceneName)
		{
			Singleton<BannerManager>.Instance.isFromNormalRoomToCompetitionRoom = true;
			Singleton<RoomManager>.Instance.OutRoom();
		}else
		{
			Singleton<RoomManager>.Instance.EnterRoom(Singleton<BannerManager>.Instance.willEnterRoomType, countdownBanner.roomId);
		}

		if (null != gameObject && gameObject.activeInHierarchy)
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// The switch only sets visibility; a type without a case leaves every widget as it was.
	/// Jackpot, slot and competition do not touch bannerIcon, so its earlier active state decides
	/// whether RefreshBannerIcon runs below.
	/// </summary>
	private void Refresh(Banner banner)
	{
		switch(banner.type)
		{
		case BannerType.kBannerTypeNormalText:
			bannerIconAndPlayerIcon.gameObject.SetActive(false);
			timer.gameObject.SetActive(false);
			bannerIcon.gameObject.SetActive(false);
			break;
		case BannerType.kBannerTypeJackpot:
			bannerIconAndPlayerIcon.gameObject.SetActive(true);
			timer.gameObject.SetActive(false);
			break;
		case BannerType.kBannerTypeSlot:
		case BannerType.kBannerTypeCompetition:
			bannerIconAndPlayerIcon.gameObject.SetActive(true);
			timer.gameObject.SetActive(false);
			break;
		case BannerType.kBannerTypeTimeCountdown:
			bannerIconAndPlayerIcon.gameObject.SetActive(false);
			timer.gameObject.SetActive(true);
			bannerIcon.gameObject.SetActive(true);
			break;
		case BannerType.kBannerTypeWillBegin:
			bannerIconAndPlayerIcon.gameObject.SetActive(false);
			timer.gameObject.SetActive(false);
			bannerIcon.gameObject.SetActive(true);
			break;
		case BannerType.kBannerTypeBigSlot:
			bannerIconAndPlayerIcon.gameObject.SetActive(false);
			timer.gameObject.SetActive(false);
			bannerIcon.gameObject.SetActive(true);
			break;
		case BannerType.kBannerTypeChallenge:
			bannerIconAndPlayerIcon.gameObject.SetActive(false);
			timer.gameObject.SetActive(false);
			bannerIcon.gameObject.SetActive(true);
			// Only the challenge type turns timerChallenge on, and its userData must be a
			// ChallengeInfo.
			timerChallenge.gameObject.SetActive(true);
			timerChallenge.RefreshTime ((ChallengeInfo)banner.userData);
			break;
		}
		if(bannerIcon.gameObject.activeSelf)
		{
			RefreshBannerIcon(banner);
		}
		// The player icon is refreshed whether or not its object is active.
		if(bannerIconAndPlayerIcon != null)
		{
			bannerIconAndPlayerIcon.RefreshIcon(banner);
		}
		// This needs a Button on the same object, and each Refresh that passes the check adds
		// another Touched listener.
		if(Singleton<BannerManager>.Instance.EnableTouch(bannerInfo))
		{
			gameObject.GetComponent<Button>().onClick.AddListener(Touched);
		}
		RefreshText(banner);
	}

	private void RefreshText(Banner banner)
	{
		GameObjectUtility.ThaiTextFont(contentText);
		contentText.gameObject.SetActive(true);
		contentText.text = banner.message;
	}

	/// <summary>
	/// The asset name comes from BannerManager and the texture loads from the "banner" bundle. If
	/// the request, the image or the sprite is null, the previous sprite stays.
	/// </summary>
	private void RefreshBannerIcon(Banner banner)
	{
		string assetName = Singleton<BannerManager>.Instance.GetBannerIconTypeImage(banner);
		MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<Texture2D>(assetName, "banner", this, (AssetLoadRequest requester)=>{
			if(requester != null)
			{
				if(null != bannerIcon)
				{
					Sprite tempSprite = requester.GetSprite(assetName);
					if(null != tempSprite)
					{
						bannerIcon.sprite = tempSprite;
					}
				}
			}
		});

	}
	private Vector2 touchPosition = Vector2.zero;
	/// <summary>
	/// Only a single touch counts. For example, Began at y=100 and Ended at y=150 gives 50 &gt; 1,
	/// so the banner is destroyed, while Ended at y=100.5 keeps it.
	/// </summary>
	void Update () 
	{
		if(Input.touchCount == 1)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				touchPosition = Input.GetTouch(0).position;
			}else if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				if(Input.GetTouch(0).position.y - touchPosition.y > 1.0f)
				{
					Destroy(this.gameObject);
				}
			}
		}
	}
	/// <summary>
	/// Target of the Button listener added in Refresh; it has no body.
	/// </summary>
	private void Touched()
	{
	}


	void OnDestroy()
	{
	}
}
