namespace Model
{
    /// <summary>
    /// A chat message broadcast to the room: its sender, the player it is thrown at, its type and text,
    /// and the sender's chips and emoticons after its cost.
    /// </summary>
    public class ChatInfo
    {
        public SocketHeader header;
        public uint userId;
        public uint targetId;
        public byte type;
        public string name;
        public string msg;
        public ulong gameChips;
        public int emticons;

        public static ChatInfo DecodeChatInfo(ByteBuffer buffer)
        {
            ChatInfo info = new ChatInfo();
            info.header = SocketDecode.DecodeHeader(buffer);
            int bodyIndex = buffer.readIndex;
            info.userId = buffer.ReadUint();
            info.targetId = buffer.ReadUint();
            info.type = buffer.ReadByte();
            info.name = buffer.ReadString(buffer.ReadUshort());
            info.msg = buffer.ReadString(buffer.ReadUshort());
            info.gameChips = buffer.ReadUlong();
            info.emticons = (int)buffer.ReadUint();
            buffer.readIndex = bodyIndex + info.header.bodyLen;
            return info;
        }
    }
}
