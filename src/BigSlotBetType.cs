/// <summary>
/// Big slot bet levels, numbered 0 (two) to 5 (two hundred thousand).
/// </summary>
public enum BigSlotBetType
{
    BigSlot_Two = 0,
    BigSlot_Twenty = 1,
    BigSlot_Two_hundred = 2,
    BigSlot_Two_thousand = 3,
    BigSlot_Twenty_thousand = 4,
    BigSlot_TwoHundred_thousand = 5,
}
