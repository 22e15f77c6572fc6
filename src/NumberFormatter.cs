/*
 * Turns chip and number values into display strings, always with the invariant culture so that the
 * separators do not follow the device's locale.
 */
using System;
using System.Globalization;

/// <summary>
/// Money and number texts: chips carry a "$" sign, coins and points none.
/// </summary>
public static class NumberFormatter
{
    const string chipSign = "$";

    static string Sign(bool isChip)
    {
        return isChip ? chipSign : string.Empty;
    }

    public static string ValueToStringAddCommaMoney(ulong value, bool isChip = false)
    {
        // 1234567 gives "1,234,567"; 0 gives "0".
        return Sign(isChip) + value.ToString("#,0", CultureInfo.InvariantCulture);
    }

    public static string ValueToStringKMB(ulong value, int decimals)
    {
        return ValueToStringKMB(value, decimals, false);
    }

    public static string ValueToStringKMB(ulong value, int decimals, bool isChip)
    {
        string[] units = { "", "K", "M", "B" };
        double number = value;
        int unit = 0;
        // Divides by 1000 until the value is below 1000 or the unit is B. For example, 1,234,567
        // with one decimal becomes 1.234567 with unit M and is floored to "1.2M"; values of a
        // trillion or more stay in B.
        while (number >= 1000 && unit < units.Length - 1)
        {
            number /= 1000;
            unit++;
        }
        double scale = Math.Pow(10, decimals);
        // This floors rather than rounds: 1,999 with no decimals gives "1K". The '#' format then
        // drops trailing zeros.
        number = Math.Floor(number * scale) / scale;
        return Sign(isChip) + number.ToString("0." + new string('#', Math.Max(decimals, 0)), CultureInfo.InvariantCulture) + units[unit];
    }

    public static string ValueToStringIntKMB(uint value, bool isChip)
    {
        return ValueToStringKMB(value, 0, isChip);
    }

    public static string ValueToStringWithPercent(float value)
    {
        // Math.Round uses banker's rounding: 0.125 gives 12.5, which is shown as "12%".
        return Math.Round(value * 100).ToString(CultureInfo.InvariantCulture) + "%";
    }

    public static string MoneyFormat(string price, bool isChip)
    {
        return "$" + price;
    }

    public static ulong StringToLong(string text)
    {
        // Only digits are kept: "1,234" gives 1234, and an empty string gives 0.
        ulong value = 0;
        foreach (char c in text)
        {
            if (c >= '0' && c <= '9')
            {
                value = value * 10 + (ulong)(c - '0');
            }
        }
        return value;
    }
}
