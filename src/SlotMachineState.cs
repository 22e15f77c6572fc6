/// <summary>
/// Slot machine states, numbered 0 to 3 in declaration order.
/// </summary>
public enum SlotMachineState
{
    SlotDefault = 0,
    SlotRequire = 1,
    SlotRun = 2,
    SlotEnd = 3,
}
