/*
 * Command ids that the code names only; their values are chosen outside every id the code writes
 * as a number (0x1000-0x10FF, 0x4000-0x40FF, 0x5002, 0x6000-0x60FF).
 */
namespace Model
{
    public enum Protocol
    {
        MCHIPIN = 0x7130,
        MSHOWHAND = 0x7131,
        C2S_BANK_SAVEGET = 0x7132,
    }
}
