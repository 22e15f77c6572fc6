/*
 * Builds the give-tip request for command 4171: the shared header, then a body-length field, then
 * the tip amount as a uint.
 */
using System;
using UnityEngine;

public class DealerTipCode
{
	public DealerTipCode ()
	{
	}

	public static Packet RequestGiveDealerTip (uint money)
	{
		ByteBuffer headerBuffer = Model.SocketCode.PacketHeader (4171);

		ByteBuffer contentBuffer = new ByteBuffer ();
		contentBuffer.WriteUint (money);

		int protocolSize = 0;

		protocolSize += headerBuffer.reciveSize;

		// Reserves two bytes for the body-length field written between the header and the body.
		protocolSize += 2;
		protocolSize += contentBuffer.reciveSize;

		Packet sendPacket = new Packet (protocolSize);
		sendPacket.CopyBytes (headerBuffer);
		sendPacket.CopyBytes (BitConverter.GetBytes (contentBuffer.reciveSize), 2);
		sendPacket.CopyBytes (contentBuffer);

		return sendPacket;
	}

}
