/*
 * Tracks pending friend requests and the envelope icon. UpdateEnvelope rebuilds the request list
 * from AMFDataCache.systemMessages and signals the room, and ShowEnvelope adds or removes one
 * shared envelope to match the list.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 好友请求：系统消息中的请求（value 为 REQ）和牌桌上的信封图标
/// </summary>
public class AddFriendManager : Singleton<AddFriendManager>
{
    public IList addFriendList = new ArrayList();
    private GameObject envelope;

    /// <summary>
    /// 系统消息刷新后，重新统计好友请求并刷新信封
    /// </summary>
    public void UpdateEnvelope()
    {
        // Rebuilt from scratch, so it must run after the system messages are parsed to see the
        // latest requests.
        addFriendList.Clear();
        foreach (SystemMsgInfo info in Singleton<AMFDataCache>.Instance.systemMessages)
        {
            if ("REQ".Equals(info.value))
            {
                addFriendList.Add(info);
            }
        }
        if (Singleton<RoomEventSystem>.Instance.showEnvelopeHandler != null)
        {
            Singleton<RoomEventSystem>.Instance.showEnvelopeHandler();
        }
    }

    /// <summary>
    /// 有好友请求时在 parent 的 position 处显示信封，点击打开消息
    /// </summary>
    public void ShowEnvelope(GameObject parent, Vector2 position)
    {
        if (addFriendList.Count == 0)
        {
            if (envelope != null)
            {
                Object.Destroy(envelope);
                envelope = null;
            }
            return;
        }
        // Only one envelope exists at a time; a second call while it is shown does nothing.
        if (envelope != null)
        {
            return;
        }
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("Envelope", MessageManager.messageAssetBundlName, (requester) =>
        {
            // Checked again after the asynchronous load, because the parent may be gone, or an
            // earlier request may already have made the envelope.
            if (requester == null || parent == null || envelope != null)
            {
                return;
            }
            Object prefab = requester.GetObject("Envelope");
            if (prefab != null)
            {
                // The prefab needs RectTransform and Button components.
                envelope = Object.Instantiate(prefab) as GameObject;
                envelope.transform.SetParent(parent.transform, false);
                envelope.GetComponent<RectTransform>().anchoredPosition = position;
                envelope.GetComponent<Button>().onClick.AddListener(() =>
                {
                    Singleton<MessageManager>.Instance.ShowMessageView();
                });
            }
        });
    }
}
