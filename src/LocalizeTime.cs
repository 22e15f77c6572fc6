/*
 * Every public method passes its pattern to Format. Format treats the value as seconds since the
 * Unix epoch, moves it to the device's local time zone, and formats it with the invariant culture
 * so digits and separators do not depend on the user's locale.
 */
using System;
using System.Globalization;

/// <summary>Unix timestamps (seconds) as local date and time texts.</summary>
public static class LocalizeTime
{
    static string Format(long timestamp, string format)
    {
        // For example, 60 in a UTC zone gives 00:01 with HH:mm. HH is a 24-hour clock, and values
        // outside DateTimeOffset's range throw.
        return DateTimeOffset.FromUnixTimeSeconds(timestamp).ToLocalTime().ToString(format, CultureInfo.InvariantCulture);
    }

    public static string TimeFormatYMDHM(long timestamp)
    {
        return Format(timestamp, "yyyy-MM-dd HH:mm");
    }

    public static string TimeFormatYMD(long timestamp)
    {
        return Format(timestamp, "yyyy-MM-dd");
    }

    public static string TimeFormatHM(long timestamp)
    {
        return Format(timestamp, "HH:mm");
    }

    public static string TimeFormatMDHM(long timestamp)
    {
        return Format(timestamp, "MM-dd HH:mm");
    }

    public static string TimeFormatMD(long timestamp)
    {
        return Format(timestamp, "MM-dd");
    }
}
