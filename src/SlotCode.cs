/*
 * Builds a spin request packet: the message header, then the body size in two bytes, then a body
 * holding the uint slot value.
 */
using System;


public class SlotCode
{
	public static Packet RequestTurnSlot(uint slotTypeValue)
	{
		var byteBuffer = Model.SocketCode.PacketHeader((ushort)SocketMessageCode.RequestTurnSlot);
		var buffer = new ByteBuffer();
		buffer.WriteUint(slotTypeValue);

		int len = byteBuffer.reciveSize;
		len += 2 + buffer.reciveSize;
		Packet packet = new Packet(len);
		packet.CopyBytes(byteBuffer);
		packet.CopyBytes(BitConverter.GetBytes(buffer.reciveSize), 2);
		packet.CopyBytes(buffer);
		return packet;
	}
}
