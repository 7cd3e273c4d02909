namespace Common
{
    /// <summary>
    /// 日志类型
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// Severity rises in declaration order, from Trace lowest to Fatal highest, so levels
        /// compare numerically.
        /// </summary>
        Trace,  //完整流转过程的日志
        Debug,  //程序流程的关键路径日志
        Info,  //系统关键步骤和事件的日志
        Warning, //比错误低一级的日志
        Error,  //错误类型的日志
        Fatal  //致命错误，即无法执行指定功能
    }

    /// <summary>
    /// 日志记录
    /// </summary>
    public struct LogRecord
    {
        public string message;
        public LogLevel level;

        public LogRecord(string messageInput, LogLevel levelInput)
        {
            message = messageInput;
            level = levelInput;
        }
    }
}
