/*
 * Builds the buy-objects request: a body of the object type
 * (byte), its id (uint), the count (uint), the number of receivers (ushort) and each receiver's id.
 */
using System.Collections.Generic;

public static class PropCode
{
    public const ushort CLIENT_BUY_OBJECTS_REQ = 0x71C8;

    public static Packet RequestBuyObjects(byte type, uint id, int count, List<uint> uids)
    {
        ByteBuffer bodyBytes = new ByteBuffer();
        bodyBytes.WriteByte(type);
        bodyBytes.WriteUint(id);
        bodyBytes.WriteUint((uint)count);
        bodyBytes.WriteUshort((ushort)uids.Count);
        foreach (uint uid in uids)
        {
            bodyBytes.WriteUint(uid);
        }

        return Packet.Create(CLIENT_BUY_OBJECTS_REQ, bodyBytes);
    }
}
