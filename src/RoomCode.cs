/// <summary>
/// 房间请求：快速开始、进入房间、坐下、站起、退出房间
/// </summary>
public static class RoomCode
{
    /// <summary>
    /// Command codes for the room requests below; each is passed to Packet.Create together with its
    /// body.
    /// </summary>
    public const ushort CMD_QUICK_START = 0x7140;
    public const ushort CMD_ENTER_ROOM = 0x7141;
    public const ushort CMD_SIT = 0x7142;
    public const ushort CMD_STANDUP = 0x7143;
    public const ushort CMD_OUT_ROOM = 0x7144;

    public static Packet RequestQuickStart()
    {
        // Quick start, stand up and leave room all send an empty body.
        return Packet.Create(CMD_QUICK_START, new ByteBuffer());
    }

    public static Packet RequestEnterRoom(Config.RoomType roomType, uint roomId)
    {
        // The body is the room type as one byte followed by the room id as a uint.
        ByteBuffer content = new ByteBuffer();
        content.WriteByte((byte)roomType);
        content.WriteUint(roomId);
        return Packet.Create(CMD_ENTER_ROOM, content);
    }

    public static Packet RequestSit(Config.BuyInType type, byte seatNo, uint minBuyin)
    {
        // The body is the buy-in type byte, the seat number byte, then the minimum buy-in as a
        // uint, in that order.
        ByteBuffer content = new ByteBuffer();
        content.WriteByte((byte)type);
        content.WriteByte(seatNo);
        content.WriteUint(minBuyin);
        return Packet.Create(CMD_SIT, content);
    }

    public static Packet RequestStandup()
    {
        return Packet.Create(CMD_STANDUP, new ByteBuffer());
    }

    public static Packet RequestOutRoom()
    {
        return Packet.Create(CMD_OUT_ROOM, new ByteBuffer());
    }
}
