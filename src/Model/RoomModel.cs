/*
 * Decodes room-list packets from a ByteBuffer into Room and RoomListInfo objects. Room.DecodeRoom
 * reads one room record in a fixed field order. Each list decoder reads the packet header, then a
 * body holding a room type, a count and that many room records, and finally moves the read index
 * to the body end given by the header's bodyLen. DecodeRoomList builds a fresh list for each
 * packet. DecodeRoomListNew instead merges chunked packets into the shared static roomListInfo:
 * flag bits mark the first and last chunk, and the time field keeps out chunks that belong to
 * another list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Model
{
    public class Room
    {
        public uint roomId;               //房间ID
        public byte roomType;             //房间类型
        public byte fastRoomFlag;         //快速房标记
        public byte maxPlayer;            //最大玩家数
        public byte timeOutTime;          //超时倒计时
        public string ip;                 //房间IP地址
        public ushort port;               //房间端口
        public ushort roomFlag;           //房间标记

        public uint smallBlind;           //小盲注
        public uint bigBlind;             //大盲注
        public uint currentPlayerCounts;  //当前玩家数
        public uint onLookCounts;         //旁观人数
        public uint minBuy;               //最小房间买入
        public uint maxBuy;               //最大房间买入
        public ushort roomNameLen;        //房间名称字符串长度
        public string roomName;

        /// <summary>
        /// The reads follow the declared field order, and that order is the record layout, so
        /// moving one read shifts every later field. The IP always takes 16 bytes, while the name
        /// takes as many bytes as the length read just before it.
        /// </summary>
        public static Room DecodeRoom(ByteBuffer buffer)
        {
            Room info = new Room();
            info.roomId = buffer.ReadUint();
            info.roomType = buffer.ReadByte();

            info.fastRoomFlag = buffer.ReadByte();

            info.maxPlayer = buffer.ReadByte();
            info.timeOutTime = buffer.ReadByte();
            info.ip = buffer.ReadString(16);
            info.port = buffer.ReadUshort();
            info.roomFlag = buffer.ReadUshort();

            info.smallBlind = buffer.ReadUint();
            info.bigBlind = buffer.ReadUint();
            info.currentPlayerCounts = buffer.ReadUint();
            info.onLookCounts = buffer.ReadUint();
            info.minBuy = buffer.ReadUint();
            info.maxBuy = buffer.ReadUint();
            info.roomNameLen = buffer.ReadUshort();
            info.roomName = buffer.ReadString(info.roomNameLen);
            return info;
        }
    }

    public class RoomListInfo
    {
        /// <summary>
        /// Only DecodeRoomListNew sets these two flags, from the start and end bits of the latest
        /// chunk's flag.
        /// </summary>
        public bool isStartReceive;
        public bool isEndReceive;

        public SocketHeader header;
        public byte roomType;        //房间类型
        public uint time;            //生成房间列表时间
        public ushort flag;          //标记
        public ushort roomCounts;    //房间数目
        public List<Room> rooms;     //房间列表集合
        public RoomListInfo()
        {
            rooms = new List<Room>();
        }
        /// <summary>
        /// Shared accumulator for chunked lists. DecodeRoomListNew replaces it on a start chunk and
        /// returns this same object for every chunk.
        /// </summary>
        static public RoomListInfo roomListInfo = new RoomListInfo();
        public static RoomListInfo DecodeRoomList(ByteBuffer buffer)
        {
            RoomListInfo info = new RoomListInfo();
            info.header = SocketDecode.DecodeHeader(buffer);

            int bodyStartIndex = buffer.readIndex;
            info.roomType = buffer.ReadByte();
            info.roomCounts = buffer.ReadUshort();
            for (int i = 0; i < info.roomCounts; i++)
            {
                info.rooms.Add(Room.DecodeRoom(buffer));
            }
            // Jumping to the body end by the header length keeps the next packet aligned, even
            // when the body holds bytes beyond the rooms read here.
            buffer.readIndex = bodyStartIndex + info.header.bodyLen;
            return info;
        }
        public static RoomListInfo DecodeRoomListNew(ByteBuffer buffer)
        {
            SocketHeader header = SocketDecode.DecodeHeader(buffer);
            int bodyStartIndex = buffer.readIndex;
            byte roomType = buffer.ReadByte();
            uint time = buffer.ReadUint();
            ushort flag = buffer.ReadUshort();
            ushort roomCounts = buffer.ReadUshort();
            // Example: flag 0x03 marks a list sent in one chunk, 0x01 a first chunk, 0x00 a middle
            // chunk and 0x02 the last chunk.
            bool startFlag = RoomListInfo.startFlag(flag);
            bool endFlag = RoomListInfo.endFlag(flag);

            if (startFlag)
            {
                roomListInfo = new RoomListInfo();
                roomListInfo.time = time;
            }

            roomListInfo.roomType = roomType;
            roomListInfo.flag = flag;
            roomListInfo.isStartReceive = startFlag;
            roomListInfo.isEndReceive = endFlag;
            // Chunks merge only while the stored time is 0 (as before any start chunk) or equals
            // this chunk's time. A chunk from another list adds no rooms and no count, and the
            // jump below skips its bytes.
            if (roomListInfo.time == 0
                || roomListInfo.time == time)
            {
                roomListInfo.roomCounts += roomCounts;
                for (int i = 0; i < roomCounts; i++)
                {
                    roomListInfo.rooms.Add(Room.DecodeRoom(buffer));
                }
            }



            buffer.readIndex = bodyStartIndex + header.bodyLen;
            return roomListInfo;
        }

        private static bool startFlag(ushort flag)
        {
            ushort flagStart = 0x01;
            int startFlag = flagStart & flag;
            return startFlag == 0x01;
        }

        private static bool endFlag(ushort flag)
        {
            ushort flagEnd = 0x02;
            int returnFlag = flagEnd & flag;
            return returnFlag == 0x02;
        }


        /// <summary>
        /// Builds a one-line summary for the log, reporting the rooms as rooms.Count rather than
        /// listing them.
        /// </summary>
        public string ToString()
        {
            string returnString;
            returnString = "[isStartReceive]:"+this.isStartReceive
                +"[isEndReceive]:"+this.isEndReceive
                +"[roomType]:"+this.roomType
                +"[time]:"+this.time
                +"[flag]:"+this.flag
                +"[roomCounts]:"+this.roomCounts
                +"[rooms]:"+this.rooms.Count;

            return returnString;
        }
    }
}
