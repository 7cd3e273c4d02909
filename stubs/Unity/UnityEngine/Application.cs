// Stand-in for Unity's engine API (UnityEngine.Application): paths under the work folder set by EngineLoop.Boot,
// a desktop platform, the log callback, OpenURL and Quit recorded.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, XBOX360 = 10, PS3 = 9,
        Android = 11, LinuxPlayer = 13, WP8Player = 15, LinuxEditor = 16, WebGLPlayer = 17, PS4 = 25, XboxOne = 27
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        static string s_work;

        internal static void SetWorkFolder(string workFolder)
        {
            s_work = Path.GetFullPath(workFolder);
            foreach (var d in new[] { s_work, persistentDataPath, dataPath, streamingAssetsPath, temporaryCachePath })
                Directory.CreateDirectory(d);
            lastOpenedURL = null;
            isQuitting = false;
        }

        static string Under(string sub)
        {
            if (s_work == null) throw new InvalidOperationException("EngineLoop.Boot has not been called");
            return Path.Combine(s_work, sub).Replace('\\', '/');
        }
        internal static string LogFile { get { return s_work == null ? null : Path.Combine(s_work, "player.log"); } }

        public static string persistentDataPath { get { return Under("persistent"); } }
        public static string dataPath { get { return Under("Data"); } }
        public static string streamingAssetsPath { get { return Under("Data/StreamingAssets"); } }
        public static string temporaryCachePath { get { return Under("cache"); } }

        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string version { get; set; } = "1.0";
        public static string unityVersion { get { return "5.6.0f3"; } }
        public static string productName { get; set; } = "Game";
        public static string identifier { get; set; } = "com.game.client";
        public static int targetFrameRate { get; set; } = 30;
        public static bool runInBackground { get; set; }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.ChineseSimplified; } }

        // The last address given to OpenURL (no browser is started).
        public static string lastOpenedURL { get; private set; }
        public static void OpenURL(string url) { lastOpenedURL = url; Debug.Log("OpenURL " + url); }

        // Quit is recorded; the host loop ends when it sees it.
        public static bool isQuitting { get; private set; }
        public static void Quit() { isQuitting = true; }

        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string condition, string stack, LogType type)
        {
            var h = logMessageReceived;
            if (h == null) return;
            try { h(condition, stack, type); } catch (Exception) { }
        }
    }

    public enum SystemLanguage { Chinese = 6, English = 10, Unknown = 42, ChineseSimplified = 40, ChineseTraditional = 41 }
}
