/*
 * Holds the level table and the latest level-up event, both received as decoded socket packets,
 * and turns total experience into level, in-level progress and bar scale. The table must arrive
 * first, because the level-up handler reads it. TotleExpToCurrentExp, TotleExpToLevel and
 * TotleExpToCurrentLevelMaxExp return 0 while it is missing. For the local player a level-up also
 * queues LevelUpView and syncs balances; ShowLevelUpTip builds the banner that LevelUpView shows
 * when it is destroyed.
 */
using System;
using UnityEngine;
using Model;

public class LevelManager : Singleton<LevelManager> {

    #region 委派
    public LevelDataRequestComplated levelDataRequestComplatedHandler;
    #endregion

    public delegate void LevelDataRequestComplated();

    private LevelDataInfo levelDataInfo;

    public LevelUpInfo levelUpInfo ;

    public LevelManager()
	{
        Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod += SocketDataDecodeCompleted;
        
    }

    public void Init()
    {
    }

    public void SocketDataDecodeCompleted(ushort cmd, object objectStruct)
    {
        switch (cmd)
        {
            // Level table reply: stored, then the completion handler is notified.
            case 24578:
                levelDataInfo = (LevelDataInfo)objectStruct;
                if (levelDataRequestComplatedHandler!=null)
                {
                    levelDataRequestComplatedHandler();
                }
                break;
            case 16428:
                // levelUpInfo is stored before anything else because the popup created from
                // ShowLevelUpView reads it later.
                levelUpInfo = (LevelUpInfo)objectStruct;

                // The level shown in chat comes from the first table entry whose levelExp exceeds
                // the new exp, so levelDataInfo must already be loaded here.
                LevelDataInfo.LevelInfo currentLevelInfo = levelDataInfo.GetPlayerLevelInfo(levelUpInfo.exp);

                PlayerStatusInfo playerStatus = Singleton<RoomDataCenter>.Instance.players.GetPlayerStatusInfo(levelUpInfo.userId);

                // A player missing from the room only logs a warning; the local-player branch
                // below still runs.
                if (playerStatus == null)
                {
                    Debug.LogWarning("No this player:"+levelUpInfo.userId);
                }
                else
                {
                    Singleton<ChatManager>.Instance.ShowGameMsg(GameMsgFormat.GameMsgType.kUpgrade,playerStatus.nickName,
                        currentLevelInfo.level, 0, string.Empty);
                }

                //isMe
                if (Singleton<Player>.Instance.IsMe(levelUpInfo.userId)) {
                    ShowLevelUpView();
                    Singleton<Player>.Instance.GameChips = levelUpInfo.gameChips;
                    Singleton<Player>.Instance.GameCoins = levelUpInfo.gameCoins;

                    //FaceBook Event
                    FBEvent.LogAchievedLevelEvent (currentLevelInfo.level.ToString());
                }
                break;
            default:
                break;
        }
    }

    //经验数据
    public LevelDataInfo LevelsDateInfo
    {
        get
        {
            return levelDataInfo;
        }
        set
        {
            if (levelDataInfo != value)
            {
                levelDataInfo = value;
            }
        }
    }

    /// <summary>
    /// Picks the banner template by nextLevelAwardCoins: 0 uses upgrade_msg2 with the formatted
    /// chip amount alone. 1 uses upgrade_msg21, and any other value uses upgrade_next_msg22; both
    /// get the chip amount and the coin count. For example, 1000 chips and 100 coins select
    /// upgrade_next_msg22 with 1000 formatted and 100 as arguments.
    /// </summary>
    public void ShowLevelUpTip(LevelUpInfo lInfo)
    {
        string key = "upgrade_msg21";
        string msg = string.Empty;
        string formatMsg = string.Empty;
        if (lInfo.nextLevelAwardCoins == 0)
        {
            key = "upgrade_msg2";
        }
        else if (lInfo.nextLevelAwardCoins == 1)
        {
            key = "upgrade_msg21";
        }
        else
        {
            key = "upgrade_next_msg22";
        }
        msg = LocalizeString.LocalizeStringKey(key);
        if (lInfo.nextLevelAwardCoins == 0)
        {
            formatMsg = string.Format(msg, NumberFormatter.ValueToStringAddCommaMoney(lInfo.nextLevelAwardChips));
        }
        else
        {
            formatMsg = string.Format(msg, 
                NumberFormatter.ValueToStringAddCommaMoney(lInfo.nextLevelAwardChips), lInfo.nextLevelAwardCoins);
        }
        Singleton<BannerManager>.Instance.ShowNormalBannerText(formatMsg);
    }

    #region 计算经验值
    /// <summary>
    /// 总经验 -> 当前等级内的经验
    /// </summary>
    public static uint TotleExpToCurrentExp(uint expValue)
    {
        // Returns the experience earned inside the current level by looking up entries at index
        // level - 1, so the table must be in level order starting at level 1. With levelExp 100,
        // 300, 600 and a total of 150, the level is 2 and the result is 150 - 100 = 50. At level 1
        // the total is returned unchanged, and a level beyond the table returns 0.
        LevelDataInfo info = Singleton<LevelManager>.Instance.levelDataInfo;
        if (info == null)
        {
            return 0;
        }
        uint totalExp = expValue;
        uint level = TotleExpToLevel(totalExp);
        uint currentLevel = level - 1 < 0 ? 0 : level - 1;

        if (info.levels.Count <= level - 1)
        {
            return 0;
        }

        LevelDataInfo.LevelInfo currentLevelInfo = (LevelDataInfo.LevelInfo)info.levels[(int)(level-1)];
        if (currentLevel == 0)
        {
            //1级时候总经验就是当前经验
            return totalExp;
        }
        if (info.levels.Count <= currentLevel - 1)
        {
            return 0;
        }
        LevelDataInfo.LevelInfo lastLevelInfo = (LevelDataInfo.LevelInfo)info.levels[(int)(currentLevel-1)];
        return (totalExp - lastLevelInfo.levelExp);
    }

