/*
 * Decodes a slot spin result message from a ByteBuffer: the header, game money, slot type, three
 * reel bytes, the prize-pool value, five pot values, and two test fields when the body is long
 * enough. After decoding, the read index is moved to the end of the body, whatever was read.
 * ToString adds up several decoded fields and compares the sum with test_checksum to print a match
 * flag.
 */
using System.Collections.Generic;
using System.Text;

namespace Model
{
	public class SlotResultInfo
	{
		public SlotResultInfo()
		{
			slotData = new List<byte>();
			allPotValue = new List<uint>();
		}

		public SocketHeader header;
		public ulong gameMoney;
		public byte slotType;
		/// <summary>
		/// 每个条目(指定一个 byte.MinValue~byte.MaxValue 之间的值)
		/// </summary>
		public List<byte> slotData;

		/// <summary>
		/// 奖金池内数值(指定一个 uint.MinValue~uint.MaxValue 之间的值)
		/// </summary>
		public uint slotMoney;

		/// <summary>
		/// 全部5个抽水池的数据
		/// </summary>
		public List<uint> allPotValue;


		public uint test_id;//用于校验协议时的 id

		public uint test_checksum;//用于校验协议时，收到数据和服务器数据匹配时会用到

		public static SlotResultInfo DecodeSlotResultInfo(ByteBuffer buffer)
		{
			SlotResultInfo info = new SlotResultInfo();

			info.header = SocketDecode.DecodeHeader(buffer);

			int readIndex = buffer.readIndex;

			info.gameMoney = buffer.ReadUlong();
			info.slotType = buffer.ReadByte();

			for (int i = 0; i < 3; i++)
			{
				info.slotData.Add(buffer.ReadByte());
			}

			info.slotMoney = buffer.ReadUint();

			for (int i = 0; i < 5; i++)
			{
				info.allPotValue.Add(buffer.ReadUint());
			}

			// The fields above take 36 bytes at the sizes of their types (8+1+3+4+20), so a
			// 44-byte body has room for the two extra uints. For any other length, both test
			// fields stay 0.
			if (info.header.bodyLen == 44)
			{
				info.test_id = buffer.ReadUint();
				info.test_checksum = buffer.ReadUint();
			}


			// Jumping from the body start by bodyLen skips any bytes not read above, so the next
			// message is read from its own start.
			buffer.readIndex = readIndex + info.header.bodyLen;

			return info;
		}

		public override string ToString()
		{
			int isSucess = 0;
			// Needs at least three slotData entries, as decoding gives. The sum is in uint: type
			// 2, reels 1, 3 and 5, test_id 10 and slotMoney 100 give 121, which must equal
			// test_checksum to print 1.
			uint total = (uint)this.slotType + (uint)this.slotData[0] + this.slotData[1] + this.slotData[2] + test_id + slotMoney;

			isSucess = (test_checksum == total) ? 1 : 0;

			StringBuilder str = new StringBuilder();

			str.Append(this.test_id).Append(" ");
			str.Append(this.slotType).Append(" ");
			str.Append(this.slotData[0]).Append(" ").Append(this.slotData[1]).Append(" ").Append(this.slotData[2]).Append(" ");
			str.Append(this.test_checksum).Append(" ");
			str.Append(isSucess);

			return str.ToString();
		}
	}
}
