/*
 * Tracks the online reward countdown and applies rewards sent by the server. A time message stores
 * the OnlineTimeInfo and starts Countdown. Countdown ticks through ScheduledDispatcher, lowering
 * time and notifying the banner and button listeners until it reaches zero. An award answer clears
 * the stored info, credits chips or points and marks the check done. The online-or-next-day reply
 * stores new info and cancels the pending tick.
 */
using UnityEngine;
using Model;
using Config;

public class OnlineAwardManager : Singleton<OnlineAwardManager>
{
    //在线抽奖倒计时属性
    private OnlineTimeInfo onlineTimeInfo;
    public OnlineTimeInfo OnlineTimeAward
    {
        get
        {
            return onlineTimeInfo;
        }
        // Setting a non-null value pushes its time to the banner listener at once; setting null
        // notifies nobody.
        set
        {

            onlineTimeInfo = value;
            if(countdownBannerChangeValueHandler!=null && onlineTimeInfo!=null)
            {
                countdownBannerChangeValueHandler(onlineTimeInfo.time);
            }
        }
    }

    public delegate void CountdownBannerChangeValue(float time);
    //回调监听横幅倒计时改变
    public CountdownBannerChangeValue countdownBannerChangeValueHandler;

    //回调监听横幅消失,按钮显示
    public delegate void OthersButtonImgFade(OnlineTimeInfo onlineTimeInfo);
    public OthersButtonImgFade othersButtonImgFade;

    /// <summary>
    /// 用于标记，判断是否已经检查完在线抽奖是ok
    /// </summary>
    public bool isCheckOnlineAward = false;

    /// <summary>
    /// 用于标记，判断是否横幅已经开始倒计时了
    /// </summary>
    public bool isStartCountDown = false;

    /// <summary>
    /// 停止倒计时标记
    /// </summary>
    private bool stopCountdown = true;

    public OnlineAwardManager()
    {
        Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod += SocketDataDecodeCompleted;
    }

    public void Init() { }

    /// <summary>
    /// 倒计时方法
    /// </summary>
    private void Countdown()
    {
        // Schedules a single delayed callback keyed by this instance. The next tick is only
        // scheduled from inside that callback, so StopCountdown's Discard(this) ends the chain.
        Singleton<ScheduledDispatcher>.Instance.Dispatch(this, 1,
            () =>
            {
                //从服务器获取的领取倒计时开始倒计时，且仅用于显示倒计时
                if (onlineTimeInfo.time > 0)
                {
                    onlineTimeInfo.time--;
                }

                // Example: a time of 2 becomes 1 and another tick is scheduled. At 1 it becomes 0,
                // stopCountdown is set and no further tick follows, but the listeners still
                // receive the final 0.
                if (onlineTimeInfo.time <= 0)
                {
                    onlineTimeInfo.time = 0;
                    stopCountdown = true;
                }
                else if (!stopCountdown)
                {
                    Countdown();
                }

                if (countdownBannerChangeValueHandler != null)
                {
                    countdownBannerChangeValueHandler(onlineTimeInfo.time);
                }

                if (othersButtonImgFade != null)
                {
                    othersButtonImgFade(onlineTimeInfo);
                    isStartCountDown = true;

                    //同時設置其他button做倒計時
                };

            }, null);
    }

    
    /// <summary>
    /// 停止倒计时
    /// </summary>
    public void StopCountdown()
    {
        Singleton<ScheduledDispatcher>.Instance.Discard(this);
    }

    #region 协议回调

    public void SocketDataDecodeCompleted(ushort cmd, object objectStruct)
    {
        switch (cmd)
        {
            case DefineFactory.SERVER_ONLINE_AWARD_ANS:
                {
                    OnlineAwardInfo info = (OnlineAwardInfo)objectStruct;

                    // The stored info is cleared through the property, so no banner callback fires
                    // here. The later othersButtonImgFade call therefore receives null.
                    OnlineTimeAward = null;
                    StopCountdown();
                    

                    // Type 0 sets GameChips from gameChips and shows the localized online_reward
                    // banner with value. Type 1 sets GameCoins from the same gameChips field. Any
                    // other type changes no balance.
                    if (info.type == 0)
                    {
                        Singleton<Player>.Instance.GameChips = info.gameChips;

                        string msg = LocalizeString.LocalizeStringKey("online_reward");

                        Singleton<BannerManager>.Instance.ShowNormalBannerText(string.Format(msg, info.value));

                    }
                    else if (info.type == 1)
                    {
                        Singleton<Player>.Instance.GameCoins = info.gameChips;
                    }


                    if (info.time != 0 && countdownBannerChangeValueHandler != null)
                    {
                        countdownBannerChangeValueHandler(info.time);
                    }

                    if (othersButtonImgFade != null)
                    {
                        othersButtonImgFade(onlineTimeInfo);
                        isStartCountDown = true;
                    }

                    //标记检查在线抽奖已经ok
                    this.isCheckOnlineAward = true;

                   

                    break;
                }

            case DefineFactory.SERVER_ONLINE_AWARD_TIME_MSG:
                {
                    OnlineTimeAward = (OnlineTimeInfo)objectStruct;
                    stopCountdown = false;
                    // Resets the checked flag so that the next award answer sets it again.
                    // stopCountdown has to be false by the first tick, or no further tick would be
                    // scheduled.
                    this.isCheckOnlineAward = false;
                    StopCountdown();
                    Countdown();
                }
                break;
            case DefineFactory.SERVER_ONLINE_OR_NEXT_DAY_RES:
                {
                    OnlineTimeAward = (OnlineTimeInfo)objectStruct;

                    stopCountdown = true;

                    StopCountdown();

                    this.isStartCountDown = false;

                    break;
                }
            default:
                break;
        }
    }

    #endregion
}
