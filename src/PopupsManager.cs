using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Opens the popups. A queued PopupInfo waits until the queued popup before it is closed; one that
/// is not queued opens at once. Either waits while the current scene is not one it applies to, and
/// is dropped when a scene it does not apply to is loaded. Each type opens through its builder,
/// which makes the view and hands it back with Add(view, info).
/// </summary>
public class PopupsManager : Singleton<PopupsManager>
{
    readonly List<PopupInfo> waiting = new List<PopupInfo>();

    readonly List<Popup> popups = new List<Popup>();

    PopupInfo current;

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
            Closed(popup);
        }
        UnityEngine.Object.Destroy(gameObject);
    }

    public void Remove(string name)
    {
        Popup popup = popups.Find(p => p.gameObject.name == name);
        if (popup != null)
        {
            Remove(popup.gameObject);
        }
    }

    public void ChangeSceneClear(string loadScene)
    {
        currentScene = loadScene;
        waiting.RemoveAll(info => !info.IsApplyScene(loadScene));
        if (current != null && !current.IsApplyScene(loadScene))
        {
            current = null;
        }
        foreach (Popup popup in popups.ToArray())
        {
            if (!popup.info.IsApplyScene(loadScene))
            {
                Remove(popup.gameObject);
            }
        }
        OpenNext();
    }

    /// <summary>A popup is gone, by Remove or destroyed with its view: the next one may open.</summary>
    internal void Closed(Popup popup)
    {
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
            if (top.info.dimissType != PopupInfo.DimissType.kDimissTypeButton)
            {
                Remove(top.gameObject);
            }
        }
    }

    void OpenNext()
    {
        foreach (PopupInfo info in waiting.ToArray())
        {
            if (!info.IsApplyScene(currentScene))
            {
                continue;
            }
            if (info.isQueue)
            {
                if (current != null)
                {
                    continue;
                }
                current = info;
            }
            waiting.Remove(info);
            if (!Open(info) && info == current)
            {
                current = null;
            }
        }
    }

    /// <summary>The builder of each type: a static method, or a method of a singleton manager, taking the PopupInfo.</summary>
    static readonly Dictionary<PopupType, string> builders = new Dictionary<PopupType, string>
    {
        { PopupType.Setting, "SettingView.ShowSettingView" },
        { PopupType.Store, "StoreManager.ShowStoreView" },
        { PopupType.DevolveChipView, "SettingView.ShowDevolveChip" },
        { PopupType.TutorialAndBasicRuleView, "SettingView.ShowTutorialAndBasicRuleView" },
        { PopupType.TutorialAndBasicRuleView_Rule, "SettingView.ShowTutorialAndBasicRuleView_Rule" },
        { PopupType.SettingHandsView, "SettingView.ShowHandsView" },
        { PopupType.BigSlotRankingPointTable, "BigSlotRankingActivityRule.BigSlotRankingPointTable" },
        { PopupType.ChampionshipSignupView, "ChampionshipCellView.ShowChampionshipSignupView" },
        { PopupType.WeeklyChampionshipSignupView, "WeeklyChampionshipView.ShowWeeklyChampionshipSignupView" },
        { PopupType.OtherPlayerInfoView, "PlayerInfoManager.ShowPlayerInfoView" },
        { PopupType.SelfInfoView, "PlayerInfoManager.ShowSelfInfoView" },
        { PopupType.ReportView, "PlayerInfoManager.ShowReportView" },
        { PopupType.SlotMachineRanking, "SlotMachineRankingManager.ShowSlotMachineRankingView" },
        { PopupType.ChristmasRechargeAward, "ChristmasRechargeManager.ShowChristmasRechargeAwardView" },
        { PopupType.ChristmasRechargeRule, "ChristmasRecharge.ChristmasRechargeRule" },
        { PopupType.ChristmasActivityBigAward, "ChristmasActivityManager.ShowChristmasActivityBigAwardView" },
        { PopupType.ChristmasActivitySmallAward, "ChristmasActivityManager.ShowChristmasActivitySmallAwardView" },
        { PopupType.ChristmasActivityRules, "ChristmasActivity.ChristmasActivityRule" },
        { PopupType.FeedbackView, "FeedbackManage.ShowFeedbackView" },
        { PopupType.Bankrupt, "BankuptManager.ShowBankruptView" },
        { PopupType.LevelUpView, "LevelManager.ShowLevelUpView" },
        { PopupType.CommonActivity, "ActivityManager.ShowCommonActivitys" },
        { PopupType.HavntActivityTip, "ActivityManager.havntActivity" },
        { PopupType.Message, "MessageManager.ShowMessageView" },
        { PopupType.JackpotView, "JackpotManager.ShowJackpotView" },
        { PopupType.SureChangeNameTip, "PersonInfoChangeManager.ShowSureChangeNameTip" },
        { PopupType.SelectNickNameTip, "PersonInfoChangeManager.ShowSelectNameTip" },
        { PopupType.ChangePhotoFbTip, "ChangePhotoFB.ShowChangePhotoFbTip" },
    };

    /// <summary>Starts the builder of the type; false if the type has none.</summary>
    bool Open(PopupInfo info)
    {
        string builder;
        MethodInfo method = null;
        Type owner = null;
        if (builders.TryGetValue(info.type, out builder))
        {
            string[] parts = builder.Split('.');
            owner = Type.GetType(parts[0]);
            method = owner == null ? null : owner.GetMethod(parts[1], BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance, null, new[] { typeof(PopupInfo) }, null);
        }
        if (method == null)
        {
            Log.PrintLogWarring("no popup builder for " + info.type);
            return false;
        }
        object target = method.IsStatic ? null : owner.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null);
        method.Invoke(target, new object[] { info });
        return true;
    }
}
