/*
 * Start wires the object's Button, if any, to Sitdown, which asks RoomManager for seatNo with
 * buy-in type 0 and minBuyIn read at click time.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 空座位：点击以房间的最小买入坐下
/// </summary>
public class Seat : MonoBehaviour
{
    public byte seatNo;

    void Start()
    {
        Button button = GetComponent<Button>();
        if (button != null)
        {
            button.onClick.AddListener(Sitdown);
        }
    }

    public void Sitdown()
    {
        Singleton<RoomManager>.Instance.Sitdown((Config.BuyInType)0, seatNo, Singleton<RoomDataCenter>.Instance.minBuyIn.Value);
    }
}
