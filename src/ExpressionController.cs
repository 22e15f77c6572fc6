/*
 * Handles a click on an expression cell: it closes the chat popup, checks that the player can pay,
 * then sends the expression id as an emoji chat message.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExpressionController : MonoBehaviour {
    public int expressionId;
    void Start() {

    }

    void Update() {

    }
    //点击单元格
    public void ClickCell() {
        Singleton<PopupsManager>.Instance.Remove("ChatView");
        // Same threshold as DeductChips: 200 chips at or above kRoomTypeGoldHigh, the small blind
        // below that. A player who is short sees a banner and nothing is sent.
        if (Singleton<RoomManager>.Instance.roomType >= Config.RoomType.kRoomTypeGoldHigh) {
            if (Singleton<Player>.Instance.GameChips < 200ul) {
                Singleton<BannerManager>.Instance.ShowNormalBannerText(LocalizeString.LocalizeStringKey("money_less_chips_than_buy"));
                return;
            }
        }
        else {
            if (Singleton<Player>.Instance.GameChips < Singleton<RoomDataCenter>.Instance.blind.smallBlind) {
                Singleton<BannerManager>.Instance.ShowNormalBannerText(LocalizeString.LocalizeStringKey("money_less_chips_than_buy"));
                return;
            }
        }
        // The id becomes the message text, so 101 sends "101".
        string msg = expressionId + string.Empty;
        uint userId = Singleton<Player>.Instance.UserId;
        Config.ChatType chatType = Config.ChatType.kChatTypeEmoj;
        string nickName = Singleton<Player>.Instance.NickName;
        Singleton<ChatManager>.Instance.SendChat(userId, chatType, msg, nickName);
    }
}
