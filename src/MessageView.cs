/*
 * Popup that lists the player's system messages. Start shows a loading effect and loads the row
 * prefab. Only once the prefab is in does it subscribe RefreshView to the manager's getMessageCallback
 * and request the message list, so every refresh has a prefab to clone. RefreshView
 * clears the old rows and filters the cached messages. It then either shows the empty tip or
 * builds one MessageItemView per message under messageContent. OnDestroy unsubscribes and unloads
 * the message bundle.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

[RequireComponent(typeof(Popup))]
public class MessageView : MonoBehaviour {

    private UnityEngine.Object messageItemPrefs;

    /// <summary>
    /// Holds the row GameObjects built by AddMsgList, so DeleteAllMessages can destroy them before
    /// each rebuild.
    /// </summary>
    private ArrayList messageList = new ArrayList();

    public GameObject messageContent;

    //消息是空时的提示
    public GameObject noMessageTip;

    private List<SystemMsgInfo> messageListClone = new List<SystemMsgInfo>();

    private LoadEffect loadEffect;

    void Start()
    {
        loadEffect = Singleton<LoadEffectManage>.Instance.LoadEffect(new Vector2(200, -300), this.gameObject.transform);
        
        GameObjectUtility.GameObjectChildBindingButtonOnClick(this.gameObject, "Close", Close);

        if (messageItemPrefs == null)
        {
            MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("MessageItemView", MessageManager.messageAssetBundlName, this, (requester) =>
            {
                // The this != null check uses Unity's overload, so a view destroyed before the
                // bundle arrives is left alone.
                if (requester != null && this != null)
                {
                    UnityEngine.Object obj = requester.GetObject("MessageItemView");

                    if (obj != null)
                    {
                        messageItemPrefs = obj;
                        Singleton<MessageManager>.Instance.getMessageCallback += RefreshView;
                        MonoBehaviorSingleton<AMFManager>.Instance.GetSystemMsg();
                    }
                }
            });
        }

        SetLocalizationText();
        
        Singleton<AddFriendManager>.Instance.addFriendList.Clear();
    }

    void Update()
    {        
    }

    void OnDestroy()
    {
        Singleton<MessageManager>.Instance.getMessageCallback -= RefreshView;

        if (MonoBehaviorSingleton<AssetManager>.Instance!=null)
        {
            MonoBehaviorSingleton<AssetManager>.Instance.Unload(MessageManager.messageAssetBundlName);
        }

        FinishLoad();
        loadEffect = null;
    }

    /// <summary>
    /// 刷新系统消息
    /// </summary>
    public void RefreshView()
    {
        FinishLoad();

        DeleteAllMessages();

        messageListClone = new List<SystemMsgInfo>();

        foreach (SystemMsgInfo messageInfo in Singleton<AMFDataCache>.Instance.systemMessages)
        {
            // Messages whose value is "REQ" or "P" are left out. For example, a cache of three
            // messages with values REQ, X and P shows one row.
            if (!("REQ".Equals(messageInfo.value) || "P".Equals(messageInfo.value)))
            {
                messageListClone.Add(messageInfo);
            }
        }

        // The null test never holds, because the list was just created. An empty filtered list
        // shows the localized no-message tip instead of rows.
        if (null == messageListClone || 0 == messageListClone.Count)
        {
            Log.PrintLog("0 == messageListClone.Count");

            //消息为0
            noMessageTip.SetActive(true);
            GameObjectUtility.ThaiTextFont(noMessageTip.GetComponent<Text>(), null);
            noMessageTip.GetComponent<Text>().text = LocalizeString.LocalizeStringKey("msg_no_message");
        }
        else
        {
            Log.PrintLog("0 != messageListClone.Count");

            noMessageTip.SetActive(false);

            AddMsgList(messageListClone);
        }
    }


    /// <summary>
    /// 添加消息列表
    /// </summary>
    /// <param name="msgInfos"></param>
    public void AddMsgList(List<SystemMsgInfo> msgInfos)
    {
        int msgInfoCount = msgInfos.Count;

        Transform msgParent = messageContent.transform;

        for (int i = 0; i < msgInfoCount; i++)
        {
            // Each row is a clone of the prefab loaded in Start. Its scale is set to the parent's,
            // and its MessageItemView is filled from the matching message.
            GameObject messageItemClone = Instantiate(messageItemPrefs) as GameObject;

            messageList.Add(messageItemClone);

            messageItemClone.transform.SetParent( msgParent, false);
            
            messageItemClone.transform.localScale = msgParent.localScale;

            MessageItemView messageController = messageItemClone.GetComponent<MessageItemView>();

            messageController.RefreshSystemInfo(msgInfos[i]);
        }
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {        
        FinishLoad();
        loadEffect = null;
        Singleton<PopupsManager>.Instance.Remove(this.gameObject);
    }

    /// <summary>
    /// 清除所有的消息列表
    /// </summary>
    private void DeleteAllMessages()
    {
        // Always takes index 0 and removes it until the list is empty, destroying each row on the
        // way.
        while (messageList.Count > 0)
        {
            GameObject item = messageList[0] as GameObject;
            Destroy(item.gameObject);
            messageList.Remove(item);
        }
    }

    /// <summary>
    /// 本地化文字
    /// </summary>
    private void SetLocalizationText()
    {
        GameObjectUtility.ReplaceTextContent(this.gameObject, "Title", LocalizeString.LocalizeStringKey("hall_left_ci_info"));
        GameObjectUtility.ThaiTextFont(this.gameObject.transform.FindChild("Title").GetComponent<Text>(), null);
    }

    /// <summary>
    /// Ends the loading effect if one was started. It is called on refresh, close and destroy, so
    /// the effect is stopped however the view ends.
    /// </summary>
    private void FinishLoad()
    {
        if (loadEffect!=null)
        {
            loadEffect.FinishLoad();
        }       
    }
   
}
