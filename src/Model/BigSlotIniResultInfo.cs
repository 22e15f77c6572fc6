/*
 * Holds the reply to the initial-state request: current money, slot type and a list of saved
 * free-spin entries.
 */
using System.Collections.Generic;

namespace Model {

    public class BigSlotIniResultInfo {

        public SocketHeader header;
        public ulong gameMoney;//ulong 8
        public byte slotType;
        public byte dataNum;
        public List<BigSlotFreeSubData> slotFreeDatas;

        public BigSlotIniResultInfo() {
            slotFreeDatas = new List<BigSlotFreeSubData>();
        }

        /// <summary>
        /// Each entry is read as free spins, line count and buy-in; a dataNum of 0 gives an empty
        /// list.
        /// </summary>
        public static BigSlotIniResultInfo DecodeBigSlotIniResultInfo(ByteBuffer buffer) {
            BigSlotIniResultInfo info = new BigSlotIniResultInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            // The read position just after the header, used to skip to the end of the declared
            // body.
            int index = buffer.readIndex;

            info.gameMoney = buffer.ReadUlong();
            info.slotType = buffer.ReadByte();
            info.dataNum = buffer.ReadByte();
            for (int i = 0; i < info.dataNum; i++) {
                BigSlotFreeSubData data = new BigSlotFreeSubData();
                data.free_times = buffer.ReadByte();
                data.line_num = buffer.ReadByte();
                data.buyIn = buffer.ReadUint();
                info.slotFreeDatas.Add(data);
            }

            // Moves the read index to header end plus bodyLen, so the next packet starts in the
            // right place whatever the fields consumed.
            buffer.readIndex = index + info.header.bodyLen;
            return info;
        }
    }
}
