/// <summary>
/// Formats a number of seconds for countdown labels.
/// </summary>
public static class DateTimeExtend
{
    /// <summary>
    /// "hh:mm:ss", with the days in front when there are any: 93784 gives "1d 02:03:04".
    /// A negative count shows as zero.
    /// </summary>
    public static string ToDayHourMinuteSecondString(this int seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        int days = seconds / 86400;
        string clock = string.Format("{0:d2}:{1:d2}:{2:d2}", seconds % 86400 / 3600, seconds % 3600 / 60, seconds % 60);
        return days > 0 ? days + "d " + clock : clock;
    }

    /// <summary>
    /// The two largest units only: 93784 gives "1d 2h", 3723 "1h 2m", 125 "2m 5s", 42 "42s".
    /// A negative count shows as "0s".
    /// </summary>
    public static string ToSmartTimeFormatString(this int seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        int days = seconds / 86400;
        int hours = seconds % 86400 / 3600;
        int minutes = seconds % 3600 / 60;
        int secs = seconds % 60;
        if (days > 0)
        {
            return days + "d " + hours + "h";
        }
        if (hours > 0)
        {
            return hours + "h " + minutes + "m";
        }
        if (minutes > 0)
        {
            return minutes + "m " + secs + "s";
        }
        return secs + "s";
    }
}
