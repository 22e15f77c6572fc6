/*
 * Decodes a socket error message: the header, then one code byte, then the read index jumps to the
 * end of the body so any extra bytes are skipped.
 */
namespace Model
{
    public class SocketError
    {
        public SocketHeader header;

        public byte errorCode;   //区分操作

        public SocketError()
        {

        }

        public static SocketError DecodeSocketError(ByteBuffer buffer)
        {
            SocketError data = new SocketError();

            data.header = SocketDecode.DecodeHeader(buffer);
			
            int start = buffer.readIndex;
            data.errorCode = buffer.ReadByte();
            

            buffer.readIndex = start + data.header.bodyLen;

            return data;
        }
    }
}
