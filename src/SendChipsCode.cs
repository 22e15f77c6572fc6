using System;
using System.Text;

/// <summary>
/// Class define Code
/// </summary>
public class SendChipsCode
{
	/// <summary>
	/// Packet the Request Send Chip data.
	/// </summary>
	public static Packet RequestSendChip(uint uid, uint chips)
	{
		ByteBuffer headerBytes = Model.SocketCode.PacketHeader(4111);
		ByteBuffer bodyBytes = new ByteBuffer();
		bodyBytes.WriteUint(uid);
		bodyBytes.WriteUint(chips);
		
		int packetLen = headerBytes.reciveSize;
		packetLen += 2;
		packetLen += bodyBytes.reciveSize;
		
		Packet packet = new Packet(packetLen);
		packet.CopyBytes(headerBytes);
		packet.CopyBytes(BitConverter.GetBytes((UInt16)bodyBytes.reciveSize),2);
		packet.CopyBytes(bodyBytes);

		return packet;
	}
}
