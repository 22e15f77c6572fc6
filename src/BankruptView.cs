/*
 * Fills a bankrupt popup's two labels and OK button from a BankuptInfo, and closes the popup when
 * OK is clicked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BankruptView : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    public void Init(Model.BankuptInfo info)
    {
        Text Text1 = gameObject.transform.FindChild("Text1").gameObject.GetComponent<Text>();
        Text Text2 = gameObject.transform.FindChild("Text2").gameObject.GetComponent<Text>();
        GameObjectUtility.ThaiTextFont(Text1);
        GameObjectUtility.ThaiTextFont(Text2);

        // A helpMoney of zero shows the no-help text. Any other amount goes into the combined help
        // and send-chips text as its single format argument, written with commas.
        if (info.helpMoney == 0)
        {
            Text1.text = LocalizeString.LocalizeStringKey("bankrupt_gethelp_no_chance");
        }
        else
        {
            string format = LocalizeString.LocalizeStringKey("bankrupt_gethelp_money") + "\n" + LocalizeString.LocalizeStringKey("bankrupt_gethelp_send_chips");
            format = Utility.FormatKeywordColor(format, "<color=#FFFF00E6>");
            string moneyStr = NumberFormatter.ValueToStringAddCommaMoney(info.helpMoney, true);
            Text1.text = string.Format(format, moneyStr);
        }
        Text2.text = LocalizeString.LocalizeStringKey("bankrupt_gethelp_fance");
        Button Ok = gameObject.transform.FindChild("Ok").gameObject.GetComponent<Button>();
        Ok.onClick.AddListener(Touched);
        Text Text3 = gameObject.transform.FindChild("Ok/Text").gameObject.GetComponent<Text>();
        Text3.text = LocalizeString.LocalizeStringKey("OK");
        GameObjectUtility.ThaiTextFont(Text3);
    }
    void Touched()
    {
        // Closing hands the popup's own GameObject back to PopupsManager, which received it in
        // BankuptManager.ShowBankruptView(PopupInfo).
        Singleton<PopupsManager>.Instance.Remove(gameObject);
    }

	// Update is called once per frame
	void Update () {
	
	}
}
