using System;

public class ChallengeCode
{
    public static Packet RequestChallengeData()
    {
        ByteBuffer data = Model.SocketCode.PacketHeader(4221);
        int totalLength = data.reciveSize;
        totalLength = totalLength + 2;
        Packet p = new Packet(totalLength);
        p.CopyBytes(data);
        p.CopyBytes(BitConverter.GetBytes(0), 2);
        return p;
    }
}
