/// <summary>
/// Play states of the big slot; normal, value 0, is the only one.
/// </summary>
public enum BigSlotState
{
    BigSlot_normal = 0,
}
