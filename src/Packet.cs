/// <summary>An outgoing socket packet: the header, the body length and the body, copied in order.</summary>
public class Packet
{
    public readonly byte[] bytes;
    int size;

    public Packet(int sendSize)
    {
        bytes = new byte[sendSize];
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
