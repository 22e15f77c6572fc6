/*
 * Builds outgoing table-action packets laid out as a protocol header, a two-byte content length,
 * then the content.
 */
using UnityEngine;
using System;

namespace Model
{
	public class ActionBoardCode
	{
		public static Packet RequestChipIn(Config.ChipInType type, uint chipValue)
		{
            ByteBuffer header = SocketCode.PacketHeader((int)Protocol.MCHIPIN);
            ByteBuffer content = new ByteBuffer();

            content.WriteByte((byte)type);
            content.WriteUint(chipValue);

			// Sized exactly for the header, the two-byte length field and the content copied
			// below.
			int packetSize = header.reciveSize;
			packetSize += sizeof(UInt16);
            packetSize += content.reciveSize;

			Packet packet = new Packet(packetSize);
            packet.CopyBytes(header);

            // Copies the first two of the four bytes BitConverter gives for the int, in the
            // platform's byte order.
            packet.CopyBytes(BitConverter.GetBytes(content.reciveSize), sizeof(UInt16));
            packet.CopyBytes(content);

            return packet;
		}

		/// <summary>
		/// Same layout with nothing written to the content.
		/// </summary>
		public static Packet RequestShowHand()
		{
            ByteBuffer header = SocketCode.PacketHeader((int)Protocol.MSHOWHAND);
            ByteBuffer content = new ByteBuffer();

            int packetSize = header.reciveSize;
            packetSize += sizeof(UInt16);
            packetSize += content.reciveSize;

            Packet packet = new Packet(packetSize);
            packet.CopyBytes(header);

            packet.CopyBytes(BitConverter.GetBytes(content.reciveSize), sizeof(UInt16));
            packet.CopyBytes(content);

            return packet;
		}

	}

}
