/// <summary>An outgoing socket packet: the header, the body length and the body, copied in order.</summary>
public class Packet
{
    public readonly byte[] bytes;
    int size;

    public Packet(int sendSize)
    {
        bytes = new byte[sendSize];
    }

    /// <summary>The packet of a command: its header, the body's length (u16) and the body.</summary>
    public static Packet Create(int cmd, ByteBuffer body)
    {
        ByteBuffer header = Model.SocketCode.PacketHeader(cmd);
        Packet packet = new Packet(header.reciveSize + 2 + body.reciveSize);
        packet.CopyBytes(header);
        packet.CopyBytes(System.BitConverter.GetBytes((ushort)body.reciveSize), 2);
        packet.CopyBytes(body);
        return packet;
    }

    public void CopyBytes(ByteBuffer buffer)
    {
        CopyBytes(buffer.ToArray(), buffer.reciveSize);
    }

    public void CopyBytes(byte[] data, int count)
    {
        System.Array.Copy(data, 0, bytes, size, count);
        size += count;
    }
}
