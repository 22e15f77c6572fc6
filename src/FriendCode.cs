/*
 * Builds the request for command 4107 in the same layout as the other requests: the shared header,
 * a 2-byte body length, then a type byte, the own user id and the other user id.
 */
using System;
using UnityEngine;

public class FriendCode
{
	public FriendCode ()
	{
	}

	/// <summary>
	/// 发送添加好友/取消关注请求
	/// </summary>

	public static Packet RequestAddFriend (byte type, uint myUserId, uint otherUserId)
	{
		
		ByteBuffer headerBuffer = Model.SocketCode.PacketHeader (4107);

		ByteBuffer contentBuffer = new ByteBuffer ();
		contentBuffer.WriteByte (type);
		contentBuffer.WriteUint (myUserId);
		contentBuffer.WriteUint (otherUserId);

		// The total is header size plus the 2-byte length field plus body size, and it sizes the
		// Packet exactly.
		int protocolSize = 0;
		
		protocolSize += headerBuffer.reciveSize;
		
		protocolSize += 2;
		protocolSize += contentBuffer.reciveSize;
		
		Packet sendPacket = new Packet (protocolSize);
		sendPacket.CopyBytes (headerBuffer);
		sendPacket.CopyBytes (BitConverter.GetBytes (contentBuffer.reciveSize), 2);
		sendPacket.CopyBytes (contentBuffer);
		
		return sendPacket;
	}

}
