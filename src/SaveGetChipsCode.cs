using System;

/// <summary>
/// Builds the safe box's save or take packet.
/// </summary>
public static class SaveGetChipsCode
{
    public static Packet RequestSaveGetChips(BankStatus status)
    {
        ByteBuffer headerBytes = Model.SocketCode.PacketHeader((int)Model.Protocol.C2S_BANK_SAVEGET);
        ByteBuffer bodyBytes = new ByteBuffer();
        bodyBytes.WriteByte((byte)status.Type);
        bodyBytes.WriteByte((byte)status.Flag);
        bodyBytes.WriteUlong(status.AmountChips);
        bodyBytes.WriteString(status.PassWord);

        Packet packet = new Packet(headerBytes.reciveSize + 2 + bodyBytes.reciveSize);
        packet.CopyBytes(headerBytes);
        packet.CopyBytes(BitConverter.GetBytes((UInt16)bodyBytes.reciveSize), 2);
        packet.CopyBytes(bodyBytes);
        return packet;
    }
}
