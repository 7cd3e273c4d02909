// Stand-in for Unity's engine API (UnityEngine.Debug): log lines go to the work folder's log file (errors also to stderr)
// and to Application.logMessageReceived.
using System;
using System.IO;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }
        public static bool developerConsoleVisible { get; set; }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogException(Exception exception) { LogException(exception, null); }
        public static void LogException(Exception exception, Object context)
        {
            Write(LogType.Exception, exception.GetType().FullName + ": " + exception.Message, exception.StackTrace);
        }
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void Break() { }

        static readonly object s_lock = new object();
        static string s_file;
        static StreamWriter s_writer;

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
                if (file == null || type == LogType.Error || type == LogType.Exception || type == LogType.Assert) Console.Error.WriteLine(line);
            }
            Application.RaiseLog(text, stack ?? "", type);
        }
    }
}
