/*
 * When clicked, sends the cell's text as a phrase chat message under the player's own id and
 * nickname.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuickWordController : MonoBehaviour {
    public Text text;
    void Start() {

    }

    void Update() {

    }
    //点击单元格
    public void ClickCell() {
        string msg = text.text;
        uint userId = Singleton<Player>.Instance.UserId;
        Config.ChatType chatType = Config.ChatType.kChatTypePhrase;
        string nickName = Singleton<Player>.Instance.NickName;
        Singleton<ChatManager>.Instance.SendChat(userId, chatType, msg, nickName);
    }

}
