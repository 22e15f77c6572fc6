/*
 * A card value tagged with the user and seat it is dealt to, and whether it is the first card.
 */
using UnityEngine;

public class FlyPoker : Poker
{
    public FlyPoker(bool isFirstPoker, uint toUid, byte seatNo, byte pokerValue) : base(pokerValue)
    {
        this.IsFirst = isFirstPoker;
        this.toUid = toUid;
        this.seatNo = seatNo;
    }

    /// <summary>
    /// Copies the destination and first-card flag from another fly card but takes a new card value.
    /// </summary>
    public FlyPoker(FlyPoker poker,byte pokerValue) : base(pokerValue)
    {
        this.IsFirst = poker.IsFirst;
        this.toUid = poker.toUid;
        this.seatNo = poker.seatNo;
    }

    public uint toUid { get; private set; }
    public byte seatNo { get; private set; }
    public bool IsFirst { get; private set; }
}
