/*
 * Orders log severity from Normal at 0 to Critical at 7.
 */
using UnityEngine;

namespace Common
{
    public enum LogLevel
    {
        Normal = 0,
        Notice = 1,
        NoticeA = 2,
        NoticeB = 3,
        Result = 4,
        Warning = 5,
        Error = 6,
        Critical = 7,
    }

}
