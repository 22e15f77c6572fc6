/*
 * Builds the buy-objects request: the shared header, the body-length field, then the object type
 * (byte), its id (uint), the count (uint), the number of receivers (ushort) and each receiver's id.
 */
using System;
using System.Collections.Generic;

public static class PropCode
{
    public const ushort CLIENT_BUY_OBJECTS_REQ = 0x71C8;

    public static Packet RequestBuyObjects(byte type, uint id, int count, List<uint> uids)
    {
        ByteBuffer headerBytes = Model.SocketCode.PacketHeader(CLIENT_BUY_OBJECTS_REQ);
        ByteBuffer bodyBytes = new ByteBuffer();
        bodyBytes.WriteByte(type);
        bodyBytes.WriteUint(id);
        bodyBytes.WriteUint((uint)count);
        bodyBytes.WriteUshort((ushort)uids.Count);
        foreach (uint uid in uids)
        {
            bodyBytes.WriteUint(uid);
        }

        int packetLen = headerBytes.reciveSize;
        packetLen += 2;
        packetLen += bodyBytes.reciveSize;

        Packet packet = new Packet(packetLen);
        packet.CopyBytes(headerBytes);
        packet.CopyBytes(BitConverter.GetBytes((UInt16)bodyBytes.reciveSize), 2);
        packet.CopyBytes(bodyBytes);

        return packet;
    }
}
