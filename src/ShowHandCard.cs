/*
 * Start hooks the object's Button, if any, to TouchShowHandCard. That method sends the show-hand
 * request over the socket and then clears ActionBoardManager's ShowHand flag.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 一手牌结束后亮出我的手牌的按钮
/// </summary>
public class ShowHandCard : MonoBehaviour
{
    void Start()
    {
        Button button = GetComponent<Button>();
        if (button != null)
        {
            button.onClick.AddListener(TouchShowHandCard);
        }
    }

    public void TouchShowHandCard()
    {
        MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(Model.ActionBoardCode.RequestShowHand());
        Singleton<ActionBoardManager>.Instance.ShowHand = false;
    }
}
