namespace Model
{
    public static class SocketCode
    {
        /// <summary>The header of a packet up to its body length, which the callers write after it.</summary>
        public static ByteBuffer PacketHeader(int cmd)
        {
            ByteBuffer header = new ByteBuffer();
            header.WriteUshort((ushort)cmd);
            return header;
        }
    }
}
