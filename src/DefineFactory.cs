/*
 * Command ids that the code names only; their values are chosen outside every id the code writes
 * as a number (0x1000-0x10FF, 0x4000-0x40FF, 0x5002, 0x6000-0x60FF).
 */
public static class DefineFactory
{
    public const ushort CLIENT_ONLINE_AWARD_ALERT_REQ = 0x7110;
    public const ushort SERVER_NEW_TIP_INFO_NOTICE = 0x7111;
    public const ushort SERVER_GET_MAINTAIN_INFO_RES = 0x7112;
    public const ushort SERVER_ONLINE_AWARD_ANS = 0x7113;
    public const ushort SERVER_ONLINE_AWARD_TIME_MSG = 0x7114;
    public const ushort SERVER_ONLINE_OR_NEXT_DAY_RES = 0x7115;
}
