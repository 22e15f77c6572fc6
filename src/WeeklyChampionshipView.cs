/*
 * Shows the next weekly championship from ChampionshipManager: three prize amounts, the player
 * count, the start time, a running countdown, and a sign-up button whose label, colors and
 * clickability follow the registration state and the seconds left. OnEnable requests list type 2
 * and installs the apply callback. RefreshView, subscribed in Start, runs when the list arrives,
 * takes the first entry, and starts or restarts a CountDownTimer component. Update calls
 * UpdateCountDown about once a second; it reads the timer's remaining time and restyles the
 * button. RegisteClick acts on the same thresholds.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class WeeklyChampionshipView : MonoBehaviour
{
    public Text first;
    public Text second;
    public Text third;
    public Text startTime;
    public Text number;
    public Text countdown1;
    public Text countdown2;
    public Text countdown3;
    public Text countdown4;
    public Text countdown5;
    public Text countdown6;
    public Text countdownDay;
    public Text signup;
    public Image signupImage;
    public GameObject countDownView1;
    public GameObject countDownView2;
    Model.ChampionshipListInfo.ChampionshipInfo info;
    Color enabledColor = new Color(114f / 255, 43f / 255, 12f / 255);
    Color disabledColor = new Color(55f / 255, 21f / 255, 6f / 255);
    /// <summary>
    /// Seconds accumulated since the last countdown refresh in Update.
    /// </summary>
    float perSecond;
    /// <summary>
    /// Seconds until the displayed championship starts. It is 0 when the start has passed or no
    /// entry has loaded, and it is overwritten from CountDownTimer.CurrentTime whenever that
    /// component exists.
    /// </summary>
    float countDownTime = 0;
    LoadEffect loadEffect;

    void Start()
    {
        Log.PrintLog("-------WeeklyChampionshipView Start");
        // Sets the singular day label as the default before any countdown value is known.
        // RefreshCountdownValue switches it later.
        GameObjectUtility.ReplaceTextContentLocalize(gameObject, "CountdownDay/Days", "countdown_day");
        
        Singleton<ChampionshipManager>.Instance.weeklyChampionshipListCallback += RefreshView;
        
        GameObjectUtility.ThaiTextFont(signup);
        GameObjectUtility.ThaiTextFont(startTime);
        
        // The loading effect stays until RefreshView calls FinishLoad on the first list response.
        loadEffect = Singleton<LoadEffectManage>.Instance.LoadEffect(new Vector2(200, 200), transform, null);
    }

    void Update()
    {
        // Refreshes once the accumulated time reaches 1 second. Any overshoot is discarded, so
        // each interval is a little over one second.
        if (perSecond < 1)
        {
            perSecond += Time.deltaTime;
        }
        else
        {
            perSecond = 0;
            UpdateCountDown();
        }
    }

    void OnDestroy()
    {
        loadEffect = null;
        Log.PrintLog("-------WeeklyChampionshipView OnDestroy");
        Singleton<ChampionshipManager>.Instance.weeklyChampionshipListCallback -= RefreshView;
        // The apply callback was assigned with = in OnEnable, which replaces any other handler on
        // the manager. It is removed only here, not when the view is disabled.
        Singleton<ChampionshipManager>.Instance.championshipApplyCallback -= ChampionshipApplyCallback;
    }
    
    void OnEnable()
    {
        // Each time the view becomes active it asks for the list again, and the response arrives
        // through RefreshView.
        Singleton<ChampionshipManager>.Instance.ChampionshipList(2);
        Singleton<ChampionshipManager>.Instance.championshipApplyCallback = ChampionshipApplyCallback;
    }

    void OnApplicationPause(bool isPause)
    {
        // On resume the list is requested again, so RefreshView recomputes countDownTime from the
        // response's tm and restarts the timer.
        if (!isPause)
        {
            GetChampionshipList();
        }
    }

    void GetChampionshipList()
    {
        Singleton<ChampionshipManager>.Instance.ChampionshipList(2);
    }

    public void RegisteClick()
    {
        if (info == null)
            return;
        // When registered, more than 600 seconds left does nothing. Above 3 and up to 600, the
        // championship type is stored and the room for field_id is entered. At 3 or less, nothing
        // happens. When unregistered, 10 seconds or more opens the sign-up popup. For example, a
        // registered player with 300 seconds left enters the room. UpdateCountDown disables the
        // button in each branch that does nothing here.
        if (info.isRegisted)
        {
            if (countDownTime > 60*10)//倒计时未到10分钟，则不进行操作
            {
                //未开赛，且已报名的情况,不操作
            }
            else if (countDownTime > 3)//暂用3秒开赛锁定时间
            {
                Singleton<ChampionshipManager>.Instance.championshipType = info.field_type;
                //锦标赛开赛，进入桌子做特殊处理
                Singleton<RoomManager>.Instance.EnterRoomDelaySidown(Config.RoomType.kRoomTypeWeekChampionship, info.field_id);
            }
            else
            {
                //已报名且开赛的情况
            }
        }
        else
        {
            if (countDownTime >= 10)//倒计时超过10秒，则可报名
            {
                ShowRegisteView();
            }
            else
            {
                //没有报名且处于截至报名的情况
            }
        }
    }

    private void ShowRegisteView()
    {
        // info is the entry chosen in RefreshView, so the popup refers to the same championship
        // this panel shows.
        ChampionshipPopupInfo popupInfo = new ChampionshipPopupInfo(gameObject, info);
        popupInfo.isQueue = false;
        popupInfo.type = PopupType.WeeklyChampionshipSignupView;
        Singleton<PopupsManager>.Instance.Add(popupInfo);
    }

    public static void ShowWeeklyChampionshipSignupView(PopupInfo pinfo)
    {
        // The cast throws InvalidCastException if pinfo is not a ChampionshipPopupInfo. The prefab
        // loads asynchronously from the "competition" bundle, and if the request or the asset is
        // null nothing is shown. Otherwise the instance is registered with PopupsManager before
        // its view receives the championship entry and the popup's userData.
        ChampionshipPopupInfo cInfo = (ChampionshipPopupInfo)pinfo;
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("WeeklyChampionshipSignupView", "competition", delegate(AssetLoadRequest requester)
        {
            if (requester != null)
            {
                var asset = requester.GetObject("WeeklyChampionshipSignupView");
                
                if (asset != null)
                {
                    var obj = UnityEngine.Object.Instantiate(asset) as GameObject;
                    Singleton<PopupsManager>.Instance.Add(obj, pinfo);
                    var view = obj.GetComponent<WeeklyChampionshipSignupView>();
                    view.info = cInfo.championshipInfo;
                    view.championshipView = cInfo.userData;
                }
            }
        });
    }

    void RefreshView()
    {
        if (loadEffect != null)
        {
            loadEffect.FinishLoad();
        }
        
        // Nothing changes when no list has arrived or the list is empty. Only the first entry is
        // displayed.
        if (Singleton<ChampionshipManager>.Instance.weeklyChampionship == null)
            return;
        var list = Singleton<ChampionshipManager>.Instance.weeklyChampionship.championshipInfos;
        if (list.Count == 0)
            return;
        info = list[0];
        if (info == null)
        {
            return;
        }
        ulong title = Utility.GetChampionshipTitle(info.field_type);
        first.text = NumberFormatter.ValueToStringAddCommaMoney(title, true);
        // Second and third prizes are 40% and 20% of the first, truncated by the cast. A title of
        // 1,000,000 gives 400,000 and 200,000, and a title of 1,001 gives 400 and 200.
        second.text = NumberFormatter.ValueToStringAddCommaMoney((ulong)(title * 0.4), true);
        third.text = NumberFormatter.ValueToStringAddCommaMoney((ulong)(title * 0.2), true);
        number.text = info.player_num.ToString();
        startTime.text = LocalizeString.LocalizeStringKey("championship_start_time")+ LocalizeTime.TimeFormatYMDHM(info.start_time);
        // The countdown is derived from the response's tm rather than the device clock. For
        // example, start_time 1,000 and tm 400 give 600 seconds, which for a registered player
        // falls in the enter-room range, because the first branch needs more than 600.
        if (info.start_time > Singleton<ChampionshipManager>.Instance.weeklyChampionship.tm)
        {
            countDownTime = info.start_time - Singleton<ChampionshipManager>.Instance.weeklyChampionship.tm;
            UpdateCountDown();
            var timer = gameObject.GetComponent<CountDownTimer>();
            // The first refresh creates a timer through Timer.CountDown with CountDownEndCallback.
            // Later refreshes reuse the existing component, resetting its start value and local
            // tick stamp and calling SetStart.
            if(timer == null)
            {
                Timer.CountDown (CountDownType.invertedOrder, countDownTime, 0, DateTime.Now.Ticks, gameObject, CountDownEndCallback);
            }
            else
            {
                timer.startTime = countDownTime;
                timer.localTime = DateTime.Now.Ticks;
                timer.SetStart();
            }
        }
        else
        {
            // When the start has passed, countDownTime is 0, which puts the button in a disabled
            // state unless an existing timer reports a different value.
            countDownTime = 0;
            UpdateCountDown();
        }
    }

    void UpdateCountDown()
    {
        // A present CountDownTimer overrides countDownTime, so between server refreshes the value
        // comes from the timer. The digits are refreshed even when info is null; only the button
        // styling needs an entry.
        CountDownTimer timer = gameObject.GetComponent<CountDownTimer>();
        if (timer != null)
        {
            countDownTime = timer.CurrentTime;
        }
        RefreshCountdownValue();
        if (info == null)
            return;
        if(info.isRegisted)
        {
            // When registered, more than 600 seconds shows the join2 label disabled. Above 3 and
            // up to 600, the join3 label is shown enabled. At 3 or less, join3 is shown disabled.
            // Disabled states use the dark color, a faint shadow with alpha 40, and a grey image.
            if (countDownTime > 60*10)//倒计时未到10分钟，则不进行操作
            {
                //未开赛，且已报名的情况,不操作
                signup.text = LocalizeString.LocalizeStringKey("championship_join2");
                signup.color = disabledColor;
                signup.GetComponent<Shadow>().effectColor = new Color32(255, 255, 255, 40);
                signupImage.GetComponent<Button>().enabled = false;
                signupImage.GetComponent<Image>().color = Color.grey;
            }
            else if (countDownTime > 3)//暂用3秒开赛锁定时间
            {
                //锦标赛开赛，进入桌子做特殊处理
                signup.text = LocalizeString.LocalizeStringKey("championship_join3");
                signup.color = enabledColor;
                signup.GetComponent<Shadow>().effectColor = new Color32(255, 255, 255, 255);
                signupImage.GetComponent<Button>().enabled = true;
                signupImage.GetComponent<Image>().color = Color.white;
            }
            else
            {
                //已报名且开赛的情况
                signup.text = LocalizeString.LocalizeStringKey("championship_join3");
                signup.color = disabledColor;
                signup.GetComponent<Shadow>().effectColor = new Color32(255, 255, 255, 40);
                signupImage.GetComponent<Button>().enabled = false;
                signupImage.GetComponent<Image>().color = Color.grey;
            }
        }
        else
        {
            //未报名的情况
            signup.text = LocalizeString.LocalizeStringKey("championship_join");
            // When unregistered, sign-up stays enabled while 10 or more seconds remain, so at 9.5
            // it is disabled.
            if (countDownTime >= 10)//倒计时超过10秒，则可报名
            {
                signupImage.GetComponent<Button>().enabled = true;
                signup.color = enabledColor;
                signup.GetComponent<Shadow>().effectColor = new Color32(255, 255, 255, 255);
                signupImage.GetComponent<Image>().color = Color.white;
            }
            else
            {
                //没有报名且处于截至报名的情况
                signupImage.GetComponent<Button>().enabled = false;
                signup.color = disabledColor;      
                signup.GetComponent<Shadow>().effectColor = new Color32(255, 255, 255, 40);
                signupImage.GetComponent<Image>().color = Color.grey;
            }
        }
    }

    void RefreshCountdownValue()
    {
        // Timer.GetCountDownTime returns either one element, read as a whole day count, or
        // elements indexed 0 to 5, one per countdown field.
        string[] countdowns = Timer.GetCountDownTime(countDownTime);
        
        if (countdowns.Length == 1)
        {
            countDownView1.SetActive(false);
            countDownView2.SetActive(true);
            countdownDay.text = countdowns[0];
            // The day label key depends on the count: 2 to 4 gives countdown_days, 5 or more gives
            // countdown_dayss, and 0 or 1 gives countdown_day. For example, 3 days selects
            // countdown_days. int.Parse throws if the element is not an integer.
            if (int.Parse(countdowns[0]) > 1 && int.Parse(countdowns[0]) < 5)
            {
                GameObjectUtility.ReplaceTextContentLocalize(gameObject, "CountdownDay/Days", "countdown_days");
            }
            else if (int.Parse(countdowns[0]) > 4)
            {
                GameObjectUtility.ReplaceTextContentLocalize(gameObject, "CountdownDay/Days", "countdown_dayss");
            }
            else
            {
                GameObjectUtility.ReplaceTextContentLocalize(gameObject, "CountdownDay/Days", "countdown_day");
            }
        }
        else
        {
            countDownView1.SetActive(true);
            countDownView2.SetActive(false);
            countdown1.text = countdowns[0];
            countdown2.text = countdowns[1];
            countdown3.text = countdowns[2];
            countdown4.text = countdowns[3];
            countdown5.text = countdowns[4];
            countdown6.text = countdowns[5];
        }
    }

    void CountDownEndCallback()
    {
        UpdateCountDown();
        // When the timer ends, the button is restyled and the list is requested again, so
        // RefreshView loads whatever entry and start time the server sends next.
        Singleton<ChampionshipManager>.Instance.ChampionshipList(2);
    }

    void ChampionshipApplyCallback()
    {
        Model.ChampionshipApplyInfo applyInfo = Singleton<ChampionshipManager>.Instance.championshipApplyInfo;

        // Only an application for the displayed field_id updates the count and marks the entry
        // registered. The button changes on the next per-second UpdateCountDown, since nothing
        // restyles it here.
        if (info.field_id == applyInfo.field_id)
        {
            info.player_num = applyInfo.apply_num;
            info.isRegisted = true;
            number.text = info.player_num.ToString();
        }
    }
}
