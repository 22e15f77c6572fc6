/*
 * Decodes a bankrupt message. After the header come the current count (byte), the help amount
 * (ushort), the total count (byte) and the chips (ulong).
 */
namespace Model{
	public class BankuptInfo{
		public static BankuptInfo DecodeBankuptInfo(ByteBuffer buffer){
			BankuptInfo model = new BankuptInfo();
			model.header = SocketDecode.DecodeHeader(buffer);
			int tempPos = buffer.readIndex;
			model.currentTimes = buffer.ReadByte();
			model.helpMoney = buffer.ReadUshort();
			model.totleTimes = buffer.ReadByte();
            model.gameChips = buffer.ReadUlong();
			// Jumping to body start plus bodyLen skips any trailing bytes and leaves the buffer at
			// the next message.
			buffer.readIndex = tempPos + model.header.bodyLen;
			return model;
		}
		
		public SocketHeader header;
		/// <summary>
		/// 当前第几次
		/// </summary>
		public byte currentTimes;
		/// <summary>
		/// 援助金额
		/// </summary>
		public ushort helpMoney;
		/// <summary>
		/// 总共次数
		/// </summary>
		public byte totleTimes;
        /// <summary>
        /// 玩家的钱
        /// </summary>
        public ulong gameChips;
	}
}
