/*
 * Decodes a slot-win broadcast from a ByteBuffer into this object's public fields. After the
 * socket header it reads the body in a fixed order: the comoType byte, three slot bytes, a uint
 * amount, three strings that each follow a ushort length, the utype byte and a uint uid. It then
 * moves the read index to the end of the body as the header gives it, so the next message is read
 * from the right place.
 */
using System;
using System.Collections.Generic;

namespace Model
{
    public class SlotWinMssageInfo
    {
        public SocketHeader header;

        public byte comoType;

        /// <summary>
        /// After decoding this holds exactly three entries, one per slot byte, in the order they
        /// were read.
        /// </summary>
        public List<byte> slotData;

        public uint winMoney;

        /// <summary>
        /// Byte count of facebookId as it came off the wire; len2 and len3 do the same for nickName
        /// and roomName.
        /// </summary>
        public UInt16 len1;

        public string facebookId;

        public UInt16 len2;

        public string nickName;


        public UInt16 len3;

        public string roomName;

        public byte utype;

        public uint uid;

        public SlotWinMssageInfo()
        {
            slotData = new List<byte>();
        }

        public static SlotWinMssageInfo DecodeSlotWinMssageInfo(ByteBuffer buffer)
        {
            SlotWinMssageInfo data = new SlotWinMssageInfo();

            data.header = SocketDecode.DecodeHeader(buffer);
            // Marks where the body starts, after the header, so the final jump lands on the end of
            // this body.
            int index = buffer.readIndex;

            data.comoType = buffer.ReadByte();
            for (int i = 0; i < 3; i++)
            {
                data.slotData.Add(buffer.ReadByte());
            }
            data.winMoney = buffer.ReadUint();

            data.len1 = buffer.ReadUshort();
            data.facebookId = buffer.ReadString(data.len1);

            data.len2 = buffer.ReadUshort();
            data.nickName = buffer.ReadString(data.len2);

            data.len3 = buffer.ReadUshort();
            data.roomName = buffer.ReadString(data.len3);

            data.utype = buffer.ReadByte();
            data.uid = buffer.ReadUint();

            // Skips any body bytes beyond the fields read above.
            buffer.readIndex = index + data.header.bodyLen;
            return data;
        }
    }
}
