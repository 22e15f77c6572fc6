/*
 * A singleton that connects the feedback UI with AMFManager. At construction it subscribes to AMF
 * callbacks and turns the responses it recognises into delegate calls that views hook. Adding
 * feedback reloads the list and reports success through FeedbackResultHandele, and a
 * feedbackDetail response fires ShowFeedbackDetailHandle, which FeedbackCell uses to unfold. Two
 * texture properties hold the images chosen for new feedback and for replies, and they notify
 * their subscriber whenever set to a non-null texture. The reply methods forward to AMFManager,
 * run their callback right after sending, and clear isReply.
 */
using System.Collections.Generic;
using UnityEngine;

public class FeedbackManage : Singleton<FeedbackManage>
{
    public bool isReply;
    private string replyFeedbackId;

    public delegate void ReloadFeedback(List<FeedbackData.DataInfo> feedbackDatas);

    public ReloadFeedback ReloadFeedbackHandle;

    public delegate void ShowFeedbackDetail();

    public ShowFeedbackDetail ShowFeedbackDetailHandle;

    public System.Action<bool> FeedbackResultHandele;
    public System.Action<bool> ReplyResultHandle;
    // for submit UI context
    public string feedbackContext;
    public string feedbackTitle;

    public bool isRoomFeedbackOpen = false;

     // for add picture
    public bool isReplyAddPicture;
    public delegate void ReadFeedbackImageCompleted(Texture2D texture2d);
    public ReadFeedbackImageCompleted readFeedbackImageCompletedHandler;
    private Texture2D selectedImgTexture = null;
    /// <summary>
    /// Only a non-null value notifies the handler; setting null clears the texture silently.
    /// </summary>
    public Texture2D SelectedImgTexture
    {
        get
        {
            return selectedImgTexture;
        }
        set
        {
            selectedImgTexture = value;
            if (value != null && readFeedbackImageCompletedHandler != null)
            {
                readFeedbackImageCompletedHandler(selectedImgTexture);
            }
        }
    }

  
    public delegate void ReplyFeedbackImageCompleted(Texture2D texture2d);
    public ReplyFeedbackImageCompleted replyFeedbackImageCompletedHandler;
    private Texture2D replySelectedImgTexture = null;
    /// <summary>
    /// FeedbackCell listens here to preview the chosen reply image.
    /// </summary>
    public Texture2D ReplySelectedImgTexture
    {
        get
        {
            return replySelectedImgTexture;
        }
        set
        {
            replySelectedImgTexture = value;
            if (value != null && replyFeedbackImageCompletedHandler != null)
            {
                replyFeedbackImageCompletedHandler(replySelectedImgTexture);
            }
        }
    }

    public List<FAQData> faqDatas = new List<FAQData>();

    public FeedbackManage()
    {
        // The AMF subscription is made once, when the singleton is created.
        MonoBehaviorSingleton<AMFManager>.Instance.AmfCallbackDelegate += AmfCallbackMethod;
    }

    //callback
    public void AmfCallbackMethod(string className, string methodName, object data)
    {
        // Dispatches on methodName alone; className and data are unused, and unrecognised names
        // are ignored. Both add-feedback variants request a fresh list and report success.
        if (methodName == "addFeedback")
        {
            MonoBehaviorSingleton<AMFManager>.Instance.GetFeedbackList();
            FeedbackResult(true);
        }
        else if (methodName == "feedbackDetail")
        {
            if (ShowFeedbackDetailHandle != null)
            {
                ShowFeedbackDetailHandle();
            }
            
        }
        else if (methodName == "addFeedbackWithPicture")
        {
            MonoBehaviorSingleton<AMFManager>.Instance.GetFeedbackList();
            FeedbackResult(true);

        }
    }

    public void ReloadFeedbackCells(List<FeedbackData.DataInfo> feedbackDatas)
    {
        if (ReloadFeedbackHandle != null)
        {
            ReloadFeedbackHandle(feedbackDatas);
        }
    }

    public void FeedbackResult(bool result)
    {
        if (FeedbackResultHandele != null)
        {
            FeedbackResultHandele(result);
        }
    }

    public void ReplyResult(bool result)
    {
        if (ReplyResultHandle != null)
        {
            ReplyResultHandle(result);
        }
    }

    public void SendFeedback(string title, string context, object pic)
    {
        MonoBehaviorSingleton<AMFManager>.Instance.SendFeedbackWithPicture(title, context,pic);
    }

    public void ReplyFeedback(string replyId, string context, System.Action callback)
    {
        // The callback runs right after the request is issued, not when the server responds.
        MonoBehaviorSingleton<AMFManager>.Instance.ReplyFeedback(replyId, context);
        if (callback != null)
            callback();

        CancelReply();
    }

    public void ReplyFeedbackWithPicture(string replyId, string context, object pic, System.Action callback)
    {
        MonoBehaviorSingleton<AMFManager>.Instance.ReplyFeedbackWithPicture(replyId, context , pic);
        if (callback != null)
            callback();
        CancelReply();
    }

    public void CancelReply()
    {
        isReply = false;
    }


    public void ShowFeedbackView()
    {
        // Queues a popup of type FeedbackView that closes by button.
        PopupInfo info = new PopupInfo();
        info.type = PopupType.FeedbackView;
        info.dimissType = PopupInfo.DimissType.kDimissTypeButton;
        Singleton<PopupsManager>.Instance.Add(info);
    }

    public void ShowFeedbackView(PopupInfo info)
    {
        // Loads the view prefab asynchronously and hands the instance to PopupsManager. If the
        // request or the prefab is null, nothing is shown.
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("FeedbackView", "feedback", (AssetLoadRequest requester) =>
        {
            if (requester != null)
            {
                Object objPrefabs = requester.GetObject("FeedbackView");
                if (objPrefabs != null)
                {
                    GameObject item = Instantiate(objPrefabs) as GameObject;
                    Singleton<PopupsManager>.Instance.Add(item, info);
                }
            }
        });
    }
}
