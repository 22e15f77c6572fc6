/*
 * Fills one championship list row from its ChampionshipInfo and keeps its six countdown digits and
 * its button in step with the time left. Start draws the fixed text and picks one of four
 * background and button-color themes from index. It then computes the remaining time and starts a
 * Timer countdown on this object. Every second, UpdateCountDown reads the CountDownTimer on this
 * object, redraws the digits, and sets the button label and whether it can be pressed. ClickButton
 * uses the same thresholds to either enter the room or queue the signup popup, which
 * ShowChampionshipSignupView builds.
 */
using UnityEngine;
using UnityEngine.UI;
using Model;

public class ChampionshipCellView : MonoBehaviour
{

    /// <summary>
    /// Must be assigned before Start runs; Start and ClickButton return at once when it is null.
    /// </summary>
    public ChampionshipListInfo.ChampionshipInfo info;
    /// <summary>
    /// Row position; only its remainder by 4 is used, so rows 0, 4 and 8 share a theme.
    /// </summary>
    public int index;
    public Text title;
    public Text number;
    public Text beginTime;
    public Text fee;

    public Text countdown1;
    public Text countdown2;
    public Text countdown3;
    public Text countdown4;
    public Text countdown5;
    public Text countdown6;

    public Text signup;

    public Image bg;
    public Image buttonBg;

    public GameObject fastImage;

    private float perSecond = 0;
    /// <summary>
    /// Time left before the start; set in Start, refreshed from the CountDownTimer each second, and
    /// compared against 300, 10 and 3 by the button logic.
    /// </summary>
    private float countDownTime;


    // Use this for initialization
    void Start()
    {
        if (info == null)
        {
            return;
        }

        title.text = NumberFormatter.ValueToStringAddCommaMoney(Utility.GetChampionshipTitle(info.field_type));
        number.text = info.player_num.ToString();
        GameObjectUtility.ThaiTextFont(fee);
        GameObjectUtility.ThaiTextFont(signup);
        GameObjectUtility.ThaiTextFont(beginTime);
        beginTime.text = LocalizeString.LocalizeStringKey("championship_start_time") + LocalizeTime.TimeFormatHM(info.start_time);
        fee.text = LocalizeString.LocalizeStringKey("championship_money") + NumberFormatter.ValueToStringAddCommaMoney(info.fee);

        UpdateFastImage();

        //通过余数确认背景图片 
        ButtonTextColor btnTextColor = buttonBg.GetComponent<ButtonTextColor>();

        // e.g. index 6 gives 6 % 4 = 2, the third background and a light blue enabled text color;
        // the disabled color is the same grey in all four cases.
        switch (index % 4)
        {
            case 0:
                GameObjectUtility.LoadImgTextures(bg, "championship_bg1", "competition", this);
                GameObjectUtility.LoadImgTextures(buttonBg, "championship_bg_button_1", "competition", this);
                btnTextColor.normal = new Color(203.0f / 255.0f, 170.0f / 255.0f, 250.0f / 255.0f);
                btnTextColor.disable = new Color(158.0f / 255.0f, 158.0f / 255.0f, 158.0f / 255.0f);
                break;
            case 1:
                GameObjectUtility.LoadImgTextures(bg, "championship_bg2", "competition", this);
                GameObjectUtility.LoadImgTextures(buttonBg, "championship_bg_button_2", "competition", this);
                btnTextColor.normal = new Color(254.0f / 255.0f, 220.0f / 255.0f, 173.0f / 255.0f);
                btnTextColor.disable = new Color(158.0f / 255.0f, 158.0f / 255.0f, 158.0f / 255.0f);
                break;
            case 2:
                GameObjectUtility.LoadImgTextures(bg, "championship_bg3", "competition", this);
                GameObjectUtility.LoadImgTextures(buttonBg, "championship_bg_button_3", "competition", this);
                btnTextColor.normal = new Color(170.0f / 255.0f, 198.0f / 255.0f, 1.0f);
                btnTextColor.disable = new Color(158.0f / 255.0f, 158.0f / 255.0f, 158.0f / 255.0f);
                break;
            case 3:
                GameObjectUtility.LoadImgTextures(bg, "championship_bg4", "competition", this);
                GameObjectUtility.LoadImgTextures(buttonBg, "championship_bg_button_4", "competition", this);
                btnTextColor.normal = new Color(213.0f / 255.0f, 244.0f / 255.0f, 254.0f / 255.0f);
                btnTextColor.disable = new Color(158.0f / 255.0f, 158.0f / 255.0f, 158.0f / 255.0f);
                break;
        }

        // e.g. start_time 1000 minus tm 400 leaves 600, which keeps a registered player's button
        // disabled until it drops to 300.
        countDownTime = info.start_time - Singleton<ChampionshipManager>.Instance.dailyChampionship.tm;

        // Drawn once right away so the row does not show empty digits for the first second.
        UpdateCountDown();

        // The timer runs down from countDownTime to 0 for this object and calls
        // CountDownEndCallback at the end; UpdateCountDown reads the remaining time back from the
        // CountDownTimer component on this object when one is present.
        Timer.CountDown(CountDownType.invertedOrder, countDownTime, 0, System.DateTime.Now.Ticks, this.gameObject, CountDownEndCallback);

        Log.PrintLog("ChampionshipCellView Start");
    }

