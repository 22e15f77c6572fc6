/*
 * Decodes a pot sync message: after the header it reads five uint pot values, then sets the read
 * index to the body start plus bodyLen so any remaining body bytes are skipped.
 */
using System.Collections.Generic;

namespace Model
{
	public class SynSlotPotInfo
	{
		public SocketHeader header;

		/// <summary>
		/// 5个抽水池的数据
		/// </summary>
		public List<uint> pots;

		public SynSlotPotInfo()
		{
			pots = new List<uint>();
		}

		public static SynSlotPotInfo DecodeSynSlotPotInfo(ByteBuffer buffer)
		{
			SynSlotPotInfo info = new SynSlotPotInfo();

			info.header = SocketDecode.DecodeHeader(buffer);

			int readIndex = buffer.readIndex;

			for (int i = 0; i < 5; i++)
			{
				info.pots.Add(buffer.ReadUint());
			}

			buffer.readIndex = readIndex + info.header.bodyLen;

			return info;
		}
	}

}
