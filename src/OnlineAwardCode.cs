/*
 * Builds the online-award request packet: the command header, a two-byte body length, then the
 * body, which here is a fresh empty ByteBuffer. The Packet is sized to hold exactly these three
 * parts.
 */
using UnityEngine;
using System;
using Config;

public class OnlineAwardCode
{
    /// <summary>
    /// 请求奖励
    /// </summary>
    /// <returns></returns>
    public static Packet RequestOnlineReward()
    {
        ByteBuffer header = Model.SocketCode.PacketHeader(DefineFactory.CLIENT_ONLINE_AWARD_ALERT_REQ);

        ByteBuffer body = new ByteBuffer();

        int length = header.reciveSize;
        length += sizeof(ushort);
        length += body.reciveSize;

        Packet p = new Packet(length);

        p.CopyBytes(header);
        p.CopyBytes(BitConverter.GetBytes(body.reciveSize), sizeof(ushort));
        p.CopyBytes(body);

        return p;
    }
}
