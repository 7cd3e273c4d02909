/*
 * Static helpers that turn DateTime values into short Chinese labels and measure spans between two
 * times. ConvertDateToString and ConvertDateToDayString compare calendar days with the local
 * clock, using GetWeekStart for a week that starts on Monday. GetTimeDifference parses a string
 * and sorts the elapsed seconds from DateLongDiffReturnSecond into buckets. The DateDiff family
 * takes the absolute difference of two tick counts, so argument order does not matter, and the int
 * DateDiff overload formats a plain second count with the same two-largest-units pattern.
 */
using System;
/// <summary>
/// 日期转化
/// </summary>
public class DateConvert   
{
    /// <summary>
    /// Every member is static; this constructor does nothing.
    /// </summary>
    public DateConvert()
    {

    }

    /// <summary> 
    /// 获取昨天日期
    /// </summary> 
    public static DateTime GetYesterday()
    {
        // Keeps the current time of day; only the date moves back one day.
        return DateTime.Now.AddDays(-1);
    }

    /// <summary>
    /// 获取明天日期
    /// </summary>
    public static DateTime GetTomorrow()
    {
        return DateTime.Now.AddDays(1);
    }

    /// <summary>
    /// 将日期转化为 今天 明天 本周 下周 或 月日
    /// </summary>
    /// <param name="dt">日期</param>
    /// <returns></returns>
    public static string ConvertDateToString(DateTime dt)
    {
        DateTime todayStart = System.Convert.ToDateTime(DateTime.Now.ToShortDateString() + " 00:00:00");

        //今天
        if (dt.ToShortDateString() == DateTime.Now.ToShortDateString())
        {
            // Short date strings drop the time of day, so any moment on today's date lands here;
            // today and tomorrow are tested before the week ranges and take precedence over them.
            return "今天";
        }

        //明天
        if (dt.ToShortDateString() == DateTime.Now.AddDays(1).ToShortDateString())
        {
            return "明天";
        }

        string[] WeekDayStr = new string[] { "日", "一", "二", "三", "四", "五", "六" };
        // DayOfWeek numbers Sunday as 0, so index 0 is 日; ToString("d") gives that number as text,
        // which is parsed back. A Friday gives 5 and 五.
        string strWeek = ((object)WeekDayStr[System.Convert.ToInt32(dt.DayOfWeek.ToString("d"))]).ToString();

        //本周
        DateTime weekStart = System.Convert.ToDateTime(GetWeekStart(DateTime.Now).ToShortDateString() + " 00:00:00");
        // The week runs from Monday 00:00:00 to Sunday 23:59:59 and is built by formatting dates
        // and parsing them back under the current culture. On a Wednesday, a Friday in the same
        // week gives 本周五.
        DateTime weekEnd = System.Convert.ToDateTime(weekStart.AddDays(6).ToShortDateString() + " 23:59:59");
        if (dt >= weekStart && dt <= weekEnd)
        {
            return "本周" + strWeek;
        }

        //下周
        DateTime nextWeekStart = System.Convert.ToDateTime(weekEnd.AddDays(1).ToShortDateString() + " 00:00:00");
        // Next week is the seven days right after weekEnd, so on a Wednesday the following Tuesday
        // gives 下周二; dates outside both weeks fall through to month and day.
        DateTime nextWeekEnd = System.Convert.ToDateTime(nextWeekStart.AddDays(6).ToShortDateString() + " 23:59:59");
        if (dt >= nextWeekStart && dt <= nextWeekEnd)
        {
            return "下周" + strWeek;
        }

        return dt.ToString("MM月dd日");
    }

    /// <summary>
    /// 将日期转化为 昨天 今天 否则显示 月日
    /// </summary>
    /// <param name="dt">日期</param>
    /// <returns></returns>
    public static string ConvertDateToDayString(DateTime dt)
    {
        //昨天
        DateTime todayStart = System.Convert.ToDateTime(DateTime.Now.ToShortDateString() + " 00:00:00");
        // Yesterday is tested before today, and both compare date strings only, so the time of day
        // is ignored.
        DateTime yesterday = DateTime.Now.AddDays(-1);
        if (dt.ToShortDateString() == yesterday.ToShortDateString())
        { 
            return "昨天";
        }
        //今天
        if (dt.ToShortDateString() == DateTime.Now.ToShortDateString())
        {
            return "今天";
        }
        return dt.ToString("MM月dd日");
    }

