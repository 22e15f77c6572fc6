/*
 * Models for the slot ranking reply and win broadcast, plus small records for rank rows, paylines,
 * saved free spins and colours. Each Decode method reads the header, reads fields in wire order,
 * and then sets the read index to the end of the declared body.
 */
using System;
using System.Collections.Generic;

namespace Model {
    public class BigSlotRankInfo  {
        public SocketHeader header;
        public ulong lastUpdataTime;
        public ushort dataLength;
        public List<BigSlotRankUserData> rankDatas;

        public BigSlotRankInfo() {
            rankDatas = new List<BigSlotRankUserData>();
        }

        /// <summary>
        /// Reads the timestamp and then dataLength user records; ranks come from list order, not
        /// from the wire.
        /// </summary>
        public static BigSlotRankInfo DecodeBigSlotRankInfo(ByteBuffer buffer) {
            BigSlotRankInfo info = new BigSlotRankInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int index = buffer.readIndex;
            info.lastUpdataTime = buffer.ReadUlong();
            info.dataLength = buffer.ReadUshort();
            for (int i = 0; i < info.dataLength; i++) {
                BigSlotRankUserData data = new BigSlotRankUserData();
                data.uID = buffer.ReadUint();
                data.userType = buffer.ReadByte();
                data.money = buffer.ReadUint();
                // Each string is preceded by its own ushort length, which is passed to ReadString.
                data.len = buffer.ReadUshort();
                data.fbID = buffer.ReadString(data.len);
                data.len2 = buffer.ReadUshort();
                data.nickName = buffer.ReadString(data.len2);
                // The first record read is rank 1, the second rank 2, and so on.
                data.rank = i + 1;
                info.rankDatas.Add(data);
            }
            // Seeks to header end plus bodyLen whatever the loop consumed.
            buffer.readIndex = index + info.header.bodyLen;
            return info;
        }

    }

    /// <summary>
    /// Win broadcast for one player: slot type, amount, user identity and nickname, in the field
    /// order the decoder reads.
    /// </summary>
    public class BigSlotRankBroadcastInfo : UnityEngine.Object {
        public SocketHeader header;
        public byte slotType;//(u8)slot_type,
        public uint gameMoney;//(u32)game_money,
        public byte userType;//(u8)user.user_type,
        public uint uID;//(u32)user.uID,
        public ushort len;//(u16)user.fbID.length,
        public string fbID;
        public ushort len2;//(u16)user.nickname.length,
        public string nickName;

        /// <summary>
        /// Same header-then-seek pattern as the ranking reply, with the two strings each preceded
        /// by its length.
        /// </summary>
        public static BigSlotRankBroadcastInfo DecodeBigSlotRankBroadcastInfo(ByteBuffer buffer) {
            BigSlotRankBroadcastInfo info = new BigSlotRankBroadcastInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int index = buffer.readIndex;

            info.slotType = buffer.ReadByte();
            info.gameMoney = buffer.ReadUint();
            info.userType = buffer.ReadByte();
            info.uID = buffer.ReadUint();
            info.len = buffer.ReadUshort();
            info.fbID = buffer.ReadString(info.len);
            info.len2 = buffer.ReadUshort();
            info.nickName = buffer.ReadString(info.len2);
            buffer.readIndex = index + info.header.bodyLen;
            return info;
        }


    }

    /// <summary>
    /// One ranking row; rank is set by the decoder from position, starting at 1.
    /// </summary>
    public class BigSlotRankUserData {
        public uint uID;
        public byte userType;
        public uint money;
        public ushort len;//此字段不用于数据拼接 此值与fbID.length一致
        public string fbID;
        public ushort len2;//此字段不用于数据拼接 此值与nickName.length一致
        public string nickName;
        public int rank;
    }

    /// <summary>
    /// One winning payline as sent in a spin result.
    /// </summary>
    public class BigSlotLineData {
        public byte line_id;
        public byte hit_num;//相同符号数量
    }

    public class BigSlotFreeSubData {
        public byte free_times;
        public byte line_num;
        public uint buyIn;
    }
}
/// <summary>
/// One colour entry; BigSlotManage expects 19 of them, and BigSlotLine looks them up by line index.
/// </summary>
public class ColorData {
    public int index;

    public UnityEngine.Color color;
}
