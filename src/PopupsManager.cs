/*
 * Keeps the list of popups waiting to open and the list of open views, with at most one queued
 * popup current at a time. Add(info) and scene changes call OpenNext. OpenNext starts the builder
 * of each waiting popup that fits the scene and the queue rules. A builder hands its view back
 * through Add(view, info), which parents it under the PopupCanvas and shows the mask. Closing by
 * Remove, by a mask touch or by the view's own destruction goes through Closed. Closed hides the
 * mask after the last view and frees the queue. Watch lets a builder whose bundle gave no view
 * free the queue too.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the popups. A queued PopupInfo waits until the queued popup before it is closed; one that
/// is not queued opens at once. Either waits while the current scene is not one it applies to, and
/// is dropped when a scene it does not apply to is loaded. Each type opens through its builder,
/// which makes the view and hands it back with Add(view, info).
/// </summary>
public class PopupsManager : Singleton<PopupsManager>
{
    /// <summary>
    /// PopupInfos not yet started, in the order they were added; they are opened in that order.
    /// </summary>
    readonly List<PopupInfo> waiting = new List<PopupInfo>();

    /// <summary>
    /// Open views in the order they arrived; the last one is the top popup that a mask touch
    /// dismisses.
    /// </summary>
    readonly List<Popup> popups = new List<Popup>();

    /// <summary>
    /// The queued popup that holds the queue from the start of its builder until its view closes or
    /// it is known to have none.
    /// </summary>
    PopupInfo current;

    /// <summary>
    /// Null until the first ChangeSceneClear; IsApplyScene accepts null, so every popup may open
    /// before a scene is set.
    /// </summary>
    string currentScene;

    public void Add(PopupInfo info)
    {
        waiting.Add(info);
        OpenNext();
    }

    public void Add(GameObject member, PopupInfo info)
    {
        if (member == null)
        {
            return;
        }
        // The scene may have changed while the view was loading; the view is then thrown away and,
        // if it held the queue, the queue moves on.
        if (!info.IsApplyScene(currentScene))
        {
            UnityEngine.Object.Destroy(member);
            if (info == current)
            {
                current = null;
                OpenNext();
            }
            return;
        }
        // A queued view that arrives while nothing holds the queue takes it, so queued popups
        // after it wait for it to close.
        if (info.isQueue && current == null)
        {
            current = info;
        }
        Popup popup = member.GetComponent<Popup>();
        if (popup == null)
        {
            popup = member.AddComponent<Popup>();
        }
        popup.info = info;
        popups.Add(popup);
        // Without a canvas the view is still tracked but neither reparented nor masked.
        PopupCanvas canvas = UnityEngine.Object.FindObjectOfType<PopupCanvas>();
        if (canvas != null)
        {
            member.transform.SetParent(canvas.transform, false);
            canvas.ShowMask(true);
        }
    }

    public void Remove(GameObject gameObject)
    {
        if (gameObject == null)
        {
            return;
        }
        Popup popup = gameObject.GetComponent<Popup>();
        if (popup != null)
        {
            // Bookkeeping happens here, before the delayed Destroy. The Popup's OnDestroy calls
            // Closed again later, but by then the popup is no longer listed, so that call does
            // nothing.
            Closed(popup);
        }
        UnityEngine.Object.Destroy(gameObject);
    }

    public void Remove(string name)
    {
        // Takes the first open view whose object has that name.
        Popup popup = popups.Find(p => p.gameObject.name == name);
        if (popup != null)
        {
            Remove(popup.gameObject);
        }
    }

    public void ChangeSceneClear(string loadScene)
    {
        // Set first so that OpenNext, and any view still loading, are checked against the new
        // scene.
        currentScene = loadScene;
        waiting.RemoveAll(info => !info.IsApplyScene(loadScene));
        if (current != null && !current.IsApplyScene(loadScene))
        {
            // The released popup's view, if already open, is removed below; one still loading is
            // destroyed when it reaches Add.
            current = null;
        }
        // Iterates a copy because Remove shrinks popups through Closed.
        foreach (Popup popup in popups.ToArray())
        {
            if (!popup.info.IsApplyScene(loadScene))
            {
                Remove(popup.gameObject);
            }
        }
        // Popups that were waiting for this scene can open now.
        OpenNext();
    }

    /// <summary>A popup is gone, by Remove or destroyed with its view: the next one may open.</summary>
    internal void Closed(Popup popup)
    {
        // A popup not in the list was already closed, so a second call, such as Remove followed by
        // OnDestroy, changes nothing.
        if (!popups.Remove(popup))
        {
            return;
        }
        if (popups.Count == 0)
        {
            PopupCanvas canvas = UnityEngine.Object.FindObjectOfType<PopupCanvas>();
            if (canvas != null)
            {
                canvas.ShowMask(false);
            }
        }
        // Only the popup holding the queue frees it; closing a popup that was not queued never
        // opens the next one.
        if (popup.info == current)
        {
            current = null;
            OpenNext();
        }
    }

    internal void TouchOutside()
    {
        if (popups.Count > 0)
        {
            Popup top = popups[popups.Count - 1];
            // Popups dismissed by button ignore touches on the mask.
            if (top.info.dimissType != PopupInfo.DimissType.kDimissTypeButton)
            {
                Remove(top.gameObject);
            }
        }
    }

    void OpenNext()
    {
        // Loops over a copy because Open can run OpenNext again through Add or Watch and change
        // the waiting list. Example: with A queued, B not queued, C queued and nothing current, A
        // becomes current and opens, B opens, and C waits for A.
        foreach (PopupInfo info in waiting.ToArray())
        {
            // a builder that ends at once without a view opens the next ones itself (Watch)
            if (!waiting.Contains(info) || !info.IsApplyScene(currentScene))
            {
                continue;
            }
            if (info.isQueue)
            {
                if (current != null)
                {
                    continue;
                }
                // Set before Open, so a builder that calls Add synchronously finds its own info
                // current.
                current = info;
            }
            waiting.Remove(info);
            // A type with no builder must not hold the queue, so the next queued popup in this
            // same pass can open.
            if (!Open(info) && info == current)
            {
                current = null;
            }
        }
    }

    /// <summary>
    /// The callback of a bundle that a builder asks for while it opens a popup: once it has run without
    /// giving that popup a view (the bundle failed or lacks the prefab), a queued popup frees the queue.
    /// </summary>
    public AssetManager.AssetLoadComplated Watch(AssetManager.AssetLoadComplated callBack)
    {
        // Captures the popup being opened, so Watch must be called synchronously inside a builder
        // started by Open; at any other time the callback comes back unwrapped.
        PopupInfo info = opening;
        if (info == null || callBack == null)
        {
            return callBack;
        }
        return requester =>
        {
            callBack(requester);
            // Checked after the real callback has run, so a view it added through Add counts. A
            // popup that has already left the queue, such as one closed or dropped by a scene
            // change, is left alone.
            if (info == current && !popups.Exists(p => p.info == info))
            {
                current = null;
                OpenNext();
            }
        };
    }

    /// <summary>
    /// Non-null only while Open runs a builder; Watch reads it.
    /// </summary>
    PopupInfo opening;

    /// <summary>The builder of a view that is only its prefab: the copy of the asset of the bundle.</summary>
    static void Build(string assetName, string bundleName, PopupInfo info)
    {
        // If the bundle or its prefab cannot be loaded, no view is added.
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(assetName, bundleName, delegate(AssetLoadRequest requester)
        {
            GameObject prefab = requester == null ? null : requester.GetObject(assetName) as GameObject;
            if (prefab != null)
            {
                Singleton<PopupsManager>.Instance.Add(UnityEngine.Object.Instantiate(prefab) as GameObject, info);
            }
        });
    }

    /// <summary>Starts the builder of the type; false if the type has none.</summary>
    bool Open(PopupInfo info)
    {
        // Set for the builder's synchronous run so that Watch calls inside it can find the popup;
        // the finally block clears it even if the builder throws.
        opening = info;
        try
        {
            switch (info.type)
            {
                case PopupType.Setting:
                    SettingView.ShowSettingView(info);
                    break;
                case PopupType.Store:
                    Singleton<StoreManager>.Instance.ShowStoreView(info);
                    break;
                case PopupType.DevolveChipView:
                    SettingView.ShowDevolveChip(info);
                    break;
                case PopupType.TutorialAndBasicRuleView:
                    SettingView.ShowTutorialAndBasicRuleView(info);
                    break;
                case PopupType.TutorialAndBasicRuleView_Rule:
                    SettingView.ShowTutorialAndBasicRuleView_Rule(info);
                    break;
                case PopupType.SettingHandsView:
                    SettingView.ShowHandsView(info);
                    break;
                case PopupType.BigSlotRankingPointTable:
                    BigSlotRankingActivityRule.BigSlotRankingPointTable(info);
                    break;
                case PopupType.ChampionshipSignupView:
                    ChampionshipCellView.ShowChampionshipSignupView(info);
                    break;
                case PopupType.WeeklyChampionshipSignupView:
                    WeeklyChampionshipView.ShowWeeklyChampionshipSignupView(info);
                    break;
                case PopupType.OtherPlayerInfoView:
                    Singleton<PlayerInfoManager>.Instance.ShowPlayerInfoView(info);
                    break;
                case PopupType.SelfInfoView:
                    Singleton<PlayerInfoManager>.Instance.ShowSelfInfoView(info);
                    break;
                case PopupType.ReportView:
                    Singleton<PlayerInfoManager>.Instance.ShowReportView(info);
                    break;
                case PopupType.SlotMachineRanking:
                    SlotMachineRankingManager.ShowSlotMachineRankingView(info);
                    break;
                case PopupType.ChristmasRechargeAward:
                    Singleton<ChristmasRechargeManager>.Instance.ShowChristmasRechargeAwardView(info);
                    break;
                case PopupType.ChristmasRechargeRule:
                    ChristmasRecharge.ChristmasRechargeRule(info);
                    break;
                case PopupType.ChristmasActivityBigAward:
                    Singleton<ChristmasActivityManager>.Instance.ShowChristmasActivityBigAwardView(info);
                    break;
                case PopupType.ChristmasActivitySmallAward:
                    Singleton<ChristmasActivityManager>.Instance.ShowChristmasActivitySmallAwardView(info);
                    break;
                case PopupType.ChristmasActivityRules:
                    ChristmasActivity.ChristmasActivityRule(info);
                    break;
                case PopupType.FeedbackView:
                    Singleton<FeedbackManage>.Instance.ShowFeedbackView(info);
                    break;
                case PopupType.Bankrupt:
                    BankuptManager.ShowBankruptView(info);
                    break;
                case PopupType.LevelUpView:
                    LevelManager.ShowLevelUpView(info);
                    break;
                case PopupType.CommonActivity:
                    Singleton<ActivityManager>.Instance.ShowCommonActivitys(info);
                    break;
                case PopupType.HavntActivityTip:
                    Singleton<ActivityManager>.Instance.havntActivity(info);
                    break;
                case PopupType.Message:
                    Singleton<MessageManager>.Instance.ShowMessageView(info);
                    break;
                case PopupType.JackpotView:
                    JackpotManager.ShowJackpotView(info);
                    break;
                case PopupType.SureChangeNameTip:
                    PersonInfoChangeManager.ShowSureChangeNameTip(info);
                    break;
                case PopupType.SelectNickNameTip:
                    PersonInfoChangeManager.ShowSelectNameTip(info);
                    break;
                case PopupType.ChangePhotoFbTip:
                    ChangePhotoFB.ShowChangePhotoFbTip(info);
                    break;
                case PopupType.SafeboxLogin:
                    Build("SafeBoxLogin", SafeBox.saveboxAssetBundleName, info);
                    break;
                case PopupType.BigSlotRank:
                    Build("BigRankView", "bigrankview", info);
                    break;
                case PopupType.BigSlotRankingToSlotView:
                    Build("BigSlotRankingToSlotView", "bigslotrankingtoslotview", info);
                    break;
                case PopupType.BigSlotRankingRules:
                    Build("BigSlotRankingRule", "bigslotrankingrule", info);
                    break;
                case PopupType.ChampionshipRankingView:
                    Singleton<ChampionshipManager>.Instance.ShowChampionshipRankingView(info);
                    break;
                case PopupType.SitAndGoRanking:
                    Singleton<ChampionshipManager>.Instance.ShowSitAndGoRankingView(info);
                    break;
                case PopupType.CompetitionTimeOutView:
                    Singleton<ChampionshipManager>.Instance.ShowCompetitionTimeOutView(info);
                    break;
                case PopupType.FirstRechargeAward:
                    Singleton<FirstRechargeChestMananger>.Instance.ShowFirstRechargeAwardView(info);
                    break;
                case PopupType.CantChangeNickNameTip:
                    PersonInfoChangeManager.ShowCantChangeNameTip(info);
                    break;
                default:
                    Log.PrintLogWarring("no popup builder for " + info.type);
                    return false;
            }
            // True only means a builder was started; its view may come later, through Add, or
            // never.
            return true;
        }
        finally
        {
            opening = null;
        }
    }
}
