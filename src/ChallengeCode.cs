/*
 * Builds the challenge data request: a packet header for code 4221 followed by a two-byte zero
 * field.
 */
using System;

public class ChallengeCode
{
    public static Packet RequestChallengeData()
    {
        ByteBuffer data = Model.SocketCode.PacketHeader(4221);
        int totalLength = data.reciveSize;
        // Reserves two bytes past the header for the zero field written below.
        totalLength = totalLength + 2;
        Packet packet = new Packet(totalLength);
        packet.CopyBytes(data);
        packet.CopyBytes(BitConverter.GetBytes(0), 2);
        return packet;
    }
}
