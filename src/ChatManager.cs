/*
 * Decoded chat packets arrive through SocketDataDecodeCompleted, hooked onto PacketDataManager in
 * the constructor. They update this player's chips and emoticons and are passed to ShowChatMsg.
 * Sending and receiving use one command number. The chat view is loaded from an asset bundle once
 * and held until CloseChatView. Bundle names added with AddDictionary are unloaded together by
 * UnloadAssetBundle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Room chat: sends the chat of each Config.ChatType (refused while that kind is banned), keeps the
/// room's chat and game messages newest first, and shows or closes the chat view.
/// </summary>
public class ChatManager : Singleton<ChatManager>
{
    public delegate void ShowChatMsgDeleagte(Model.ChatInfo chatInfo);

    public delegate void ShowGameMsgDelegate(string msg);

    public ShowChatMsgDeleagte ShowChatMsg;

    public ShowGameMsgDelegate showGameMsgDelegate;

    public Action showChatMsgViewDeleagte;

    //下注时自动关闭了聊天窗口
    public bool isAutoClose;

    public string inputWord = string.Empty;

    public Config.ChatViewType chatViewType = Config.ChatViewType.chatMsg;

    public ArrayList ChatMsgs = new ArrayList();

    public ArrayList GameMsgs = new ArrayList();

    //聊天的协议号：发送和广播同号
    const ushort ChatCmd = 0x71D0;

    GameObject chatView;

    GameObject roomChatInfo;

    readonly List<string> bundleNames = new List<string>();

    public ChatManager()
    {
        Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod += SocketDataDecodeCompleted;
    }

    public void SocketDataDecodeCompleted(ushort cmd, object objectStruct)
    {
        if (cmd != ChatCmd)
        {
            return;
        }
        Model.ChatInfo chatInfo = (Model.ChatInfo)objectStruct;
        // A chat from this player carries its current chips and emoticon count, which overwrite
        // the Player's values.
        if (chatInfo.userId == Singleton<Player>.Instance.UserId)
        {
            Singleton<Player>.Instance.GameChips = chatInfo.gameChips;
            Singleton<Player>.Instance.GameEmticons = chatInfo.emticons;
        }
        Config.ChatType type = (Config.ChatType)chatInfo.type;
        // Only phrase and emoji chats are kept, newest at index 0; every type still reaches
        // ShowChatMsg.
        if (type == Config.ChatType.kChatTypePhrase || type == Config.ChatType.kChatTypeEmoj)
        {
            ChatMsgs.Insert(0, chatInfo);
        }
        if (ShowChatMsg != null)
        {
            ShowChatMsg(chatInfo);
        }
    }

    public void SendChat(uint userId, Config.ChatType chatType, string msg, string nickName)
    {
        // The ban kind checked is 1 by default, 3 for emoji and 7 for interactive emoticons. A
        // banned kind sends nothing and tells the caller nothing.
        byte bannedType = 1;
        if (chatType == Config.ChatType.kChatTypeEmoj)
        {
            bannedType = 3;
        }
        else if (chatType == Config.ChatType.kChatTypeInteractiveEmoticons)
        {
            bannedType = 7;
        }
        if (Singleton<BannedChatManager>.Instance.IsBannedChat(bannedType))
        {
            return;
        }
        ByteBuffer bodyBytes = new ByteBuffer();
        // Body order is user id, chat type byte, nickname, then message; both strings carry ushort
        // length prefixes.
        bodyBytes.WriteUint(userId);
        bodyBytes.WriteByte((byte)chatType);
        bodyBytes.WriteString(nickName);
        bodyBytes.WriteString(msg);
        MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(Packet.Create(ChatCmd, bodyBytes));
    }

    public void ShowGameMsg(GameMsgFormat.GameMsgType type, string nickName, int value1, int value2, string msg, object extra = null)
    {
        // A negative value1 or value2 reaches GetGameMsg as a large unsigned number. extra is
        // passed only if it is a byte array, otherwise as null.
        string gameMsg = GameMsgFormat.GetGameMsg(type, nickName, (uint)value1, (ulong)value2, msg, extra as byte[]);
        GameMsgs.Insert(0, gameMsg);
        if (showGameMsgDelegate != null)
        {
            showGameMsgDelegate(gameMsg);
        }
    }

    public void ClearChatMsg()
    {
        ChatMsgs.Clear();
        GameMsgs.Clear();
        inputWord = string.Empty;
        isAutoClose = false;
    }

    public ArrayList GetQuickWords()
    {
        ArrayList list = new ArrayList();
        // Reads quick_word_1, quick_word_2 and so on until a lookup is empty or returns the key
        // itself; e.g. with three words, quick_word_4 ends the list.
        for (int i = 1; ; i++)
        {
            string key = "quick_word_" + i;
            string word = LocalizeString.LocalizeStringKey(key);
            if (string.IsNullOrEmpty(word) || word == key)
            {
                return list;
            }
            list.Add(word);
        }
    }

    public static void ShowChatView()
    {
        ChatManager manager = Singleton<ChatManager>.Instance;
        if (manager.chatView != null)
        {
            return;
        }
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("ChatView", "chat", (requester) =>
        {
            // The view is checked again here, so a load that finishes after another has already
            // made the view adds no second one.
            if (requester == null || manager.chatView != null)
            {
                return;
            }
            GameObject prefs = requester.GetObject("ChatView") as GameObject;
            if (prefs == null)
            {
                return;
            }
            manager.chatView = UnityEngine.Object.Instantiate(prefs) as GameObject;
            manager.chatView.name = "ChatView";
            PopupInfo info = new PopupInfo();
            info.type = PopupType.Chat;
            info.isQueue = false;
            Singleton<PopupsManager>.Instance.Add(manager.chatView, info);
        });
    }

    //轮到自己操作时关闭聊天窗口，操作后再打开
    public void CloseChatView()
    {
        if (chatView != null)
        {
            // isAutoClose records that the view was closed here, and chatView is cleared so
            // ShowChatView can load it again.
            isAutoClose = true;
            Singleton<PopupsManager>.Instance.Remove(chatView);
            chatView = null;
        }
    }

    //聊天窗口打开时隐藏桌上的聊天信息
    public void ShowRoomChatInfo(bool hide)
    {
        if (roomChatInfo == null)
        {
            // RoomChatInfo is found by name and cached; while it is not found, the search repeats
            // on every call.
            roomChatInfo = GameObject.Find("RoomChatInfo");
        }
        if (roomChatInfo != null)
        {
            roomChatInfo.SetActive(!hide);
        }
    }

    public void AddDictionary(string bundleName)
    {
        if (!bundleNames.Contains(bundleName))
        {
            bundleNames.Add(bundleName);
        }
    }

    public void UnloadAssetBundle()
    {
        if (MonoBehaviorSingleton<AssetManager>.Instance != null)
        {
            foreach (string bundleName in bundleNames)
            {
                MonoBehaviorSingleton<AssetManager>.Instance.Unload(bundleName);
            }
        }
        // Names are cleared even when AssetManager is gone, so a later call does not retry them.
        bundleNames.Clear();
    }
}
