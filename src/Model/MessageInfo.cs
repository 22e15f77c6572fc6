/*
 * Decodes a new-message notice: the header, then one count byte. After that the read index jumps
 * to the end of the body, so any extra bytes are skipped.
 */
using UnityEngine;

namespace Model
{
    /// <summary>
    /// 消息
    /// </summary>
    public class MessageInfo
    {
        public SocketHeader header;
        public byte counts;

        public MessageInfo()
        {
        }

        public static MessageInfo DecodeMessageInfo(ByteBuffer buffer)
        {
            MessageInfo msg = new MessageInfo();
            msg.header = SocketDecode.DecodeHeader(buffer);

            int start = buffer.readIndex;

            msg.counts = buffer.ReadByte();

            buffer.readIndex = start + msg.header.bodyLen;

            return msg;
        }
    }
}
