/*
 * Decodes the competition-about-to-begin notice: a header, then a one-byte match type.
 */
using Model;

/// <summary>
/// 比赛即将开始通知
/// </summary>
public class CompetitionPrepareBeginInfo
{
    public SocketHeader header;
    public byte matchType;

    public static CompetitionPrepareBeginInfo DecodeCompetitionPrepareBeginInfo(ByteBuffer buffer)
    {
        CompetitionPrepareBeginInfo info = new CompetitionPrepareBeginInfo();
        info.header = SocketDecode.DecodeHeader(buffer);
        int start = buffer.readIndex;
        info.matchType = buffer.ReadByte();
        // Moves to the end of the body by bodyLen, so any bytes after matchType are skipped and
        // the next read starts at the next packet.
        buffer.readIndex = start + info.header.bodyLen;
        return info;
    }
}
