using ConfirmationBox;
using UnityEngine;

/// <summary>
/// Class define  login ScreenShooter
/// </summary>
public class LoginScreenshooter : Screenshooter
{
	private int index_1 = 0;
	private int index_2 = 0;


	/// <summary>
	/// Show NetworkError Tip
	/// </summary>
	public void ShowNetworkErrorTip()
	{
	}

	public void ShowOtherTip()
	{

	}

}
