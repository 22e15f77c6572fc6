/*
 * Formats bytes as hex and logs chip values too large for a long.
 */
using System.Text;

public static class AmfLog
{
    public static string ByteToString(byte[] bytes)
    {
        // Each byte becomes two lowercase hex digits, so {0x0A, 0xFF} gives "0aff".
        StringBuilder sb = new StringBuilder(bytes.Length * 2);
        foreach (byte b in bytes)
        {
            sb.Append(b.ToString("x2"));
        }
        return sb.ToString();
    }

    public static void LogChipsException(string where, ulong gameChips)
    {
        // Values of 2^63 and above turn negative in the cast, so only those are logged.
        if ((long)gameChips < 0)
        {
            Log.PrintLogError(where + ": chips out of range " + gameChips);
        }
    }
}
