using System;
using Model;
using UnityEngine;
using ConfirmationBox;


/// <summary>
/// Class define ScreenShooter Manager
/// </summary>
public class ScreenshooterManager : MonoBehaviorSingleton<ScreenshooterManager> {

	LoginScreenshooter login_network_error;

	HallScreenshooter hall_error_tips;
	
	HallScreenshooter hall_messages;
	
	/// <summary>
	/// Init Game Object
	/// </summary>
	void Start () {
		
		this.login_network_error = new LoginScreenshooter ();

		this.hall_error_tips = new HallScreenshooter ();
		
		this.hall_messages = new HallScreenshooter ();
	}

	/// <summary>
	/// Init this instance.
	/// </summary>
	public void Init() {

	}
}
