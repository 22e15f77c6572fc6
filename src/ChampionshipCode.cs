using System;
using Model;

public static class ChampionshipCode
{
    private const ushort C2S_LAST_CHAMPIONSHIP_WINNER = 0x7150;

    /// <summary>
    /// The winners of the last championships, whose seats the room marks.
    /// </summary>
    public static Packet LastChampionshipWinnerPlayer()
    {
        ByteBuffer header = SocketCode.PacketHeader(C2S_LAST_CHAMPIONSHIP_WINNER);
        ByteBuffer body = new ByteBuffer();

        int size = header.reciveSize;
        size += 2;
        size += body.reciveSize;

        Packet packet = new Packet(size);
        packet.CopyBytes(header);
        packet.CopyBytes(BitConverter.GetBytes(body.reciveSize), 2);
        packet.CopyBytes(body);
        return packet;
    }
}
