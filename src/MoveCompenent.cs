/*
 * Scrolls one text strip sideways, sized to its text. Speed, gap and the start and end limits are
 * statics set by MoveTextManager and shared by every strip. Each fixed step measures the strip's
 * right edge as its x plus its text width. When that edge passes startNode, StartPlayEvent fires
 * so the next strip can begin; when it passes endNode, FinishPlayEvent fires so this strip can be
 * recycled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveCompenent : MonoBehaviour
{
    [SerializeField]
    private Text contextTxt;
    [SerializeField]
    private RectTransform trans;
    public static float speed;
    public static float distance;
    public static float endNode;//结束点，即是起点X的限制
    public static float startNode;//开始点，即是终点X的限制
    public System.Action<MoveCompenent> FinishPlayEvent;
    public System.Action StartPlayEvent;
    private float pos;
    private float textLength;
    // Use this for initialization
    void Start()
    {
        if (!contextTxt || !trans)
        {
            Debug.LogWarning(string.Concat("obj null,contextTxt:contextTxt,trans:", trans));
        }
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // e.g. a strip 300 wide placed at x 600 with startNode 600 fires StartPlayEvent once x
        // drops below 300; each handler is cleared after firing so it runs once, and the strip
        // does not move on that step.
        pos = trans.anchoredPosition3D.x + textLength;
        if (this.StartPlayEvent != null && pos < MoveCompenent.startNode)
        {
            this.StartPlayEvent();
            this.StartPlayEvent = null;
        }
        else if (this.FinishPlayEvent != null && pos < MoveCompenent.endNode)
        {
            this.FinishPlayEvent(this);
            this.FinishPlayEvent = null;
        }
        else
        {
            this.Move();
        }
    }

    /// <summary>
    /// 刷新text，字幕播完时，回收后重复利用的时候调用
    /// </summary>
    public void FreshText(string text)
    {
        contextTxt.text = text;
        // preferredWidth is the width the text needs, so the strip is exactly as wide as its text.
        this.textLength = contextTxt.preferredWidth;//获取返回所有字符输出适合的RectTransform大小，即背景条的大小
        trans.sizeDelta = new Vector2(this.textLength, trans.sizeDelta.y);
    }

    public void FreshPos(bool isFirst)
    {
        if (isFirst)
        {
            trans.anchoredPosition3D = new Vector3(MoveCompenent.startNode, 0, 0);
        }
        else
        {
            // Later strips start distance beyond startNode, leaving that gap behind the strip that
            // just fully entered.
            trans.anchoredPosition3D = new Vector3(MoveCompenent.startNode + MoveCompenent.distance, 0, 0);
        }
    }

    /// <summary>
    /// 移动
    /// </summary>
    private void Move()
    {
        trans.anchoredPosition3D = trans.anchoredPosition3D + new Vector3(Time.deltaTime * MoveCompenent.speed, 0, 0);
    }

    void OnDestroy()
    {
        this.FinishPlayEvent = null;
        this.StartPlayEvent = null;
    }
}
