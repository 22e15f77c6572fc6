/*
 * Decodes a maintenance notice: a ushort length, then a string read with that length. The read
 * index is then set to the body end given by the header, so trailing bytes are skipped.
 */
using UnityEngine;

namespace Model
{
    /// <summary>
    /// 服务器维护信息
    /// </summary>
    public class ServerMaintainInfo
    {
        public SocketHeader header;
        public ushort len;
        public string msg;

        public ServerMaintainInfo()
        {
        }

        public static ServerMaintainInfo DecodeServerMaintainInfo(ByteBuffer buffer)
        {
            ServerMaintainInfo msg = new ServerMaintainInfo();
            msg.header = SocketDecode.DecodeHeader(buffer);

            int start = buffer.readIndex;
            msg.len = buffer.ReadUshort();

            msg.msg = buffer.ReadString(msg.len);

            buffer.readIndex = start + msg.header.bodyLen;

            return msg;
        }
    }
}
