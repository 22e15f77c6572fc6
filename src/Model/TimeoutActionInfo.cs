/*
 * Decodes a match's timeout counts: two single bytes after the header, so each count is 0 to 255.
 * readIndex then moves to the end of the body.
 */
namespace Model
{
    /// <summary>
    /// 比赛中超时次数
    /// </summary>
    public class TimeoutActionInfo
    {
        public SocketHeader header;
        public int current_num;
        public int total_num;

        public static TimeoutActionInfo DecodeTimeoutActionInfo(ByteBuffer buffer)
        {
            TimeoutActionInfo info = new TimeoutActionInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int start = buffer.readIndex;
            info.current_num = buffer.ReadByte();
            info.total_num = buffer.ReadByte();
            buffer.readIndex = start + info.header.bodyLen;
            return info;
        }
    }
}
