/*
 * Command ids that the code names only; their values are chosen outside every id the code writes
 * as a number (0x1000-0x10FF, 0x4000-0x40FF, 0x5002, 0x6000-0x60FF).
 */
public static class SocketMessageCode
{
    public const ushort RequestTurnSlot = 0x7120;
    public const ushort ReturnTurnSlot = 0x7121;
    public const ushort ReturnSlotPot = 0x7122;
    public const ushort ReturnSlotWinMessage = 0x7123;
}
