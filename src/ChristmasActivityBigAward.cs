/*
 * Big-award preview popup. Start parses the big-award list, loads the list-item prefab
 * asynchronously and builds one ChristmasActivityAwardCell per award once the prefab arrives. It
 * passes false to backBtnStatusDelegate while open and true when destroyed, and unloads its
 * bundles on destroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Config;

/// <summary>
/// 圣诞活动 大奖预览
/// </summary>
public class ChristmasActivityBigAward : UnityEngine.MonoBehaviour {

	public Button CloseBtn;
	
	public Text AwardDes;
	
	List<GameObject> ItemList = new List<GameObject>();
	
	List<XMLConfig.ChestTreasure> awardList;
	
	ChristmasActivityAwardInfo awardInfo;
	
	Object ItemObj;
	
	public Image BigFlower;

	public GameObject ListContentObj;


	string awardStr;
	void Start () {
		ChristmasActivityManager.Instance.ParseBigAward();
		awardList = ChristmasActivityManager.Instance.bigAwardList;
		awardInfo = ChristmasActivityManager.Instance.awardInfo;

		awardStr = LocalizeString.LocalizeStringKey("christmas_activity_big_prize");
		
		// Cells are built only inside this callback, so nothing is listed until the prefab has
		// loaded; a null requester or object leaves the list empty.
		MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("ChristmasActivityAwardListItem", "christmasactivityawardlistitem", delegate(AssetLoadRequest requester) {
			
			if (requester == null) {
				return;
			}
			
			Object prefabObj = requester.GetObject ("ChristmasActivityAwardListItem");
			if (prefabObj == null) {
				return;
			}
			
			ItemObj = prefabObj;
			loadItem();
		});

		if(AwardDes != null)
		{
			AwardDes.text = awardStr;
			GameObjectUtility.ThaiTextFont(AwardDes);
		}
		if(ActivityManager.Instance.backBtnStatusDelegate != null)
		{
			ActivityManager.Instance.backBtnStatusDelegate(false);
		}
	}
	
	void loadItem()
	{
		if(awardList == null)
		{
			Log.PrintLog("list null");
			return;
		}
		
		// Clears earlier cells so a second load does not append duplicates.
		RemoveCells();
		
		int amount = awardList.Count;
		
		if(ListContentObj == null)
		{
			return;
		}
		for(int i=0;i<amount;i++)
		{
			GameObject item = Instantiate(ItemObj) as GameObject;
			item.transform.localScale= ListContentObj.transform.localScale;
			item.transform.SetParent(ListContentObj.transform, false);
			ItemList.Add(item);
			
			ChristmasActivityAwardCell cell = item.GetComponent<ChristmasActivityAwardCell>();
			XMLConfig.ChestTreasure info = awardList[i];
			cell.RefreshCell(info);
		}
	}
	

	void RemoveCells()
	{
		// Destroys and removes from the front until the list is empty.
		while(ItemList.Count>0)
		{
			GameObject child = ItemList[0];
			Destroy(child);
			ItemList.Remove(child);
		}
	}

	public void CloseBtnClick()
	{
		Singleton<PopupsManager>.Instance.Remove(gameObject);
	}

	void OnDestroy()
	{
		if(ActivityManager.Instance.backBtnStatusDelegate != null)
		{
			ActivityManager.Instance.backBtnStatusDelegate(true);
		}
		// Unloads both bundles on destroy so they are not kept after the popup closes.
		if(MonoBehaviorSingleton<AssetManager>.Instance != null)
		{
			MonoBehaviorSingleton<AssetManager>.Instance.Unload("christmasactivityawardlistitem");
			MonoBehaviorSingleton<AssetManager>.Instance.Unload("christmasactivityaward");
		}
	}
}
