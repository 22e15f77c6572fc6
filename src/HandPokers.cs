/*
 * Shows or hides a seat's two card backs and tilts them according to where the seat sits on the
 * table. ShowHandPoker records the seat and the table size, and SelfSitdownResetQuaternion later
 * uses both to get the layout position.
 */
using UnityEngine;

/// <summary>
/// 座位上其他玩家的两张手牌背面
/// </summary>
public class HandPokers : MonoBehaviour
{
    [SerializeField] private GameObject firstPoker;
    [SerializeField] private GameObject secondPoker;

    public byte seatNo;
    private byte maxPlayers;

    public void ShowHandPoker(bool show, byte maxPlayers, byte seatNo)
    {
        this.seatNo = seatNo;
        this.maxPlayers = maxPlayers;
        HideHandPoker(true, !show);
        HideHandPoker(false, !show);
    }

    public void HideHandPoker(bool first, bool hide)
    {
        GameObject poker = first ? firstPoker : secondPoker;
        if (poker != null)
        {
            poker.SetActive(!hide);
        }
    }

    /// <summary>
    /// 自己坐下后座位换了位置，手牌转向桌子中间
    /// </summary>
    public void SelfSitdownResetQuaternion()
    {
        Vector2 position = Singleton<RoomLayoutManager>.Instance.GetSeatPosition(seatNo, maxPlayers);
        // A seat right of centre tilts 10 degrees; any other seat tilts -10.
        transform.rotation = Quaternion.Euler(0f, 0f, position.x > 0 ? 10f : -10f);
    }
}
