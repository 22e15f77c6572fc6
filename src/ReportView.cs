/*
 * Report form for one player: the message in inputField is sent to the server with userId, the uid
 * is recorded as reported, and the popup closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ReportView : MonoBehaviour {
    public uint userId;
    public InputField inputField;
   

    void Start()
    {
        SetLocalizationText();
    }

	void Update () {
	
	}

    public void Report()
    {
        // Only an empty field is refused; text made only of spaces is still sent.
        if (!string.IsNullOrEmpty(inputField.text))
        {
            MonoBehaviorSingleton<AMFManager>.Instance.UserComplaints(userId.ToString(), inputField.text);
            // Recorded as soon as the request is sent, before the server's answer reaches
            // PlayerInfoManager.
            Singleton<PlayerInfoManager>.Instance.AddReprotUids(userId);
            Close();

        }
        else
        {
            NormalTipMessage.ShowNormalTipMessage(gameObject, LocalizeString.LocalizeStringKey("faq_content_not_empty"));
        }
    }

    public void Close()
    {
        Singleton<PopupsManager>.Instance.Remove(gameObject);
    }

    void SetLocalizationText()
    {
        gameObject.ReplaceTextContent("Title", LocalizeString.LocalizeStringKey("report_titile"));
        gameObject.ReplaceTextContent("Report/Text", LocalizeString.LocalizeStringKey("send_report"));
        gameObject.ReplaceTextContent("InputField/Placeholder", LocalizeString.LocalizeStringKey("report_content"));
        // Expects children at exactly these paths; FindChild returns null otherwise, and
        // GetComponent then throws.
        gameObject.transform.FindChild("Title").GetComponent<Text>().ThaiTextFont();
        gameObject.transform.FindChild("Report/Text").GetComponent<Text>().ThaiTextFont();
        gameObject.transform.FindChild("InputField/Placeholder").GetComponent<Text>().ThaiTextFont();
    }

    void OnDestroy()
    {
        // The null check covers a manager that was destroyed first; otherwise the report bundle is
        // unloaded along with the popup.
        if(MonoBehaviorSingleton<AssetManager>.Instance != null)
            MonoBehaviorSingleton<AssetManager>.Instance.Unload(PlayerInfoManager.reportBundleName);
    }
}
