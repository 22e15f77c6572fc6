/*
 * Shows a floating chip-change label that rises and then destroys itself. ReduceEmojiChips shows
 * what an expression costs, using the same rule ExpressionController checks, while RefreshText
 * shows a signed amount for any chip change. Both end in AddMoveEffect.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeductChips : MonoBehaviour
{
    bool isEmojiReduce;
    bool isMe;
    float time = 2.5f;
    void Start()
    {

    }
    /// <summary>
    /// 大厅表情扣费展示
    /// </summary>
    public void ReduceEmojiChips()
    {
        // Rooms at or above kRoomTypeGoldHigh show a fixed 200, and lower rooms show the current
        // small blind.
        if (Singleton<RoomManager>.Instance.roomType >= Config.RoomType.kRoomTypeGoldHigh)
        {
            gameObject.GetComponent<Text>().text = "-" + NumberFormatter.ValueToStringIntKMB(200, true);
        }
        else
        {
            gameObject.GetComponent<Text>().text = "-" + NumberFormatter.ValueToStringIntKMB(Singleton<RoomDataCenter>.Instance.blind.smallBlind, true);
        }
        isEmojiReduce = true;
        AddMoveEffect();
    }

    /// <summary>
    /// 刷新扣费
    /// </summary>
    /// <param name="chips">扣费筹码量</param>
    /// <param name="isReduce">是否扣除</param>
    /// <param name="isMe">是否是自己扣费</param>
    public void RefreshText(uint chips, bool isReduce, bool isMe)
    {
        this.isMe = isMe;
        string changeMoney = NumberFormatter.ValueToStringKMB(chips,2, true);
        if (isReduce)
        {
            gameObject.GetComponent<Text>().text = "-" + changeMoney;
        }
        else
        {
            gameObject.GetComponent<Text>().text = "+" + changeMoney;
        }
        AddMoveEffect();
    }
    /// <summary>
    /// 添加移动效果
    /// </summary>
    void AddMoveEffect()
    {
        // Adds a Move component and moves the label up from its anchored position. An expression
        // charge rises 30 over 1.5 s; otherwise the player's label rises 100 and others 130, over
        // 2.5 s. For example, y 50 for the player ends at 150. The label is destroyed when the
        // move completes.
        gameObject.AddComponent(typeof(Move));
        Move move = gameObject.GetComponent<Move>();
        RectTransform rectTransform = gameObject.GetComponent<RectTransform>();
        float moveToY = 0;
        if (isMe)
        {
            moveToY = rectTransform.anchoredPosition.y + 100;
        }
        else
        {
            moveToY = rectTransform.anchoredPosition.y + 130;
        }
        if (isEmojiReduce)
        {
            moveToY = rectTransform.anchoredPosition.y + 30;
            time = 1.5f;
        }
        move.MoveTo(rectTransform.anchoredPosition, new Vector2(rectTransform.anchoredPosition.x, moveToY), time, (moveObject) =>
        {
            Destroy(gameObject);
        });
    }

    void Update()
    {
    }
}
