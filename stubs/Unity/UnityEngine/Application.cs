// Stand-in for Unity's engine API (UnityEngine.Application): paths under the work folder set by EngineLoop.Boot,
// a desktop platform; OpenURL goes to the log and Quit is recorded for the host.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsPlayer = 2, IPhonePlayer = 8, PS3 = 9, XBOX360 = 10, Android = 11, WP8Player = 15 }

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
        // The servers are on this machine, reached over the local network.
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        // No browser is started here: the address goes to the log.
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        // The host's loop ends when it sees EngineLoop.QuitRequested.
        public static void Quit() { SceneState.Current.quit = true; }
    }
}
