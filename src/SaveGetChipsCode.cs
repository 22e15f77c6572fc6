/// <summary>
/// Builds the safe box's save or take packet.
/// </summary>
public static class SaveGetChipsCode
{
    public static Packet RequestSaveGetChips(BankStatus status)
    {
        ByteBuffer bodyBytes = new ByteBuffer();
        bodyBytes.WriteByte((byte)status.Type);
        bodyBytes.WriteByte((byte)status.Flag);
        bodyBytes.WriteUlong(status.AmountChips);
        bodyBytes.WriteString(status.PassWord);
        return Packet.Create((int)Model.Protocol.C2S_BANK_SAVEGET, bodyBytes);
    }
}
