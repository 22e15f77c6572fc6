/*
 * Shows a signed chip change as "+" or "-" before the comma-formatted absolute value.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerAddMoney : MonoBehaviour
{
	public Text moneyValueText;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void RefreshMoneyValue (long money)
	{
		// Zero takes the else branch, so it is shown with a minus sign.
		if (money > 0) {
			moneyValueText.text = "+" + NumberFormatter.ValueToStringAddCommaMoney ((ulong)money, true);
		} else {
			moneyValueText.text = "-" + NumberFormatter.ValueToStringAddCommaMoney ((ulong)(money * -1), true);
		}
	}
}
