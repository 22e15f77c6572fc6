/*
 * Verifies iOS purchase receipts with the game server, moving each entry through three lists:
 * queued, in flight and finished. WillVerifyReceipt queues an entry, Update sends it once the
 * player has a nonzero user id, and VerifyReceiptResult parses Verify's HTTP reply, which is
 * tagged with the receipt. FinishVerify then settles every in-flight entry with that receipt,
 * shows success UI and reports the purchase on success, and passes the transaction to IOSUtility.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;



public class VerifyReceiptData
{
    public uint uid;
    public string productId;
    public string receipt;
    public string transactionIdentifier;

    public bool success = false;
}

public class IOSVerifyReceipt : MonoBehaviour
{
    private List<VerifyReceiptData> willVerifyReceiptDatas = new List<VerifyReceiptData>();
    /// <summary>
    /// Settled entries, whether they succeeded or failed; nothing here removes them.
    /// </summary>
    private List<VerifyReceiptData> finishVerifyReceiptDatas = new List<VerifyReceiptData>();

    /// <summary>
    /// Sent and awaiting a reply, matched back by receipt string.
    /// </summary>
    private List<VerifyReceiptData> verifyingReceiptDatas = new List<VerifyReceiptData>();
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Waiting for a nonzero UserId keeps uid=0 out of the request; the list is cleared only
        // after each entry has gone to Verify.
        if (willVerifyReceiptDatas.Count > 0 && Singleton<Player>.Instance.UserId != 0)
        {
            Log.PrintLog("willVerifyReceiptDatas:" + willVerifyReceiptDatas.Count);
            foreach (VerifyReceiptData data in willVerifyReceiptDatas)
            {
                Verify(data);
            }
            willVerifyReceiptDatas.Clear();
        }

    }

    public void WillVerifyReceipt(VerifyReceiptData data)
    {
        willVerifyReceiptDatas.Add(data);
    }
    /// <summary>
    /// Removes every in-flight entry whose receipt equals the given one, so duplicates settle
    /// together. The index advances only on a mismatch, because RemoveAt shifts the next entry into
    /// the current slot. Each removed entry passes its transaction id to IOSUtility whether it
    /// succeeded or not.
    /// </summary>
    private void FinishVerify(string receipt, bool success)
    {
        int index = 0;
        while (index < verifyingReceiptDatas.Count)
        {
            VerifyReceiptData data = verifyingReceiptDatas[index];
            data.success = success;
            if (data.receipt == receipt)
            {
                verifyingReceiptDatas.RemoveAt(index);
                finishVerifyReceiptDatas.Add(data);
				

                if (success)
                {
					string message = LocalizeString.LocalizeStringKey("buy_success");
                    Singleton<BoxMangager>.Instance.CreateConfirmBoxOneOkButton(message, null, false, PopupType.IAPSuccessBox, (tag, index1) =>
                        {
                        });
					Singleton<AdjustManager>.Instance.ReportBuyIAP(data.productId);
                    FBEvent.LogPurchasedEvent(data.productId);
                }
                Singleton<IOSUtility>.Instance.VerifyReceiptCompleted(data.transactionIdentifier);
            }
            else
            {
                index = index + 1;
            }
        }

    }


    public void Verify(VerifyReceiptData data)
    {
        verifyingReceiptDatas.Add(data);

        // The placeholders are reordered: {0} is the user id, {1} the escaped receipt and {2} the
        // escaped model, so user 7 yields "...?receipt=<escaped receipt>&uid=7&apnstype=ios".
        string veriryUrl = string.Format(ServerAddressManager.IAPReceiptUrl() + "?receipt={1}&uid={0}&apnstype={2}",
                Singleton<Player>.Instance.UserId, WWW.EscapeURL(data.receipt), WWW.EscapeURL(Singleton<IOSUtility>.Instance.Model()));

        Log.PrintLog("Verify url:" + veriryUrl);

        // On a request error nothing runs, and the entry stays in flight.
        HttpRequests.StartHttpRequest(veriryUrl, data.receipt, (www, tag) =>
        {
            if (www.error != null)
            {
            }
            else if (www.text != null)
            {
                VerifyReceiptResult(www.text, tag);
            }
        });

    }



    /// <summary>
    /// Reads the root's children in order. A returnNo other than "0" fails the receipt at once, and
    /// a data element succeeds it only if returnNo "0" came before; otherwise the data element
    /// fails it. Example:
    /// &lt;r&gt;&lt;returnNo&gt;0&lt;/returnNo&gt;&lt;data&gt;&lt;gamemoney&gt;500&lt;/gamemoney&gt;&lt;/data&gt;&lt;/r&gt;
    /// logs 500 chips and settles the receipt as a success. Chip and coin amounts are only logged,
    /// and malformed XML or a non-numeric amount throws.
    /// </summary>
    public void VerifyReceiptResult(string resultXml, string receipt)
    {
        Log.PrintLog("VerifyReceiptParseXml result:" + resultXml);
        // An empty reply leaves the receipt in flight.
        if (resultXml.Length < 1)
        {
            return;
        }

        string returnNo = null;
        string returnMsg = null;

        int iapChips = 0;
        int iapCoins = 0;

        XElement element = XElement.Parse(resultXml);
        IEnumerable<XElement> elements = from el in element.Elements() select el;

        foreach (XElement el in elements)
        {
            if (el.Name == "returnNo")
            {
                returnNo = el.Value;
                if (returnNo != "0")
                {
                    FinishVerify(receipt, false);
                }
            }
            else if (el.Name == "returnMsg")
            {
                returnMsg = el.Value;
            }
            else if (el.Name == "data")
            {
                if (returnNo == "0")
                {
                    IEnumerable<XElement> subelements1 = from subEl in el.Elements() select subEl;
                    foreach (XElement subel in subelements1)
                    {
                        if (subel.Name == "gamemoney")
                        {
                            iapChips = int.Parse(subel.Value);


                            Log.PrintLog("iap chips:" + iapChips);
                        }
                        else if (subel.Name == "gamegold")
                        {
                            iapCoins = int.Parse(subel.Value);

                            Log.PrintLog("iap coins:" + iapCoins);
                        }
                    }
                    FinishVerify(receipt, true);

                }
                else
                {
                    FinishVerify(receipt, false);
                }


            }
        }



    }

}
