/*
 * Decodes a socket message that carries a length-prefixed JSON string. The buffer always ends just
 * past the body, whatever the length field claims.
 */
using UnityEngine;

using Model;

namespace Model
{
    public class ActivityAwardInfo
    {
        public SocketHeader header;
        public uint lenght;
        public string jsonString;

        public static ActivityAwardInfo DecodeActivityAwardInfo(ByteBuffer buffer)
        {
            ActivityAwardInfo info = new ActivityAwardInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int index = buffer.readIndex;
            info.lenght  = buffer.ReadUint();
            // The remaining count is the body length minus the bytes consumed by the length field.
            // For example, with bodyLen 10 and a 4-byte read, remaining is 6: a length of 6 reads
            // the string, while 7 yields an empty string.
            long remaining = (long)info.header.bodyLen - (buffer.readIndex - index);
            if (info.lenght <= remaining)
            {
                info.jsonString = buffer.ReadString((int)info.lenght);
            }
            else
            {
                info.jsonString = string.Empty;
            }
            // Seeking to the end of the body skips any unread bytes.
            buffer.readIndex = index + info.header.bodyLen;
            return info;
        }
    }
}
