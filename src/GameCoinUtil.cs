using System.Globalization;

/// <summary>
/// Formats amounts of gold and resources for labels; the formats also work as extension
/// methods (count.ToQianFenHaoString()).
/// </summary>
public static class GameCoinUtil
{
    /// <summary>
    /// Thousands separators: 1234567 gives "1,234,567".
    /// </summary>
    public static string ToQianFenHaoString(this long num)
    {
        return num.ToString("N0", CultureInfo.InvariantCulture);
    }

    public static string ToQianFenHaoString(this int num)
    {
        return ToQianFenHaoString((long)num);
    }

    /// <summary>
    /// At most two decimals, none when they are zero: 12.5 gives "12.5", 12.0 gives "12",
    /// 3.456 gives "3.46".
    /// </summary>
    public static string Tofraction(this float num)
    {
        return num.ToString("0.##", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Short form for the resource bars: below 1000 as it is, then K, M and G with one decimal
    /// cut off (not rounded), so 1999 gives "1.9K", 25000 "25K" and 3400000 "3.4M".
    /// </summary>
    public static string CoinFormat(long num)
    {
        long size = num < 0 ? -num : num;
        if (size < 1000)
        {
            return num.ToString(CultureInfo.InvariantCulture);
        }
        long unit = 1000;
        string suffix = "K";
        if (size >= 1000000000)
        {
            unit = 1000000000;
            suffix = "G";
        }
        else if (size >= 1000000)
        {
            unit = 1000000;
            suffix = "M";
        }
        long tenths = size * 10 / unit;
        string text = (tenths / 10).ToString(CultureInfo.InvariantCulture);
        if (tenths % 10 != 0)
        {
            text += "." + (tenths % 10);
        }
        return (num < 0 ? "-" : string.Empty) + text + suffix;
    }

    /// <summary>
    /// The full amount with thousands separators, as the gold window shows it.
    /// </summary>
    public static string CoinFormat_new(long num)
    {
        return num.ToQianFenHaoString();
    }
}
