/*
 * Loads the gift catalogue and serves lookups from it. RequestGiftConfig downloads the config,
 * runs Decrypt on the bytes in place, inflates them from zlib and parses the rows into giftList.
 * It then reports success or failure for the gift config type to XMLResourceConfig. GetGift
 * searches that list, and GetGiftIconTexture2D downloads a found gift's icon from its filePath, so
 * both need a completed parse.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using XMLConfig;

public class GiftManager : Singleton<GiftManager>
{
    List<Gift> giftList = new List<Gift>();

    public void RequestGiftConfig()
    {
        string url = ServerAddressManager.GetXmlConfigUrl(XmlResourceType.kXmlResourceTypeGiftConfig);
        HttpRequests.StartHttpRequest(url, null, (www, tag) =>
        {
            // Success needs no error and non-null bytes; anything else is reported as a failure
            // and leaves giftList as it was.
            if (www.error == null && www.bytes != null)
            {
                byte[] bytes = www.bytes;
                HttpRequests.Decrypt(bytes);
                GiftResourceConfigParseXml(HttpRequests.DecodeZLib(bytes));
                Singleton<XMLResourceConfig>.Instance.RequestResourceDataSuccess(XmlResourceType.kXmlResourceTypeGiftConfig);
            }
            else
            {
                Singleton<XMLResourceConfig>.Instance.RequestResourceDataFail(XmlResourceType.kXmlResourceTypeGiftConfig);
            }
        });
    }

    /// <summary>
    /// A linear scan returns the first gift with this id, so later rows that repeat an id are never
    /// found; null when there is no match.
    /// </summary>
    public Gift GetGift(int awardID)
    {
        foreach (Gift gift in giftList)
        {
            if (gift.id == awardID)
            {
                return gift;
            }
        }
        return null;
    }

    /// <summary>
    /// An unknown id calls back null at once. Otherwise the callback runs after the download with
    /// the texture, or null on error, and is skipped if awardImg is gone by then.
    /// </summary>
    public void GetGiftIconTexture2D(Image awardImg, int tId, Action<Texture2D> callback)
    {
        Gift gift = GetGift(tId);
        if (gift == null)
        {
            callback(null);
            return;
        }
        string url = Singleton<ServerAddressManager>.Instance.XmlResourcePath + "/" + gift.filePath;
        HttpRequests.StartHttpRequest(url, null, (www, tag) =>
        {
            if (awardImg != null)
            {
                callback(www.error == null ? www.texture : null);
            }
        });
    }

    void GiftResourceConfigParseXml(string resultXml)
    {
        // An empty result keeps the previous list, yet the caller still reports success.
        if (resultXml.Equals(string.Empty))
        {
            return;
        }
        // Because the list is cleared first, an exception from XElement.Parse or int.Parse leaves
        // it empty or holding only the rows already read.
        giftList.Clear();
        XElement e = XElement.Parse(resultXml);
        foreach (XElement row in e.Elements().Where(el => el.Name == "row"))
        {
            Gift gift = new Gift();
            foreach (XElement el in row.Elements())
            {
                // Unlisted element names are ignored; a field with no element keeps the value of a
                // new Gift.
                switch (el.Name.ToString())
                {
                    case "id":
                        gift.id = int.Parse(el.Value);
                        break;
                    case "money":
                        gift.firstGetMoney = long.Parse(el.Value);
                        break;
                    case "subtype":
                        gift.subType = int.Parse(el.Value);
                        break;
                    case "days":
                        gift.days = int.Parse(el.Value);
                        break;
                    case "sellgold":
                        gift.sellGold = int.Parse(el.Value);
                        break;
                    case "sellmoney":
                        gift.sellMoney = int.Parse(el.Value);
                        break;
                    case "visible":
                        gift.visible = int.Parse(el.Value);
                        break;
                    case "mobilevisible":
                        gift.mobleVisible = int.Parse(el.Value);
                        break;
                    case "name":
                        gift.name = el.Value;
                        break;
                    case "desc":
                        // A pipe marks a line break: "a|b" becomes two lines.
                        gift.desc = el.Value.Replace("|", "\n");
                        break;
                    case "filepath":
                        gift.filePath = el.Value;
                        break;
                    case "filepath2":
                        gift.filePath2 = el.Value;
                        break;
                    case "filepath3":
                        gift.filePath3 = el.Value;
                        break;
                    default:
                        break;
                }
            }
            giftList.Add(gift);
        }
    }
}
