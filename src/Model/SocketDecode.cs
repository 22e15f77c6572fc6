/*
 * Reads the packet header, a ushort cmd and then a ushort bodyLen, leaving readIndex at the body's
 * first byte.
 */
namespace Model
{
    public static class SocketDecode
    {
        public static SocketHeader DecodeHeader(ByteBuffer buffer)
        {
            SocketHeader header = new SocketHeader();
            header.cmd = buffer.ReadUshort();
            header.bodyLen = buffer.ReadUshort();
            return header;
        }
    }
}
