/*
 * Handles a deep-link callback that carries a JSON string. The "deep_link" value is URL-unescaped,
 * then either saved in PlayerPrefs under "Applink" for PushManager to parse, or only logged when
 * IOSUtility.DeeplinkUUID returns true.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class FBApplink : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}


	public  void OnGetDeepLinkComplete(string deeplinkJsonString)
    {
        Log.PrintLog("deeplink:" + deeplinkJsonString);
     
        IDictionary dic = JsonMapper.ToObject(deeplinkJsonString);
        if (dic.Contains("deep_link"))
        {
            string deeplink = WWW.UnEscapeURL(dic["deep_link"].ToString());
            if (!Singleton<IOSUtility>.Instance.DeeplinkUUID(deeplink))
            {
                PlayerPrefs.SetString("Applink", deeplink);
                PlayerPrefs.Save();
                // Parsing waits for a player token; without one the link stays saved in
                // PlayerPrefs for later.
                if (Singleton<Player>.Instance.Token != null)
                {
                    Singleton<PushManager>.Instance.ParseApplinkData();
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(deeplink))
                {
                    int indexAt = deeplink.IndexOf('=');
                    // Needs at least one character after the first '=', so "a=b" yields "b" and
                    // "a=" is skipped.
                    if (indexAt != -1 && deeplink.Length > indexAt + 1)
                    {
                        string uuid = deeplink.Substring(indexAt + 1);
                        Log.PrintLog("xxxxxxxxxxxxxxxxxxxxxxxxxxxxuuid:" + uuid);
                    }
                }
            }
        }
    }
}
