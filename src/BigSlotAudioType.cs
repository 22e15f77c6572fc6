/// <summary>
/// Big slot sound clips, numbered 0 (Bg) to 8 (Win).
/// </summary>
public enum BigSlotAudioType
{
    Bg = 0,
    BigWin = 1,
    GetChips = 2,
    RunFast = 3,
    Scatter = 4,
    Special = 5,
    Stop = 6,
    Touched = 7,
    Win = 8,
}
