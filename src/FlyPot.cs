/*
 * Holds a flying pot's seat, user, experience gain and chip value.
 */
using UnityEngine;

/// <summary>
/// 从底池飞到赢家的筹码
/// </summary>
public class FlyPot : MonoBehaviour
{
    public byte seatNo;
    public uint userId;
    public int addExp;
    public ulong chipValue;
}
