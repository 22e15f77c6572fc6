/*
 * Shows the player's big-slot ranking panel. Awake requests the rank data, shows a loading effect
 * over the list and subscribes to the AMF cache's completion event. When the rank result arrives,
 * the handler stops the loader, writes the pot and calls LoadRanking. LoadRanking fires the
 * manager's loadSlotRankingList event, which redraws any slot scroll view subscribed to it. It
 * then scans the shared list for the current player to fill the "my" points, prize and icon, and
 * writes fallback text if the player is absent. OnDestroy unsubscribes and unloads the two view
 * bundles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BigSlotRankSlotRanking : MonoBehaviour
{
    UnityEngine.Object CellObj;
    public GameObject ListContentObj;
    ArrayList CellList = new ArrayList();
    List<BigSlotRankItemModel> rankingList;
    /// <summary>
    /// Reset in each LoadRanking pass and set when any entry's uid equals the current user's id; it
    /// decides whether the fallback "my" texts are written.
    /// </summary>
    private bool haveMyDate = false;

    public Button ChangeBtn;
    public Button HelpBtn;

    public Text PotTxt;
    public Image TitleImg;
    public Sprite[] rankSprites;
    public Text MyPointsTxt;
    public Text MyPrizeTxt;
    public Image MyIcon;

    private string TitleImgAssetsName = "big_slot_ranking_to_slot_title";
    private string ImgBundleName = "bigslotrankingtextures";

    LoadEffect loadEffect;
    /// <summary>
    /// The request is sent first. Its result comes back through AMFDataCacheParsedComplatedDelegate
    /// and is handled in AMFDataComplatedDelegate.
    /// </summary>
    private void Awake()
    {
        MonoBehaviorSingleton<AMFManager>.Instance.BigSlotMachineActivityRank();
        loadEffect = Singleton<LoadEffectManage>.Instance.LoadEffect(new Vector2(0, 0), gameObject.transform.FindChild("RankBg/RankingListView"), null);

        if (TitleImg != null)
        {
            GameObjectUtility.LoadImgTextures(TitleImg, TitleImgAssetsName, ImgBundleName, this);
        }

        Singleton<AMFDataCache>.Instance.AMFDataCacheParsedComplatedDelegate += AMFDataComplatedDelegate;
    }

    /// <summary>
    /// Called for every parsed AMF result. Only the pair TexasActivity / bigSlotMachineActivityRank
    /// is acted on, and every other class or method falls through with no effect.
    /// </summary>
    public void AMFDataComplatedDelegate(string className, string methodName)
    {
        switch (className)
        {
            case "TexasActivity":
                switch (methodName)
                {
                    case "bigSlotMachineActivityRank":
                        if (loadEffect != null)
                        {
                            loadEffect.FinishLoad();
                        }
                        // Holds the manager's list reference, so LoadRanking and the slot scroll
                        // view both read the same entries.
                        rankingList = Singleton<BigSlotRankActivityManager>.Instance.bigSlotRankList;
                        if (PotTxt != null)
                        {
                            PotTxt.text = NumberFormatter.ValueToStringAddCommaMoney((ulong)Singleton<BigSlotRankActivityManager>.Instance.bonus, true);
                        }

                        LoadRanking();
                        break;
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Does nothing when no list has arrived. Otherwise it first invokes the slot list event so the
    /// visible rows reload, then walks every entry so RefreshList can pick out the current player's
    /// row.
    /// </summary>
    private void LoadRanking()
    {
        if (rankingList == null)
        {
            Log.PrintLog("list null");
            return;
        }
        if (Singleton<BigSlotRankActivityManager>.Instance.loadSlotRankingList != null)
        {
            Singleton<BigSlotRankActivityManager>.Instance.loadSlotRankingList();
        }

        int length = rankingList.Count;
        haveMyDate = false;

        for (int i = 0; i < length; i++)
        {
            // The rank argument is passed as i + 1 but RefreshList does not use it.
            RefreshList(rankingList[i], i + 1);
            // Convert.ToUInt32 parses the uid string, so a non-numeric uid throws a
            // FormatException here.
            if (Convert.ToUInt32(rankingList[i].uid) == Singleton<Player>.Instance.playerInfo.userId)
            {
                haveMyDate = true;
            }
        }

        // Fallback when the player is not ranked: the prize always shows "-". Points show "-" when
        // the manager's userPoint is 0; otherwise they show userPoint money-formatted, e.g. 12000
        // becomes a comma-grouped string.
        if (!haveMyDate)
        {
            if (Singleton<BigSlotRankActivityManager>.Instance.userPoint == 0)
            {
                if (MyPrizeTxt != null)
                {
                    MyPrizeTxt.text = "-";
                }
                if (MyPointsTxt != null)
                {
                    MyPointsTxt.text = LocalizeString.LocalizeStringKey("big_slot_ranking_activity_points") + ": " + "-";
                    GameObjectUtility.ThaiTextFont(MyPointsTxt, null);
                }
            }
            else
            {
                if (MyPrizeTxt != null)
                {
                    MyPrizeTxt.text = "-";
                }
                if (MyPointsTxt != null)
                {
                    MyPointsTxt.text = LocalizeString.LocalizeStringKey("big_slot_ranking_activity_points") + ": " + NumberFormatter.ValueToStringAddCommaMoney((ulong)Singleton<BigSlotRankActivityManager>.Instance.userPoint, true);
                    GameObjectUtility.ThaiTextFont(MyPointsTxt, null);
                }
            }
            // The icon is drawn from the player's own profile, whether or not points exist.
            if (MyIcon != null)
            {
                PlayerIcon icon = MyIcon.GetComponent<PlayerIcon>();
                icon.RefreshPlayerIcon(Singleton<Player>.Instance.playerInfo.sex, Singleton<Player>.Instance.playerInfo.userId, Singleton<Player>.Instance.playerInfo.userType, Singleton<Player>.Instance.FacebookId);
            }
        }
    }

    /// <summary>
    /// Acts only on the entry whose uid matches the current user. That entry supplies the "my"
    /// prize (formatted with true) and points (formatted with false); all other rows are drawn by
    /// the scroll view cells.
    /// </summary>
    private void RefreshList(BigSlotRankItemModel item, int index = 0)
    {
        if (Convert.ToUInt32(item.uid) == Singleton<Player>.Instance.playerInfo.userId)
        {
            if (MyPrizeTxt != null)
            {
                MyPrizeTxt.text = NumberFormatter.ValueToStringAddCommaMoney((ulong)item.bonus, true);
            }
            if (MyPointsTxt != null)
            {
                MyPointsTxt.text = LocalizeString.LocalizeStringKey("big_slot_ranking_activity_points") + ": " + NumberFormatter.ValueToStringAddCommaMoney((ulong)item.point, false);
                GameObjectUtility.ThaiTextFont(MyPointsTxt, null);
            }
            if (MyIcon != null)
            {
                PlayerIcon icon = MyIcon.GetComponent<PlayerIcon>();
                if (icon != null)
                {
                    icon.RefreshPlayerIcon(Singleton<Player>.Instance.playerInfo.sex, Singleton<Player>.Instance.playerInfo.userId, Singleton<Player>.Instance.playerInfo.userType, Singleton<Player>.Instance.FacebookId);
                }
            }
        }
    }

    /// <summary>
    /// Opens the BigSlotRank popup outside the queue, with the scenes reset to exclude login, and
    /// then closes this panel.
    /// </summary>
    public void ChangeBtnClick()
    {
        PopupInfo info = new PopupInfo();
        info.isQueue = false;
        info.type = PopupType.BigSlotRank;

        info.ResetApplyScenes_NoInLogin();
        Singleton<PopupsManager>.Instance.Add(info);
        Singleton<PopupsManager>.Instance.Remove(gameObject);
    }

    /// <summary>
    /// Marks the big-slot ranking as the first activity to show, opens the common activity list and
    /// closes this panel.
    /// </summary>
    public void HelpBtnClick()
    {
        Singleton<ActivityManager>.Instance.firstDisplayActivity = ActivityType.kActivityTypeBigSlotRanking;
        Singleton<ActivityManager>.Instance.ShowCommonActivitys();
        Singleton<PopupsManager>.Instance.Remove(gameObject);
    }

    /// <summary>
    /// Unsubscribing stops the cache from calling into a destroyed object. The unloads are guarded
    /// because AssetManager may already be gone during teardown.
    /// </summary>
    private void OnDestroy()
    {
        Singleton<AMFDataCache>.Instance.AMFDataCacheParsedComplatedDelegate -= AMFDataComplatedDelegate;
        if (MonoBehaviorSingleton<AssetManager>.Instance != null)
        {
            MonoBehaviorSingleton<AssetManager>.Instance.Unload("bigslotrankingtoslotview");
            MonoBehaviorSingleton<AssetManager>.Instance.Unload("bigslotrankingtoslotviewcell");
        }
    }
}
