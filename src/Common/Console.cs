namespace Common
{
    /// <summary>The game's log: each level goes to the engine's log.</summary>
    public static class Console
    {
        public static void LogNotice(string msg)
        {
            UnityEngine.Debug.Log(msg);
        }

        public static void LogWarning(string msg)
        {
            UnityEngine.Debug.LogWarning(msg);
        }

        public static void LogError(string msg)
        {
            UnityEngine.Debug.LogError(msg);
        }

        /// <summary>An error seen on a network thread.</summary>
        public static void LogErrorThread(string msg)
        {
            UnityEngine.Debug.LogError("[thread] " + msg);
        }
    }
}
