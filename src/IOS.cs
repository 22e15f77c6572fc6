/*
 * Receives JSON callbacks from native iOS code and turns them into game state. Awake publishes the
 * instance in iosSDK, which OnDestroy clears again, and picks up an IOSVerifyReceipt from the same
 * GameObject. Image paths are gathered across callbacks, then ReadImage loads the files and routes
 * them by IOSUtility.feature to a profile icon change or to feedback. Price callbacks fill
 * productPrice and notify recvProductPriceHandler, and receipt callbacks are queued on the
 * verifier.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Collections;
using LitJson;


public class IOS : MonoBehaviour
{
    /// <summary>
    /// Both arguments are null when the price callback held no entry.
    /// </summary>
    public delegate void RecvProductPrice(string productId, string price);

    public RecvProductPrice recvProductPriceHandler;
    #region Camera and PhotoLibrary vars

    /// <summary>
    /// These persist across callbacks until ReadImage clears them, so the three paths may arrive in
    /// separate calls.
    /// </summary>
    private string originalPath;
    private string normalPath;
    private string smallPath;

    /// <summary>
    /// Kept after ReadImage finishes so UploadPlayerIcon can read their bytes later.
    /// </summary>
    private WWW wwwSmall;
    private WWW wwwNormal;

    private string feedbackImagePath;
    #endregion

    public static IOS iosSDK = null;
    private void Awake()
    {
        iosSDK = this;
        // If this GameObject has no IOSVerifyReceipt, verifyReceipt keeps its inspector value; if
        // that value is null, GetReceipt queues nothing.
        if (gameObject.GetComponent<IOSVerifyReceipt>() != null)
        {
            verifyReceipt = gameObject.GetComponent<IOSVerifyReceipt>();
        }

    }
    private void Start()
    {
        Singleton<IOSUtility>.Instance.RequestAllProductIds();
    }

    private void Update()
    {
    }

    #region Camera and PhotoLibrary methods

    /// <summary>
    /// Only the keys "normale", "small" and "original" with non-null values are stored. ReadImage
    /// starts once all three are set, so a call carrying only "small" just stores that path and
    /// waits.
    /// </summary>
    public void CameraAndPhotoComplete(string json)
    {
        Log.PrintLog("CameraAndPhotoComplete:" + json);

        IDictionary args = JsonMapper.ToObject(json);
        if (args == null) { return; }

        foreach (string key in args.Keys)
        {
            if (args[key] == null) { continue; }
            switch (key)
            {
                case "normale":
                    normalPath = args[key].ToString();
                    break;
                case "small":
                    smallPath = args[key].ToString();
                    break;
                case "original":
                    originalPath = args[key].ToString();
                    break;
                default:
                    break;
            }
        }
        if (normalPath != null && smallPath != null && originalPath != null)
        {
            StartCoroutine(ReadImage());
        }

    }


    /// <summary>
    /// Needs a finished ReadImage for both images' bytes; drops the player's cached icon before
    /// uploading.
    /// </summary>
    public void UploadPlayerIcon()
    {
        Singleton<PlayerIconCache>.Instance.ClearPlayerIcon(Singleton<Player>.Instance.UserId);
        MonoBehaviorSingleton<AMFManager>.Instance.UpLoadPersonIcon(this.wwwNormal.bytes, this.wwwSmall.bytes);
    }
    IEnumerator ReadImage()
    {
        yield return new WaitForSeconds(1.0f);

        WWW wwworiginal = new WWW("file://" + originalPath);
        yield return wwworiginal;
        wwwNormal = new WWW("file://" + normalPath);
        yield return wwwNormal;
        wwwSmall = new WWW("file://" + smallPath);
        yield return wwwSmall;

        normalPath = null;
        smallPath = null;
        originalPath = null;

        // Profile mode needs both the normal and small images to load without error, while
        // feedback mode needs only the original.
        if (Singleton<IOSUtility>.Instance.feature == FeatureImage.profile)
        {
            if (wwwNormal.error == null && wwwSmall.error == null)
            {

                if (Singleton<Player>.Instance.PlayerLoginType == Config.LoginType.kLoginTypeFb)
                {
                    ChangePhotoFB.SureChangeFBIcon();
                }
                else if (Singleton<Player>.Instance.PlayerLoginType == Config.LoginType.kLoginTypeTourist)
                {
                    ChangePhotoTourist.SureChangeTouristIcon();
                }
            }
        }

        else if (Singleton<IOSUtility>.Instance.feature == FeatureImage.feedback)
        {
            if (wwworiginal.error == null)
            {
                if (Singleton<FeedbackManage>.Instance.isReplyAddPicture)
                {
                    Singleton<FeedbackManage>.Instance.ReplySelectedImgTexture = wwworiginal.texture;
                }
                else
                {
                    Singleton<FeedbackManage>.Instance.SelectedImgTexture = wwworiginal.texture;
                }
            }
        }

        // Reset after either branch, so a later image is ignored until feature is set again.
        Singleton<IOSUtility>.Instance.feature = FeatureImage.NULL;
        // Only the original request is disposed; the normal and small ones stay for
        // UploadPlayerIcon.
        wwworiginal.Dispose();
    }

    #endregion

    #region In App Purchase methods

    /// <summary>
    /// Uses only the first key of the JSON object as the product id and its value as the price,
    /// replacing any stored price for that id. Example: {"chips1":"$0.99"} stores "$0.99" under
    /// chips1. The handler is still called for an empty object, then with null values.
    /// </summary>
    public void GetProductPrice(string json)
    {

        IDictionary args = JsonMapper.ToObject(json);

        string productId = null;
        string price = null;

        if (args != null)
        {
            foreach (string key in args.Keys)
            {
                productId = key;
                Log.PrintLog("productId:" + key + "   price:" + args[productId].ToString());

                price = args[productId].ToString();
                if (productId != null && price != null)
                {
                    if (productPrice.ContainsKey(productId))
                    {
                        productPrice.Remove(productId);
                    }
                    productPrice.Add(productId, price);
                }
                break;
            }
        }


        if ( recvProductPriceHandler != null)
        {
            recvProductPriceHandler(productId, price);
        }

    }

    /// <summary>
    /// Unknown ids give an empty string, not null.
    /// </summary>
    public string ProductPrice(string productId)
    {
        string productPriceSymbol = string.Empty;
        if (productPrice.ContainsKey(productId))
        {
            productPriceSymbol = productPrice[productId];
        }
        return productPriceSymbol;
    }

    public IOSVerifyReceipt verifyReceipt;
    /// <summary>
    /// Keeps productId, receipt and transactionIdentifier and skips empty values, so a missing
    /// field stays null. The uid captured here can be zero; IOSVerifyReceipt waits for a nonzero id
    /// before sending.
    /// </summary>
    public void GetReceipt(string jsonString)
    {
        IDictionary args = (IDictionary)JsonMapper.ToObject(jsonString);

        string productId = null;
        string receipt = null;
        string transactionIdentifier = null;

        foreach (string key in args.Keys)
        {
            if (string.IsNullOrEmpty(args[key].ToString())) { continue; }
            switch (key)
            {
                case "productId":
                    productId = args[key].ToString();
                    break;
                case "receipt":
                    receipt = args[key].ToString();
                    break;
                case "transactionIdentifier":
                    transactionIdentifier = args[key].ToString();
                    break;
                default:
                    break;
            }
        }
        VerifyReceiptData data = new VerifyReceiptData();
        data.productId = productId;
        data.receipt = receipt;
        data.transactionIdentifier = transactionIdentifier;
        data.uid = Singleton<Player>.Instance.UserId;

        if (verifyReceipt != null)
        {
            verifyReceipt.WillVerifyReceipt(data);
        }

    }
    #endregion




    public void GetSMSResult(string result)
    {

    }

    /// <summary>
    /// Latest price string per product id, written by GetProductPrice and read by ProductPrice.
    /// </summary>
    public Dictionary<string, string> productPrice = new Dictionary<string, string>();

    public void GetMemoryWarning()
    {


    }

    private void OnDestroy()
    {
		iosSDK = null;
        Log.PrintLog("***************************destroy:" + name);
    }
}
