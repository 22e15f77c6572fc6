/*
 * Socket message models for the online reward: OnlineTimeInfo carries the step and countdown
 * times, and OnlineAwardInfo carries the credited reward. Each decoder reads the header and then
 * the fields in order. Finally it sets the read index to the body start plus bodyLen, so a body
 * longer than the fields is skipped.
 */
using UnityEngine;

namespace Model
{
    /// <summary>
    /// 在线时间信息
    /// </summary>
    public class OnlineTimeInfo
    {
        public SocketHeader header;
        public byte step;
        public ushort time;//所有计时
        public ushort thisStageTime;//当前档位时间

        public OnlineTimeInfo()
        {
        }


        public static OnlineTimeInfo DecodeOnlineTimeInfo(ByteBuffer buffer)
        {
            OnlineTimeInfo msg = new OnlineTimeInfo();

            msg.header = SocketDecode.DecodeHeader(buffer);
            ushort len = msg.header.bodyLen;
            int start = buffer.readIndex;

            msg.step = buffer.ReadByte();
            len -= sizeof(byte);

            msg.time = buffer.ReadUshort();
            len -= sizeof(ushort);

            // thisStageTime is optional. len starts at bodyLen and loses 3 for step and time, so a
            // 5-byte body reads it and a 3-byte body leaves it at 0.
            if (len > 0)
            {
                msg.thisStageTime = buffer.ReadUshort();
            }

            buffer.readIndex = start + msg.header.bodyLen;

            return msg;
        }
    }

    /// <summary>
    /// 在线领取信息
    /// </summary>
    public class OnlineAwardInfo
    {
        public SocketHeader header;
        public byte type;//0是筹码 1是积分
        public ushort value;
        public ulong gameChips;
        public ushort time;//领取后所需计时 0为没计时


        public OnlineAwardInfo()
        {
        }

        public static OnlineAwardInfo DecodeOnlineAwardInfo(ByteBuffer buffer)
        {
            OnlineAwardInfo msg = new OnlineAwardInfo();

            msg.header = SocketDecode.DecodeHeader(buffer);

            int start = buffer.readIndex;

            // Fixed layout: one type byte, a ushort value, a ulong chip count and a ushort time.
            msg.type = buffer.ReadByte();
            msg.value = buffer.ReadUshort();
            msg.gameChips = buffer.ReadUlong();
            msg.time = buffer.ReadUshort();

            buffer.readIndex = start + msg.header.bodyLen;

            return msg;
        }

    }
}
