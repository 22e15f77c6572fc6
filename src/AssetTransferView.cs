/*
 * Popup view whose Init, run from BaseView's Start, hooks the close button to CloseWindow and adds
 * an empty RectTransform child under its own transform.
 */
using UnityEngine;
using UnityEngine.UI;
//资产转移view
public class AssetTransferView : BaseView {
	public Button closeBtn;
	public Button okBtn;
	public Button transferBtn;
	public Text[] rules;
	// Use this for initialization
	protected override void Init () {
		closeBtn.onClick.AddListener (CloseWindow);
	
		ShowRule ();
	}

	protected override void CloseWindow () {

	}
	private void ShowRule(){
		GameObject ruleText = new GameObject ("ruleText",typeof(RectTransform));
		ruleText.transform.SetParent(transform,false);


	}
}
