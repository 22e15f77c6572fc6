/*
 * Shared static helpers for text and rooms: hand names come from localization keys built on the
 * hand enum's number, the markup helpers only wrap text in Unity rich-text tags, and the room
 * tests compare raw room-type bytes.
 */
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Rich-text markup of keywords, hand names, room-type tests and MD5.
/// </summary>
public static class Utility
{
    public static string CardTypeName(Config.PokerType pokerType)
    {
        // A PokerType with value 3 gives the key card_type_3; CardTypeName1 builds the same key
        // but reads it through EnglishStringKey.
        return LocalizeString.LocalizeStringKey("card_type_" + (int)pokerType);
    }

    public static string CardTypeName1(Config.PokerType pokerType)
    {
        return LocalizeString.EnglishStringKey("card_type_" + (int)pokerType);
    }

    public static string FormatKeywordColor(string text, string colorTag)
    {
        // Stops at the first index missing from text, so with {0} and {2} present only {0} gets
        // colored.
        for (int i = 0; text.Contains("{" + i + "}"); i++)
        {
            text = text.Replace("{" + i + "}", SetKeywordColor("{" + i + "}", colorTag));
        }
        return text;
    }

    public static string SetKeywordColor(string keyword, string colorTag)
    {
        // colorTag must be the whole opening tag; only </color> is added.
        return colorTag + keyword + "</color>";
    }

    public static string FormatKeywordBold(string text, string keyword)
    {
        return text.Replace(keyword, "<b>" + keyword + "</b>");
    }

    public static string FormatKeywordSize(string text, string keyword, int size)
    {
        return text.Replace(keyword, "<size=" + size + ">" + keyword + "</size>");
    }

    public static string Md5Sum(string text)
    {
        byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(text));
        StringBuilder sb = new StringBuilder();
        foreach (byte b in hash)
        {
            // Two lowercase hex digits per byte turn the 16-byte digest into 32 characters.
            sb.Append(b.ToString("x2"));
        }
        return sb.ToString();
    }

    public static ulong GetChampionshipTitle(byte fieldType)
    {
        switch ((Config.ChampionshipType)fieldType)
        {
            case Config.ChampionshipType.kDaily500K:
                return 500000;
            case Config.ChampionshipType.KDaily1M:
                return 1000000;
            case Config.ChampionshipType.KDaily2M:
                return 2000000;
            case Config.ChampionshipType.kWeekly5M:
                return 5000000;
            case Config.ChampionshipType.kWeekly10M:
                return 10000000;
        }
        return 0;
    }

    public static bool IsCompetition(byte roomType)
    {
        return roomType > (byte)Config.RoomType.kGeneralRoom;
    }

    public static bool IsSitAndGoRoom(byte roomType)
    {
        // Both bounds are inclusive; IsChampionship takes every value above kFastHighGrade.
        return roomType >= (byte)Config.RoomType.kFastBeginner && roomType <= (byte)Config.RoomType.kFastHighGrade;
    }

    public static bool IsChampionship(byte roomType)
    {
        return roomType > (byte)Config.RoomType.kFastHighGrade;
    }
}
