/*
 * Singleton of iOS helpers. Most of its native-facing methods are empty or return fixed values,
 * such as an escaped empty UUID and nickname and the model "ios". Its feature field tells
 * IOS.ReadImage where a loaded image goes.
 */
using UnityEngine;
using System;

public class IOSUtility : Singleton<IOSUtility>
{
    public IOS iosTool;
    /// <summary>
    /// Set before an image is picked; IOS.ReadImage checks it and resets it to NULL.
    /// </summary>
    public FeatureImage feature;

    public enum ImageSource
    {
        Camera,
        PhotoLibrary
    }
    public string UUID()
    {
        string identifierForVendor = string.Empty;
        return WWW.EscapeURL(identifierForVendor);
    }
    public string Model()
    {
        string model = "ios";
       
        return WWW.EscapeURL(model);
    }
    public string Nickname()
    {
        string nickname = string.Empty;

        return WWW.EscapeURL(nickname);
    }
    public void OpenImageSource(ImageSource type)
    {
    }
    public void RequestAllProductIds()
    {

    }
	public void PaymentProduct(string productId)
	{

	}
    public void VerifyReceiptCompleted(string transactionIdentifier)
    {

    }

    public bool CanSendSMS()
    {
        return false;
    }
    public void OpenSMSUI(string bodyMessage)
    {

    }
    public string GetAppShortVersion()
    {
        return ApplicationManager.AppVersion();
    }

    public void LocalNotif (string args)
    {

    }

    /// <summary>
    /// True when url contains "uuid-" followed by IOSVersionDiffs.appId; a null or empty url logs a
    /// warning and returns false.
    /// </summary>
    public bool DeeplinkUUID(string url)
    {
        bool isDeeplinkUUID = false;
        if (string.IsNullOrEmpty(url))
        {
            Log.PrintLogWarring("DeeplinkUUID url is null");
            return false;
        }
        if (url.Contains("uuid-" + IOSVersionDiffs.appId))
        {
            isDeeplinkUUID = true;
        }
        return isDeeplinkUUID;
    }
}
