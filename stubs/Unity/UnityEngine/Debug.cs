// Stand-in for Unity's engine API (UnityEngine.Debug): log lines go to the work folder's log file (errors also to stderr).
using System;
using System.IO;

namespace UnityEngine
{
    enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { LogException(exception, null); }
        public static void LogException(Exception exception, Object context)
        {
            Write(LogType.Exception, exception.ToString());
        }

        static readonly object s_lock = new object();
        static string s_file;
        static StreamWriter s_writer;

        /// <summary>
        /// No call passes a stack, so lines carry no stack trace, and context objects are dropped,
        /// unlike Unity's log.
        /// </summary>
        static void Write(LogType type, object message, string stack = null)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (s_lock)
            {
                string line = "[" + DateTime.Now.ToString("HH:mm:ss.fff") + " " + type + "] " + text + (stack != null ? Environment.NewLine + stack : "");
                string file = Application.LogFile;
                if (file != s_file)
                {
                    s_writer?.Dispose();
                    s_file = file;
                    s_writer = file != null ? new StreamWriter(file, true) { AutoFlush = true } : null;
                }
                s_writer?.WriteLine(line);
                if (file == null || type == LogType.Error || type == LogType.Exception) Console.Error.WriteLine(line);
            }
        }
    }
}
