/*
 * Shows one challenge card. Start localizes the labels and, when both info and the manager's
 * challenge data exist, draws a sample five-card hand for the poker type. It also sets either the
 * completed state or the time-left state, adds a 1-based number when there are several challenges,
 * builds the description and prize, and starts a countdown to endTime. Update then refreshes the
 * three countdown texts about once a second from the CountDownTimer component.
 */
using UnityEngine;
using UnityEngine.UI;
using Model;

public class ChallengeFourKing : MonoBehaviour
{
    public const string assetName = "ChallengeFourKing";

    /// <summary>
    /// Indices used: values[0] is the times count, [1] the poker type, [2] the amount and [3] the
    /// prize. A prize above 0 also means completed.
    /// </summary>
    public ChallengeData.ChallengeInfo info;
    public int index;

    public GameObject number;
    public Text prizeValue;
    public Text desc;

    public Image[] numberImage;
    public Image[] colorImage;
    public Sprite[] numberTexture;
    public Sprite[] colorTexture;

    public Text countdown1;
    public Text countdown2;
    public Text countdown3;
    /// <summary>
    /// Seconds accumulated since the last countdown text refresh.
    /// </summary>
    private float perSecond = 0f;
    private float countDownTime = 0f;

    void Start()
    {
        SetLocalizationText();

        // Labels are localized even when info is missing; the rest is skipped.
        if (info == null)
        {
            return;
        }

        ChallengeData data = Singleton<ChallengeManager>.Instance.challengeData;

        if (data == null)
        {
            return;
        }

        UpdatePokerType();

        // A prize above 0 shows "Competed"; otherwise the time-left and times objects are shown.
        if (info.values[3] > 0)
        {
            transform.FindChild("Competed").gameObject.SetActive(true);
        }
        else
        {
            transform.FindChild("TimeLeft").gameObject.SetActive(true);
            transform.FindChild("Times").gameObject.SetActive(true);
        }

        if (data.infos.Count > 1)
        {
            number.SetActive(true);
            // Shown 1-based, so index 0 displays "1".
            number.transform.FindChild("Text").GetComponent<Text>().text = (index + 1) + "";
        }
        else
        {
            number.SetActive(false);
        }

        string cardType = Utility.CardTypeName((Config.PokerType)info.values[1]);
        uint times = info.values[0];
        uint amount = info.values[2];


        string description = string.Format(LocalizeString.LocalizeStringKey("challenge_rules"), cardType, times);
        // An amount above 1 adds a clause with the formatted amount; 0 or 1 adds the fixed
        // challenge_rules_2 text instead.
        if (amount > 1)
        {
            description += " " + string.Format(LocalizeString.LocalizeStringKey("challenge_rules_1"), NumberFormatter.ValueToStringAddCommaMoney(amount, true));
        }
        else
        {
            description += " " + LocalizeString.LocalizeStringKey("challenge_rules_2");
        }
        desc.text = description;

        if (info.values[3] > 0)
        {
            prizeValue.text = NumberFormatter.ValueToStringAddCommaMoney(info.values[3], true);
        }
        else
        {
            transform.FindChild("Prizes").gameObject.SetActive(false);
        }

        // A countdown starts only when endTime is later than the server's sysTime, e.g. endTime
        // 5000 and sysTime 4400 give 600. The manager's deviceTime is passed to the timer.
        if (info.endTime > data.sysTime)
        {
            countDownTime = info.endTime - data.sysTime;

            if (countDownTime > 0)
            {
                Timer.CountDown(CountDownType.invertedOrder, countDownTime, 0f, Singleton<ChallengeManager>.Instance.deviceTime, gameObject, CountDownEndCallback);
            }
        }
    }

    void Update()
    {
        // Frame time accumulates until a full second passes. The counter then resets to 0 instead
        // of subtracting, so any extra time beyond one second is dropped.
        if (perSecond < 1)
        {
            perSecond += Time.deltaTime;
            return;
        }
        else
        {
            perSecond = 0;
            UpdateCountDown();
        }
    }

