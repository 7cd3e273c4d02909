// Stand-in for Unity's engine API (UnityEngine.Screen): a desktop window of a fixed size.
namespace UnityEngine
{
    public enum ScreenOrientation { LandscapeLeft = 3 }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static ScreenOrientation orientation { get; set; }
        public static int sleepTimeout { get; set; }

        internal static void Reset() { orientation = ScreenOrientation.LandscapeLeft; sleepTimeout = SleepTimeout.SystemSetting; }
    }
}
