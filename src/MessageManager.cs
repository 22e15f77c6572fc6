/*
 * Routes message events from the server. A socket notice of new messages triggers a fetch of the
 * system message list. The AMF reply to TexasUser.getMessage fires getMessageCallback and
 * refreshes the envelope badge. ShowMessageView() with no argument only queues a Message popup
 * limited to the hall. The overload that takes a PopupInfo loads the MessageView prefab from the
 * message bundle and hands the clone to the popup manager. Init does nothing itself; both handlers
 * are registered when the instance is constructed.
 */
using UnityEngine;
using System;
using Model;

public class MessageManager : Singleton<MessageManager> {

    public const string messageAssetBundlName = "message";
    public const string messageAssetName = "MessageView";

    public delegate void GetMessageCallback();
    public GetMessageCallback getMessageCallback;

    private MessageInfo msgInfo;

    public MessageManager()
    {
        Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod += SocketDataDecodeCompleted;

        MonoBehaviorSingleton<AMFManager>.Instance.AmfCallbackDelegate += AmfCallbackMethod;
    }

    public void Init() { }





    #region AMF Methods

    public void SocketDataDecodeCompleted(ushort cmd, object objectStruct)
    {
        switch (cmd)
        {
            case DefineFactory.SERVER_NEW_TIP_INFO_NOTICE:
                
                // A new-message notice that arrives while isBuyObject is set is ignored. The flag
                // is cleared either way, so only the one notice after a purchase is skipped.
                if (!Singleton<StoreManager>.Instance.isBuyObject)
                {
                    msgInfo = (MessageInfo)objectStruct;
                    MonoBehaviorSingleton<AMFManager>.Instance.GetSystemMsg();
                }
               
                Singleton<StoreManager>.Instance.isBuyObject=false;
                break;
            case DefineFactory.SERVER_GET_MAINTAIN_INFO_RES:
                break;
            default:
                break;
        }

    }

    void AmfCallbackMethod(string className, string methodName, object data)
    {
        switch (className)
        {
            case "TexasUser":

                switch (methodName)
                {
                    case "getMessage":

                        if (getMessageCallback != null)
                        {
                            getMessageCallback();
                        }

                        //刷新MessageView的小角标数字
                        Singleton<AddFriendManager>.Instance.UpdateEnvelope();

                        break;

                    default:
                        break;
                }

                break;
            default:
                break;
        }
    }

 #endregion

    #region ShowMessageView

    public void ShowMessageView()
    {
        PopupInfo info = new PopupInfo();

        info.type = PopupType.Message;

        info.ResetApplyScenes_OnlyInHall();

        Singleton<PopupsManager>.Instance.Add(info);
    }

    public void ShowMessageView(PopupInfo info)
    {

        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(messageAssetName, messageAssetBundlName, (requester) =>
        {
            if (requester != null)
            {
                UnityEngine.Object obj = requester.GetObject(messageAssetName);

                if (obj != null)
                {
                    GameObject messageClone = UnityEngine.Object.Instantiate(obj) as GameObject;
                    // If the bundle or the prefab can't be loaded, nothing is added and the popup
                    // is dropped without notice.
                    Singleton<PopupsManager>.Instance.Add(messageClone, info);
                }
            }
        });
    }
    #endregion
}
