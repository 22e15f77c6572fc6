using System;

/// <summary>
/// 大家乐的请求包
/// </summary>
public static class JackPotCode
{
    /// <summary>Buys the jackpot in every hand (kLoop) or stops buying it (kCancel); the server answers with 16437.</summary>
    public const ushort CLIENT_BUY_JACKPOT_REQ = 0x7190;

    public static Packet RequestJackPot(Config.JackPotType type)
    {
        ByteBuffer header = Model.SocketCode.PacketHeader(CLIENT_BUY_JACKPOT_REQ);
        ByteBuffer body = new ByteBuffer();
        body.WriteByte((byte)type);
        Packet packet = new Packet(header.reciveSize + 2 + body.reciveSize);
        packet.CopyBytes(header);
        packet.CopyBytes(BitConverter.GetBytes((ushort)body.reciveSize), 2);
        packet.CopyBytes(body);
        return packet;
    }
}
