/// <summary>
/// The award of one ranking at one bet type of the slot machine ranking.
/// </summary>
public class SlotMachineRankingAwardItem
{
    public long award;
    public int ranking;
}
