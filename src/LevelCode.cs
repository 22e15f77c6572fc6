/*
 * Builds the outgoing socket packet that requests the level table.
 */
using System;
using System.Text;
using Model;

public class LevelCode
{
    /// <summary>
    /// 等级系统 - 等级数据请求
    /// </summary>
    /// <returns></returns>
    public static Packet RequestLevelData()
    {
        ByteBuffer header = SocketCode.PacketHeader(20482);
        ByteBuffer body = new ByteBuffer();

        // Size is the header bytes plus a 2-byte body length field plus the body; with the empty
        // body the field holds 0 and the packet is header size + 2.
        int size = header.reciveSize;
        size += 2;
        size += body.reciveSize;

        Packet packet = new Packet(size);
        packet.CopyBytes(header);
        packet.CopyBytes(BitConverter.GetBytes(body.reciveSize), 2);
        packet.CopyBytes(body);
        return packet;
    }
}
