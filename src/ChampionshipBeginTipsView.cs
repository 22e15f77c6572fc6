/*
 * Shows a championship's name followed by a countdown in this object's Text. The remaining time is
 * read once a second from the CountDownTimer on a scene object named BeginTimeCountdown. Start
 * caches the Text and the name, so it must run before Update or UpdateRankingInfo write to the
 * text. UpdateRankingInfo turns the countdown off and shows the player's ranking instead, and
 * OnDestroy unloads this view's asset bundle.
 */
using UnityEngine;
using UnityEngine.UI;
using Model;

public class ChampionshipBeginTipsView : MonoBehaviour
{

    /// <summary>
    /// Seconds accumulated since the last refresh; Update redraws once it reaches 1, so the text
    /// changes about once per second rather than every frame.
    /// </summary>
    private float perSecond = 0;
    private Text tips;
    private string msg;
    public bool isShowCountdownTime = true;

    public const string assetBundleName = "championshipbegintipsview";

    // Use this for initialization
    void Start()
    {
        tips = this.gameObject.GetComponent<Text>();
        this.msg = Singleton<BannerManager>.Instance.GetChampionshipName((Config.ChampionshipType)Singleton<ChampionshipManager>.Instance.championshipType);
        UpdateCountDown(this.tips, "BeginTimeCountdown");
    }

    // Update is called once per frame
    void Update()
    {
        if (isShowCountdownTime)
        {
            if (perSecond < 1.0f)
            {
                perSecond += Time.deltaTime;
            }
            else
            {
                perSecond = 0;
                UpdateCountDown(this.tips, "BeginTimeCountdown");
            }
        }
    }

    void OnDestroy()
    {
        if (MonoBehaviorSingleton<AssetManager>.Instance != null)
        {
            MonoBehaviorSingleton<AssetManager>.Instance.Unload(assetBundleName);
        }
    }

    void UpdateCountDown(Text text, string name)
    {
        // GameObject.Find searches the scene by name on every call; if no object has that name,
        // only a log line is written and the text keeps its last value.
        GameObject obj = GameObject.Find(name);
        if (obj != null)
        {
            CountDownTimer timer = obj.GetComponent<CountDownTimer>();

            if (timer != null)
            {
                float countdown = timer.CurrentTime;
                RefreshCountdownText(countdown);
            }
            else
            {
                // A named object without a CountDownTimer shows a zero countdown.
                RefreshCountdownText(0f);
            }
        }
        else
        {

            Log.PrintLog("++++++++++++++UpdateCountDown is null");
        }
    }

    void RefreshCountdownText(float countDownTime)
    {
        string[] countdowns = Timer.GetCountDownTime(countDownTime);
        // 防止时间小于1小时时出现空格
        if (countdowns.Length == 6)
        {
            string time = countdowns[0] + countdowns[1] + ":" + countdowns[2] + countdowns[3] + ":" + countdowns[4] + countdowns[5];
            tips.text = this.msg + "  " + time;
            GameObjectUtility.ThaiTextFont(tips);
        }
    }

    public void UpdateRankingInfo()
    {
        // Clearing the flag stops Update from overwriting the ranking with the countdown again.
        this.isShowCountdownTime = false;
        tips.text = string.Empty;
        ChampionshipRankingUpdateInfo rankInfo = Singleton<ChampionshipManager>.Instance.championshipRankingUpdateInfo;
        // With no ranking info the text stays empty.
        if (rankInfo == null)
        {
            return;
        }
        GameObjectUtility.ThaiTextFont(tips);
        //在积分赛的排行榜中，自己的当前排名和比赛结束后的预计排名
        tips.text = rankInfo.ranking + "/" + rankInfo.left_player_num;
    }
}
