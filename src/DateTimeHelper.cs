using System;

public static class DateTimeHelper
{
    /// <summary>"m:ss", or "h:mm:ss" from one hour up.</summary>
    public static string FormatTimeIntervalDigital(float seconds)
    {
        var time = TimeSpan.FromSeconds(Math.Max(0f, seconds));
        return time.TotalHours >= 1
            ? string.Format("{0}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds)
            : string.Format("{0}:{1:00}", time.Minutes, time.Seconds);
    }

    /// <summary>Whole seconds left, rounded up ("5", "4", ... "1").</summary>
    public static string FormatTimeIntervalCountdown(float seconds)
    {
        return ((int)Math.Ceiling(Math.Max(0f, seconds))).ToString();
    }

    /// <summary>Time left until a UTC moment, "hh:mm:ss".</summary>
    public static string FormatTimeIntervalCountDown(DateTime utcEnd)
    {
        var left = utcEnd - DateTime.UtcNow;
        if (left < TimeSpan.Zero)
        {
            left = TimeSpan.Zero;
        }
        return string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
    }
}
