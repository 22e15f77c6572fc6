/*
 * Shows the weekly championship leaderboard, with the local player's own tournament stats above
 * it. Start loads the row prefab from the "competition" bundle and requests the ranking through
 * ChampionshipAmfManage only after the prefab arrives. The callback, RefreshData, reads the cached
 * top list and the player's record from AMFDataCache. Rows are added page by page:
 * ScrollRectPageLoad's currentCount is the index of the next entry, reset to 0 on each data
 * refresh, and ScrollerValueChange appends the next page when the scroll view reaches its bottom.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class WeeklyGeneralRankingView : MonoBehaviour
{
    public GameObject photo;
    public Text nickName;
    public Text lastTime;
    public Text lastResult;
    public Text playedCount;
    public Text firstCount;
    public Text winCount;
    public GameObject content;
    GameObject cellPrefs;
    LoadEffect loadEffect;
    ScrollRectPageLoad pageCount;

    void Start()
    {
        // ScrollRectPageLoad is built with 10, and GetPageCount decides from the list size how
        // many rows each call adds.
        pageCount = new ScrollRectPageLoad(10);
        Singleton<ChampionshipAmfManage>.Instance.championshipRankCallback += RefreshData;
        SetLocalizationText();
        if (cellPrefs == null)
        {
            MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("WeeklyGeneralRankingCellView", "competition", this, delegate(AssetLoadRequest requester)
            {
                // this != null uses Unity's destroyed-object check, so a load that finishes after
                // the view is destroyed does nothing.
                if (requester != null && this != null)
                {
                    var asset = requester.GetObject("WeeklyGeneralRankingCellView");
                    
                    if (asset != null)
                    {
                        cellPrefs = asset as GameObject;
                        // The request goes out only after cellPrefs is set, so the RefreshData it
                        // triggers has a prefab to instantiate.
                        Singleton<ChampionshipAmfManage>.Instance.ChampionshipRank();
                        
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
        Singleton<ChampionshipAmfManage>.Instance.championshipRankCallback -= RefreshData;
    }

    public void ScrollerValueChange(Vector2 p)
    {
        // A ScrollRect's normalized position has y 0 at the bottom, so this fires whenever the
        // list is scrolled to its end.
        if (p.y <= 0)
        {
            RefreshRankingView();
        }
    }

    void RefreshData()
    {
        if (loadEffect != null)
        {
            loadEffect.FinishLoad();
        }
        
        // Resetting the cursor builds rows again from the first entry of the freshly cached list.
        pageCount.currentCount = 0;
        RefreshRankingView();

        GameObjectUtility.ThaiTextFont(nickName);
        nickName.text = Singleton<Player>.Instance.playerInfo.nickName;

        byte userType = Singleton<Player>.Instance.playerInfo.userType;
        uint userId = Singleton<Player>.Instance.playerInfo.userId;
        string userName = Singleton<Player>.Instance.FacebookId;
        byte sex = Singleton<Player>.Instance.playerInfo.sex;

        photo.GetComponent<LoadPhoto>().RefreshPlayerPhoto(userType, userId, userName, sex);
        var info = Singleton<AMFDataCache>.Instance.userChampionshipData;
        // Without a cached record, the header keeps only the name and photo already set above.
        if (info == null)
        {
            return;
        }
        lastTime.text = LocalizeTime.TimeFormatYMD(long.Parse(info.last_gametime));
        lastResult.text = info.last_rank;
        playedCount.text = info.play_times;
        firstCount.text = info.rank_1;
        // Prizes won is the sum of the five placing counters. For example, 2 firsts, 1 second, 0
        // thirds, 3 in places 4 to 6 and 4 in places 7 to 10 give 10. Each string must parse as
        // uint, or Parse throws.
        winCount.text = (uint.Parse(info.rank_1) + uint.Parse(info.rank_2) + uint.Parse(info.rank_3) + uint.Parse(info.rank_4_6) + uint.Parse(info.rank_7_10)) + string.Empty;
    }
    
    //加载拍行榜
    private void RefreshRankingView()
    {
        var list = Singleton<AMFDataCache>.Instance.topRankDataList;
        
        // Each pass adds GetPageCount(list.Count) rows starting at currentCount, and the rank
        // passed is that absolute index. If the first pass added 10 rows, the next starts at index
        // 10, shown as rank 11.
        int total = pageCount.GetPageCount(list.Count);
        
        for (int i = 0; i < total; i++)
        {
            ChampionshipRankData.TopRankData rank = list[pageCount.currentCount];
            RefreshRankingView(rank, pageCount.currentCount);
            pageCount.currentCount++;
        }
    }
    
    void RefreshRankingView(ChampionshipRankData.TopRankData info, int rank)
    {
        var obj = GameObject.Instantiate<GameObject>(cellPrefs);
        WeeklyGeneralRankingCellView cell = obj.GetComponent<WeeklyGeneralRankingCellView>();
        cell.info = info;
        cell.rank = rank;
        // The cell copies the container's scale, and SetParent with worldPositionStays false keeps
        // that local scale under content.
        obj.transform.localScale = content.transform.localScale;
        obj.transform.SetParent(content.transform, false);
    }
    
    void SetLocalizationText()
    {
        // Every path passed to FindChild here must exist under this GameObject, or GetComponent is
        // called on null and throws.
        GameObjectUtility.ReplaceTextContent(gameObject, "Ranking", LocalizeString.LocalizeStringKey("history_ranking_tag"));
        GameObjectUtility.ReplaceTextContent(gameObject, "Victories", LocalizeString.LocalizeStringKey("victories"));
        GameObjectUtility.ReplaceTextContent(gameObject, "LastTime/desc", LocalizeString.LocalizeStringKey("last_participation") + ":");
        GameObjectUtility.ReplaceTextContent(gameObject, "LastResult/desc", LocalizeString.LocalizeStringKey("last_result") + ":");
        GameObjectUtility.ReplaceTextContent(gameObject, "PlayedCount/desc", LocalizeString.LocalizeStringKey("tournaments_played") + ":");
        GameObjectUtility.ReplaceTextContent(gameObject, "FirstCount/desc", LocalizeString.LocalizeStringKey("victories") + ":");
        GameObjectUtility.ReplaceTextContent(gameObject, "WinCount/desc", LocalizeString.LocalizeStringKey("prizes_won") + ":");
        GameObjectUtility.ThaiTextFont(gameObject.transform.FindChild("Ranking").GetComponent<Text>());
        GameObjectUtility.ThaiTextFont(gameObject.transform.FindChild("Victories").GetComponent<Text>());
        GameObjectUtility.ThaiTextFont(gameObject.transform.FindChild("LastTime/desc").GetComponent<Text>());
        GameObjectUtility.ThaiTextFont(gameObject.transform.FindChild("LastResult/desc").GetComponent<Text>());
        GameObjectUtility.ThaiTextFont(gameObject.transform.FindChild("PlayedCount/desc").GetComponent<Text>());
        GameObjectUtility.ThaiTextFont(gameObject.transform.FindChild("FirstCount/desc").GetComponent<Text>());
        GameObjectUtility.ThaiTextFont(gameObject.transform.FindChild("WinCount/desc").GetComponent<Text>());
    }
}
