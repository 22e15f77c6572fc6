/*
 * Downloads several XML config tables, each an encrypted, zlib-compressed response, and parses
 * their "row" elements into public prop lists that the Find methods search. Each Request method
 * starts an HTTP request whose callback decrypts, decompresses and parses the body, then reports
 * to RequestResourceDataFail or RequestResourceDataSuccess. Those two update fail and success
 * counters shared with RequestAllXMLConfig, which resets them and sets the expected total.
 * ComplatedOneRequest fires XMLResourceConfigRequestComplatedDelegate once the two counts add up
 * to that total. Parsing runs before success is reported, so the lists are already filled when the
 * delegate fires.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;
using System.Xml.Linq;
using System.Linq;


/// <summary>
/// Reached through Singleton&lt;XMLResourceConfig&gt;.Instance; each parse method empties and
/// refills its list in place rather than replacing it, except the FAQ parser.
/// </summary>
public class XMLResourceConfig : Singleton<XMLResourceConfig>
{
    /// <summary>
    /// Number of reports ComplatedOneRequest waits for. It starts at 0, and since the sum is at
    /// least 1 after any report, nothing fires until RequestAllXMLConfig sets it to 9.
    /// </summary>
    public int requestResourceCounts = 0;
    /// <summary>
    /// Reset to 0 only by RequestAllXMLConfig, so reports that arrive outside a batch, such as from
    /// RequestFAQResourceConfig, keep adding to these counters.
    /// </summary>
    private int requestResourceFailCounts = 0;
    private int requestResourceSuccessCounts = 0;
    /// <summary>
    /// Holds XMLConfig.ExpCard rows stored as Prop; FindExpCard casts them back.
    /// </summary>
    public List<XMLConfig.Prop> expList = new List<XMLConfig.Prop>();
    /// <summary>
    /// Holds XMLConfig.ExpressionCard rows; FindExpressionCard casts them back.
    /// </summary>
    public List<XMLConfig.Prop> expressionList = new List<XMLConfig.Prop>();
    public List<XMLConfig.Prop> chestList = new List<XMLConfig.Prop>();
    /// <summary>
    /// Holds XMLConfig.ChestTreasure rows; after each refill ParseFirstRechargeAward may run, see
    /// the treasure request.
    /// </summary>
    public List<XMLConfig.Prop> chestTreasureList = new List<XMLConfig.Prop>();
    public List<XMLConfig.Prop> storeTipsList = new List<XMLConfig.Prop>();
    /// <summary>
    /// Filled once in the constructor from GameCache; no method in this class reassigns it.
    /// </summary>
    public List<string> loadingTips = new List<string>();
    public List<XMLConfig.Prop> vipExperience = new List<XMLConfig.Prop>();
    /// <summary>
    /// Receives true only when no report in the batch was a failure.
    /// </summary>
    public delegate void XMLResourceConfigRequestComplated(bool success);
    public delegate void FAQConfigRequestComplated();
    /// <summary>
    /// When null, batch completion notifies no one.
    /// </summary>
    public XMLResourceConfigRequestComplated XMLResourceConfigRequestComplatedDelegate = null;
    /// <summary>
    /// Called after each successful FAQ parse, independently of the batch counters.
    /// </summary>
    public FAQConfigRequestComplated FAQConfigRequestComplatedDelegate = null;

    public XMLResourceConfig()
    {
        loadingTips = GameCache.GetTips(GameCache.tipsConfigURL);
    }
    public void Init()
    {
    }

    /// <summary>
    /// Linear search that returns the first entry with a matching id, or null. The foreach casts
    /// each Prop to ExpressionCard, so a Prop of another type in expressionList would throw
    /// InvalidCastException.
    /// </summary>
    public XMLConfig.ExpressionCard FindExpressionCard(int Id)
    {
        XMLConfig.ExpressionCard expCard = null;
        foreach (XMLConfig.ExpressionCard el in expressionList)
        {
            if (el.id == Id)
            {
                expCard = el;
                break;
            }
        }
        return expCard;
    }
    /// <summary>
    /// Same search over expList: the first match wins on duplicate ids, and the result is null when
    /// nothing matches.
    /// </summary>
    public XMLConfig.ExpCard FindExpCard(int Id)
    {
        XMLConfig.ExpCard expCard = null;
        foreach (XMLConfig.ExpCard el in expList)
        {
            if (el.id == Id)
            {
                expCard = el;
                break;
            }
        }
        return expCard;
    }

    /// <summary>
    /// Searches VIPManager's vipList rather than any list held here; the result is null when no id
    /// matches.
    /// </summary>
    public XMLConfig.VIPCard FindVIPCard(int Id)
    {
        XMLConfig.VIPCard card = null;

        foreach (XMLConfig.VIPCard el in Singleton<VIPManager>.Instance.vipList)
        {
            if (el.id == Id)
            {
                card = el;
                break;
            }
        }
        return card;
    }


    /// <summary>
    /// Resets the counters before starting requests, so reports from an earlier batch don't count.
    /// The six Request methods of this class each report at most once, through
    /// RequestResourceDataFail or RequestResourceDataSuccess, and the batch completes when nine
    /// reports have arrived.
    /// </summary>
    public void RequestAllXMLConfig()
    {
        // Set before any request starts so every response, whenever it arrives, is counted against
        // this batch's total.
        requestResourceCounts = 9;
        requestResourceFailCounts = 0;
        requestResourceSuccessCounts = 0;
        Singleton<GiftManager>.Instance.RequestGiftConfig();
        Singleton<LoadingManager>.Instance.RequestLoadingTips();
        GameCache.RequestColors();
        Singleton<VIPManager>.Instance.RequestVIPResourceConfig();
        RequestExpCardResourceConfig();
        RequestChestResourceConfig();
        RequestChestTreasureResourceConfig();
        RequestExpressionResourceConfig();
        RequestStoreTipsResourceConfig();
        RequestVipExperienceResourceConfig();
    }


    /// <summary>
    /// Shared pattern of all Request methods: an error or a null body counts as a failure.
    /// Otherwise the body is decrypted, then zlib-decoded, then parsed, and only after parsing is
    /// success reported.
    /// </summary>
    public void RequestExpCardResourceConfig()
    {
        string url = ServerAddressManager.GetXmlConfigUrl(XmlResourceType.kXmlResourceTypeExpConfig);

        HttpRequests.StartHttpRequest(url, null,
                (www, tag) =>
                {
                    // The error check returns first, so a failed response never reaches the decode
                    // steps.
                    if (www.error != null)
                    {
                        RequestResourceDataFail(XmlResourceType.kXmlResourceTypeExpConfig);
                        return;
                    }
                    if (www.bytes != null)
                    {
                        byte[] bytes = www.bytes;
                        
                        // Decrypt is applied to the buffer and its return value is unused;
                        // DecodeZLib then reads that same buffer.
                        HttpRequests.Decrypt(bytes);
                        string resultXml = HttpRequests.DecodeZLib(bytes);
                        
                        // An exception from parsing, such as int.Parse on a non-numeric value,
                        // leaves the callback before RequestResourceDataSuccess, so this request
                        // then adds to neither counter.
                        ExpCardResourceConfigParseXml(resultXml);
                        RequestResourceDataSuccess(XmlResourceType.kXmlResourceTypeExpConfig);
                    }
                    else
                    {
                        RequestResourceDataFail(XmlResourceType.kXmlResourceTypeExpConfig);
                    }
                }
            );
    }

    public void RequestChestResourceConfig()
    {
        // Fills chestList through ChestResourceConfigParseXml; the reporting follows the shared
        // pattern.
        string url = ServerAddressManager.GetXmlConfigUrl(XmlResourceType.kXmlResourceTypeChestConfig);

        HttpRequests.StartHttpRequest(url, null,
                (www, tag) =>
                {
                    if (www.error != null)
                    {
                        RequestResourceDataFail(XmlResourceType.kXmlResourceTypeChestConfig);
                        return;
                    }
                    if (www.bytes != null)
                    {
                        byte[] bytes = www.bytes;
                        HttpRequests.Decrypt(bytes);
                        string resultXml = HttpRequests.DecodeZLib(bytes);
                        
                        ChestResourceConfigParseXml(resultXml);
                        RequestResourceDataSuccess(XmlResourceType.kXmlResourceTypeChestConfig);
                    }
                    else
                    {
                        RequestResourceDataFail(XmlResourceType.kXmlResourceTypeChestConfig);
                    }
                }
            );
    }

    public void RequestChestTreasureResourceConfig()
    {
        // Fills chestTreasureList, then may re-run the first-recharge award parsing.
        string url = ServerAddressManager.GetXmlConfigUrl(XmlResourceType.kXmlResourceTypeChestTreasureConfig);

        HttpRequests.StartHttpRequest(url, null,
                (www, tag) =>
                {
                    if (www.error != null)
                    {
                        RequestResourceDataFail(XmlResourceType.kXmlResourceTypeChestTreasureConfig);
                        return;
                    }
                    if (www.bytes != null)
                    {
                        byte[] bytes = www.bytes;
                        HttpRequests.Decrypt(bytes);
                        string resultXml = HttpRequests.DecodeZLib(bytes);
                        
                        ChestTreasureResourceConfigParseXml(resultXml);
                        // Success is reported before the activity scan below, so the batch
                        // delegate can run before ParseFirstRechargeAward does.
                        RequestResourceDataSuccess(XmlResourceType.kXmlResourceTypeChestTreasureConfig);
                        // Any exception from the activity scan is swallowed, so it cannot disturb
                        // a callback whose success is already counted.
                        try { 
                            if(Singleton<ActivityManager>.Instance.allVisibleActivitys != null) {
                                foreach(var actInfo in Singleton<ActivityManager>.Instance.allVisibleActivitys) {
                                    // For each visible activity of kind FIRSTRECHARGE_CHEST that
                                    // also appears among specialActivitys, ParseFirstRechargeAward
                                    // runs after the treasure list has been refilled. The break
                                    // leaves only the inner loop, so two matching visible entries
                                    // cause two calls.
                                    if(actInfo.id == (int)ActivityKind.FIRSTRECHARGE_CHEST) {
                                        if(Singleton<ActivityManager>.Instance.specialActivitys != null) {
                                            foreach(var sp in Singleton<ActivityManager>.Instance.specialActivitys) {
                                                if(sp.id == (int)ActivityKind.FIRSTRECHARGE_CHEST) {
                                                    Singleton<FirstRechargeChestMananger>.Instance.ParseFirstRechargeAward();
                                                    break;
                                                }
                                            }
                                        }
                                    }                                
                                }
                            }
                        }
                        catch{
                            
                        }
                        
                    }
                    else
                    {
                        RequestResourceDataFail(XmlResourceType.kXmlResourceTypeChestTreasureConfig);
                    }
                }
            );
    }

    public void RequestExpressionResourceConfig()
    {
        // Fills expressionList; the reporting follows the shared pattern.
        string url = ServerAddressManager.GetXmlConfigUrl(XmlResourceType.kXmlResourceTypeExpressionConfig);
        HttpRequests.StartHttpRequest(url, null,
          (www, tag) =>
          {
              if (www.error != null)
              {
                  RequestResourceDataFail(XmlResourceType.kXmlResourceTypeExpressionConfig);
                  return;
              }
              if (www.bytes != null)
              {
                  byte[] bytes = www.bytes;
                  HttpRequests.Decrypt(bytes);
                  string resultXml = HttpRequests.DecodeZLib(bytes);

                  ExpressionResourceConfigParseXml(resultXml);
                  RequestResourceDataSuccess(XmlResourceType.kXmlResourceTypeExpressionConfig);
              }
              else
              {
                  RequestResourceDataFail(XmlResourceType.kXmlResourceTypeExpressionConfig);
              }
          }
      );
    }

    public void RequestStoreTipsResourceConfig()
    {
        // Fills storeTipsList; the reporting follows the shared pattern.
        string url = ServerAddressManager.GetXmlConfigUrl(XmlResourceType.kXmlResourceTypeStoreTips);
        HttpRequests.StartHttpRequest(url, null,
                (www, tag) =>
                {
                    if (www.error != null)
                    {
                        RequestResourceDataFail(XmlResourceType.kXmlResourceTypeStoreTips);
                        return;
                    }
                    if (www.bytes != null)
                    {
                        byte[] bytes = www.bytes;
                        HttpRequests.Decrypt(bytes);
                        string resultXml = HttpRequests.DecodeZLib(bytes);
                        
                        StoreTipsResourceConfigParseXml(resultXml);
                        RequestResourceDataSuccess(XmlResourceType.kXmlResourceTypeStoreTips);
                    }
                    else
                    {
                        RequestResourceDataFail(XmlResourceType.kXmlResourceTypeStoreTips);
                    }
                }
            );
    }
    /// <summary>
    /// Not started by RequestAllXMLConfig, yet it reports through the same counters, so its result
    /// also counts toward any batch in progress. On success the FAQ delegate fires as well.
    /// </summary>
    public void RequestFAQResourceConfig()
    {
        string url = ServerAddressManager.GetXmlConfigUrl(XmlResourceType.kXmlResourceTypeFAQ);
        HttpRequests.StartHttpRequest(url, null,
                    (www, tag) =>
                    {
                        if (www.error != null)
                        {
                            RequestResourceDataFail(XmlResourceType.kXmlResourceTypeFAQ);
                            return;
                        }
                        if (www.bytes != null)
                        {
                            byte[] bytes = www.bytes;
                            HttpRequests.Decrypt(bytes);
                            string resultXml = HttpRequests.DecodeZLib(bytes);

                            FAQResourceConfigParseXml(resultXml);
                            RequestResourceDataSuccess(XmlResourceType.kXmlResourceTypeFAQ);
                        }
                        else
                        {
                            RequestResourceDataFail(XmlResourceType.kXmlResourceTypeFAQ);
                        }
                    }
                );
    }
    public void RequestVipExperienceResourceConfig()
    {
        // Fills vipExperience; the reporting follows the shared pattern.
        string url = ServerAddressManager.GetXmlConfigUrl(XmlResourceType.kXmlResourceTypeVipExperienceConfig);
        HttpRequests.StartHttpRequest(url, null,
                (www, tag) =>
                {
                    if (www.error != null)
                    {
                        RequestResourceDataFail(XmlResourceType.kXmlResourceTypeVipExperienceConfig);
                        return;
                    }
                    if (www.bytes != null)
                    {
                        byte[] bytes = www.bytes;
                        HttpRequests.Decrypt(bytes);
                        string resultXml = HttpRequests.DecodeZLib(bytes);

                        VipExperienceCardResourceConfigParseXml(resultXml);
                        RequestResourceDataSuccess(XmlResourceType.kXmlResourceTypeVipExperienceConfig);
                    }
                    else
                    {
                        RequestResourceDataFail(XmlResourceType.kXmlResourceTypeVipExperienceConfig);
                    }
                }
             );
    }
    /// <summary>
    /// Logs the type and counts one failed report; if this completes the batch, the delegate
    /// receives false.
    /// </summary>
    public void RequestResourceDataFail(XmlResourceType resourceType)
    {
        Log.PrintLog("xml resource error:" + resourceType);
        requestResourceFailCounts++;
        ComplatedOneRequest();
    }
    /// <summary>
    /// The batch check runs before the FAQ delegate, so when a FAQ success completes a batch,
    /// XMLResourceConfigRequestComplatedDelegate is called first.
    /// </summary>
    public void RequestResourceDataSuccess(XmlResourceType resourceType)
    {
        requestResourceSuccessCounts++;
        ComplatedOneRequest();

        switch (resourceType)
        {
            case XmlResourceType.kXmlResourceTypeFAQ:
                {
                    if(FAQConfigRequestComplatedDelegate != null)
                        FAQConfigRequestComplatedDelegate();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Uses equality, so the delegate fires once, on the report that brings the sum exactly to the
    /// total. Later reports overshoot and stay silent until RequestAllXMLConfig resets the
    /// counters. Example: with a total of 9, eight successes and one failure give 9, and the
    /// delegate gets false.
    /// </summary>
    private void ComplatedOneRequest()
    {
        if ((requestResourceFailCounts + requestResourceSuccessCounts) == requestResourceCounts)
        {
            if (XMLResourceConfigRequestComplatedDelegate != null)
            {
                XMLResourceConfigRequestComplatedDelegate(requestResourceFailCounts == 0);
            }
        }
    }
    
    
    /// <summary>
    /// An empty string returns before Clear, so the previous rows stay, and the caller still
    /// reports success.
    /// </summary>
    private void ExpCardResourceConfigParseXml(string resultXml)
    {
        if (resultXml.Equals(string.Empty))
        {
            return;
        }
        // Clear comes before parsing, so XElement.Parse throwing on malformed XML leaves the list
        // empty.
        expList.Clear();
        XElement e = XElement.Parse(resultXml);
        // Only direct children of the root are considered, and only those named "row" become
        // entries.
        IEnumerable<XElement> element = from el in e.Elements() select el;
        foreach (XElement row in element)
        {
            if (row.Name == "row")
            {
                XMLConfig.ExpCard tempData = new XMLConfig.ExpCard();
                IEnumerable<XElement> subElement = from subEl in row.Elements() select subEl;
                
                foreach (XElement el in subElement)
                {
                    // Unknown tags are ignored, missing ones leave the field at its default, and a
                    // repeated tag overwrites the earlier value.
                    switch (el.Name.ToString())
                    {
                        case "id":
                            tempData.id = int.Parse(el.Value);
                            break;
                        case "days":
                            tempData.days = int.Parse(el.Value);
                            break;
                        case "sellgold":
                            tempData.sellGold = int.Parse(el.Value);
                            break;
                        case "name":
                            tempData.name = el.Value;
                            break;
                        case "desc":
                            // Each '|' becomes a newline, so "a|b" is stored as "a" and "b" on two
                            // lines.
                            string context = el.Value;
                            context = context.Replace("|", "\n");
                            tempData.desc = context;
                            break;
                        case "filepath":
                            tempData.filePath = el.Value;
                            break;
                        case "file268x372":
                            tempData.file268x372 = el.Value;
                            break;
                        case "file280x480":
                            tempData.file280x480 = el.Value;
                            break;
                        case "file460x544":
                            tempData.file460x544 = el.Value;
                            break;
                        case "file200x128":
                            tempData.file200x128 = el.Value;
                            break;
                        default:
                            break;
                    }
                }
                // type is set after the child loop, from the table kind rather than from row
                // content.
                tempData.type = (int)PropType.kPropTypeExp;
                expList.Add(tempData);
            }
        }
        Log.PrintLog("exp counts:" + expList.Count);
    }

    /// <summary>
    /// Same row handling as the exp-card parser, with the chest fields and a visible flag; type is
    /// fixed to kPropTypeChest.
    /// </summary>
    private void ChestResourceConfigParseXml(string resultXml)
    {
        if (resultXml.Equals(string.Empty))
        {
            return;
        }
        chestList.Clear();
        XElement e = XElement.Parse(resultXml);
        IEnumerable<XElement> element = from el in e.Elements() select el;
        foreach (XElement row in element)
        {
            if (row.Name == "row")
            {
                XMLConfig.Chest tempData = new XMLConfig.Chest();
                IEnumerable<XElement> subElement = from subEl in row.Elements() select subEl;
                
                foreach (XElement el in subElement)
                {
                    switch (el.Name.ToString())
                    {
                        case "id":
                            tempData.id = int.Parse(el.Value);
                            break;
                        case "sellgold":
                            tempData.sellGold = int.Parse(el.Value);
                            break;
                        case "visible":
                            tempData.visible = int.Parse(el.Value);
                            break;
                        case "name":
                            tempData.name = el.Value;
                            break;
                        case "desc":
                            string context = el.Value;
                            context = context.Replace("|", "\n");
                            tempData.desc = context;
                            break;
                        case "filepath":
                            tempData.filePath = el.Value;
                            break;
                        default:
                            break;
                    }
                }
                tempData.type = (int)PropType.kPropTypeChest;
                chestList.Add(tempData);
            }
        }
        Log.PrintLog("chest counts:" + chestList.Count);
    }

    /// <summary>
    /// These entries get no type assignment; the row's own "type" tag goes into objectType instead.
    /// </summary>
    private void ChestTreasureResourceConfigParseXml(string resultXml)
    {
        if (resultXml.Equals(string.Empty))
        {
            return;
        }
        chestTreasureList.Clear();
        XElement e = XElement.Parse(resultXml);
        IEnumerable<XElement> element = from el in e.Elements() select el;
        foreach (XElement row in element)
        {
            if (row.Name == "row")
            {
                XMLConfig.ChestTreasure tempData = new XMLConfig.ChestTreasure();
                IEnumerable<XElement> subElement = from subEl in row.Elements() select subEl;
               
                foreach (XElement el in subElement)
                {
                    switch (el.Name.ToString())
                    {
                        case "id":
                            tempData.id = int.Parse(el.Value);
                            break;
                        case "chestid":
                            tempData.chestId = int.Parse(el.Value);
                            break;
                        case "type":
                            tempData.objectType = int.Parse(el.Value);
                            break;
                        case "tid":
                            tempData.tId = int.Parse(el.Value);
                            break;
                        case "amount":
                            tempData.amount = int.Parse(el.Value);
                            break;
                        default:
                            break;
                    }
                }
                chestTreasureList.Add(tempData);
            }
        }

        Log.PrintLog("chestTreasureList counts:" + chestTreasureList.Count);
    }

    /// <summary>
    /// Same row handling as the exp-card parser, plus price, visibility and amount fields.
    /// </summary>
    private void ExpressionResourceConfigParseXml(string resultXml)
    {
        if (resultXml.Equals(string.Empty))
        {
            return;
        }
        expressionList.Clear();
        XElement e = XElement.Parse(resultXml);
        IEnumerable<XElement> element = from el in e.Elements() select el;
        foreach (XElement row in element)
        {
            if (row.Name == "row")
            {
                XMLConfig.ExpressionCard tempData = new XMLConfig.ExpressionCard();
                IEnumerable<XElement> subElement = from subEl in row.Elements() select subEl;
               
                foreach (XElement el in subElement)
                {
                    switch (el.Name.ToString())
                    {
                        case "id":
                            tempData.id = int.Parse(el.Value);
                            break;
                        case "sellgold":
                            tempData.sellGold = int.Parse(el.Value);
                            break;
                        case "sellmoney":
                            tempData.sellMoney = int.Parse(el.Value);
                            break;
                        case "amount":
                            // The "amount" tag is stored in the amout field.
                            tempData.amout = int.Parse(el.Value);
                            break;
                        case "visible":
                            tempData.visible = int.Parse(el.Value);
                            break;
                        case "name":
                            tempData.name = el.Value;
                            break;
                        case "desc":
                            string context = el.Value;
                            context = context.Replace("|", "\n");
                            tempData.desc = context;
                            break;
                        case "filepath":
                            tempData.filePath = el.Value;
                            break;
                        case "file268x372":
                            tempData.file268x372 = el.Value;
                            break;
                        case "file280x480":
                            tempData.file280x480 = el.Value;
                            break;
                        case "file460x544":
                            tempData.file460x544 = el.Value;
                            break;
                        case "file200x128":
                            tempData.file200x128 = el.Value;
                            break;
                        default:
                            break;
                    }
                }
                tempData.type = (int)PropType.kPropTypeExpression;
                expressionList.Add(tempData);
            }
        }
        Log.PrintLog("expression counts:" + expressionList.Count);
    }

    /// <summary>
    /// desc is stored as it is, without the '|' to newline replacement that the other parsers
    /// apply.
    /// </summary>
    private void StoreTipsResourceConfigParseXml(string resultXml)
    {
        if (resultXml.Equals(string.Empty))
        {
            return;
        }
        storeTipsList.Clear();
        XElement e = XElement.Parse(resultXml);
        IEnumerable<XElement> element = from el in e.Elements() select el;
        foreach (XElement row in element)
        {
            if (row.Name == "row")
            {
                XMLConfig.StoreTip tempData = new XMLConfig.StoreTip();
                IEnumerable<XElement> subElement = from subEl in row.Elements() select subEl;
                
                foreach (XElement el in subElement)
                {
                    switch (el.Name.ToString())
                    {
                        case "id":
                            tempData.id = int.Parse(el.Value);
                            break;
                        case "desc":
                            tempData.desc = el.Value;
                            break;
                        default:
                            break;
                    }
                }
                tempData.type = (int)PropType.kPropTypeStoreTip;
                storeTipsList.Add(tempData);
            }
        }
        Log.PrintLog("store tips counts:" + storeTipsList.Count);
    }
    /// <summary>
    /// Parses before touching faqDatas, so empty or malformed XML keeps the old FAQ list. On
    /// success a new list is assigned instead of clearing, so anyone holding the old list keeps the
    /// old rows.
    /// </summary>
    private void FAQResourceConfigParseXml(string resultXml)
    {
        if (resultXml.Equals(string.Empty))
        {
            return;
        }
        XElement e = XElement.Parse(resultXml);
        IEnumerable<XElement> element = from el in e.Elements() select el;
        Singleton<FeedbackManage>.Instance.faqDatas = new List<FAQData>();
        foreach (XElement row in element)
        {
            if (row.Name == "row")
            {
                IEnumerable<XElement> subElement = from subEl in row.Elements() select subEl;
                FAQData tempData = new FAQData();
                foreach (XElement el in subElement)
                {
                    switch (el.Name.ToString())
                    {
                        case "id":
                             // The id is narrowed to a byte; with default unchecked arithmetic,
                             // 300 becomes 44 (300 - 256).
                             tempData.id = (byte)int.Parse(el.Value);
                             break;
                        // The type and locale tags are matched but their values are dropped.
                        case "type":

                             break;
                        case "title":
                              tempData.title = el.Value;
                              break;
                        case "content":
                              tempData.context = el.Value;
                              break;
                        case "locale":

                            break;
                      
                        default:
                            break;
                    }
                }
                Singleton<FeedbackManage>.Instance.faqDatas.Add(tempData);
            }
        }

        
    }

    /// <summary>
    /// Fills vipExperience like the exp-card parser, plus a visible flag; unlike the others it logs
    /// no row count.
    /// </summary>
    private void VipExperienceCardResourceConfigParseXml(string resultXml)
    {

        if (resultXml.Equals(string.Empty))
        {
            return;
        }
        vipExperience.Clear();
        XElement e = XElement.Parse(resultXml);
        IEnumerable<XElement> element = from el in e.Elements() select el;
        foreach (XElement row in element)
        {
            if (row.Name == "row")
            {
                XMLConfig.VIPExperienceCard tempData = new XMLConfig.VIPExperienceCard();
                IEnumerable<XElement> subElement = from subEl in row.Elements() select subEl;

                foreach (XElement el in subElement)
                {
                    switch (el.Name.ToString())
                    {
                        case "id":
                            tempData.id = int.Parse(el.Value);
                            break;
                        case "days":
                            tempData.days = int.Parse(el.Value);
                            break;
                        case "sellgold":
                            tempData.sellGold = int.Parse(el.Value);
                            break;
                        case "visible":
                            tempData.visible = int.Parse(el.Value);
                            break;
                        case "name":
                            tempData.name = el.Value;
                            break;
                        case "desc":
                            string context = el.Value;
                            context = context.Replace("|", "\n");
                            tempData.desc = context;
                            break;
                        case "filepath":
                            tempData.filePath = el.Value;
                            break;
                        case "file268x372":
                            tempData.file268x372 = el.Value;
                            break;
                        case "file280x408":
                            tempData.file280x408 = el.Value;
                            break;
                        case "file460x544":
                            tempData.file460x544 = el.Value;
                            break;
                        case "file200x128":
                            tempData.file200x128 = el.Value;
                            break;
                        default:
                            break;
                    }
                }
                // type is fixed after the child loop, so row content cannot change it.
                tempData.type = (int)PropType.kPropTypeVIPExperienceCard;
                vipExperience.Add(tempData);
            }
        }
    }
}
