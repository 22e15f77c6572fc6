namespace Model
{
    /// <summary>The header of a socket packet: u16 cmd, u16 bodyLen.</summary>
    public class SocketHeader
    {
        public ushort cmd;
        public ushort bodyLen;
    }
}
