/// <summary>
/// Seat kinds; kSeatTypeNormal is 0 and so is the default value.
/// </summary>
public enum SeatType
{
    kSeatTypeNormal = 0,
    kSeatTypeInvite = 1,
}
