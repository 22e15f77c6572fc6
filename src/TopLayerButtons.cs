/*
 * Start wires the serialized out-room and stand-up buttons, each only if assigned, to
 * RoomManager's ExecuteOutRoom and Standup; the singleton is looked up at click time.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 牌桌上方的按钮：退出房间、站起
/// </summary>
public class TopLayerButtons : MonoBehaviour
{
    [SerializeField] private Button outRoomButton;
    [SerializeField] private Button standupButton;

    void Start()
    {
        if (outRoomButton != null)
        {
            outRoomButton.onClick.AddListener(() => Singleton<RoomManager>.Instance.ExecuteOutRoom());
        }
        if (standupButton != null)
        {
            standupButton.onClick.AddListener(() => Singleton<RoomManager>.Instance.Standup());
        }
    }
}
