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
        // The servers are on this machine, reached over the local network.
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static int targetFrameRate { get; set; } = 30;
        public static bool runInBackground { get; set; }

        // No browser is started: the address is kept for the host (EngineLoop.OpenedUrls).
        public static void OpenURL(string url) { SceneState.Current.openedUrls.Add(url); Debug.Log("OpenURL " + url); }

        // The host's loop ends when it sees EngineLoop.QuitRequested.
        public static void Quit() { SceneState.Current.quit = true; }

        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string condition, string stack, LogType type)
        {
            var h = logMessageReceived;
            if (h == null) return;
            try { h(condition, stack, type); } catch (Exception) { }
        }
    }
}
