/*
 * Holds one spin result: error code, money, free-spin counters, the symbol grid, the
 * special-symbol bonus and the winning lines. BigSlotManage reads err, gameMoney, leftFreeTime and
 * specialSymbolTimes from it, and gives the whole object to the result handler.
 */
using System.Collections.Generic;

namespace Model {
    public class BigSlotResultInfo {

        public SocketHeader header;
        public byte err;
        public ulong gameMoney;
        public byte slotType;

        public uint bonus;
        public byte freeFlag;//是否免费
        public byte leftFreeTime;//免费剩余的次数
        public byte freeSummaryFlag;//是否结算
        public byte compeltedFreeTime;//已经完成的免费次数
        public uint totalWonBonus;//赢得总奖励
        public byte slotCols;//图标对应的列数
        public byte slotRows;//图标对应的行数
        public byte[,] symbols;
        public byte specialSymbol;//特殊符号
        public byte specialSymbolTimes;//增加的次数
        public byte linesDataNum;//线条数目
        public List<BigSlotLineData> lineDatas;

        public BigSlotResultInfo() {
            lineDatas = new List<BigSlotLineData>();
        }

        /// <summary>
        /// Every field is read in fixed wire order; the grid size and line count come from the data
        /// itself.
        /// </summary>
        public static BigSlotResultInfo DecodeBigSlotResultInfo(ByteBuffer buffer) {
            BigSlotResultInfo info = new BigSlotResultInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            // The read position after the header; the final seek is measured from here.
            int index = buffer.readIndex;
            info.err = buffer.ReadByte();
            info.gameMoney = buffer.ReadUlong();
            info.slotType = buffer.ReadByte();
            info.bonus = buffer.ReadUint();
            info.freeFlag = buffer.ReadByte();
            info.leftFreeTime = buffer.ReadByte();
            info.freeSummaryFlag = buffer.ReadByte();
            info.compeltedFreeTime = buffer.ReadByte();
            info.totalWonBonus = buffer.ReadUint();
            info.slotCols = buffer.ReadByte();
            info.slotRows = buffer.ReadByte();

            // Grid size comes from the two bytes just read; zero in either gives an empty grid and
            // no symbol bytes are read.
            info.symbols = new byte[info.slotCols, info.slotRows];
            // Symbols are read column by column: with 5 columns and 3 rows, symbols[1,0] is the
            // fourth byte.
            for (int i = 0; i < info.slotCols; i++) {
                for (int j = 0; j < info.slotRows; j++) {
                    info.symbols[i, j] = buffer.ReadByte();
                }
            }
            info.specialSymbol = buffer.ReadByte();
            info.specialSymbolTimes = buffer.ReadByte();

            // Each winning line is a line id followed by a hit count.
            info.linesDataNum = buffer.ReadByte();
            for (int i = 0; i < info.linesDataNum; i++) {
                BigSlotLineData data = new BigSlotLineData();
                data.line_id = buffer.ReadByte();
                data.hit_num = buffer.ReadByte();
                info.lineDatas.Add(data);
            }
            // Seeks to header end plus bodyLen, so the next packet starts at its own header.
            buffer.readIndex = index + info.header.bodyLen;
            return info;
        }
    }

}
