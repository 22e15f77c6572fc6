/*
 * A list row that shows one room's id, blinds, player count and buy-in range, and enters that room
 * when clicked. RefreshRoomInfo stores the room and fills the texts; the click handler reads the
 * stored room, so a click before any refresh does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 房间列表的一行：房间号、盲注、人数、买入；点击进入该房间
/// </summary>
public class RoomListCell : ReusingScrollViewCell
{
    [SerializeField] private Text roomIdText;
    [SerializeField] private Text blindText;
    [SerializeField] private Text playersText;
    [SerializeField] private Text buyInText;

    private Model.Room room;

    void Start()
    {
        // The listener is added once per row in Start, and only when the row has a Button.
        Button button = GetComponent<Button>();
        if (button != null)
        {
            button.onClick.AddListener(EnterRoom);
        }
    }

    public void RefreshRoomInfo(Model.Room room)
    {
        this.room = room;
        SetText(roomIdText, room.roomId.ToString());
        // Each amount is shaped by ValueToStringIntKMB, and the pair is joined with "/", small
        // blind first.
        SetText(blindText, NumberFormatter.ValueToStringIntKMB(room.smallBlind, true) + "/" + NumberFormatter.ValueToStringIntKMB(room.bigBlind, true));
        SetText(playersText, room.currentPlayerCounts + "/" + room.maxPlayer);
        SetText(buyInText, NumberFormatter.ValueToStringIntKMB(room.minBuy, true) + "/" + NumberFormatter.ValueToStringIntKMB(room.maxBuy, true));
    }

    private static void SetText(Text text, string value)
    {
        // Texts left unassigned are skipped.
        if (text != null)
        {
            text.text = value;
        }
    }

    public void EnterRoom()
    {
        if (room != null)
        {
            Singleton<RoomManager>.Instance.EnterRoom((Config.RoomType)room.roomType, room.roomId);
        }
    }
}
