/*
 * Tip popup that shows a message and destroys itself after duration seconds. Start schedules
 * Dismiss with the current duration, and OnDestroy cancels that call if the object goes away
 * earlier.
 */
using UnityEngine;
using UnityEngine.UI;
using Config;
/// <summary>
/// 圣诞活动提示
/// </summary>

public class ChristamsActivityTip : UnityEngine.MonoBehaviour 
{
	
	public Text msgTxt;
	public float duration;


	
	void Start()
	{
		this.Invoke("Dismiss", duration);
	}

	public void ShowNormalTipMessage(string message)
	{
		this.ShowTipMessage(message);
	}
	
	public void ShowTipMessage(string message)
	{
		if (!string.IsNullOrEmpty(message) && this.msgTxt != null) 
		{
			this.msgTxt.text = message;
			GameObjectUtility.ThaiTextFont(msgTxt);
		}
	}
	
	public void Dismiss()
	{
		Destroy(this.gameObject);
	}
	
	void OnDestroy()
	{
		if (this.IsInvoking("Dismiss"))
		{
			this.CancelInvoke("Dismiss");
		}
	}
}
