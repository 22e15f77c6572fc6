/*
 * Resizes a Text to fit its content within min/max bounds and sizes a background RectTransform to
 * match. Optionally, it parents the text under that background and places the pair at a fixed
 * position. SetTxt is the entry point: it assigns the string, then runs FitText, FitImg and, if
 * isLimitPos is set, SetPos, in that order, since each step reads what the previous one set. Awake
 * must have run first, because txt and textTrans are cached there.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class TextFit : MonoBehaviour 
{
    public TextAnchor anchor; 
    

    public RectTransform imgTrans;
    private RectTransform textTrans;
    private Text txt;
    public string context;

    /// <summary>
    /// When set, wrapped text is clamped to maxHeight. Otherwise the height grows with the content.
    /// </summary>
    public bool isLimitHeight;//：用于设置文本是否设置最大高度

    public float maxHeight;//: maximum height of text
    public float maxWidth;//: maximum length of text
    public float minHeight;//: minimum height of text
    public float minWidth;//: minimum length of text

    public bool isLimitPos;//：用于设置是否有偏移
    public Vector3 targetPos;//： 目标位置

    void Awake()
    {
        txt = transform.GetComponent<Text>();
        textTrans = transform.GetComponent<RectTransform>();
    }

    /// <summary>
    /// Maps the anchor setting to a pivot: x is 0 for left, 0.5 for center and 1 for right; y is 0
    /// for lower and 1 for upper. For example, UpperLeft gives (0, 1), so targetPos places the
    /// background's top-left corner.
    /// </summary>
    Vector2 FitAnchor()
    {
        Vector2 v = new Vector2(0.5f, 0.5f);
        switch (this.anchor)
        {
            case TextAnchor.LowerCenter:
                v = new Vector2(0.5f, 0);
                break;
            case TextAnchor.LowerLeft:
                v = new Vector2(0f, 0);
                break;
            case TextAnchor.LowerRight:
                v = new Vector2(1, 0);
                break;
            case TextAnchor.MiddleCenter:
                v = new Vector2(0.5f, 0.5f);
                break;
            case TextAnchor.MiddleLeft:
                v = new Vector2(0f, 0.5f);
                break;
            case TextAnchor.MiddleRight:
                v = new Vector2(1, 0.5f);
                break;
            case TextAnchor.UpperCenter:
                v = new Vector2(0.5f, 1);
                break;
            case TextAnchor.UpperLeft:
                v = new Vector2(0f, 1);
                break;
            case TextAnchor.UpperRight:
                v = new Vector2(1, 1);
                break;
            default:
                break;
        }

        return v;
    }

    /// <summary>
    /// Copies the text's position and size to the background. Above 220 units of width it adds 40
    /// units of horizontal padding; for example, text 300 wide gets a background 340 wide.
    /// </summary>
    void FitImg()
    {
        //fit the size of image
        imgTrans.anchoredPosition3D = textTrans.anchoredPosition3D;//& image have the same anchorPoint

        float w = textTrans.sizeDelta.x;
        float h = textTrans.sizeDelta.y;

        if (w > 220f)
        {
            imgTrans.sizeDelta = new Vector2(w + 40f, h);
        }
        else
        {
            imgTrans.sizeDelta = new Vector2(w, h);
        }


    }

    /// <summary>
    /// Measures the unwrapped preferred width, since SetTxt sets Overflow first. Widths under 220
    /// get the minimum size regardless of minWidth. Widths from minWidth to maxWidth keep their
    /// width at minHeight. Anything wider wraps at maxWidth.
    /// </summary>
    void FitText() //fit the size of text
    {
        float w = txt.preferredWidth;
        float h = txt.preferredHeight;

        if (w < 220f)
        {
            textTrans.sizeDelta = new Vector2(minWidth, minHeight);
        }
        else if (w >= minWidth && w <= maxWidth)
        {
            textTrans.sizeDelta = new Vector2(w, minHeight);
        }
        else if (w > maxWidth)
        {
            // Wrapping is turned on and the width set to maxWidth before preferredHeight is read
            // again, so the new height reflects the wrapped lines. For example, with maxWidth 400,
            // a measured height of 90, isLimitHeight on and maxHeight 80, the size is 400 × 80;
            // with isLimitHeight off it is 400 × 90.5.
            txt.horizontalOverflow = HorizontalWrapMode.Wrap; 
            textTrans.sizeDelta = new Vector2(maxWidth, minHeight);
            h = txt.preferredHeight;
            if (h < minHeight)
            {
                textTrans.sizeDelta = new Vector2(maxWidth, minHeight);
            }
            else if(this.isLimitHeight)
            {
                if(h > maxHeight)
                {
                    textTrans.sizeDelta = new Vector2(maxWidth, maxHeight);
                }
                else
                {
                    textTrans.sizeDelta = new Vector2(maxWidth, h + 10f);
                }
            }
            else
            {
                textTrans.sizeDelta = new Vector2(maxWidth, h + 0.5f);
            }

        }

    }

    /// <summary>
    /// After reparenting, the text moves with the background. Setting the pivot before the position
    /// makes targetPos refer to the chosen anchor corner.
    /// </summary>
    void SetPos() //offsetPos
    {
        this.textTrans.transform.parent = this.imgTrans.transform;

        this.imgTrans.pivot = FitAnchor();
        this.imgTrans.anchoredPosition3D = targetPos;
    }

    /// <summary>
    /// Overflow is reset on every call so FitText measures the single-line width, even after an
    /// earlier call switched the text to Wrap.
    /// </summary>
    public void SetTxt(string value)
    {
        GameObjectUtility.ThaiTextFont(txt, null);
        txt.horizontalOverflow = HorizontalWrapMode.Overflow;
        txt.text = value;
        FitText();
        FitImg();
        if(this.isLimitPos)
        {
            SetPos();
        }
    }

}
