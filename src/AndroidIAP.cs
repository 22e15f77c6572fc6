/*
 * Forwards purchase, notification, email, link and push-messaging requests from the game to a Java
 * plugin object on Android. The constructor looks the plugin up once, and most wrappers skip their
 * call when that lookup gave null. InitService must run before inventory results arrive, since it
 * creates the product list that OnQueryInventorySucceeded fills from the plugin's JSON. After a
 * parse that throws nothing, GetProductPrice becomes StoreManager's price lookup.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Collections;
using LitJson;

public class AndroidIAP : Singleton<AndroidIAP>
{

    /// <summary>
    /// Shared handle for every bridged call; while it is null, the wrappers that check it do
    /// nothing.
    /// </summary>
    private AndroidJavaObject _plugin;

    /// <summary>
    /// Null until InitService runs; GetProductPrice returns null while it is.
    /// </summary>
    List<GoogleProduct> products = null;

    public string gcmRegisteId = string.Empty;

    public string paypalClientId = string.Empty;

    /// <summary>
    /// The AndroidJavaClass wrapper is disposed after the static call; only the returned instance
    /// is kept.
    /// </summary>
    public AndroidIAP()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.evrebex.texaspoker.purchase.UnityPlugin"))
        {
            _plugin = jc.CallStatic<AndroidJavaObject>("instance");
            Log.PrintLog("+++++++++++++++++++++++++AndroidIAP");
        }
    }

    public void GetMemoryInfo()
    {
        if (_plugin != null)
        {
            _plugin.Call("getMemoryInfo");
        }
    }

    public void SetupGcm()
    {
        if (_plugin != null)
        {
            _plugin.Call("setupGcm", "YOUR_GCM_SENDER_ID");
            Log.PrintLog("+++++++++++++++++++++++++++SetupGcm");
        }
    }

    public void GetApplinkData()
    {
        if (_plugin != null)
        {
            _plugin.Call("getApplinkData");
            Log.PrintLog("+++++++++++++++++++++++++++GetApplinkData");
        }
    }
	public void GetGcmMsg()
    {
        if (_plugin != null)
        {
            _plugin.Call("getGcmMsg");
            Log.PrintLog("+++++++++++++++++++++++++++GetGcmMsg");
        }
    }
	public void GotoFbFansPage() 
	{
		if (_plugin != null)
        {
            _plugin.Call("gotoFbFansPage", "YOUR_FACEBOOK_PAGE_ID");
            Log.PrintLog("+++++++++++++++++++++++++++gotoFbFansPage");
        }
    }

    public void Purchase(string productId)
    {
        if (_plugin != null)
        {
            _plugin.Call("purchase", productId);
            Log.PrintLog("+++++++++++++++++++++++++++Purchase");
        }
    }

    public void InitService()
    {
        if (_plugin != null)
        {
            // Recreated on each call, so prices from an earlier inventory query are dropped.
            products = new List<GoogleProduct>();
            _plugin.Call("setUid", Singleton<Player>.Instance.UserId.ToString());
            _plugin.Call("setGoldTag", "true");
            _plugin.Call("setVersionTag", "ukraine");
			_plugin.Call("setGoogleKey", "YOUR_GOOGLE_PLAY_PUBLIC_KEY");
            _plugin.Call("setPurchaseUrl", ServerAddressManager.IAPReceiptUrl());
            // Sent last, after the user id, key and receipt URL setters.
            _plugin.Call("initService");
            Log.PrintLog("+++++++++++++++++++++++++++InitService");
        }
    }

    public void UnbindService()
    {
        if (_plugin != null)
        {
            _plugin.Call("unbindService");
            Log.PrintLog("+++++++++++++++++++++++++++UnbindService");
        }
    }

    public void SendNotifaction(string seconds, string msg)
    {
        if (_plugin != null)
        {
            _plugin.Call("sendNotifaction", seconds, msg);
            Log.PrintLog("+++++++++++++++++++++++++++SendNotifaction");
        }
    }

    public void SendEmail(string address, string title, string text)
    {
        if (_plugin != null)
        {
            _plugin.Call("sendEmail", address, title, text);
            Log.PrintLog("+++++++++++++++++++++++++++SendEmail");
        }
    }

    /// <summary>
    /// Expects a JSON array; each element with both productId and price becomes a GoogleProduct,
    /// and other elements are skipped. Example: [{"productId":"a","price":"$1"},{"productId":"b"}]
    /// adds only a. Any exception is swallowed, including the one thrown when the list is still
    /// null, and the delegate below is then not assigned.
    /// </summary>
    public void OnQueryInventorySucceeded(string json)
    {
        if (string.IsNullOrEmpty(json))
        {
            return;
        }

        Log.PrintLog("++++++++++++++++++++++++JsonParse: " + json);
        try
        {
            IList items = JsonMapper.ToObject(json);
            int count = items.Count;
            for (int j = 0; j < count; j++)
            {
                IDictionary item = items[j] as IDictionary;
                if (item.Contains("productId") && item.Contains("price"))
                {
                    GoogleProduct product = new GoogleProduct(item["productId"].ToString(), item["price"].ToString());
                    products.Add(product);
                }
            }


            Singleton<StoreManager>.Instance.GetProductPriceDelegate = GetProductPrice;

        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Linear scan in which the first entry with a matching id wins if an id was added twice.
    /// Returns null when there is no list or no match.
    /// </summary>
    public string GetProductPrice(string productId)
    {
        if (products == null)
        {
            return null;
        }

        foreach (GoogleProduct product in products)
        {
            if (productId.Equals(product.ProductId))
            {
                return product.Price;
            }

        }

        return null;
    }

    public void FortumoPurchase(string serviceId, string inAppSecret, string type)
    {
        // The third argument joins the user id and the type with an underscore: user 42 and type
        // "chips" gives "42_chips".
        _plugin.Call("fortumoPurchase", serviceId, inAppSecret, Singleton<Player>.Instance.UserId.ToString() + "_" + type);
    }

    public void PaypalPurchase( string productId, string amount, string currency )
	{
        if (_plugin != null)
        {
			_plugin.Call("paypalPurchase", productId, amount, currency);
            Log.PrintLog("+++++++++++++++++++++++++++Purchase");
        }
    }
}

/// <summary>
/// One store product's id and the price string reported by the plugin.
/// </summary>
public class GoogleProduct
{
    public GoogleProduct( string productId, string price )
    {
        ProductId=productId;
        Price=price;
    }

    public string ProductId{ get; set;}

    public string Price{ get; set;}

}
