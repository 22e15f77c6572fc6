/*
 * The chip-in byte of the chip-in packets, numbered as PlayerStatus numbers the same actions.
 */
namespace Config
{
    public enum ChipInType
    {
        kChipInTypeNull = 0,
        kChipInTypeWait = 1,
        kChipInTypeCall = 2,
        kChipInTypeRaise = 3,
        kChipInTypeFold = 4,
        kChipInTypeAllin = 5,
        kChipInTypeCheck = 6,
    }
}
