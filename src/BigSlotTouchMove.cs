/*
 * Drives a lever handle that a single touch drags up and down between 220 and -99. Releasing it
 * tweens it back to originPos, and a release low enough counts as a pull that fires FinishHandle.
 * Dragging is ignored while auto play, free play or a tween is active, or while the lever is
 * disabled. Every frame, Return turns the handle height into the fill of bars[1] above the middle
 * value and bars[3] below it.
 */
using UnityEngine;
using UnityEngine.UI;
public sealed class BigSlotTouchMove : TouchMoveBase {
    /// <summary>
    /// 小麥的長度
    /// </summary>
    public Image[] bars;
    /// <summary>
    /// Index 0 is the span from middle to max and index 1 from min to middle; both are filled in
    /// Start and used by Return.
    /// </summary>
    public float[] barsLength;
    /// <summary>
    /// 手柄可用
    /// </summary>
    [HideInInspector]
    public bool isRokerEnable;
    /// <summary>
    /// 自動開_十次
    /// </summary>
    [HideInInspector]
    public bool isAutoTen;
    /// <summary>
    /// 自動開_一次
    /// </summary>
    [HideInInspector]
    public bool isAutoOnce;
    /// <summary>
    /// 免費遊戲
    /// </summary>
    [HideInInspector]
    public bool isFree;
    /// <summary>
    /// 滾動條識別最高值
    /// </summary>
    public float sliderUpValue;
    /// <summary>
    /// 滾動條識別最低值
    /// </summary>
    public float sliderDownValue;
    float xPos;

    void Start() {
        maxValue = 220;
        minValue = -99;
        middleValue = 38;
        xPos = gameObject.GetComponent<RectTransform>().anchoredPosition3D.x;
        // 220 - 38 = 182 and 38 - (-99) = 137.
        barsLength[0] = maxValue - middleValue;
        barsLength[1] = middleValue - minValue;
        InitPos();
        isRokerEnable = true;
    }

    protected override void Ondrag(GameObject obj) {
        if (isAutoTen || isFree || !isRokerEnable || isAutoOnce || isItween) return;
        // The first frame of a touch only records the start point; later frames move the handle by
        // the change in y since the previous frame.
        if (Input.touchCount == 1) {
            if (!press) {
                press = true;
                startFingerPos = Input.touches[0].position;
            } else {
                yMoveDistance = Input.touches[0].position.y - startFingerPos.y;
                //容错调整   有些手机会出现得不到downposition
                if (yMoveDistance > 100) return;
                startFingerPos = Input.touches[0].position;
                float newY = obj.GetComponent<RectTransform>().anchoredPosition3D.y + yMoveDistance;

                // At either end the handle snaps to the limit with x reset to the stored xPos.
                if (newY >= maxValue) {
                    obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(xPos, maxValue, 0);
                } else if (newY < maxValue && newY > minValue) {
                    obj.GetComponent<RectTransform>().anchoredPosition3D += new Vector3(0, yMoveDistance, 0);
                } else if (newY <= minValue) {
                    obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(xPos, minValue, 0);
                }
            }
        }
    }

    protected override void Ondragoff(GameObject obj) {
        press = false;
        isReset = true;

        // A handle released exactly at maxValue gets no tween and stays there.
        if (obj.GetComponent<RectTransform>().anchoredPosition3D.y != maxValue) {
            // minValue + 220 = 121. A release at y ≤ 121 counts as a pull: FinishHandle runs and a
            // one-second tween ends in FinishReturn. Between 121 and 220, a half-second tween ends
            // in Reset.
            if (obj.GetComponent<RectTransform>().anchoredPosition3D.y <= minValue + 220) {
                isItween = true;
                if (FinishHandle != null) {
                    FinishHandle();
                }
                iTween.MoveTo(obj, iTween.Hash("position", originPos, "time", 1f, "oncomplete", "FinishReturn", "islocal", false));
            } else {
                isItween = true;
                iTween.MoveTo(obj, iTween.Hash("position", originPos, "time", 0.5f, "oncomplete", "Reset", "islocal", false));
            }
        }
    }

    /// <summary>
    /// Called by name as the iTween oncomplete; clearing isItween lets dragging resume.
    /// </summary>
    void Reset() {
        isItween = false;
    }

    protected override void OnExit(GameObject obj) {

    }

    /// <summary>
    /// For y = 129, bars[1] fills (129 - 38) / 182 = 0.5. For y = -30, bars[3] fills 1 - (-30 + 99)
    /// / 137 ≈ 0.50, so it grows as the handle goes down. Needs at least four bars.
    /// </summary>
    void Return() {
        float sliderValue = gameObject.GetComponent<RectTransform>().anchoredPosition3D.y;
        if (sliderValue >= maxValue) {
            bars[1].fillAmount = 1.0f;
        } else if (sliderValue < maxValue && sliderValue >= middleValue) {
            bars[1].enabled = true;
            bars[3].fillAmount = 0;
            bars[3].enabled = false;
            float fillAmount = (gameObject.GetComponent<RectTransform>().anchoredPosition3D.y - middleValue) / barsLength[0];
            bars[1].fillAmount = fillAmount;
        } else if (sliderValue < middleValue && sliderValue >= minValue) {
            bars[1].enabled = false;
            bars[3].enabled = true;
            float fillAmount = 1.0f - (gameObject.GetComponent<RectTransform>().anchoredPosition3D.y - minValue) / barsLength[1];
            bars[3].fillAmount = fillAmount;
        }

    }

    void Update() {
        Return();
    }
}
