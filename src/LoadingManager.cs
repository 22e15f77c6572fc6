/*
 * Fetches the loading tips from the server and stores them. RequestLoadingTips sends an HTTP
 * request to the config URL for the loading-tips resource. On success the callback runs
 * HttpRequests.Decrypt on the byte array, inflates that same array with zlib into XML text, parses
 * it into XMLResourceConfig's shared loadingTips list, writes the list to a cache file and reports
 * success. An error or a missing body reports failure instead.
 */
using UnityEngine;
using System.IO;
using System.Xml.Linq;
using System.Linq;
using XMLConfig;

public class LoadingManager : Singleton<LoadingManager>
{
    public void RequestLoadingTips()
    {
        string url = ServerAddressManager.GetXmlConfigUrl(XmlResourceType.kXmlResourceTypeLoadingTips);
        HttpRequests.StartHttpRequest(url, null, (www, tag) =>
        {
            if (www.error == null && www.bytes != null)
            {
                byte[] bytes = www.bytes;
                HttpRequests.Decrypt(bytes);
                LoadingTipsParseXml(HttpRequests.DecodeZLib(bytes));
                Singleton<XMLResourceConfig>.Instance.RequestResourceDataSuccess(XmlResourceType.kXmlResourceTypeLoadingTips);
            }
            else
            {
                Singleton<XMLResourceConfig>.Instance.RequestResourceDataFail(XmlResourceType.kXmlResourceTypeLoadingTips);
            }
        });
    }

    void LoadingTipsParseXml(string resultXml)
    {
        // An empty XML text returns early, so the existing tips and the cache file are left as
        // they were.
        if (resultXml.Equals(string.Empty))
        {
            return;
        }
        XElement e = XElement.Parse(resultXml);
        // The shared list is cleared before it is refilled, so each parse replaces the earlier
        // tips instead of adding to them.
        Singleton<XMLResourceConfig>.Instance.loadingTips.Clear();
        foreach (XElement row in e.Elements().Where(el => el.Name == "row"))
        {
            LoadingTip tip = new LoadingTip();
            foreach (XElement el in row.Elements())
            {
                switch (el.Name.ToString())
                {
                    case "id":
                        // int.Parse throws on an id that is not numeric, which stops the parse
                        // partway.
                        tip.id = int.Parse(el.Value);
                        break;
                    case "desc":
                        tip.desc = el.Value;
                        break;
                    default:
                        break;
                }
            }
            // Only each row's desc text goes into the list, one entry per row element, in document
            // order.
            Singleton<XMLResourceConfig>.Instance.loadingTips.Add(tip.desc);
        }
        // The cache file is overwritten with one line per tip, in the same order as the list.
        File.WriteAllLines(GameCache.CachePath(GameCache.tipsConfigURL), Singleton<XMLResourceConfig>.Instance.loadingTips);
    }
}
