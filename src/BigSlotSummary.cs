/*
 * Shows the result panel after a slot round. SetValue stores the free-spin count text, the win
 * amount and a background object. Init reads those stored values to fill localized texts, so they
 * only take effect if SetValue runs before Init. A zero amount gives a no-win layout with the
 * wheat images hidden; otherwise a localized win sentence is split across four texts. UpDate keeps
 * the wheat images on either side of the award text, and both buttons close the panel through
 * OKOnClick.
 */
using UnityEngine;
using UnityEngine.UI;

public class BigSlotSummary : BaseView {
    /// <summary>
    /// 獲得免費遊戲呆滯次數
    /// </summary>
    Text totalFreeNumTxt;
    /// <summary>
    /// 祝賀用詞
    /// </summary>
    Text congratulationText;
    /// <summary>
    /// 金幣文本
    /// </summary>
    Text moneyText;
    /// <summary>
    /// 中獎獎勵_文本
    /// </summary>
    Text aWardTxt;
    /// <summary>
    /// 貨幣類型_文本
    /// </summary>
    Text moneyTypeTxt;
    /// <summary>
    /// 按鈕_確定
    /// </summary>
    Button okBtn;
    /// <summary>
    /// 按鈕_關閉界面
    /// </summary>
    Button close;
    /// <summary>
    /// 底部背景燈
    /// </summary>
    GameObject bg;
    /// <summary>
    /// Free-spin count, inserted into the localized free-spins format at the end of Init.
    /// </summary>
    string totalNum;
    /// <summary>
    /// Win amount; zero selects the no-win branch in Init.
    /// </summary>
    uint value;
    /// <summary>
    /// 左邊麥子
    /// </summary>
    RectTransform leftImage;
    /// <summary>
    /// 右邊麥子
    /// </summary>
    RectTransform rightImage;
    /// <summary>
    /// 獎勵_文本
    /// </summary>
    RectTransform awardRectTransform;

    /// <summary>
    /// Places each wheat image 31 units past half the award text width, then keeps it outside ±171.
    /// For example, width 200 gives -(100+31) = -131, which is still ≥ -171, so it becomes -172;
    /// width 400 gives -231, which stays. Once an image sits beyond ±171, the outer check skips it
    /// on later frames.
    /// </summary>
    protected override void UpDate() {
        //矯正位置
        float awardWidth = awardRectTransform.rect.width;
        if (leftImage.anchoredPosition.x >= -171 && leftImage != null) {
            leftImage.anchoredPosition = new Vector2(-(awardWidth / 2 + 31), leftImage.anchoredPosition.y);
            if (leftImage.anchoredPosition.x >= -171) {
                leftImage.anchoredPosition = new Vector2(-172, leftImage.anchoredPosition.y);
            }
        }
        if (rightImage.anchoredPosition.x <= 171 && rightImage != null) {
            rightImage.anchoredPosition = new Vector2(awardWidth / 2 + 31, rightImage.anchoredPosition.y);
            if (rightImage.anchoredPosition.x <= 171) {
                rightImage.anchoredPosition = new Vector2(172, rightImage.anchoredPosition.y);
            }
        }
    }

    protected override void Init() {
        // The indexes depend on the order of the Text children in the hierarchy, so reordering
        // children changes which field gets which text.
        Text[] texts = GetComponentsInChildren<Text>();
        totalFreeNumTxt = texts[0];
        congratulationText = texts[1];
        moneyText = texts[2];
        aWardTxt = texts[3];
        moneyTypeTxt = texts[4];
        awardRectTransform = aWardTxt.transform.GetComponent<RectTransform>();
        leftImage = transform.FindChild("MoneyText/WheatLeft").GetComponent<RectTransform>();
        rightImage = transform.FindChild("MoneyText/WheatRight").GetComponent<RectTransform>();
        // No-win layout: the message moves to y 0, the free-spin text moves to y 70, and both
        // wheat images are hidden.
        if (value == 0) {
            congratulationText.ThaiTextFont();
            congratulationText.text = LocalizeString.LocalizeStringKey("hall_slot_machine_unWin");
            //祝賀用語
            RectTransform unWinTxt = congratulationText.gameObject.GetComponent<RectTransform>();
            unWinTxt.anchoredPosition = new Vector2(unWinTxt.anchoredPosition.x, 0);
            //剩餘免費次數
            RectTransform total = totalFreeNumTxt.gameObject.GetComponent<RectTransform>();
            total.anchoredPosition = new Vector2(total.anchoredPosition.x, 70);

            leftImage.gameObject.SetActive(false);
            rightImage.gameObject.SetActive(false);
        } else {
            try {
                congratulationText.ThaiTextFont();
                moneyText.ThaiTextFont();
                moneyTypeTxt.ThaiTextFont();
                string winText = LocalizeString.LocalizeStringKey("hall_slot_machine_win_chip01");
                // Text before the first space goes to the congratulation text, and the rest is
                // split around the "{0}" placeholder. For "Great you won {0} coins", rest is "you
                // won {0} coins" and valueIndex is 8, so moneyText gets "you won ", the amount
                // goes to aWardTxt and moneyTypeTxt gets " coins". A missing space or placeholder
                // gives index -1, Substring throws, and the catch logs it.
                int spaceIndex = winText.IndexOf(" ");
                congratulationText.text = winText.Substring(0, spaceIndex);
                string rest = winText.Substring(spaceIndex + 1);
                int valueIndex = rest.IndexOf("{0}");
                // With the placeholder at the start, moneyText keeps whatever text it already had.
                if (valueIndex != 0) {
                    moneyText.text = rest.Substring(0, valueIndex);
                }
                aWardTxt.text = NumberFormatter.ValueToStringAddCommaMoney(value, true);
                //消除雙語導致的最後的空格
                if (rest.Length > valueIndex + 3) {
                    moneyTypeTxt.text = rest.Substring(valueIndex + 3);
                }
            } catch {
                Log.PrintLog("翻译文本错误");
            }
        }
        //按鈕OK
        okBtn = transform.FindChild("Sure").GetComponent<Button>();
        // OK and Close share one handler, so both close the panel the same way.
        okBtn.onClick.AddListener(OKOnClick);
        close = transform.FindChild("Close").GetComponent<Button>();
        close.onClick.AddListener(OKOnClick);
        okBtn.GetComponentInChildren<Text>().ThaiTextFont();
        okBtn.GetComponentInChildren<Text>().text = LocalizeString.LocalizeStringKey("OK");
        totalFreeNumTxt.text = string.Format(LocalizeString.LocalizeStringKey("hall_slot_machine_free_spins03"), totalNum);
        totalFreeNumTxt.ThaiTextFont();
    }

    public void SetValue(string totalNum, uint value, GameObject bg) {
        this.totalNum = totalNum;
        this.value = value;
        this.bg = bg;
    }

    /// <summary>
    /// Sets the manager singleton's fly-money flag, hides the background passed to SetValue if
    /// there is one, then destroys this panel.
    /// </summary>
    void OKOnClick() {
        Singleton<BigSlotManage>.Instance.isShowFlyMoney = true;
        if (bg != null) {
            bg.SetActive(false);
        }
        Destroy(gameObject);
    }
}
