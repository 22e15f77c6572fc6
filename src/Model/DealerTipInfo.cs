/*
 * Decodes the dealer-tip broadcast: the header first, then the fields in wire order, with the
 * nickname read using the length that precedes it.
 */
namespace Model
{
	public class DealerTipInfo {
		public SocketHeader header;
		public uint tipAmount;
		public uint userId;
		public byte seatNo;
		public ulong gameMoney;
		public ushort nickNameLen;
		public string nickName;

		public static DealerTipInfo DecodeDealerTipInfo (ByteBuffer buffer)
		{
			DealerTipInfo info = new DealerTipInfo ();

			info.header = SocketDecode.DecodeHeader (buffer);
			int bodyStart = buffer.readIndex;
			info.tipAmount = buffer.ReadUint ();
			info.userId = buffer.ReadUint ();
			info.seatNo = buffer.ReadByte ();
			info.gameMoney = buffer.ReadUlong ();
			info.nickNameLen = buffer.ReadUshort ();
			info.nickName = buffer.ReadString (info.nickNameLen);
			// Moving to the body start plus bodyLen skips any trailing bytes the fields did not
			// read, so the next message starts in the right place.
			buffer.readIndex = bodyStart + info.header.bodyLen;
			return info;
		}
	}
}
