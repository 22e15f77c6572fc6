/*
 * A panel whose Start binds fourteen named buttons plus Close to handlers through
 * GameObjectUtility.GameObjectBindingButtonOnClick. Each numbered handler forwards to the matching
 * ShowTip method of a HallScreenshooter the panel creates for itself, and Close destroys the
 * panel's GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class define Screenshooter view
/// </summary>                
public class ScreenshooterView : MonoBehaviour
{

	/// <summary>
	/// These hold what each binding returns in Start, but no handler reads them.
	/// </summary>
	Button btn1, btn2, btn3, btn4, btn5, btn6, btn7, btn8, btn9, btn10, btn11, btn12, btn13, btn14;
	Button close;
	
	HallScreenshooter hall_messages;
	
	/// <summary>
	/// Init GameObject
	/// </summary>
	void Start()
	{
	
		// This is created before any button is bound, so every handler finds it set.
		this.hall_messages = new HallScreenshooter ();
		
		// Each binding pairs a name string with its handler, and Btn1 through Btn14 map one-to-one
		// onto ShowTip1 through ShowTip14.
		btn1 = GameObjectUtility.GameObjectBindingButtonOnClick (this.gameObject,"Btn1",Btn1Click);
		btn2 = GameObjectUtility.GameObjectBindingButtonOnClick (this.gameObject,"Btn2",Btn2Click);
		btn3 = GameObjectUtility.GameObjectBindingButtonOnClick (this.gameObject,"Btn3",Btn3Click);
		btn4 = GameObjectUtility.GameObjectBindingButtonOnClick (this.gameObject,"Btn4",Btn4Click);
		btn5 = GameObjectUtility.GameObjectBindingButtonOnClick (this.gameObject,"Btn5",Btn5Click);
		btn6 = GameObjectUtility.GameObjectBindingButtonOnClick (this.gameObject,"Btn6",Btn6Click);
		btn7 = GameObjectUtility.GameObjectBindingButtonOnClick (this.gameObject,"Btn7",Btn7Click);
		btn8 = GameObjectUtility.GameObjectBindingButtonOnClick (this.gameObject,"Btn8",Btn8Click);
		btn9 = GameObjectUtility.GameObjectBindingButtonOnClick (this.gameObject,"Btn9",Btn9Click);
		btn10 = GameObjectUtility.GameObjectBindingButtonOnClick (this.gameObject,"Btn10",Btn10Click);
		btn11 = GameObjectUtility.GameObjectBindingButtonOnClick (this.gameObject,"Btn11",Btn11Click);
		btn12 = GameObjectUtility.GameObjectBindingButtonOnClick (this.gameObject,"Btn12",Btn12Click);
		btn13 = GameObjectUtility.GameObjectBindingButtonOnClick (this.gameObject,"Btn13",Btn13Click);
		btn14 = GameObjectUtility.GameObjectBindingButtonOnClick (this.gameObject,"Btn14",Btn14Click); //MTTSysMessage
		close = GameObjectUtility.GameObjectBindingButtonOnClick (this.gameObject,"Close",CloseBtnClick);



	}

	// close btn event
	void CloseBtnClick()
	{
		// This removes the panel directly instead of going through PopupsManager the way
		// BaseView.Close does.
		Destroy (this.gameObject);
	}

	// sys message
	void Btn1Click()
	{
		this.hall_messages.ShowTip1 ();
	}

	// sys message svip
	void Btn2Click()
	{
		this.hall_messages.ShowTip2 ();
	}
	
	// gold msg
	void Btn3Click()
	{
		this.hall_messages.ShowTip3 ();
	}
	
	// gold msg svip
	void Btn4Click()
	{
		this.hall_messages.ShowTip4 ();
	}
	
	// susp
	void Btn5Click()
	{
		this.hall_messages.ShowTip5 ();
	}
	
	// susp svip
	void Btn6Click()
	{
		this.hall_messages.ShowTip6 ();
	}
	
	// unsus
	void Btn7Click()
	{
		this.hall_messages.ShowTip7 ();
	}
	
	// unsus svip
	void Btn8Click()
	{
		this.hall_messages.ShowTip8 ();
	}
	
	// gold msg
	void Btn9Click()
	{
		// Tips 9 to 11 are the only ones that receive this GameObject as an argument.
		this.hall_messages.ShowTip9 (this.gameObject);
	}
	
	// gold msg svip
	void Btn10Click()
	{
		this.hall_messages.ShowTip10 (this.gameObject);
	}
	
	// gold msg
	void Btn11Click()
	{
		this.hall_messages.ShowTip11 (this.gameObject);
	}
	
	// gold msg svip
	void Btn12Click()
	{
		this.hall_messages.ShowTip12 ();
	}

	// rebuy tip
	void Btn13Click()
	{
		this.hall_messages.ShowTip13 ();
	}

	void Btn14Click()
	{
		// MTT Sys Message
		this.hall_messages.ShowTip14 ();
	}

}