    // Update is called once per frame
    void Update()
    {
        if (perSecond < 1.0f)
        {
            perSecond += Time.deltaTime;
        }
        else
        {
            perSecond = 0;

            UpdateCountDown();
        }
    }


    public void ClickButton()
    {
        if (info == null)
        {
            return;
        }

        // Same thresholds as UpdateCountDown: a registered player enters only when 3 < time left
        // <= 300, e.g. 120 enters, while 301 or 2 does nothing; an unregistered player can sign up
        // with 10 or more left.
        if (info.isRegisted)
        {
            if (countDownTime > 300)
            {
            }
            else if (countDownTime > 3)
            {
                // 进入比赛
                Singleton<ChampionshipManager>.Instance.championshipType = info.field_type;
                Singleton<RoomManager>.Instance.EnterRoomDelaySidown(Config.RoomType.kRoomTypeChampionship, info.field_id);
            }
        }
        else
        {
            if (countDownTime >= 10f)
            {
                // 报名
                ChampionshipPopupInfo popInfo = new ChampionshipPopupInfo(this.gameObject, info);
                // The popup carries this row's object and its info; ShowChampionshipSignupView
                // receives both back and hands them to the signup view.
                popInfo.type = PopupType.ChampionshipSignupView;
                Singleton<PopupsManager>.Instance.Add(popInfo);
            }
        }
    }

    public static void ShowChampionshipSignupView(PopupInfo info)
    {
        ChampionshipPopupInfo cinfo = (ChampionshipPopupInfo)info;
        // Loads the ChampionshipSignupView prefab from the competition bundle through a callback;
        // nothing is shown if the requester, the popup data or the loaded object is missing.
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("ChampionshipSignupView", "competition", (requester) =>
        {
            if (requester != null)
            {
                if (cinfo.userData != null && cinfo.championshipInfo != null)
                {
                    Object obj = requester.GetObject("ChampionshipSignupView");
                    if (obj != null)
                    {
                        GameObject gameObj = GameObject.Instantiate(obj) as GameObject;
                        gameObj.GetComponent<ChampionshipSignupView>().info = cinfo.championshipInfo;
                        gameObj.GetComponent<ChampionshipSignupView>().championshipCellView = cinfo.userData;

                        // The instance is registered with the popup manager together with the
                        // original popup info.
                        Singleton<PopupsManager>.Instance.Add(gameObj, info);
                    }
                }
            }
        });
    }

    #region UI

    void UpdateCountDown()
    {
        // Without a CountDownTimer the last computed countDownTime is kept and redrawn.
        CountDownTimer timer = this.gameObject.GetComponent<CountDownTimer>();
        if (timer != null)
        {
            countDownTime = timer.CurrentTime;
        }

        string[] ss = Timer.GetCountDownTime(countDownTime);
        // Each of the six Text slots gets one part, so a result of any other length leaves the
        // digits as they were.
        if (ss.Length == 6)
        {
            countdown1.text = ss[0];
            countdown2.text = ss[1];
            countdown3.text = ss[2];
            countdown4.text = ss[3];
            countdown5.text = ss[4];
            countdown6.text = ss[5];
        }

        if (info == null)
        {
            return;
        }

        if (info.isRegisted)
        {
            // Above 300 the label shows join2 and the button is disabled; from 300 down to just
            // above 3 it shows join3 and can be pressed; at 3 or less it keeps join3 but is
            // disabled.
            if (countDownTime > 300)
            {
                signup.text = LocalizeString.LocalizeStringKey("championship_join2");
                buttonBg.GetComponent<Button>().interactable = false;
            }
            else if (countDownTime > 3)
            {
                // 进入比赛
                signup.text = LocalizeString.LocalizeStringKey("championship_join3");
                buttonBg.GetComponent<Button>().interactable = true;
            }
            else
            {
                signup.text = LocalizeString.LocalizeStringKey("championship_join3");
                buttonBg.GetComponent<Button>().interactable = false;
            }
        }
        else
        {
            signup.text = LocalizeString.LocalizeStringKey("championship_join");
            // Signup closes below 10, e.g. 9.5 left disables the button.
            if (countDownTime >= 10f)
            {
                buttonBg.GetComponent<Button>().interactable = true;
            }
            else
            {
                buttonBg.GetComponent<Button>().interactable = false;
            }
        }
    }


    /// <summary>
    /// Runs when the timer reaches zero: the row is redrawn with the final time, then
    /// ChampionshipList(1) is requested from the manager.
    /// </summary>
    void CountDownEndCallback()
    {
        this.UpdateCountDown();
        Singleton<ChampionshipManager>.Instance.ChampionshipList(1);
    }


    #endregion


    #region EVENTS
    void UpdateFastImage()
    {
        // fastImage is only switched on here; when no extra data exists for this field_id or
        // fast_flag is not 1, it keeps whatever state it already had.
        ChampionshipExtraDataList.ChampionshipExtraData extraData = Singleton<ChampionshipManager>.Instance.GetChampionshipExtraData(info.field_id);
        if (extraData != null && extraData.fast_flag == 1)
        {
            fastImage.SetActive(true);
        }
    }

    #endregion
}
