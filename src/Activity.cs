/*
 * Builds the swipeable activity center popup. On Awake it shows a loading effect, subscribes to
 * the activity manager's refresh event and requests the activity list. When the list arrives,
 * ActivityRefresh reorders it, records which activity types are present and starts one asset
 * bundle load per entry, plus one load for the page indicator prefab. Every load callback calls
 * AddActivityType, and only the callback that completes the set reaches ShowActivityCenter.
 * ShowActivityCenter lays the pages side by side in PageGroup and puts one indicator toggle per
 * page in PointGroup. Paging comes from ActivitySwipe; this class keeps the turn buttons and
 * toggles in step with curPage and lets the manager lock navigation through BackBtnStatus.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Activity : ActivitySwipe
{
	/// <summary>
	/// Page indicator instances, one per page, rebuilt in ShowActivityCenter; ShowPageNum uses its
	/// Length to detect the last page.
	/// </summary>
	public Transform[] pointNode;
	public GameObject PageGroup;
	public GameObject PointGroup;
	private bool isLoaded;
	public Button BackBtn;
	/// <summary>
	/// The list being displayed. After reordering it refers to activitiesTmp, and its positions
	/// match slipObjs and pointNode.
	/// </summary>
	private List<ActivityBase> activities;
	/// <summary>
	/// Filled by the reorder in ActivityRefresh and not cleared, which holds because isRefreshData
	/// lets that method run only once.
	/// </summary>
	private List<ActivityBase> activitiesTmp = new List<ActivityBase>();
	/// <summary>
	/// Page indicator prefab, kept uninstantiated because ShowActivityCenter makes one copy per
	/// page.
	/// </summary>
	private UnityEngine.Object activityPageTagObj;
	private GameObject rechargePromotionObj;
	private GameObject christmasActivityObj;
	private GameObject christmasRechargeObj;
	private GameObject bigSlotRankingObj;
	private GameObject slotMachineRankingObj;
	private GameObject challengeFourKingObj;
	private GameObject doubleRechargeObj;
	private GameObject easterObj;
	/// <summary>
	/// Each have* flag records that its activity type appears in the list; AddActivityType pairs it
	/// with the matching is*OK flag below.
	/// </summary>
	private bool haveRechargePromotion = false;
	private bool haveChristmasActivity = false;
	private bool haveChristmasRecharge = false;
	private bool havebigSlotRanking = false;
	private bool haveSlotMachineRanking = false;
	private bool haveChallengeFourKing = false;
	private bool haveDoubleRechargeActivity = false;
	private bool haveEasterActivity = false;
	/// <summary>
	/// Each is*OK flag is set only when that type's prefab loaded successfully.
	/// </summary>
	private bool isRechargePromotionOK = false;
	private bool isChristmasActivityOK = false;
	private bool isChristmasRechargeOK = false;
	private bool isbigSlotRankingOK = false;
	private bool isSlotMachineRankingOK = false;
	private bool isChallengeFourKingOK = false;
	private bool isDoubleRechargeActivityOK = false;
	private bool isEasterActivityOK = false;
	/// <summary>
	/// Set when the indicator prefab has loaded; it is required in every case, since every page
	/// needs a toggle.
	/// </summary>
	private bool isActivityPageTagObjOK = false;
	private int activityCount = 0;
	private ActivityBase christmasRechargeItem;
	public delegate void BackBtnStatusDelegate(bool isEnable);
	public BackBtnStatusDelegate backBtnStatusDelegate;
	public GameObject loading;
	/// <summary>
	/// Position of the page to open first, taken from ActivityManager.firstDisplayActivity; it
	/// stays 0 when no entry matches.
	/// </summary>
	private int index;
	/// <summary>
	/// Makes ActivityRefresh process the list and request bundles only once per popup, even if the
	/// refresh delegate fires again.
	/// </summary>
	private bool isRefreshData = false;
	private LoadEffect loadEffect;

	public Button turnLeftPageBtn;
	public Button turnRightPageBtn;

	private void Awake()
	{
		loadEffect = Singleton<LoadEffectManage>.Instance.LoadEffect(new Vector2(0, 0), gameObject.transform);
		// Attaches TimeoutCallback to the load effect object, so a timeout there closes the popup
		// through BackBtnClick.
		Timeout.AddTimeoutTo(loadEffect.gameObject, TimeoutCallback);
		Singleton<ActivityManager>.Instance.ActivityObj = this.gameObject;
		// The subscription comes before ReqActivities so a reply delivered straight away still
		// reaches ActivityRefresh.
		Singleton<ActivityManager>.Instance.ActivityRefreshDelegate += ActivityRefresh;
		Singleton<ActivityManager>.Instance.ReqActivities();
		// Lets the manager enable or disable navigation through BackBtnStatus; OnDestroy clears it
		// again.
		Singleton<ActivityManager>.Instance.backBtnStatusDelegate = BackBtnStatus;
	}

	void TimeoutCallback() 
	{
		BackBtnClick();
	}
	private void ActivityRefresh()
	{
		if (!isRefreshData)
		{
			isRefreshData = true;
		}
		else
		{
			return;
		}

		activities = Singleton<ActivityManager>.Instance.commonActivitys;

		// A missing or empty list closes the popup, but execution goes on so the challenge push
		// check below still runs before the return further down.
		if (activities == null || activities.Count == 0)
		{
			Singleton<ActivityManager>.Instance.havntActivity();
			BackBtnClick();
		}


		// When the player came from a challenge push, the flag is consumed here, and if no
		// challenge activity is present the challenge finished notice is shown.
		if (Singleton<ChallengeManager>.Instance.isClickChallengePush)
		{
			Singleton<ChallengeManager>.Instance.isClickChallengePush = false;
			bool haveChallenge = Singleton<ActivityManager>.Instance.HaveChallenge();
			if (!haveChallenge)
			{
				Singleton<ChallengeManager>.Instance.ShowChallengeFinish();
			}
		}

		if (activities != null && activities.Count != 0)
		{
			activityCount = activities.Count;
		}
		else
		{
			return;
		}

		// The turn buttons and the reordering apply only with more than one activity; a single
		// activity keeps its place and PointGroup is hidden below.
		if (activities.Count > 1)
		{
			if (turnLeftPageBtn != null)
			{
				turnLeftPageBtn.gameObject.SetActive(true);
			}

			if (turnRightPageBtn != null)
			{
				turnRightPageBtn.gameObject.SetActive(true);
			}

         #region 调整活动顺序
        // Reorder: the last FirstCharge entry, then the last Recharge entry, then every
        // ChallengeFourKing entry in reverse order, then all other entries in their original
        // order. Only one FirstCharge and one Recharge entry survive, since the final loop skips
        // those ids. Example: [A, Recharge, Four1, FirstCharge, Four2, B] becomes [FirstCharge,
        // Recharge, Four2, Four1, A, B].
        for (int i = activities.Count - 1; i >= 0; i--)
        {
            if(activities[i].id == (int)ActivityType.kActivityTypeFirstCharge)
            {
                activitiesTmp.Add(activities[i]);
                break;
            }
        }

        for (int i = activities.Count - 1; i >= 0; i--)
        {
            if (activities[i].id == (int)ActivityType.kActivityTypeRecharge)
            {
                activitiesTmp.Add(activities[i]);
                break;
            }
        }

      
        for (int i = activities.Count - 1; i >= 0; i--)
        {
            if(activities[i].id == (int)ActivityType.kActivityTypeChallengeFourKing)
            {
                activitiesTmp.Add(activities[i]);
            }
        }

        for (int i = 0; i < activities.Count; i++)
        {
            if(activities[i].id != (int)ActivityType.kActivityTypeFirstCharge && 
                activities[i].id != (int)ActivityType.kActivityTypeChallengeFourKing &&
                activities[i].id != (int)ActivityType.kActivityTypeRecharge)
            activitiesTmp.Add(activities[i]);
        }

        activities = activitiesTmp;
        // activityCount must follow the new list, because every later loop indexes by it.
        activityCount = activities.Count;
        #endregion
		}

		if (activityCount > 0)
		{
			if (activityCount == 1 && PointGroup != null)
			{
				PointGroup.SetActive(false);
			}

			// All have* flags are set before any load starts, so AddActivityType never sees an
			// incomplete set of required types, even if a callback runs early.
			for (int i = 0; i < activityCount; i++)
			{
				switch(activities[i].id)
				{
					case (int)ActivityType.kActivityTypeFirstCharge:
						haveChristmasRecharge = true;
						break;
					case (int)ActivityType.kActivityTypeFirstBuy:
						haveChristmasActivity = true;
						break;
					case (int)ActivityType.kActivityTypeRecharge:
						haveRechargePromotion = true;
						break;
					case (int)ActivityType.kActivityTypeRankWeekSlot:
						havebigSlotRanking = true;
						break;
					case (int)ActivityType.kActivityTypeRankSlot:
						haveSlotMachineRanking = true;
						break;
					case (int)ActivityType.kActivityTypeChallengeFourKing:
						haveChallengeFourKing = true;
						break;
					case (int)ActivityType.kActivityTypeDoubleCharge:
						haveDoubleRechargeActivity = true;
						break;
					case (int)ActivityType.kActivityTypeHappyEaster:
						haveEasterActivity = true;
						break;
				}
			}

			MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("ActivityPageTag", "activitypagetag",
				(requester) => {
					if (requester != null)
					{
						UnityEngine.Object prefab = requester.GetObject("ActivityPageTag");
						if (prefab != null)
						{
							isActivityPageTagObjOK = true;

							activityPageTagObj = prefab;

							AddActivityType();
						}
					}
				});

			// One load per entry. A failed load (null requester or prefab) leaves its is*OK flag
			// false, so ShowActivityCenter never runs and FinishLoad is never called.
			for (int i = 0; i < activityCount; i++)
			{
				switch(activities[i].id)
				{
					case (int)ActivityType.kActivityTypeFirstCharge:
						MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("ChristmasRecharge", "christmasrecharge", delegate(AssetLoadRequest requester) {
							if (requester != null)
							{
								var prefab = requester.GetObject("ChristmasRecharge");
								if (prefab != null)
								{
									isChristmasRechargeOK = true;
									christmasRechargeObj = Instantiate(prefab) as GameObject;
									AddActivityType();
								}
							}
						});
						break;
					case (int)ActivityType.kActivityTypeFirstBuy:
						MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("ChristmasActivity", "christmasactivity", delegate(AssetLoadRequest requester) {
							if (requester != null)
							{
								var prefab = requester.GetObject("ChristmasActivity");
								if (prefab != null)
								{
									isChristmasActivityOK = true;
									christmasActivityObj = Instantiate(prefab) as GameObject;
									AddActivityType();
								}
							}
						});
						break;
					case (int)ActivityType.kActivityTypeRecharge:
						MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("RechargePromotion", "rechargepromotion",delegate(AssetLoadRequest requester) {
							if (requester != null)
							{
								var prefab = requester.GetObject("RechargePromotion");
								if (prefab != null)
								{
									isRechargePromotionOK = true;
									rechargePromotionObj = Instantiate(prefab) as GameObject;
									AddActivityType();
								}
							}
						});
						break;
					case (int)ActivityType.kActivityTypeRankWeekSlot:
						MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("BigSlotRanking", "bigslotranking",delegate(AssetLoadRequest requester) {
							if (requester != null)
							{
								var prefab = requester.GetObject("BigSlotRanking");
								if (prefab != null)
								{
									isbigSlotRankingOK = true;
									bigSlotRankingObj = Instantiate(prefab) as GameObject;
									AddActivityType();
								}
							}
						});
						break;
					case (int)ActivityType.kActivityTypeRankSlot:
						MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("SlotMachineRanking", "slotmachineranking",delegate(AssetLoadRequest requester) {
							if (requester != null)
							{
								var prefab = requester.GetObject("SlotMachineRanking");
								if (prefab != null)
								{
									isSlotMachineRankingOK = true;
									slotMachineRankingObj = Instantiate(prefab) as GameObject;
									AddActivityType();
								}
							}
						});
						break;
					case (int)ActivityType.kActivityTypeChallengeFourKing:
						MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("ChallengeFourKing", "challenge",delegate(AssetLoadRequest requester) {
							if (requester != null)
							{
								var prefab = requester.GetObject("ChallengeFourKing");
								if (prefab != null)
								{
									isChallengeFourKingOK = true;
									// Kept as the prefab rather than an instance, because
									// ShowActivityCenter instantiates a separate copy for each
									// challenge entry with that entry's own info and index.
									challengeFourKingObj = prefab as GameObject;
									AddActivityType();
								}
							}
						});
						break;
					case (int)ActivityType.kActivityTypeDoubleCharge:
						LoadActivityDoubleRechargeView();
						break;
					case (int)ActivityType.kActivityTypeHappyEaster:
						LoadEaster();
						break;
				}
			}
		}
	}

	/// <summary>
  /// 设置返回按钮状态
  /// </summary>
  /// <param name="isEnable">If set to <c>true</c> isEnable.</param>
	private void BackBtnStatus(bool isEnable)
	{
		if (BackBtn != null)
		{
    		BackBtn.enabled = isEnable;		
		}

		if (turnLeftPageBtn != null)
		{
			turnLeftPageBtn.enabled = isEnable;
		}

		if (turnRightPageBtn != null)
		{
			turnRightPageBtn.enabled = isEnable;
		}
		
		// Disabling also detaches SlipEvent's handlers so dragging cannot turn the page; enabling
		// attaches both handlers to ActivitySwipe.MoveObj again.
		var slipEvent = GetComponent<SlipEvent>();
		var activitySwipe = GetComponent<ActivitySwipe>();
		if (!isEnable && slipEvent != null)
		{
			slipEvent.Movehandle = null;
			slipEvent.SlipHandle = null;
		}
		else if (isEnable && slipEvent != null && activitySwipe != null)
		{
			GetComponent<SlipEvent>().Movehandle = GetComponent<ActivitySwipe>().MoveObj;
			GetComponent<SlipEvent>().SlipHandle = GetComponent<ActivitySwipe>().MoveObj;
		}
	}

	/// <summary>
	/// Runs the inherited Slip logic whenever the base class calls UpDate.
	/// </summary>
	protected override void UpDate()
	{
		Slip();
	}

	/// <summary>
	/// Readiness gate: each activity type that is present must have its prefab loaded, types that
	/// are absent pass automatically, and the indicator prefab must be loaded. Whichever load
	/// finishes last reaches ShowActivityCenter, and isLoaded stops the center from being built
	/// twice.
	/// </summary>
	private void AddActivityType()
	{
		if ((haveChristmasActivity && isChristmasActivityOK) || !haveChristmasActivity)
		{
			if ((haveChristmasRecharge && isChristmasRechargeOK) || !haveChristmasRecharge)
			{
				if ((haveRechargePromotion && isRechargePromotionOK) || !haveRechargePromotion)
				{
					if ((havebigSlotRanking && isbigSlotRankingOK) || !havebigSlotRanking)
					{
						if ((haveSlotMachineRanking && isSlotMachineRankingOK) || !haveSlotMachineRanking)
						{
							if ((haveChallengeFourKing && isChallengeFourKingOK) || !haveChallengeFourKing)
							{
								if ((haveDoubleRechargeActivity && isDoubleRechargeActivityOK) || !haveDoubleRechargeActivity)
								{
									if ((haveEasterActivity && isEasterActivityOK) || !haveEasterActivity)
									{
										if (isActivityPageTagObjOK && !isLoaded)
										{
											ShowActivityCenter();
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	private void ShowActivityCenter()
	{
		if (BackBtn != null)
		{
			BackBtn.gameObject.SetActive(true);
		}
		// Set early so no later AddActivityType call builds the pages again.
		isLoaded = true;
		if (loadEffect != null) {
			loadEffect.FinishLoad();
		}

		if (activities != null && PointGroup != null && PageGroup != null)
		{
			// slipObjs is inherited from ActivitySwipe. It and pointNode get one slot per entry of
			// the ordered list, so each page's index matches its toggle.
			slipObjs = new GameObject[activityCount];
			pointNode = new Transform[activityCount];
			for (int i = 0; i < activityCount; i++)
			{
				// point slip object
				GameObject pageTag = Instantiate(activityPageTagObj) as GameObject;
				pointNode[i] = pageTag.transform;
				pointNode[i].transform.SetParent(PointGroup.transform,false);
				

				switch(activities[i].id)
				{
					case (int)ActivityType.kActivityTypeFirstCharge:
						slipObjs[i] = christmasRechargeObj;
						break;
					case (int)ActivityType.kActivityTypeFirstBuy:
						slipObjs[i] = christmasActivityObj;
						break;
					case (int)ActivityType.kActivityTypeRecharge:
						slipObjs[i] = rechargePromotionObj;
						break;
					case (int)ActivityType.kActivityTypeRankWeekSlot:
						slipObjs[i] = bigSlotRankingObj;
						break;
					case (int)ActivityType.kActivityTypeRankSlot:
						slipObjs[i] = slotMachineRankingObj;
						break;
					case (int)ActivityType.kActivityTypeChallengeFourKing:
						// Each challenge entry gets its own configured instance; the cast requires
						// every ChallengeFourKing entry to be an ActivityChallenge.
						GameObject challengeObj = GameObject.Instantiate(challengeFourKingObj);
						ChallengeFourKing challengeFourKing = challengeObj.GetComponent<ChallengeFourKing>();
						ActivityChallenge challengeItem =
							(ActivityChallenge)(activities[i]);
						challengeFourKing.info = challengeItem.info;
						challengeFourKing.index = challengeItem.index;
						slipObjs[i] = challengeObj;
						break;
					case (int)ActivityType.kActivityTypeDoubleCharge:
						slipObjs[i] = doubleRechargeObj;
						break;
					case (int)ActivityType.kActivityTypeHappyEaster:
						slipObjs[i] = easterObj;
						break;
				}


				// If several entries share the requested type, the last one wins.
				if ((int)Singleton<ActivityManager>.Instance.firstDisplayActivity == activities[i].id)
				{
					index = i;
				}

				// An entry whose type has no case leaves a null slot, and only non-null pages are
				// positioned. Pages sit side by side: with slipSize 800, page 2 sits at x = 1600.
				if (slipObjs[i] != null)
				{
					slipObjs[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(slipSize * i, 0, 0);
					slipObjs[i].transform.SetParent(PageGroup.transform,false);
				}
			}
		}

		// With a single page the requested start index is ignored and page 0 is shown.
		if (activityCount > 1)
		{
			InitDisplacement(index);
		}
		else
		{
			InitDisplacement(0);
		}
		// Stored in the inherited callback field, through which ActivitySwipe can refresh the
		// indicator after a page change.
		callback = ShowPageBar;
		PageGroup.SetActive(true);
		ShowPageNum(true);
		// Reset so a later opening does not jump to the same activity unless that activity is
		// requested again.
		Singleton<ActivityManager>.Instance.firstDisplayActivity = ActivityType.kActivityTypeNull;
	}

	/// <summary>
	/// Hides the left button on the first page and the right button on the last page, and turns on
	/// only the toggle for curPage. With one page, both buttons are hidden.
	/// </summary>
	void ShowPageNum(bool isShow)
	{
		//turn left btn show
		if (turnLeftPageBtn != null)
		{
			if (curPage == 0)
	    	{
		    	turnLeftPageBtn.gameObject.SetActive(false);
	    	}
	    	else
	    	{
		    	turnLeftPageBtn.gameObject.SetActive(true);
	    	}
		}

		// turn right btn show
		if (turnRightPageBtn != null)
		{
			if (curPage == pointNode.Length - 1)
	    	{
		    	turnRightPageBtn.gameObject.SetActive(false);
	    	}
	    	else
	    	{
		    	turnRightPageBtn.gameObject.SetActive(true);
	    	}
		}

		for (int i = 0; i < pointNode.Length; i++)
		{
			if (i == curPage)
			{
				Toggle sampletoggle = pointNode[i].GetComponent<Toggle>();
				sampletoggle.isOn = true;
			}
			else
			{
				Toggle sampletoggle = pointNode[i].GetComponent<Toggle>();
				sampletoggle.isOn = false;
			}
		}
	}

	/// <summary>
	/// Refreshes the indicator the same way whether PageGroup is active or not.
	/// </summary>
	void ShowPageBar() 
	{
		if (PageGroup.activeSelf)
		{
			ShowPageNum(true);
		}
		else
		{
			ShowPageNum(false);
		}
	}

	/// <summary>
	/// Closes the popup through PopupsManager; used by the back button, by an empty activity list
	/// and by the load timeout.
	/// </summary>
	public void BackBtnClick()
	{
        Singleton<PopupsManager>.Instance.Remove(gameObject);
	}

	public void ClickUp()
	{

	}

	/// <summary>
	/// The turn methods pass opposite directions to MoveObj: turning left uses MoveDirection.Right,
	/// and turning right uses MoveDirection.Left.
	/// </summary>
	public void TurnPageLeft()
	{
		 GetComponent<ActivitySwipe>().MoveObj(MoveDirection.Right);
	}
	
	public void TurnPageRight()
	{
		GetComponent<ActivitySwipe>().MoveObj(MoveDirection.Left);
	}

    private void OnDestroy()
	{
		// Detaches from the manager so it holds no callbacks into this destroyed popup.
		Singleton<ActivityManager>.Instance.backBtnStatusDelegate = null;
		Singleton<ActivityManager>.Instance.ActivityRefreshDelegate -= ActivityRefresh;
		// Unloads each bundle name this class can request, so a new activity bundle needs its own
		// Unload line here; the check skips unloading when no AssetManager instance exists.
		if (MonoBehaviorSingleton<AssetManager>.Instance != null)
		{
			MonoBehaviorSingleton<AssetManager>.Instance.Unload("activitypagetag");
			MonoBehaviorSingleton<AssetManager>.Instance.Unload("bigslotranking");
			MonoBehaviorSingleton<AssetManager>.Instance.Unload("rechargepromotion");
			MonoBehaviorSingleton<AssetManager>.Instance.Unload("christmasactivity");
			MonoBehaviorSingleton<AssetManager>.Instance.Unload("christmasrecharge");
			MonoBehaviorSingleton<AssetManager>.Instance.Unload("slotmachineranking");
			MonoBehaviorSingleton<AssetManager>.Instance.Unload("challenge");
			MonoBehaviorSingleton<AssetManager>.Instance.Unload("doublerecharge");
			MonoBehaviorSingleton<AssetManager>.Instance.Unload("happyeaster");
		}
	}
	
	#region DoubleRecharge
	/// <summary>
	/// Show Activity Double Recharge
	/// </summary>
	public void LoadActivityDoubleRechargeView()
	{
		// Same pattern as the inline loads in ActivityRefresh: on success, instantiate the prefab,
		// set the flag, then ask AddActivityType whether everything is ready.
		MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("DoubleRecharge", "doublerecharge", delegate(AssetLoadRequest requester)
			{
				if (requester != null)
				{
					var prefab = requester.GetObject("DoubleRecharge");
					if (prefab != null)
					{
						isDoubleRechargeActivityOK = true;
						doubleRechargeObj = Instantiate(prefab) as GameObject;
						AddActivityType();
					}
				}
			}
		);
	}
	#endregion

	#region HappyEaster
	public void LoadEaster()
	{
		// A new page type like this one also needs its flag pair in AddActivityType and its case
		// in ShowActivityCenter.
		MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("HappyEaster", "happyeaster", delegate(AssetLoadRequest requester)
			{
				if (requester != null)
				{
					var prefab = requester.GetObject("HappyEaster");
					if (prefab != null)
					{
						isEasterActivityOK = true;
						easterObj = Instantiate(prefab) as GameObject;
						AddActivityType();
					}
				}
			}
		);
	}
	#endregion
}
