/*
 * Numbers console windows 0 to 4; Last is 5, the count of members before it.
 */
using PelleVex;

namespace PelleVex
{
    public enum WindowId
    {
        ConsoleGameInfo,
        ConsoleUserInfo,
        DownloadList,
        ConsoleMain,
        Stats,
        Last
    }
}
