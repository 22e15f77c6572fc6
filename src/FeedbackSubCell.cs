/*
 * Fills one reply line with its content and formatted time, then sets both the text and the
 * sub-cell's own height to the text's preferred height, which FeedbackCell reads when stacking
 * sub-cells.
 */
using UnityEngine;
using UnityEngine.UI;

public class FeedbackSubCell : BaseView
{
    public Text contentText;

    public void Refresh(FeedbackData.SubDataInfo sInfo)
    {
        GameObjectUtility.ThaiTextFont(contentText);
        contentText.text = sInfo.content + " ( " + LocalizeTime.TimeFormatYMDHM(System.Convert.ToInt64(sInfo.dealtime)) + " )";
        float contentHeight = contentText.preferredHeight;
        contentText.GetComponent<RectTransform>().sizeDelta = new Vector2(contentText.GetComponent<RectTransform>().sizeDelta.x, contentHeight);
        this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(this.gameObject.GetComponent<RectTransform>().sizeDelta.x, contentHeight);
    }
}