    void UpdatePokerType()
    {
        // Each case passes five 1-based card values and five 1-based suit values. They index
        // numberTexture and colorTexture minus one, so 1 selects element 0. Poker types not listed
        // draw nothing.
        Config.PokerType pokerType = (Config.PokerType)info.values[1];

        switch (pokerType)
        {
            case Config.PokerType.kPokerTypeRoyalFlush:
                UpdatePoker(new byte[] { 1, 2, 3, 4, 5 }, new byte[] { 1, 1, 1, 1, 1 });
                break;
            case Config.PokerType.kPokerTypeStraightFlush:
                UpdatePoker(new byte[] { 2, 3, 4, 5, 6 }, new byte[] { 1, 1, 1, 1, 1 });
                break;
            case Config.PokerType.kPokerTypeFourOfKind:
                UpdatePoker(new byte[] { 1, 7, 1, 7, 2 }, new byte[] { 1, 2, 3, 4, 1 });
                break;
            case Config.PokerType.kPokerTypeFullHouse:
                UpdatePoker(new byte[] { 1, 7, 1, 2, 2 }, new byte[] { 1, 2, 3, 3, 1 });
                break;
            case Config.PokerType.kPokerTypeFlush:
                UpdatePoker(new byte[] { 1, 2, 3, 5, 6 }, new byte[] { 1, 1, 1, 1, 1 });
                break;
            case Config.PokerType.kPokerTypeStraight:
                UpdatePoker(new byte[] { 1, 2, 3, 4, 5 }, new byte[] { 1, 3, 1, 3, 1 });
                break;
            case Config.PokerType.kPokerTypeThreeOfKind:
                UpdatePoker(new byte[] { 1, 7, 1, 2, 3 }, new byte[] { 1, 2, 3, 3, 1 });
                break;
            case Config.PokerType.kPokerTypeTwoPair:
                UpdatePoker(new byte[] { 1, 1, 2, 2, 3 }, new byte[] { 1, 3, 1, 3, 1 });
                break;
            case Config.PokerType.kPokerTypeOnePair:
                UpdatePoker(new byte[] { 1, 1, 2, 3, 4 }, new byte[] { 1, 3, 1, 3, 1 });
                break;
            default:
                break;
        }
    }

    void UpdatePoker(byte[] pokerNumbers, byte[] pokerColors)
    {
        // The loops run over the image arrays, so more than five images would read past the
        // five-entry arrays.
        for (int i = 0; i < numberImage.Length; i++)
        {
            numberImage[i].sprite = numberTexture[pokerNumbers[i] - 1];
        }

        for (int j = 0; j < colorImage.Length; j++)
        {
            colorImage[j].sprite = colorTexture[pokerColors[j] - 1];
        }
    }

    void UpdateCountDown()
    {
        // Reads the remaining time from the timer component; without it the display shows zero.
        CountDownTimer countDownTimer = gameObject.GetComponent<CountDownTimer>();

        if (countDownTimer != null)
        {
            countDownTime = countDownTimer.CurrentTime;
        }
        else
        {
            countDownTime = 0;
        }

        string[] countDownTime3 = Timer.GetCountDownTime3String(countDownTime);

        // Texts change only when the helper returns exactly three parts.
        if (countDownTime3.Length == 3)
        {
            countdown1.text = countDownTime3[0];
            countdown2.text = countDownTime3[1];
            countdown3.text = countDownTime3[2];
        }
    }

    void CountDownEndCallback()
    {
    }

    /// <summary>
    /// The Thai font helper runs before the localized text is placed into the same Text objects.
    /// </summary>
    void SetLocalizationText()
    {
        GameObjectUtility.ThaiTextFont(transform.FindChild("TimeLeft").GetComponent<Text>(), null);
        GameObjectUtility.ThaiTextFont(transform.FindChild("Prizes/PrizeTitle").GetComponent<Text>(), null);

        GameObjectUtility.ReplaceTextContent(gameObject, "TimeLeft", LocalizeString.LocalizeStringKey("challenge_time_left"));
        GameObjectUtility.ReplaceTextContent(gameObject, "Prizes/PrizeTitle", LocalizeString.LocalizeStringKey("challenge_prize_received"));
        GameObjectUtility.ReplaceTextContent(gameObject, "Competed/Text", LocalizeString.LocalizeStringKey("challenge_competed"));
    }
}
