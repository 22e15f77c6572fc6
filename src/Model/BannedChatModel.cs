/*
 * One chat ban record. It is decoded as end time, chat type and server time, in that order. Local
 * UTC ticks at decode time are stored so BannedChatManager can later estimate the current server
 * time.
 */
using System;
namespace Model
{
	public class BannedChatModel
	{
		public static BannedChatModel DecodeBannedChatModel(ByteBuffer buffer)
		{
			BannedChatModel item = new BannedChatModel();
			item.header = SocketDecode.DecodeHeader(buffer);
			int bodyStart = buffer.readIndex;
			item.endTime = buffer.ReadUlong();
			item.type = buffer.ReadByte();
            item.systemTime = buffer.ReadUlong();
            // Stamped on receipt in 100 ns ticks. IsBannedChat subtracts it from a later UtcNow to
            // get the seconds elapsed.
            item.localTime = DateTime.UtcNow.Ticks;
			// Seeks by bodyLen from the body start so the buffer stays aligned on the next
			// message.
			buffer.readIndex = bodyStart + item.header.bodyLen;
			return item;
		}

        public BannedChatModel()
        {
        }
        /// <summary>
        /// Used by BannedChatManager to copy one ban to several types; header is not set here.
        /// </summary>
        public BannedChatModel(byte type,ulong endTime, ulong systemTime, long localTime)
        {
            this.type = type;
            this.endTime = endTime;
            this.systemTime = systemTime;
            this.localTime = localTime;
        }
        
		public SocketHeader header;
		public ulong endTime;
		public byte type;
        public ulong systemTime;
        public long localTime;
	}
}
