/*
 * Builds the outgoing packet that asks the server to give chips to another player: the header for
 * request 4111, then the body length, then the body.
 */
using UnityEngine;
using System;

public class PlayerInfoCode
{

    public static Packet RequestSendChip(uint uid, uint chips){
        ByteBuffer headerBuffer = Model.SocketCode.PacketHeader(4111);
        ByteBuffer bodyBuffer = new ByteBuffer();
        bodyBuffer.WriteUint(uid);
        bodyBuffer.WriteUint(chips);
        // Two bytes are reserved between header and body for the body length written below.
        int totalSize = headerBuffer.reciveSize + 2 + bodyBuffer.reciveSize;
        Packet packet = new Packet(totalSize);
        packet.CopyBytes(headerBuffer);
        packet.CopyBytes(BitConverter.GetBytes(bodyBuffer.reciveSize), 2);
        packet.CopyBytes(bodyBuffer);
        return packet;
    }
}