    /// <summary>
    /// 总经验 -> 当前等级
    /// </summary>
    public static uint TotleExpToLevel(uint expValue)
    {
        LevelDataInfo info = Singleton<LevelManager>.Instance.levelDataInfo;
        if (info == null)
        {
            return 0;
        }

        uint totalExp = expValue;
        // The result is the level of the first entry whose levelExp is above the total. With 100,
        // 300, 600 for levels 1 to 3, 50 gives 1 and 150 gives 2. A total of 700 matches none and
        // keeps this fallback, the last entry's level, 3; an empty table gives 1.
        uint level = info.levels.Count > 0 ? ((LevelDataInfo.LevelInfo)info.levels[info.levels.Count - 1]).level : (uint)1;
        for (int i = 0; i < info.levels.Count; i++)
        {
            LevelDataInfo.LevelInfo levelInfo = (LevelDataInfo.LevelInfo)info.levels[i];
            uint needExp = levelInfo.levelExp;
            if (totalExp < needExp)
            {
                level = levelInfo.level;
                break;
            }
        }

        return level;
    }

    /// <summary>
    /// 总经验 -> 当前等级下，最大经验值
    /// </summary>
    public static uint TotleExpToCurrentLevelMaxExp(uint expValue)
    {
        // Returns the span of the current level: the current entry's levelExp minus the previous
        // entry's, or the first entry's levelExp at level 1. With 100, 300, 600 and a total of
        // 150, this is 300 - 100 = 200.
        LevelDataInfo info = Singleton<LevelManager>.Instance.levelDataInfo;
        if (info == null)
        {
            return 0;
        }

        uint totalExp = expValue;
        uint level = TotleExpToLevel(totalExp);

        uint currentLevel = level - 1 < 0 ? 0 : level - 1;

        LevelDataInfo.LevelInfo currentLevelInfo = (LevelDataInfo.LevelInfo)info.levels[(int)(level - 1)];

        if (currentLevel == 0)
        {
            //1级非常特殊的处理
            return currentLevelInfo.levelExp;
        }

        LevelDataInfo.LevelInfo lastLevelInfo = (LevelDataInfo.LevelInfo)info.levels[(int)(currentLevel-1)];

        return currentLevelInfo.levelExp - lastLevelInfo.levelExp;
    }

    /// <summary>
    /// 等级条滑动系数
    /// </summary>
    public static float ExpSliderScaleValue(uint expValue)
    {
        // In-level experience divided by the level span; the example above gives 50 / 200 = 0.25.
        uint totleCurrentExp = TotleExpToCurrentExp(expValue);
        uint totleLevelExp = TotleExpToCurrentLevelMaxExp(expValue);
        return (float)totleCurrentExp / totleLevelExp;
    }

    #endregion

    #region LevelUpView

    /// <summary>
    /// 等级提升界面
    /// </summary>
    public static void ShowLevelUpView()
    {
        // Queues the level-up popup with the scene setting from ResetApplyScenes_NoInLogin; the
        // overload below builds it.
        PopupInfo info = new PopupInfo();
        info.type = PopupType.LevelUpView;
        info.ResetApplyScenes_NoInLogin();
        Singleton<PopupsManager>.Instance.Add(info);
    }

    /// <summary>
    /// 等级提升界面创建
    /// </summary>
    public static void ShowLevelUpView(PopupInfo info)
    {
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(LevelUpView.levelUpAssetName, LevelUpView.levelUpAssetBundleName,
            (requester) =>
            {
                if (requester != null)
                {
                    UnityEngine.Object loadedObj = requester.GetObject(LevelUpView.levelUpAssetName);
                    // The popup is created only while levelUpInfo is set, and Init receives that
                    // stored event.
                    if (loadedObj != null && Singleton<LevelManager>.Instance.levelUpInfo != null)
                    {
                        GameObject go = UnityEngine.Object.Instantiate(loadedObj) as GameObject;
                        Singleton<PopupsManager>.Instance.Add(go, info);
                        go.GetComponent<LevelUpView>().Init(Singleton<LevelManager>.Instance.levelUpInfo);
                    }
                }
            });
		}

        /// <summary>
        /// Fills a LevelUpInfo with fixed sample values and shows the popup without touching the
        /// balances.
        /// </summary>
        public void Test() {
            LevelUpInfo info = new LevelUpInfo();
            info.awardChips = 1000;
            info.awardCoin = 0;
            info.exp = 19;
            info.gameChips = 1000000;
            info.gameCoins = 100;
            info.nextLevelAwardChips = 1000;
            info.nextLevelAwardCoins = 100;
            info.seatNo = 1;
            info.userId = 1000;
            levelUpInfo = info;
            ShowLevelUpView();
        }
    #endregion

}
