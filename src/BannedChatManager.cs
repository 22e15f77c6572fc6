/*
 * Tracks chat bans per chat type from server messages and answers whether a type is still banned.
 * When a type is banned, it also shows a localized banner. Ban expiry is judged against an
 * estimate of server time: the server time sent with the ban plus the local seconds elapsed since
 * it was received.
 */
using System;
using System.Collections.Generic;
using Model;
public class BannedChatManager : Singleton<BannedChatManager>
{
    /// <summary>
    /// Ban records keyed by chat type. Only types 1, 2, 3 and 7 get a banner text in IsBannedChat.
    /// </summary>
    Dictionary<byte, BannedChatModel> list;
    public BannedChatManager()
    {
        list = new Dictionary<byte, BannedChatModel>();
        Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod += SocketDataDecodeCompleted;
    }
    public void SocketDataDecodeCompleted(ushort cmd, object objectStruct)
    {
        switch (cmd)
        {
            case SocketCMD.SC_CHAT_STOP:
                {
                    BannedChatModel model = (BannedChatModel)objectStruct;
                    byte type = model.type;
                    // Type 0 applies one end time to types 1, 2, 3 and 7 together and discards
                    // every earlier record. Clearing first also keeps Add from meeting existing
                    // keys.
                    if (type == 0)
                    {
                        list.Clear();
                        list.Add(1, new BannedChatModel(1, model.endTime, model.systemTime, model.localTime));
                        list.Add(2, new BannedChatModel(2, model.endTime, model.systemTime, model.localTime));

                        list.Add(3, new BannedChatModel(3, model.endTime, model.systemTime, model.localTime));
                        list.Add(7, new BannedChatModel(7, model.endTime, model.systemTime, model.localTime));
                    }
                    else
                    {
                        // Remove comes before Add because Dictionary.Add throws when the key
                        // already exists.
                        list.Remove(type);
                        list.Add(type, model);
                    }
                   
                    // Checks at once so a ban still in force shows its banner when the message
                    // arrives. The returned flag is discarded.
                    Singleton<BannedChatManager>.Instance.IsBannedChat(type);
                   
                }
                break;
        }
    }

    public bool IsBannedChat(byte type)
    {
        BannedChatModel model = null;
        bool isLimited = false;
        if (list.ContainsKey(type))
        {
            model = list[type];
            // Elapsed seconds are tick difference divided by 10,000,000. Example: systemTime 1000,
            // endTime 1060, 30 s since receipt gives 1030, which is below 1060, so the type is
            // banned.
            isLimited = model.endTime > model.systemTime + (ulong)(DateTime.UtcNow.Ticks - model.localTime) / 10000000ul;
        }

        if (isLimited)
        {
            switch (type)
			{
			case 1:
			case 2:
				Singleton<BannerManager>.Instance.ShowNormalBannerText(LocalizeString.LocalizeStringKey("chat_disabled_word"));
				break;
			case 3:
				Singleton<BannerManager>.Instance.ShowNormalBannerText(LocalizeString.LocalizeStringKey("chat_disabled_emoj"));
				break;
			case 7:
				Singleton<BannerManager>.Instance.ShowNormalBannerText(LocalizeString.LocalizeStringKey("chat_disabled_interation"));
				break;
			}
        }

        return isLimited;
    }

    public void ClearList()
    {
        if (list != null)
        {
            list.Clear();
        }
    }
}
