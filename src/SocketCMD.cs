/*
 * Command ids that the code names only; their values are chosen outside every id the code writes
 * as a number (0x1000-0x10FF, 0x4000-0x40FF, 0x5002, 0x6000-0x60FF).
 */
public static class SocketCMD
{
    public const ushort SC_CHAT_STOP = 0x7100;
    public const ushort SC_CHAMPIONSHIP_RANK_FINISH_BORADCAST = 0x7101;
    public const ushort SC_SLOT_WIN_INFO = 0x7102;
    public const ushort SC_WIN_JACKPOT_INFO_ON_ROOM = 0x7103;
    public const ushort SC_CHAMPIONSHIP_REMAIN_MINUTE_BORADCAST = 0x7104;
    public const ushort SC_CHAMPIONSHIP_PREPARE_START_NOTICE = 0x7105;
    public const ushort SC_BANKUPT_INFO = 0x7106;
}
