/*
 * Shows a player's gained experience as "+N" and shrinks the popup to 0.66 scale for anyone other
 * than the local player.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerAddExp : MonoBehaviour
{

	public Text expValueText;
	public uint userId;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void RefreshExpValue (byte exp)
	{
		expValueText.text =  "+" + exp;
	}

	public void SetScale (bool isMe)
	{
		if(!isMe){
			RectTransform recTrans = gameObject.GetComponent<RectTransform> ();
			recTrans.localScale = new Vector3(0.66f, 0.66f, 0.66f);
		}
		
	}
}
