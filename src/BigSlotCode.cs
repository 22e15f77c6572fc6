/// <summary>
/// Builds the outgoing request packets for the slot game: a header for a fixed command code, then a
/// two-byte body length, then the body fields in order.
/// </summary>
public class BigSlotCode
{
    /// <summary>
    /// Body carries slot type, free flag, line count and buy-in, written in that order.
    /// </summary>
    public static Packet RequestBetBigSlot(byte slotType, byte freeFlag, byte lineNum, uint buyIn)
    {
        ByteBuffer header = Model.SocketCode.PacketHeader(0x105C);
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(slotType);
        buffer.WriteByte(freeFlag);
        buffer.WriteByte(lineNum);
        buffer.WriteUint(buyIn);
        // Total size is header plus the two-byte length field plus the body, so the Packet is
        // allocated exactly once before the three copies fill it.
        var sendSize = header.reciveSize;
        sendSize += 2;
        sendSize += buffer.reciveSize;
        Packet packet = new Packet(sendSize);
        packet.CopyBytes(header);
        // The body length goes into the two bytes reserved above, between header and body.
        packet.CopyBytes(System.BitConverter.GetBytes(buffer.reciveSize), 2);
        packet.CopyBytes(buffer);
        return packet;
    }


    /// <summary>
    /// Asks for the initial state of one slot type; the body is just that one byte.
    /// </summary>
    public static Packet RequestIniBigSlot(byte slotType)
    {
        ByteBuffer header = Model.SocketCode.PacketHeader(0x105D);
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(slotType);
        var sendSize = header.reciveSize;
        sendSize += 2;
        sendSize += buffer.reciveSize;
        Packet packet = new Packet(sendSize);
        packet.CopyBytes(header);
        packet.CopyBytes(System.BitConverter.GetBytes(buffer.reciveSize), 2);
        packet.CopyBytes(buffer);
        return packet;
    }

    /// <summary>
    /// Sends the timestamp of the last ranking received, so the body is a single ulong.
    /// </summary>
    public static Packet RequestBigSlotRanking(ulong lastUpdateTime)
    {
        ByteBuffer header = Model.SocketCode.PacketHeader(0x1062);
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteUlong(lastUpdateTime);
        var sendSize = header.reciveSize;
        sendSize += 2;
        sendSize += buffer.reciveSize;
        Packet packet = new Packet(sendSize);
        packet.CopyBytes(header);
        packet.CopyBytes(System.BitConverter.GetBytes(buffer.reciveSize), 2);
        packet.CopyBytes(buffer);
        return packet;
    }

}
