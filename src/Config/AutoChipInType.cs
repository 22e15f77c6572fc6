/*
 * Actions preset before the player's turn; zero means none is set.
 */
namespace Config
{
    public enum AutoChipInType
    {
        kAutoChipInTypeNull = 0,
        kAutoChipInTypeCheck = 1,
        kAutoChipInTypeFold = 2,
        kAutoChipInTypeCall = 3,
        kAutoChipInTypeCallAny = 4,
        kAutoChipInTypeCheckOrFold = 5,
    }
}
