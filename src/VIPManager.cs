/*
 * Loads the VIP card configuration from the server and keeps it in two lists.
 * RequestVIPResourceConfig downloads the XML resource, decrypts and unzips it, parses it into
 * VIPCard entries in vipList, and reports success or failure to XMLResourceConfig. vipShowList is
 * rebuilt from vipList after each parse and holds only the cards marked visible.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using XMLConfig;

public class VIPManager : Singleton<VIPManager>
{
    public List<Prop> vipList = new List<Prop>();
    public List<Prop> vipShowList = new List<Prop>();

    //get vip list
    public void RequestVIPResourceConfig()
    {
        string vipResourceUrl = ServerAddressManager.GetXmlConfigUrl(XmlResourceType.kXmlResourceTypeVipConfig);
        
        HttpRequests.StartHttpRequest( vipResourceUrl, null, ( WWW www,string tag ) =>
                {
                    // An HTTP error and a response without bytes are both reported as a failed
                    // load.
                    if( www.error != null )
                    {
                        Singleton<XMLResourceConfig>.Instance.RequestResourceDataFail(XmlResourceType.kXmlResourceTypeVipConfig);
                    }
                    else if( www.bytes != null )
                    {

                        byte[] resultByte = www.bytes;

                        // Decrypt is applied to the byte buffer before DecodeZLib turns it into
                        // the XML text.
                        HttpRequests.Decrypt(resultByte);

                        VIPResourceConfigParseXml( HttpRequests.DecodeZLib(resultByte) );
                        // Success is reported only after parsing returns; if parsing throws, for
                        // example when int.Parse meets a non-numeric value, nothing is reported
                        // from here.
                        Singleton<XMLResourceConfig>.Instance.RequestResourceDataSuccess(XmlResourceType.kXmlResourceTypeVipConfig);
                    }
                    else
                    {
                        Singleton<XMLResourceConfig>.Instance.RequestResourceDataFail(XmlResourceType.kXmlResourceTypeVipConfig);
                    }
			});
    }

    void VIPResourceConfigParseXml( string resultXml )
    {
        // Empty text leaves both lists as they were.
        if( resultXml.Equals( string.Empty ) )
        {
            return;
        }

        // vipList is replaced rather than merged, so each load drops the cards of the previous
        // one.
        vipList.Clear();

        XElement xml = XElement.Parse(resultXml);
        IEnumerable<XElement> subElements = xml.Elements().Select( el => el );
        foreach( XElement subElement in subElements )
        {
            // Only direct children named row become cards; other elements are skipped.
            if( subElement.Name == "row" )
            {
                VIPCard card = new VIPCard();

                IEnumerable<XElement> fieldElements = subElement.Elements().Select( el => el );
                foreach( XElement fieldElement in fieldElements )
                {
                    // Fields are matched by element name, unknown names are ignored, and a field
                    // missing from a row keeps the VIPCard default.
                    switch( fieldElement.Name.ToString() )
                    {
                        case "id":
                        card.id = int.Parse( fieldElement.Value );
                        break;
                        case "money":
                        card.firstGetMoney = int.Parse( fieldElement.Value );
                        break;
                        case "dailymoney":
                        card.dayMoney = int.Parse( fieldElement.Value );
                        break;
                        case "days":
                        card.days = int.Parse( fieldElement.Value );
                        break;
                        case "sellgold":
                        card.sellGold = int.Parse( fieldElement.Value );
                        break;
                        case "viplevel":
                        card.vipLevel = int.Parse( fieldElement.Value );
                        break;
                        case "visible":
                        card.visible = int.Parse( fieldElement.Value );
                        break;
                        case "name":
                        card.name = fieldElement.Value;
                        break;
                        case "desc":
                        string desc = fieldElement.Value;
                        // Each '|' in the description becomes a line break, so 'a|b' is shown on
                        // two lines.
                        desc = desc.Replace( "|","\n" );
                        card.desc = desc;
                        break;
                        case "filepath":
                        card.filePath = fieldElement.Value;
                        break;
                        case "file268x372":
                        card.file268x372 = fieldElement.Value;
                        break;
                        case "file280x480":
                        card.file280x480 = fieldElement.Value;
                        break;
                        case "file460x544":
                        card.file460x544 = fieldElement.Value;
                        break;
                        case "file200x128":
                        card.file200x128 = fieldElement.Value;
                        break;
                        default:
                        break;
                    }
                }

                //1:vip 2:gold
                card.type = 1;

                vipList.Add( card );
            }
        }
        Log.PrintLog("vip counts:" + vipList.Count);
        vipShowList.Clear();
        foreach( Prop p in vipList )
        {
            VIPCard card = (VIPCard)p;
            // The cast holds for entries added by this parser; a card with visible 0 or below
            // stays out of vipShowList, while visible 1 is shown.
            if( card.visible > 0  )
            {
                vipShowList.Add( p );
            }
        }
    }
}
