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
			
            int tail = buffer.readIndex;
            data.errorCode = buffer.ReadByte();
            

            buffer.readIndex = tail + data.header.bodyLen;

            return data;
        }
    }
}
