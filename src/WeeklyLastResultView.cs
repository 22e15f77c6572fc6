/*
 * Lists past weekly championship results from AMFDataCache.weeklyChampionshipList. Start assigns
 * RefreshView as the manager's result callback, loads the row prefab from the "competition"
 * bundle, and only then calls WeeklyChampionshipList, so the callback has a prefab to use.
 * RefreshView finishes the load effect and resets the page cursor. LoadView adds the next batch of
 * rows from currentCount onward, and ScrollerValueChange calls it again whenever the scroll view
 * reaches the bottom.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class WeeklyLastResultView : MonoBehaviour
{
    public GameObject content;
    GameObject cellPrefs;
    ScrollRectPageLoad pageCount;
    LoadEffect loadEffect;

    void Start()
    {
        pageCount = new ScrollRectPageLoad(10);
        // Assigning with = replaces any handler already on this callback, and OnDestroy removes
        // this one.
        Singleton<ChampionshipAmfManage>.Instance.weeklyChampionshipLastResultCallback = RefreshView;
        SetLocalizationText();
        if (cellPrefs == null)
        {
            MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("WeeklyLastResultCellView", "competition", this, delegate(AssetLoadRequest requester)
            {
                // The check on this skips the work if the view was destroyed before the bundle
                // finished loading.
                if (requester != null && this != null)
                {
                    var asset = requester.GetObject("WeeklyLastResultCellView");
                    
                    if (asset != null)
                    {
                        cellPrefs = asset as GameObject;
                        Singleton<ChampionshipAmfManage>.Instance.WeeklyChampionshipList();
                        
                        loadEffect = Singleton<LoadEffectManage>.Instance.LoadEffect(new Vector2(200, 200), transform, null);
                    }
                }
            });
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDestroy()
    {
        Singleton<ChampionshipAmfManage>.Instance.weeklyChampionshipLastResultCallback -= RefreshView;
    }
    
    public void ScrollerValueChange(Vector2 p)
    {
        if (p.y <= 0)
        {
            LoadView();
        }
    }

    void RefreshView()
    {
        if (loadEffect != null)
        {
            loadEffect.FinishLoad();
        }
        
        pageCount.currentCount = 0;
        LoadView();
    }
    
    private void LoadView()
    {
        var list = Singleton<AMFDataCache>.Instance.weeklyChampionshipList;
        
        // GetPageCount decides how many items this call adds. Each item is read at currentCount,
        // which then advances, so successive calls continue where the last one ended.
        int total = pageCount.GetPageCount(list.Count);
        
        for (int i = 0; i < total; i++)
        {
            WeeklyChampionshipListData item = list[pageCount.currentCount];

            RefreshView(item);
            pageCount.currentCount++;
        }
    }
    
    private void RefreshView(WeeklyChampionshipListData info)
    {
        var obj = GameObject.Instantiate<GameObject>(cellPrefs);
        WeeklyLastResultCellView cell = obj.GetComponent<WeeklyLastResultCellView>();
        cell.info = info;
        // Scale is copied from content and kept by SetParent with worldPositionStays false.
        obj.transform.localScale = content.transform.localScale;
        obj.transform.SetParent(content.transform, false);
    }
    
    void SetLocalizationText()
    {
        // Each label path must exist under this GameObject, or the FindChild lookups below throw
        // when GetComponent is called on null.
        GameObjectUtility.ReplaceTextContent(gameObject, "Labels/Name", LocalizeString.LocalizeStringKey("championship_winner_name"));
        GameObjectUtility.ReplaceTextContent(gameObject, "Labels/Prizes", LocalizeString.LocalizeStringKey("championship_winner_money"));
        GameObjectUtility.ReplaceTextContent(gameObject, "Labels/Players", LocalizeString.LocalizeStringKey("championship_winner_player_num"));
        GameObjectUtility.ReplaceTextContent(gameObject, "Labels/Date", LocalizeString.LocalizeStringKey("championship_winner_start_time"));
        GameObjectUtility.ThaiTextFont(gameObject.transform.FindChild("Labels/Name").GetComponent<Text>());
        GameObjectUtility.ThaiTextFont(gameObject.transform.FindChild("Labels/Prizes").GetComponent<Text>());
        GameObjectUtility.ThaiTextFont(gameObject.transform.FindChild("Labels/Players").GetComponent<Text>());
        GameObjectUtility.ThaiTextFont(gameObject.transform.FindChild("Labels/Date").GetComponent<Text>());
    }
}
