/*
 * Builds outgoing packets. RequestDeletSystemMsg writes a header, then a two-byte body length,
 * then a body of a one-byte id count followed by four bytes per id.
 */
using System;
using System.Collections;

public class MessageCode
{
    /// <summary>
    /// 删除系统消息：条数，然后每条的id
    /// </summary>
    public static Packet RequestDeletSystemMsg(ArrayList ids)
    {
        ByteBuffer header = Model.SocketCode.PacketHeader(0x71B0);
        ByteBuffer body = new ByteBuffer();
        body.WriteByte((byte)ids.Count);
        // Each element must be a boxed uint, or the foreach cast throws InvalidCastException.
        foreach (uint id in ids)
        {
            body.WriteUint(id);
        }
        // Size is the header, plus 2 length bytes, plus the body. For 3 ids the body is 1 + 3×4 =
        // 13 bytes.
        Packet packet = new Packet(header.reciveSize + 2 + body.reciveSize);
        packet.CopyBytes(header);
        packet.CopyBytes(BitConverter.GetBytes(body.reciveSize), 2);
        packet.CopyBytes(body);
        return packet;
    }
}
