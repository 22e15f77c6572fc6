/*
 * ResetPosition moves the flag to seatNo's layout position for the room's current maxPlayers, as
 * RoomLayoutManager computes it.
 */
using UnityEngine;

/// <summary>
/// 坐满开赛房间里空座位上的标志
/// </summary>
public class SitAndGoFlag : MonoBehaviour
{
    public byte seatNo;

    public void ResetPosition()
    {
        GetComponent<RectTransform>().anchoredPosition = Singleton<RoomLayoutManager>.Instance.GetSeatPosition(seatNo, Singleton<RoomDataCenter>.Instance.maxPlayers.Value);
    }
}
