using UnityEngine;
using System;
namespace Model
{
	/// <summary>
	///  Send Chips Information
	/// </summary>
	public class SendChipInfo 
	{
		public SocketHeader header;

		/// <summary>
		/// Gets or sets the in the same room.
		/// </summary>
		/// <value>The in the same room.</value>
		public byte inTheSameRoom;

		/// <summary>
		/// Gets or sets the success money.
		/// </summary>
		/// <value>The success money.</value>
		public uint successMoney;
		
		/// <summary>
		/// Gets or sets the fail money.
		/// </summary>
		/// <value>The fail money.</value>
		public uint failMoney;
		
		/// <summary>
		/// Gets or sets the limit today money.
		/// </summary>
		/// <value>The limit today money.</value>
		public uint limitTodayMoney;
		
		/// <summary>
		/// Gets or sets the game money sender.
		/// </summary>
		/// <value>The game money sender.</value>
		public ulong gameMoneySender;
		
		/// <summary>
		/// Gets or sets the game money receiver.
		/// </summary>
		/// <value>The game money receiver.</value>
		public ulong gameMoneyReceiver;

		/// <summary>
		/// Gets or sets the game money receiver.
		/// </summary>
		/// <value>The game money receiver.</value>
		public uint currMoneyReceiver;


		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public uint  senderId;
		
		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public uint  receiverId;

		
		/// <summary>
		/// Decodes the send chip info.
		/// </summary>
		/// <returns>The send chip info.</returns>
		/// <param name="buffer">Buffer.</param>
		public static SendChipInfo DecodeSendChipInfo(ByteBuffer buffer)
		{
			SendChipInfo sendChipInfo = new SendChipInfo ();
			sendChipInfo.header = SocketDecode.DecodeHeader(buffer);
			int bodyIndex = buffer.readIndex;
			sendChipInfo.inTheSameRoom = buffer.ReadByte ();
			sendChipInfo.successMoney = buffer.ReadUint ();
			sendChipInfo.failMoney = buffer.ReadUint ();
			sendChipInfo.limitTodayMoney = buffer.ReadUint ();
			sendChipInfo.gameMoneySender = buffer.ReadUlong ();
			sendChipInfo.gameMoneyReceiver = buffer.ReadUlong ();
			sendChipInfo.currMoneyReceiver = buffer.ReadUint ();
			sendChipInfo.senderId = buffer.ReadUint ();
			sendChipInfo.receiverId = buffer.ReadUint ();
			buffer.readIndex = bodyIndex + sendChipInfo.header.bodyLen;
			return sendChipInfo;
		}
	}
}
