// Stand-in for Unity's engine API: SystemInfo (read from this machine, the battery as a test sets it), Random, Security and the Android bridge
// (which, as in Unity off Android, cannot be used).
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        // Stable for this machine and user, as Unity's is for a device.
        public static string deviceUniqueIdentifier
        {
            get
            {
                using (var md5 = MD5.Create())
                {
                    var h = md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    return BitConverter.ToString(h).Replace("-", "").ToLowerInvariant();
                }
            }
        }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        // A desktop has no battery level to report: Unity gives -1. A test may give the device a level (0..1).
        public static float batteryLevel { get; set; } = -1f;
    }

    public static class Random
    {
        static System.Random s_rng = new System.Random();
        public static int Range(int min, int max) { return max <= min ? min : s_rng.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)s_rng.NextDouble() * (max - min); }
    }

    // Socket policy files are a web player matter; a standalone player needs none.
    public sealed class Security
    {
        public static bool PrefetchSocketPolicy(string ip, int atPort) { return true; }
    }

    public class AndroidJavaObject
    {
        internal AndroidJavaObject() { throw new PlatformNotSupportedException("AndroidJavaObject is only supported on Android"); }
        public T GetStatic<T>(string fieldName) { throw new PlatformNotSupportedException(); }
        public void Call(string methodName, params object[] args) { throw new PlatformNotSupportedException(); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
