namespace Model
{
    /// <summary>
    /// The safe box's reply to a save or a take: whether it went through, and the bank's and the player's chips after it.
    /// </summary>
    public class SaveGetChipsResult
    {
        public SocketHeader header;
        public int SuccessFlag;
        public int Type;
        public ulong BankChips;
        public ulong MyChips;

        public static SaveGetChipsResult DecodeSaveGetChipsResult(ByteBuffer buffer)
        {
            SaveGetChipsResult result = new SaveGetChipsResult();
            result.header = SocketDecode.DecodeHeader(buffer);
            int bodyIndex = buffer.readIndex;
            result.SuccessFlag = buffer.ReadByte();
            result.Type = buffer.ReadByte();
            result.BankChips = buffer.ReadUlong();
            result.MyChips = buffer.ReadUlong();
            buffer.readIndex = bodyIndex + result.header.bodyLen;
            return result;
        }
    }
}
