/*
 * GameMsgController has no behaviour of its own. GameMsgFormat builds timestamped, localized game
 * messages: GetGameMsg picks a localized format string by message type and colours the player
 * name. For wins it adds the comma-formatted amount, and for kWin also a card summary built by
 * GetPokerType.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameMsgController : MonoBehaviour {

    void Start() {

    }

    void Update() {

    }

}

public class GameMsgFormat {
    public const string nameColor = "<color=#f5af39ff>";
    public enum GameMsgType {
        kJoinRoom,                  //加入房间
        kLeaveRoom,                 //离开房间
        kUpgrade,                   //升级
        kWin,                       //赢牌
        kWinWithoutPokerType,       //不用显示牌型
    }

    /// <summary>
    /// Arguments a type does not use are ignored: level only serves kUpgrade, and pokers only kWin.
    /// An unknown type leaves msg empty, so only the time prefix and a space are returned.
    /// </summary>
    public static string GetGameMsg(GameMsgType type, string name, uint level, ulong money, string pokerType, byte[] pokers) {
        string msg = string.Empty;
        switch (type) {
            case GameMsgType.kJoinRoom:
                msg = string.Format(LocalizeString.LocalizeStringKey("enter_room"), Utility.SetKeywordColor(name, nameColor));
                break;
            case GameMsgType.kLeaveRoom:
                msg = string.Format(LocalizeString.LocalizeStringKey("leave_room"), Utility.SetKeywordColor(name, nameColor));
                break;
            case GameMsgType.kUpgrade:
                msg = string.Format(LocalizeString.LocalizeStringKey("user_upgrade"), Utility.SetKeywordColor(name, nameColor), level);
                break;
            case GameMsgType.kWin:
                string moneyStr = NumberFormatter.ValueToStringAddCommaMoney(money, true);
                // The third format argument joins the poker type name and the card string, so
                // "Pair" with cards 1 and 14 gives "Pair:♦A♣A".
                msg = string.Format(LocalizeString.LocalizeStringKey("user_win_chips"), Utility.SetKeywordColor(name, nameColor), moneyStr, pokerType + ":" + GetPokerType(pokers));
                break;
            case GameMsgType.kWinWithoutPokerType:
                string moneyStr1 = NumberFormatter.ValueToStringAddCommaMoney(money, true);
                msg = string.Format(LocalizeString.LocalizeStringKey("user_win_chips1"), Utility.SetKeywordColor(name, nameColor), moneyStr1);
                break;
            default:
                break;
        }
        // Ticks count 100 ns units, so dividing by 10,000,000 gives whole UTC seconds since
        // DateTime's year-one origin, which is what TimeFormatHM receives.
        string time = "[" + LocalizeTime.TimeFormatHM(DateTime.UtcNow.Ticks / 10000000) + "]";
        string msgTime = Utility.SetKeywordColor(time, nameColor);
        return msgTime + " " + msg;
    }

    //获取扑克牌样式
    private static string GetPokerType(byte[] pokers) {
        string pokerType = string.Empty;
        if (pokers == null) {
            return pokerType;
        }
        // Each byte takes a suit from its block of 13 (1–13, 14–26, 27–39, 40–52) and a rank from
        // b % 13, with 0 read as 13. So 27 gives "♥A" and 52 gives "♠K", 0 gives "♦K", and bytes
        // above 52 get a rank but no suit.
        foreach (byte b in pokers) {
            if (b <= 13) {
                pokerType += "♦";
            }
            else if (b > 13 && b <= 26) {
                pokerType += "♣";
            }
            else if (b > 26 && b <= 39) {
                pokerType += "♥";
            }
            else if (b > 39 && b <= 52) {
                pokerType += "♠";
            }

            var value = b % 13 == 0 ? 13 : (b % 13); //取余数
            if (value == 1) {
                pokerType += "A";
            }
            else if (value > 1 && value <= 10) {
                pokerType += value + string.Empty;
            }
            else if (value == 11) {
                pokerType += "J";
            }
            else if (value == 12) {
                pokerType += "Q";
            }
            else if (value == 13) {
                pokerType += "K";
            }
        }
        return pokerType;
    }
}
