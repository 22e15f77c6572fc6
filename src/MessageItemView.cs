/*
 * One row of the system message list: RefreshSystemInfo fills the text, date and id from a
 * SystemMsgInfo, and DeleteMessage sends a delete request for that id and then asks the server for
 * the whole message list again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class MessageItemView : MonoBehaviour {


    public delegate void TouchedDelete();
    public TouchedDelete TouchedDeleteDelegate;

    public uint id;

    public Text messageContent;
    public Text messageDate;
    public Image messageIcon;

    public Button delete;

    void Start()
    {
    }



    void Update()
    {
    }

    public void DeleteMessage()
    {

        ArrayList ids = new ArrayList();

        ids.Add(id);

        MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(MessageCode.RequestDeletSystemMsg(ids));
        MonoBehaviorSingleton<AMFManager>.Instance.GetSystemMsg();
    }

    public void RefreshSystemInfo(SystemMsgInfo info)
    {
        GameObjectUtility.ThaiTextFont(messageContent, null);
        // The id arrives as a string, and uint.Parse throws unless it is a plain non-negative
        // number.
        id = uint.Parse(info.id);
        messageContent.text = info.formatMassage;

        messageDate.text = LocalizeTime.TimeFormatYMDHM(long.Parse(info.time));
    }

}
