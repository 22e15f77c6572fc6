/*
 * Holds one ranking entry's ids, name, bonus and rank as plain settable properties, with no logic.
 */
using UnityEngine;

public class GuessCardsRankingItem
{
	public GuessCardsRankingItem()
	{

	}

	public string fid { get; set; }
	public int type { get; set; }
	public int uid { get; set; }

	public string name { get; set; }

	public long bonus { get; set; }

	public int ranking { get; set; }

}
