/*
 * Decoders for challenge messages: the challenge list, a progress sync and a start notice. Each
 * reads its header and body, then moves readIndex to the body start plus bodyLen. Decoding a list
 * also sets ChallengeManager.deviceTime, which ShowChallengeTime uses with sysTime to estimate the
 * time left.
 */
using System.Collections.Generic;
using System;
using Config;

namespace Model
{
	public class ChallengeData
	{
		public SocketHeader header;
		public ushort number;
		public ulong sysTime;
		public List<ChallengeInfo> infos = new List<ChallengeInfo>();

		public class ChallengeInfo
		{
			public byte id;
			public ushort length;
			public ulong startTime;
			public ulong endTime;
			/// <summary>
			/// Five raw values read in order; only FourKing entries fill them.
			/// </summary>
			public uint[] values = new uint[5];
		}

		public enum ChallengeType
		{
			FourKing = 1,
		}

		public static ChallengeData DecodeChallengeData(ByteBuffer buffer)
		{
			ChallengeData data = new ChallengeData();
			data.header = SocketDecode.DecodeHeader(buffer);
			int index = buffer.readIndex;
			data.number = buffer.ReadUshort();
			data.sysTime = buffer.ReadUlong();

			// Set at decode time so the countdown can subtract how long the device has run since
			// sysTime was received.
			ChallengeManager.Instance.deviceTime = DateTime.Now.Ticks;

			for(int i = 0;i < data.number;i++)
			{
				ChallengeInfo info = new ChallengeInfo();
				info.id = buffer.ReadByte();
				// Only FourKing entries are kept. Any other id skips its body using its length
				// field, so the parse can move past entries of other types.
				if(info.id == (int)ChallengeType.FourKing)
				{
					info.length = buffer.ReadUshort();
					info.startTime = buffer.ReadUlong();
					info.endTime = buffer.ReadUlong();
					info.values[0] = buffer.ReadUint();
					info.values[1] = buffer.ReadUint();
					info.values[2] = buffer.ReadUint();
					info.values[3] = buffer.ReadUint();
					info.values[4] = buffer.ReadUint();
					data.infos.Add(info);
				}
				else
				{
					info.length = buffer.ReadUshort();
					buffer.SkipBytes(info.length);
				}
			}
			buffer.readIndex = index + data.header.bodyLen;
			return data;
		}
	}

	public class ChallengeDataSync
	{
		public SocketHeader header;
		public byte id;
		public uint value;
		public uint award;
		/// <summary>
		/// ChallengeManager copies gamemoney into Player.GameChips.
		/// </summary>
		public ulong gamemoney;

		public static ChallengeDataSync DecodeChallengeDataSync(ByteBuffer buffer)
		{
			ChallengeDataSync sync = new ChallengeDataSync();
			sync.header = SocketDecode.DecodeHeader(buffer);
			int index = buffer.readIndex;
			sync.id = buffer.ReadByte();
			sync.value = buffer.ReadUint();
			sync.award = buffer.ReadUint();
			sync.gamemoney = buffer.ReadUlong();
			buffer.readIndex = index + sync.header.bodyLen;
			return sync;
		}
	}

	public class ChallengeStartSync
	{
		public SocketHeader header;
		public byte id;

		public static ChallengeStartSync DecodeChallengeStartSync(ByteBuffer buffer)
		{
			ChallengeStartSync sync = new ChallengeStartSync();
			sync.header = SocketDecode.DecodeHeader(buffer);
			int index = buffer.readIndex;
			sync.id = buffer.ReadByte();
			buffer.readIndex = index + sync.header.bodyLen;
			return sync;
		}
	}

}
