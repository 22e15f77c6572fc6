/*
 * Handles a click on an interactive-emoticon cell aimed at player uid: it closes the player info
 * view, then either sends the emoticon or, when the player owns none, offers to buy.
 */
using UnityEngine;

public class InteractionController : MonoBehaviour {
    //玩家Uid
    public uint uid;
    public string msg = string.Empty;
    void Start() {

    }

    void Update() {

    }
    //点击单元格
    public void ClickCell() {
        Singleton<PlayerInfoManager>.Instance.ClosePlayerInfoView();
        // Sent with uid, the target player, instead of the sender's id, with msg as the message
        // text. When GameEmticons is 0 a confirm box appears, and only its right button opens the
        // store on the props page.
        if (Singleton<Player>.Instance.GameEmticons > 0) {
            Config.ChatType chatType = Config.ChatType.kChatTypeInteractiveEmoticons;
            string nickName = Singleton<Player>.Instance.NickName;
            Singleton<ChatManager>.Instance.SendChat(uid, chatType, msg, nickName);
        }
        else {
            string cancel = LocalizeString.LocalizeStringKey("dialog_cancel");
            string content = LocalizeString.LocalizeStringKey("has_not_expressions");
            string buy = LocalizeString.LocalizeStringKey("gift_buy");
            Singleton<BoxMangager>.Instance.CreateConfirmBox(
                content,
                null,
                cancel,
                buy,
                withClose: false,
                popupType: PopupType.BuyEmticonTip,
                handler: (tag, index) => {
                    if (index == ButtonIndex.Right) {
                        StorePopupInfo info = new StorePopupInfo(Config.StoreOpenType.kStoreOpenTypeProps);
                        Singleton<PopupsManager>.Instance.Add(info);
                    }
                }
                );

        }

    }

}
