using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using ConfirmationBox;

/// <summary>
/// Class define Devolve chips
/// </summary>
public class DevolveChip : BaseView {
	public Text devolveChipTitle;
	public Button devolveCHipTransfer;
	public Button devolveChipCancel;
	public Button closeBtn;
	public Text context;
	public Transform parentNode;
	private string[] devolveChipsRulesStr;
	private GameObject boxConfirmObj;
	
	
	/// <summary>
	/// Init
	/// </summary>
	protected override void Init()
	{

		MonoBehaviorSingleton<AMFManager>.Instance.AmfCallbackDelegate += AmfCallbackMethod;
		devolveChipsRulesStr = new string[]{LocalizeString.LocalizeStringKey("devolve_chips_rule1"),LocalizeString.LocalizeStringKey("devolve_chips_rule2"),LocalizeString.LocalizeStringKey("devolve_chips_rule3")};
		GameObjectUtility.ThaiTextFont (devolveChipTitle, null);
		GameObjectUtility.ThaiTextFont (devolveCHipTransfer.GetComponentInChildren<Text> (),null);
		GameObjectUtility.ThaiTextFont (devolveChipCancel.GetComponentInChildren<Text> (),null);

		devolveChipTitle.text = LocalizeString.LocalizeStringKey("devolve_chips_rule_title");
		devolveCHipTransfer.GetComponentInChildren<Text>().text = LocalizeString.LocalizeStringKey("devolve");
		devolveChipCancel.GetComponentInChildren<Text> ().text = LocalizeString.LocalizeStringKey("not_devolve");
		context.GetComponent<RectTransform> ().anchorMax = new Vector2 (0.5f, 1);
		context.GetComponent<RectTransform> ().anchorMin = new Vector2 (0.5f, 1);
		context.GetComponent<RectTransform> ().pivot = new Vector2 (0.5f, 1);
		context.GetComponent<Text> ().font = Font.CreateDynamicFontFromOSFont("Arial",14);
		context.GetComponent<Text> ().fontSize = 36;
		context.GetComponent<Text> ().color = new Color32 (255, 238, 240, 255);
		GameObjectUtility.ThaiTextFont (context.GetComponent<Text> (),null);
		for(int i =0;i<devolveChipsRulesStr.Length;i++){
			context.GetComponent<Text> ().text += ((i+1)+"."+devolveChipsRulesStr[i]+"\n");
		}
		float height = context.GetComponent<Text> ().preferredHeight;
		context.GetComponent<RectTransform> ().sizeDelta = new Vector2 (1000, height);
		if (height >= 382) {
						this.GetComponentInChildren<ScrollRect> ().movementType = ScrollRect.MovementType.Elastic;
						parentNode.GetComponent<RectTransform> ().sizeDelta = new Vector2 (0, height);
				}
		//closeBtn
		closeBtn.onClick.AddListener (CancelOnClick);
		devolveChipCancel.onClick.AddListener (CancelOnClick);
		//transferBtn
		devolveCHipTransfer.onClick.AddListener (TransferOnClick);

	}


	/// <summary>
	/// Cancel the dialog
	/// </summary>
	private void CancelOnClick()
	{
		Singleton<PopupsManager>.Instance.Remove (this.gameObject);
	}

	private void OnDestroy () {
		MonoBehaviorSingleton<AMFManager>.Instance.AmfCallbackDelegate -= AmfCallbackMethod;
		//删除asset
		if(MonoBehaviorSingleton<AssetManager>.Instance != null){
			MonoBehaviorSingleton<AssetManager>.Instance.Unload("tutorial");
		}
	}

	/// <summary>
	/// Devolve the chips.
	/// </summary>
	private void TransferOnClick()
	{
		if(Singleton<Player>.Instance.PlayerLoginType == Config.LoginType.kLoginTypeTourist){
			Singleton<BoxMangager>.Instance.CreateConfirmBox(LocalizeString.LocalizeStringKey("devolve_change_login"), null, LocalizeString.LocalizeStringKey("dialog_cancel"), LocalizeString.LocalizeStringKey("OK"), false, PopupType.TransferChipsBox, delegate(string tag, ButtonIndex index)
			                                                 {
				if (index == ButtonIndex.Right)
				{
					MonoBehaviorSingleton<LoginManager>.Instance.Logout();
					Singleton<FBUtility>.Instance.CallFBLogout();
				}
			});
		}else if(Singleton<Player>.Instance.PlayerLoginType == Config.LoginType.kLoginTypeFb){
			DevolveChips();
		}else{
			NormalTipMessage.ShowNormalTipMessage (this.gameObject, LocalizeString.LocalizeStringKey ("devolve_no_account"));
		}
	
	}

	private void DevolveChips(){
		string uuid = string.Empty;
#if UNITY_IPHONE
		uuid = Singleton<iOSUUID>.Instance.GetUUID();
#elif UNITY_ANDROID
		uuid = Singleton<AndroidUUID>.Instance.GetUUID();
#else 
		uuid = PlayerPrefs.GetString("UUID", string.Empty);
		
		
#endif
		MonoBehaviorSingleton<AMFManager>.Instance.DevolveChips (uuid);
	}
	public  void AmfCallbackMethod(string className, string methodName, object data){

		if(className.CompareTo("TexasUser") == 0)
		{
			if(methodName.CompareTo("mergeGuestAccountChips") == 0)
			{
				System.Collections.IDictionary dic = (System.Collections.IDictionary)data;
				if(dic.Contains("returnNo"))
				{
					string reCode = dic["returnNo"].ToString();
					float fcode = float.Parse(reCode);
					int iCode = (int)fcode;
					switch(iCode)
					{
					case 0:
						NormalTipMessage.ShowNormalTipMessage (this.gameObject, LocalizeString.LocalizeStringKey ("devolve_success"));
						break;
					case -3:
					case -2:
						NormalTipMessage.ShowNormalTipMessage (this.gameObject, LocalizeString.LocalizeStringKey ("devolve_no_account"));
						break;
					case -4:
						NormalTipMessage.ShowNormalTipMessage (this.gameObject, LocalizeString.LocalizeStringKey ("devolve_error"));
						break;
					case -6:
					case -5:
						NormalTipMessage.ShowNormalTipMessage (this.gameObject, LocalizeString.LocalizeStringKey ("devolved"));
						break;
					}
				}
			}
		}
	}

}
