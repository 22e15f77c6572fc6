/*
 * Christmas activity panel. Awake shows a loading effect, requests activity data and loads
 * textures. Start fills the texts and date range and draws any info ChristmasActivityManager
 * already holds. RefreshData, subscribed to christmasActivityRefresh, ends the loading effect and
 * redraws. DishsProgress maps each node to a dish by randId and sets its slider, arrow, fork and
 * click handlers. Dish and fork clicks show a single tip popup whose prefab is loaded once and
 * cached. OnDestroy clears isActive and unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Config;

/// <summary>
/// 圣诞活动
/// </summary>
public class ChristmasActivity: UnityEngine.MonoBehaviour {
	
	public GameObject[] dishs;
	/// <summary>
	/// Static, so the static ChristmasActivityRule overload can disable it while the rule prefab
	/// loads and re-enable it in the callback.
	/// </summary>
	public static Button rulesBtn;
	private ChristmasActivityInfo activityInfo;
	private GameObject tipMessagePrefab; 
	private GameObject tipMessage;

	private List<ActivityBase> activities;

	public Image TitleImg;
	public Image Dish1Img;
	public Image Dish2Img;
	public Image Dish3Img;
	public Image Dish4Img;
	public Image Dish5Img;
	public Image Dish6Img;
	public Image Dish7Img;
	public Image GlassesLeftImg;
	public Image GlassesRightImg;

	public Text RuleBtnTxt;
	public Text ActivityDesTxt;
	public Text ActivityShareTimesTxt;
	public Text ActivityDateTxt;
	
	string arrowPath = "Slider/Fill Area/Image/arrow";
	
	/// <summary>
	/// Seven localized dish descriptions filled in Start; DishOnClick indexes it with taskId - 1.
	/// </summary>
	string[] DishDes;

	string ImgBundleName = "christmasactivitytextures";

	/// <summary>
	/// Index 0 is the title, 1 to 7 are the dishes, and 8 is the glasses image used for both glass
	/// Images.
	/// </summary>
	string[] DishImgAssetsName = {
		"christmas_activity_title",
		"dish1",
		"dish2",
		"dish3",
		"dish4",
		"dish5",
		"dish6",
		"dish7",
		"glasses"};

	/// <summary>
	/// Set true in Awake and false in OnDestroy; RefreshData only redraws while it is true.
	/// </summary>
	bool isActive;
	LoadEffect loadEffect;

	void Awake()
	{
		// The loading effect stays until RefreshData calls FinishLoad on the first data refresh.
		loadEffect = Singleton<LoadEffectManage>.Instance.LoadEffect(new Vector2(200f,200f), base.gameObject.transform,null);
		isActive = true;
		// Requests fresh data; the reply reaches this panel through christmasActivityRefresh.
		SocketManager.Instance.SendPacket(ChristmasActivityData.ReqActivityData());

		if(this.TitleImg != null)
		{
			GameObjectUtility.LoadImgTextures(TitleImg,DishImgAssetsName[0],ImgBundleName,this);
		}
		
		if(this.Dish1Img != null)
		{
			GameObjectUtility.LoadImgTextures(Dish1Img,DishImgAssetsName[1],ImgBundleName,this);
		}

		if(this.Dish2Img != null)
		{
			GameObjectUtility.LoadImgTextures(Dish2Img,DishImgAssetsName[2],ImgBundleName,this);
		}

		if(this.Dish3Img != null)
		{
			GameObjectUtility.LoadImgTextures(Dish3Img,DishImgAssetsName[3],ImgBundleName,this);
		}

		if(this.Dish4Img != null)
		{
			GameObjectUtility.LoadImgTextures(Dish4Img,DishImgAssetsName[4],ImgBundleName,this);
		}

		if(this.Dish5Img != null)
		{
			GameObjectUtility.LoadImgTextures(Dish5Img,DishImgAssetsName[5],ImgBundleName,this);
		}

		if(this.Dish6Img != null)
		{
			GameObjectUtility.LoadImgTextures(Dish6Img,DishImgAssetsName[6],ImgBundleName,this);
		}

		if(this.Dish7Img != null)
		{
			GameObjectUtility.LoadImgTextures(Dish7Img,DishImgAssetsName[7],ImgBundleName,this);
		}

		if(this.GlassesLeftImg != null)
		{
			GameObjectUtility.LoadImgTextures(GlassesLeftImg,DishImgAssetsName[8],ImgBundleName,this);
		}

		if(this.GlassesRightImg != null)
		{
			GameObjectUtility.LoadImgTextures(GlassesRightImg,DishImgAssetsName[8],ImgBundleName,this);
		}
	
	}

	void Start()
	{
		DishDes = new string[]{
			LocalizeString.LocalizeStringKey("christmas_activity_dish_des1"),
			LocalizeString.LocalizeStringKey("christmas_activity_dish_des2"),
			LocalizeString.LocalizeStringKey("christmas_activity_dish_des3"),
			LocalizeString.LocalizeStringKey("christmas_activity_dish_des4"),
			LocalizeString.LocalizeStringKey("christmas_activity_dish_des5"),
			LocalizeString.LocalizeStringKey("christmas_activity_dish_des6"),
			LocalizeString.LocalizeStringKey("christmas_activity_dish_des7")
		};

		// Subscribes before reading the cached info, so any refresh after this point redraws the
		// panel.
		ChristmasActivityManager.Instance.christmasActivityRefresh += RefreshData;
		activityInfo = ChristmasActivityManager.Instance.activityInfo;

		if(this.ActivityDesTxt != null)
		{
			this.ActivityDesTxt.text = LocalizeString.LocalizeStringKey("christmas_activity_des");
			GameObjectUtility.ThaiTextFont(ActivityDesTxt);
		}

		if(this.RuleBtnTxt != null)
		{
			this.RuleBtnTxt.text = LocalizeString.LocalizeStringKey("christmas_activity_rules_btn");
			GameObjectUtility.ThaiTextFont(RuleBtnTxt);
		}

		string dateString = string.Empty;
		activities = ActivityManager.Instance.commonActivitys;
		// Uses the first common activity with the Christmas id for the date range and ignores any
		// later one.
		if(activities != null && activities.Count > 0)
		{
			for(int i = 0; i < activities.Count; i++)
			{
				if(activities[i].id == (int)ActivityType.kActivitySPChristmas)
				{
					dateString = LocalizeTime.TimeFormatMD(activities[i].startDate) + "-" + LocalizeTime.TimeFormatMD(activities[i].endDate);

					if(this.ActivityDateTxt != null)
					{
						this.ActivityDateTxt.text = string.Format(LocalizeString.LocalizeStringKey("christmas_activity_date"),dateString);
					}
					break;
				}
			}
		}

		// Draws cached info at once; if there is none yet, the panel waits for RefreshData.
		if(activityInfo != null)
		{
			DishsProgress(activityInfo);
		}
	}

	public void RulesBtnClick()
	{
		ChristmasActivityRule ();
	}

	/// <summary>
	/// Loads the rule prefab and adds its instance to PopupsManager with the given info. The button
	/// is re-enabled even when loading returns nothing.
	/// </summary>
	public static void ChristmasActivityRule(PopupInfo info)
	{
		if(rulesBtn != null)
		{
			rulesBtn.enabled = false;
		}
		MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("ChristmasActivityRule", "christmasactivityrule", delegate(AssetLoadRequest requester) {
			
			if(rulesBtn != null)
			{
				rulesBtn.enabled = true;
			}
			
			if (requester == null) {
				return;
			}
			Object prefabObj = requester.GetObject ("ChristmasActivityRule");
			if (prefabObj == null) {
				return;
			}
			GameObject item = Instantiate (prefabObj) as GameObject;
			Singleton<PopupsManager>.Instance.Add (item, info);
			
		});
	}

	/// <summary>
	/// Only adds a non-queued ChristmasActivityRules popup entry; it loads no prefab itself.
	/// </summary>
	public static void ChristmasActivityRule()
	{
		PopupInfo info = new PopupInfo ();
		info.type = PopupType.ChristmasActivityRules;
		info.isQueue = false;
		info.ResetApplyScenes_NoInLogin ();
		Singleton<PopupsManager>.Instance.Add (info);
	}

	public void RefreshData(ChristmasActivityInfo info)
	{
		if (loadEffect != null) {
			loadEffect.FinishLoad ();
		}
		if(isActive && info != null)
		{
			DishsProgress(info);
		}
	}

	void DishsProgress(ChristmasActivityInfo activityInfo)
	{
		string sharesTimes = activityInfo.shareTimes +"";

		if(this.ActivityShareTimesTxt != null)
		{
			this.ActivityShareTimesTxt.text = string.Format(LocalizeString.LocalizeStringKey("christmas_activity_shares"),sharesTimes);
			GameObjectUtility.ThaiTextFont(ActivityShareTimesTxt);
		}

		float x = 0;
		for(int i = 0; i < activityInfo.nodeList.Count; i++)
		{
			NodeInfo info= activityInfo.nodeList[i];
			// randId is 1-based, so randId 3 places this node in dishs[2]. The loop stops at the
			// first missing dish and skips the remaining nodes.
			int index = info.randId- 1;
			if(dishs[index] == null)
			{
				break;
			}
			
			Slider progressRate = dishs[index].transform.FindChild("Slider").GetComponent<Slider>();
			Image arrowImg = dishs[index].transform.FindChild(arrowPath).GetComponent<Image>();
			// The fork is only switched on here, never off, so a redraw keeps a fork shown
			// earlier.
			if(info.isFinished || info.free == 1)
			{
				dishs[index].transform.FindChild("fork").GetComponent<Image>().gameObject.SetActive(true);
			}
			
			Text processTxt = dishs[index].transform.FindChild("Slider/ProgressRate").GetComponent<Text>();
			processTxt.text = NumberFormatter.ValueToStringWithPercent(info.process/100f);
			// process is a percentage: 50 gives a value of 0.5. The arrow then sits at 0.5 times
			// the slider width, for example 150 on a slider 300 wide.
			progressRate.value = info.process/100f;
			if(progressRate.value > 0)
			{
				x = info.process/100f * dishs[index].transform.FindChild("Slider").GetComponent<RectTransform>().rect.width;
				arrowImg.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(x, 0f, 0f);
				arrowImg.gameObject.SetActive(true);
				// At or below 20 percent the arrow is drawn at 0.8 alpha.
				if(progressRate.value <= 0.2f)
				{
					arrowImg.color = new Color(1,1,1,0.8f);
				}
			}
			// taskId is the node's 1-based position, or 7 for a free node, so a free node shows
			// the seventh dish description.
			dishs[index].GetComponent<DishOnClick>().taskId = info.id;
			if(info.free == 1)
			{
				dishs[index].GetComponent<DishOnClick>().taskId = 7;
			}
			// Removing before adding keeps one subscription per dish, even though DishsProgress
			// runs on every refresh.
			dishs[index].GetComponent<DishOnClick>().clickDishDelegate -= DishOnClick;
			dishs[index].GetComponent<DishOnClick>().clickDishDelegate += DishOnClick;
			dishs[index].GetComponent<DishOnClick>().clickForkDelegate -= ForkOnClick;
			dishs[index].GetComponent<DishOnClick>().clickForkDelegate += ForkOnClick;
		}	
	}

	void DishOnClick(int id)
	{
		ShowNormalTipMessage(DishDes[id - 1]);
	}

	void ForkOnClick()
	{
		ShowNormalTipMessage(LocalizeString.LocalizeStringKey("christmas_activity_helped_dish"));
	}

	/// <summary>
	/// The first call loads the prefab asynchronously and caches it; later calls instantiate the
	/// cached prefab directly. Either way the previous tip is dismissed so only one is visible.
	/// </summary>
	public void ShowNormalTipMessage(string message)
	{
		if (tipMessagePrefab == null)
		{
			MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("ChristmasActivityShowTip", "christmasactivityshowtip", delegate(AssetLoadRequest requester) {
				
				if (requester == null) {
					return;
				}
				if (tipMessage != null)
				{
					tipMessage.GetComponent<ChristamsActivityTip>().Dismiss();
				}
				tipMessagePrefab = requester.GetObject ("ChristmasActivityShowTip") as GameObject;
				tipMessage = Instantiate<GameObject>(tipMessagePrefab);
				GameObject tipLayer = GameObject.Find("BaseUI/TipLayer");
				if(tipLayer != null)
				{
					tipMessage.transform.SetParent(tipLayer.transform, false);
					tipMessage.transform.SetAsFirstSibling();
					tipMessage.GetComponent<ChristamsActivityTip>().ShowTipMessage(message);
					// Setting duration right after instantiation still takes effect, because the
					// tip's Start, which schedules Dismiss, runs later.
					tipMessage.GetComponent<ChristamsActivityTip>().duration = 3.0f;
				}
				
			});
		}
		else
		{
			if (tipMessage != null)
			{
				tipMessage.GetComponent<ChristamsActivityTip>().Dismiss();
			}
			this.tipMessage = Instantiate<GameObject>(this.tipMessagePrefab);
			GameObject tipLayer = GameObject.Find("BaseUI/TipLayer");
			if(tipLayer != null)
			{
				tipMessage.transform.SetParent(tipLayer.transform, false);
				tipMessage.transform.SetAsFirstSibling();
				tipMessage.GetComponent<ChristamsActivityTip>().ShowTipMessage(message);
				tipMessage.GetComponent<ChristamsActivityTip>().duration = 3.0f;
			}
		}
	}

	public void ClickUp()
	{

	}

	/// <summary>
	/// Closes any open tip when the panel is hidden.
	/// </summary>
	void OnDisable()
	{
		if (this.tipMessage != null)
		{
			this.tipMessage.GetComponent<ChristamsActivityTip>().Dismiss();
		}
	}

	void OnDestroy()
	{
		isActive = false;
		ChristmasActivityManager.Instance.christmasActivityRefresh -= RefreshData;
	}
}
