/*
 * Formats second counts and TimeSpans as zero-padded clock strings, and compares dates by calendar
 * day. Each formatter pads any field below 10 with a leading zero and joins the fields with
 * colons. GetMillionSecondStr builds on GetMinuteTimeStr and adds a third field taken from the
 * fractional second.
 */
using System;
using System.Text;

public class TimeTools
{
    /// <summary>
    /// 获取分钟时间的字符串
    /// </summary>
    /// <param name="seconds">秒</param>
    /// <returns>分钟时间的字符串</returns>
    public static string GetMinuteTimeStr(int seconds)
    {
        // An hour or more returns an empty string instead of letting minutes go past 59.
        if (seconds >= 3600)
        {
            return "";
        }
        // Example: 125 seconds gives minute 2 and second 5, formatted as "02:05".
        int minute = seconds / 60;
        int second = seconds % 60;
        StringBuilder builder = new StringBuilder();
        if (minute < 10)
        {
            builder.AppendFormat("0{0}", minute);
        }
        else
        {
            builder.Append(minute.ToString());
        }
        if (second < 10)
        {
            builder.AppendFormat(":0{0}", second);
        }
        else
        {
            builder.Append(":" + second);
        }
        return builder.ToString();
    }
    /// <summary>
    /// 获取毫秒的时间字符串
    /// </summary>
    /// <param name="gameTime"></param>
    /// <returns></returns>
    public static string GetMillionSecondStr(float gameTime)
    {
        string mainTimeStr = GetMinuteTimeStr((int)gameTime);
        // The third field is the fractional second scaled to the range 0 to 59, so 65.5 gives
        // "01:05:30". At 3600 or more the main part is empty, which leaves only ":" and this
        // field.
        int millionSec = (int)((gameTime - (int)gameTime) * 60);
        string str = "";
        if (millionSec >= 10)
        {
            str = millionSec.ToString();
        }
        else
        {
            str = "0" + millionSec.ToString();
        }
        return mainTimeStr + ":" + str;
    }

    public static string GetMinuteStrByTs(TimeSpan ts)
    {
        // TotalMinutes is truncated and not capped at 59, so 1 h 2 min 5 s gives "62:05".
        int minute = (int)ts.TotalMinutes;
        int seconds = ts.Seconds;
        StringBuilder builder = new StringBuilder();
        if (minute < 10)
        {
            builder.AppendFormat("0{0}", minute);
        }
        else
        {
            builder.Append(minute.ToString());
        }
        if (seconds < 10)
        {
            builder.AppendFormat(":0{0}", seconds);
        }
        else
        {
            builder.Append(":" + seconds);
        }
        return builder.ToString();
    }

    /// <summary>
    /// 获取时间差的小时字符串
    /// </summary>
    /// <param name="ts"></param>
    /// <returns></returns>
    public static string GetHourStrByTs(TimeSpan ts)
    {
        // TotalHours is truncated and can go past 23, so 1 day 2 h 3 min 4 s gives "26:03:04".
        int hour = (int)ts.TotalHours;
        int minute = ts.Minutes;
        int seconds = ts.Seconds;

        StringBuilder builder = new StringBuilder();
        if (hour < 10)
        {
            builder.AppendFormat("0{0}", hour);
        }
        else
        {
            builder.Append(hour.ToString());
        }
        if (minute < 10)
        {
            builder.AppendFormat(":0{0}", minute);
        }
        else
        {
            builder.Append(":" + minute);
        }
        if (seconds < 10)
        {
            builder.AppendFormat(":0{0}", seconds);
        }
        else
        {
            builder.Append(":" + seconds);
        }
        return builder.ToString();

    }

    /// <summary>
    /// 是否同一天天
    /// </summary>
    /// <param name="t1"></param>
    /// <param name="t2"></param>
    /// <returns></returns>
    public static bool IsSameDay(DateTime t1, DateTime t2)
    {
        // Compares only the year, month and day, ignoring time of day and DateTimeKind.
        return t1.Year == t2.Year && t1.Month == t2.Month && t1.Day == t2.Day;
    }

}
