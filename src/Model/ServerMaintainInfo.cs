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
            ServerMaintainInfo info = new ServerMaintainInfo();
            info.header = SocketDecode.DecodeHeader(buffer);

            int start = buffer.readIndex;
            info.len = buffer.ReadUshort();

            info.msg = buffer.ReadString(info.len);

            buffer.readIndex = start + info.header.bodyLen;

            return info;
        }
    }
}
