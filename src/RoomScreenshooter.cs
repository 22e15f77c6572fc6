using ConfirmationBox;
using UnityEngine;

/// <summary>
/// Class define  room ScreenShooter
/// </summary>
public class RoomScreenshooter : Screenshooter
{

	private int index_1 = 0;
	private int index_2 = 0;
	private int index_3 = 0;
	private int index_4 = 0;


	/// <summary>
	/// Show Other Tips
	/// </summary>
	public void ShowOtherTips()
	{
	}

	/// <summary>
	/// Show Sitandgo Suspend Tips
	/// </summary>
	public void ShowSitAndGoTips()
	{
	}

	/// <summary>
	/// Show Competition End Tips
	/// </summary>
	public void ShowCompetitionTips()
	{
	}
}