    /// <summary>
    /// 将时间转化为多久前
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static string GetTimeDifference(string time)
    {
        if (!string.IsNullOrEmpty(time))
        {
            DateTime nowTime = System.DateTime.Now;//当前时间
            // Convert.ToDateTime parses with the current culture and throws on text it cannot
            // read; null or empty input skips this block and yields an empty string.
            DateTime qqTime = System.Convert.ToDateTime(time);

            // A time in the future yields an empty string rather than a negative span.
            if (nowTime < qqTime)
            {
                return string.Empty;
            }

            long second = DateLongDiffReturnSecond(nowTime, qqTime);//将两个时间相差的秒转化为long类型
            // A year counts as 365 days and a month as 30; every result is floored by integer
            // division.
            long min_year = 365 * 24 * 60 * 60; //计算一年需要的秒数 
            long min_month = 30 * 24 * 60 * 60; //计算一个月需要的秒数 
            long min_day = 24 * 60 * 60;    //计算一个天需要的秒数 
            long min_hour = 60 * 60;  //计算一个小时需要的秒数 
            long min_5 = 60 * 5;    //计算5分钟需要的秒数 
            long min_minute = 60; //计算一个分钟需要的秒数 
            UnityEngine.Debug.Log("nDiff:" + second);
            // Up to 300 seconds reads 刚刚. Worked: 301 seconds gives 301/60 = 5 分钟前, 3600 gives 60
            // 分钟前 because the hour bucket starts above 3600, and 90000 gives 90000/86400 = 1 天前.
            if (second >= 0 && second <= min_5)
            {
                return "刚刚";
            }
            else if (second > min_5 && second <= min_hour)
            {
                return (second / min_minute) + "分钟前";
            }
            else if (second > min_hour && second <= min_day)
            {
                return (second / min_hour) + "小时前";
            }
            else if (second > min_day && second <= min_month)
            {
                return (second / min_day) + "天前";
            }
            else if (second > min_month && second <= min_year)
            {
                return (second / min_month) + "个月前";
            }
            else if (second > min_year)
            {
                return (second / min_year) + "年前";
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// 取周开始日期（以周一为开始）
    /// </summary>
    private static DateTime GetWeekStart(DateTime datePoint)
    {
        DateTime dt;
        dt = new DateTime();
        // Switches on the enum name, which does not depend on culture; each branch steps back to
        // Monday at midnight, so Sunday goes back six days. All seven days are covered, so the
        // default DateTime is never returned.
        switch (datePoint.DayOfWeek.ToString())
        {
            case "Monday":
                dt = datePoint.Date;
                break;
            case "Tuesday":
                dt = datePoint.Date.AddDays(-1);
                break;
            case "Wednesday":
                dt = datePoint.Date.AddDays(-2);
                break;
            case "Thursday":
                dt = datePoint.Date.AddDays(-3);
                break;
            case "Friday":
                dt = datePoint.Date.AddDays(-4);
                break;
            case "Saturday":
                dt = datePoint.Date.AddDays(-5);
                break;
            case "Sunday":
                dt = datePoint.Date.AddDays(-6);
                break;
        }
        return dt;
    }

    /// <summary> 
    /// 计算两个日期的时间间隔 
    /// </summary> 
    /// <param name="DateTime1">第一个日期和时间</param> 
    /// <param name="DateTime2">第二个日期和时间</param> 
    /// <returns>返回计算后的中文日期字符</returns>  
    public static string DateDiff(DateTime DateTime1, DateTime DateTime2)
    {
        TimeSpan dateDiff;
        string dateDiffStr = null;
        TimeSpan ts1 = new TimeSpan(DateTime1.Ticks);
        TimeSpan ts2 = new TimeSpan(DateTime2.Ticks);
        // Duration makes the span non-negative, so swapping the arguments gives the same text.
        dateDiff = ts1.Subtract(ts2).Duration();
        // Only the two largest units appear: 1 day 3 hours 20 minutes gives 1天3小时. A span under
        // one second returns empty.
        if (dateDiff.Days > 0)
        {
            dateDiffStr = dateDiff.Days.ToString() + "天" + dateDiff.Hours.ToString() + "小时";
            return dateDiffStr;
        }
        else if (dateDiff.Hours > 0)
        {
            dateDiffStr = dateDiff.Hours.ToString() + "小时" + dateDiff.Minutes.ToString() + "分钟";
            return dateDiffStr;
        }
        else if (dateDiff.Minutes > 0)
        {
            dateDiffStr = dateDiff.Minutes.ToString() + "分钟" + dateDiff.Seconds.ToString() + "秒";
            return dateDiffStr;
        }
        else if (dateDiff.Seconds > 0)
        {
            dateDiffStr = dateDiff.Seconds.ToString() + "秒";
            return dateDiffStr;
        }
        return string.Empty;
    }

    /// <summary> 
    /// 计算两个日期的天数差
    /// </summary> 
    public static int DateDiffReturnDay(DateTime DateTime1, DateTime DateTime2)
    {
        int result;
        TimeSpan dateDiff;
        TimeSpan ts1 = new TimeSpan(DateTime1.Ticks);
        TimeSpan ts2 = new TimeSpan(DateTime2.Ticks);
        dateDiff = ts1.Subtract(ts2).Duration();
        // Whole days only; 47 hours gives 1.
        result = dateDiff.Days;
        return result;
    }

    /// <summary> 
    /// 计算两个日期的分钟差
    /// </summary>  
    public static int DateDiffReturnMinute(DateTime DateTime1, DateTime DateTime2)
    {
        int result;
        TimeSpan dateDiff;
        TimeSpan ts1 = new TimeSpan(DateTime1.Ticks);
        TimeSpan ts2 = new TimeSpan(DateTime2.Ticks);
        dateDiff = ts1.Subtract(ts2).Duration();
        // The cast truncates TotalMinutes, so 90.9 minutes gives 90.
        result = (int)dateDiff.TotalMinutes;
        return result;
    }

    /// <summary> 
    /// 计算两个日期的秒数差
    /// </summary>  
    public static int DateDiffReturnSecond(DateTime DateTime1, DateTime DateTime2)
    {
        int result;
        TimeSpan dateDiff;
        TimeSpan ts1 = new TimeSpan(DateTime1.Ticks);
        TimeSpan ts2 = new TimeSpan(DateTime2.Ticks);
        dateDiff = ts1.Subtract(ts2).Duration();
        // The result is an int; GetTimeDifference uses the long variant below.
        result = (int)dateDiff.TotalSeconds;
        return result;
    }

    /// <summary> 
    /// 计算两个日期的秒数差
    /// </summary> 
    public static long DateLongDiffReturnSecond(DateTime DateTime1, DateTime DateTime2)
    {
        long result;
        TimeSpan dateDiff;
        TimeSpan ts1 = new TimeSpan(DateTime1.Ticks);
        TimeSpan ts2 = new TimeSpan(DateTime2.Ticks);
        dateDiff = ts1.Subtract(ts2).Duration();
        result = (long)dateDiff.TotalSeconds;
        return result;
    }

    /// <summary>
    /// 根据秒数计算时间差
    /// </summary>
    /// <param name="second">秒数</param>
    /// <returns></returns>
    public static string DateDiff(int second)
    {
        var Day = 60 * 60 * 24; //计算1天总秒数 
        var Hour = 60 * 60; //计算1小时总秒数
        var Minute = 60; //计算1分钟总秒数

        // Each step floors by integer division and shows the two largest units: 90061 gives 1天1小时,
        // 3725 gives 1小时2分钟 and 59 gives 59秒.
        var day = second / Day;
        var hour = 0;
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        if (day > 0)
        { 
            hour = (second - day * Day) / Hour;
            sb.Append(day);
            sb.Append("天");
            sb.Append(hour);
            sb.Append("小时");
            return sb.ToString();
        }

        hour = second / Hour;
        int minute = 0;
        if (hour > 0)
        { 
            minute = (second - hour * Hour) / Minute;
            sb.Append(hour);
            sb.Append("小时");
            sb.Append(minute);
            sb.Append("分钟");
            return sb.ToString();
        }

        minute = second / Minute;
        int tmpSecond = 0;
        if (minute > 0)
        {
            tmpSecond = second - minute * Minute;
            sb.Append(minute);
            sb.Append("分钟"); 
            sb.Append(tmpSecond);
            sb.Append("秒");
            return sb.ToString();
        }
        // Zero yields 0秒, unlike the DateTime overload, which returns empty; a negative count
        // fails every test and returns an empty string.
        if (second >= 0)
        { 
            sb.Append(second);
            sb.Append("秒");
            return sb.ToString();
        }
        return sb.ToString();
    }
}
