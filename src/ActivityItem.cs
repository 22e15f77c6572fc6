/// <summary>
/// Plain data holder for one activity's settings, made only of auto-properties with no logic; the
/// long time fields and the float counters are simply stored, so their units and meaning depend on
/// whatever fills them.
/// </summary>
public class ActivityItem
{
	public int id { get; set; }
	public string activityTitle { get; set; }
	public long startDate { get; set; }
	public long endDate { get; set; }
	public long dailyStartDate { get; set; }
	public long dailyEndDate { get; set; }
	public long dailyStartDate1 { get; set; }
	public long dailyEndDate1 { get; set; }
	public string activityDesc { get; set; }
	public string activityNotice { get; set; }
	public float dailyTimes { get; set; }
	public float lotteryRounds { get; set; }
	public float rounds { get; set; }
	public float awardTimes { get; set; }
	public long countDown { get; set; }
	public float type { get; set; }
	public float index { get; set; }
	public float returnNo { get; set; }
	public int chestId { get; set; }

}
