/*
 * Drives the guess-cards popup in the room through an AMF ranking request. ShowGuessCardsView
 * re-shows an existing view, or sets isLoading and asks the server for the ranking.
 * AmfCallbackMethod stores the reply, then refreshes the open view, or while loading it loads the
 * bundle, instantiates the view, adds it to PopupsManager and refreshes it. Hide and the close
 * actions hide or remove that view, and ActivityEnd also removes the activity from
 * ActivityManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 猜牌活动: the guess-cards view in the room, its daily ranking and rules, and the activity's countdown.
/// </summary>
public class GuessCardsManager : Singleton<GuessCardsManager>
{
    public const string guessCardsBundleName = "guesscardsactivity";
    public const string guessCardsAssetName = "GuessCardsActivity";
    private const string rankingMethodName = "guessCardsRank";

    public ActivityBaseManager abm = new ActivityBaseManager();
    public int GuessCardsNewVersion;
    public List<GuessCardsRankingItem> playerRankingList = new List<GuessCardsRankingItem>();
    public int playerMaxBonus;
    public ulong maxBuyinLimit;
    public bool isAutoHide;
    public Action loadRankingList;
    public Action guessCardsRankingViewClose;
    public Action guessCardsRulesViewClose;

    private GameObject guessCardsView;
    /// <summary>
    /// True from the ranking request until the bundle callback. It blocks repeat requests and tells
    /// the AMF reply to build the view.
    /// </summary>
    private bool isLoading;

    public GuessCardsManager()
    {
        MonoBehaviorSingleton<AMFManager>.Instance.AmfCallbackDelegate += AmfCallbackMethod;
        // Closing either the ranking view or the rules view closes the whole popup through Close.
        guessCardsRankingViewClose = Close;
        guessCardsRulesViewClose = Close;
    }

    public void ShowGuessCardsView()
    {
        isAutoHide = false;
        if (guessCardsView != null)
        {
            guessCardsView.SetActive(true);
            return;
        }
        // While a request is pending, further calls only clear isAutoHide.
        if (!isLoading)
        {
            isLoading = true;
            MonoBehaviorSingleton<AMFManager>.Instance.CallAmfMethod(AMFKeys.AMF_CLASS_TEXASACTIVITY, rankingMethodName, new object[] { Singleton<Player>.Instance.Token });
        }
    }

    private void LoadGuessCardsView()
    {
        PopupInfo info = new PopupInfo();
        info.isQueue = false;
        info.type = PopupType.GuessCardsActivity;
        info.ResetApplyScenes_OnlyInRoom();
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(guessCardsAssetName, guessCardsBundleName, delegate (AssetLoadRequest requester)
        {
            // Cleared whether or not the load worked, so after a failed load the next Show tries
            // again.
            isLoading = false;
            if (requester != null)
            {
                UnityEngine.Object asset = requester.GetObject(guessCardsAssetName);
                if (asset != null)
                {
                    guessCardsView = UnityEngine.Object.Instantiate(asset) as GameObject;
                    Singleton<PopupsManager>.Instance.Add(guessCardsView, info);
                    RefreshRanking();
                }
            }
        });
    }

    private void RefreshRanking()
    {
        GuessCardsRanking ranking = guessCardsView.GetComponentInChildren<GuessCardsRanking>();
        if (ranking != null)
        {
            ranking.Refresh();
        }
        if (loadRankingList != null)
        {
            loadRankingList();
        }
    }

    /// <summary>
    /// 轮到自己操作时收起, 操作后再打开
    /// </summary>
    public void Hide()
    {
        // Only a view that is showing is hidden and flagged, so isAutoHide true means this method
        // hid it.
        if (guessCardsView != null && guessCardsView.activeSelf)
        {
            guessCardsView.SetActive(false);
            isAutoHide = true;
        }
    }

    private void Close()
    {
        isAutoHide = false;
        if (guessCardsView != null)
        {
            Singleton<PopupsManager>.Instance.Remove(guessCardsView);
            // Dropping the reference makes the next Show fetch the ranking and load the view
            // again.
            guessCardsView = null;
        }
    }

    public void ActivityEnd()
    {
        // Unsubscribing first keeps a later countdown end from running this again.
        abm.countdownEndDlegate -= ActivityEnd;
        Close();
        Singleton<ActivityManager>.Instance.RemoveActivity((int)ActivityType.kActivityTypeGuessCards);
        if (Singleton<ActivityManager>.Instance.specialActivityEndRefresh != null)
        {
            Singleton<ActivityManager>.Instance.specialActivityEndRefresh((int)ActivityType.kActivityTypeGuessCards);
        }
    }

    private void AmfCallbackMethod(string className, string methodName, object data)
    {
        if (className != AMFKeys.AMF_CLASS_TEXASACTIVITY || methodName != rankingMethodName)
        {
            return;
        }
        IDictionary reply = data as IDictionary;
        // A reply without a data dictionary changes nothing.
        IDictionary dataHash = reply == null ? null : reply["data"] as IDictionary;
        if (dataHash == null)
        {
            return;
        }
        // Cleared even when list is missing, which leaves the ranking empty.
        playerRankingList.Clear();
        ArrayList list = dataHash["list"] as ArrayList;
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                IDictionary row = (IDictionary)list[i];
                GuessCardsRankingItem item = new GuessCardsRankingItem();
                item.uid = Convert.ToInt32(row["uid"]);
                item.name = Convert.ToString(row["name"]);
                item.fid = Convert.ToString(row["fid"]);
                item.type = Convert.ToInt32(row["type"]);
                item.bonus = Convert.ToInt64(row["bonus"]);
                // Rank is the 0-based position in the server's list: the third row gets 2.
                item.ranking = i;
                playerRankingList.Add(item);
            }
        }
        // Convert gives 0 for missing keys.
        playerMaxBonus = Convert.ToInt32(dataHash["max_bonus"]);
        maxBuyinLimit = Convert.ToUInt64(dataHash["max_buyin"]);

        // With no open view and no load pending, the reply is only stored.
        if (guessCardsView != null)
        {
            RefreshRanking();
        }
        else if (isLoading)
        {
            LoadGuessCardsView();
        }
    }
}
