/*
 * Converts between Unix seconds and local DateTime. GetDateMD renders a Unix time as local month
 * and day with two digits each, for example 03月07日.
 */
using System;

public class TimeManager : ManagerTemplate<TimeManager>
{
    public long CurLocalTimeSec()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    public DateTime CurrentTime()
    {
        return DateTime.Now;
    }

    public static DateTime GetTime(string unixSeconds)
    {
        return DateTimeOffset.FromUnixTimeSeconds(long.Parse(unixSeconds)).LocalDateTime;
    }

    public string GetDateMD(long openTime)
    {
        return GetTime(openTime.ToString()).ToString("MM月dd日");
    }
}
