/*
 * Routes string messages from native code. A success shows a localized tip and reports the
 * purchase through the event helpers, and a cancellation logs an event. Inventory JSON goes to
 * AndroidIAP, and push and applink data are saved in PlayerPrefs under "Gcm" and "Applink".
 */
using UnityEngine;

public class PurchaseCallback : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PurchaseSuccess(string productId) 
    {
		Log.PrintLog( "----------------------PurchaseSuccess: " + productId );
		
		string message = LocalizeString.LocalizeStringKey("buy_success");
        NormalTipMessage.ShowNormalTipMessage(message);
		Singleton<AdjustManager>.Instance.ReportBuyIAP(productId);
        FBEvent.LogPurchasedEvent(productId);
	}
    public void PurchaseCancelled(string productId) 
    {
        FBEvent.LogPurchaseCancelledEvent(productId);
    }

    public void OnQueryInventorySucceeded(string json)
    {
        Singleton<AndroidIAP>.Instance.OnQueryInventorySucceeded(json);
    }

    public void GetGcmId( string id )
    {
        // Overwrites any earlier id on the AndroidIAP singleton.
        Singleton<AndroidIAP>.Instance.gcmRegisteId = id;
        Log.PrintLog("+++++++++++++++++++++++++++GetGcmId: " + id);
    }
    public void GetGcmMsg(string gcmMsg)
    {
        // Each message overwrites the stored one, so only the latest is kept.
        PlayerPrefs.SetString("Gcm", gcmMsg);
        Log.PrintLog("+++++++++++++++++++++++++++GetGcmMsg: " + gcmMsg);
    }
    public void GetApplnkData(string msg)
    {
        PlayerPrefs.SetString("Applink", msg);
        Log.PrintLog("+++++++++++++++++++++++++++GetApplnkData: " + msg);
    }
}
