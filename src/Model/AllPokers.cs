/*
 * Decodes the community cards: a one-byte count, then that many one-byte card values. The read
 * index then jumps to the body start plus bodyLen, so the next message starts at the right byte
 * even if unread bytes remain.
 */
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// 全押后的所有公共牌
    /// </summary>
    public class AllPokers
    {
        public SocketHeader header;
        public List<byte> cards = new List<byte>();

        public static AllPokers DecodeAllPokers(ByteBuffer buffer)
        {
            AllPokers info = new AllPokers();
            info.header = SocketDecode.DecodeHeader(buffer);
            int readIndex = buffer.readIndex;
            byte counts = buffer.ReadByte();
            for (int i = 0; i < counts; i++)
            {
                info.cards.Add(buffer.ReadByte());
            }
            buffer.readIndex = readIndex + info.header.bodyLen;
            return info;
        }
    }
}
