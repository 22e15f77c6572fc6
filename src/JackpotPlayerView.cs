/*
 * Shows the paged list of jackpot winners. Start registers the list callback, localizes the
 * headers and loads the row prefab. Only once the prefab has arrived does it start paging with
 * QueryDaJiaLeCount, hook the count callback and show a loading effect. Each list reply adds one
 * JackpotPlayerCell per cached player under content, and a scroll value of 0 asks for the next
 * page. OnDestroy removes both callbacks from the manager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class JackpotPlayerView : MonoBehaviour {

    public Text players;

    public Text hand;

    public Text date;

    private GameObject playerCellPrefab;

    public GameObject content;

    private LoadEffect loadEffect;

	void Start () {
        // Plain assignment replaces any list callback that another view left on the manager.
        Singleton<JackpotManager>.Instance.LoadJackpotListDelegate = LoadJackpotList;

        SetLocalizationText();

        // Paging starts only once the prefab is set, so LoadJackpot has something to instantiate.
        if (playerCellPrefab == null)
        {
            MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(
                JackpotManager.jackPotPlayerCellAssetName, JackpotManager.jackPotBundleName, this, (requester) =>
                {
                    if (requester != null &&
                        this != null)
                    {
                        Object loadedObj = requester.GetObject(JackpotManager.jackPotPlayerCellAssetName);
                        if (loadedObj != null)
                        {
                            playerCellPrefab = loadedObj as GameObject;
                            Singleton<JackpotManager>.Instance.QueryDaJiaLeCount();
                            Singleton<JackpotManager>.Instance.LoadJackpotCountDelegate = LoadJackpotCount;
                            loadEffect = Singleton<LoadEffectManage>.Instance.LoadEffect(new Vector2(200, 200),
                                transform);
                        }
                    }
                });
        }
	}
	
	void Update () {
	
	}

    void OnDestroy() {
        Singleton<JackpotManager>.Instance.LoadJackpotListDelegate -= LoadJackpotList;
        Singleton<JackpotManager>.Instance.LoadJackpotCountDelegate -= LoadJackpotCount;
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    public void ScrollerValueChange(float p) { 
        Log.PrintLog("---------------ScrollerValueChange:"+p);
        // Only an exact 0 from the scroll control requests another page; QueryDaJiaLe itself stops
        // once startIndex reaches the total.
        if (p == 0) {
            Singleton<JackpotManager>.Instance.QueryDaJiaLe();
        }
    }
        


    /// <summary>
    /// Ends the loading effect and builds one row for each player currently in the cache.
    /// </summary>
    void LoadJackpotList() {
        if (loadEffect != null)
            loadEffect.FinishLoad();

        List<JackpotData.JackpotPlayerData> list = Singleton<AMFDataCache>.Instance.jackPotPlayers;
        foreach (var info in list)
        {
            LoadJackpot(info);
        }
    }

    void LoadJackpot(JackpotData.JackpotPlayerData info)
    {
        GameObject obj = GameObject.Instantiate(playerCellPrefab);
        JackpotPlayerCell cell = obj.GetComponent<JackpotPlayerCell>();
        // info is assigned right after instantiation, before the cell's Start runs and reads it.
        cell.info = info;
        obj.transform.localScale = content.transform.localScale;
        // Passing false keeps the local placement, so the row takes the scale copied from content
        // just above.
        obj.transform.SetParent(content.transform, false);
    }


    /// <summary>
    /// With an empty or zero total, QueryDaJiaLe sends no page request, so no list reply will end
    /// the loading effect; it is ended here instead.
    /// </summary>
    void LoadJackpotCount() {
        string count = Singleton<AMFDataCache>.Instance.jackPotCount.all_count;
        if ((string.IsNullOrEmpty(count))||
            (System.Convert.ToUInt32(count) == 0))
        {
            if (loadEffect != null)
                loadEffect.FinishLoad();
        }
    }

    //设置本地化文字
    void SetLocalizationText() {
        GameObjectUtility.ThaiTextFont(players);
        GameObjectUtility.ThaiTextFont(hand);
        GameObjectUtility.ThaiTextFont(date);

        players.text = LocalizeString.LocalizeStringKey("roomlist_players");
        hand.text = LocalizeString.LocalizeStringKey("djl_hands");
        date.text = LocalizeString.LocalizeStringKey("championship_winner_start_time");
    }
}
