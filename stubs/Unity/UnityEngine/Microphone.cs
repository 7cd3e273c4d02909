// Stand-in for Unity's engine API (UnityEngine.Microphone): one recording device, "Microphone", that hears the
// samples the host gives it (Hear; silence when none) at the rate it records at. A recording fills its clip as game
// time passes, up to the clip's length, as a device does.
using System;

namespace UnityEngine
{
    public static class Microphone
    {
        public const string DeviceName = "Microphone";
        const int MinFreq = 8000, MaxFreq = 48000;

        static float[] s_heard = new float[0];
        static AudioClip s_clip;
        static float s_start;
        static bool s_recording, s_loop;

        /// <summary>Host side: what the device hears from now on (samples in -1..1, repeated).</summary>
        public static void Hear(float[] samples)
        {
            s_heard = samples ?? new float[0];
        }

        public static string[] devices { get { return new[] { DeviceName }; } }

        public static bool IsRecording(string deviceName)
        {
            return s_recording && Known(deviceName);
        }

        public static void GetDeviceCaps(string deviceName, out int minFreq, out int maxFreq)
        {
            bool known = Known(deviceName);
            minFreq = known ? MinFreq : 0;
            maxFreq = known ? MaxFreq : 0;
        }

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            if (!Known(deviceName) || lengthSec <= 0)
            {
                return null;
            }
            frequency = Mathf.Clamp(frequency, MinFreq, MaxFreq);
            s_clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
            s_start = Time.time;
            s_loop = loop;
            s_recording = true;
            return s_clip;
        }

        public static void End(string deviceName)
        {
            if (!Known(deviceName) || !s_recording)
            {
                return;
            }
            Capture();
            s_recording = false;
        }

        /// <summary>Samples written into the recording clip so far.</summary>
        public static int GetPosition(string deviceName)
        {
            if (!Known(deviceName) || !s_recording)
            {
                return 0;
            }
            return Capture();
        }

        // "" or null is the default device, as in Unity.
        static bool Known(string deviceName)
        {
            return string.IsNullOrEmpty(deviceName) || deviceName == DeviceName;
        }

        // Fills the clip with what was heard since the start and gives the write position.
        static int Capture()
        {
            long heard = (long)((Time.time - s_start) * s_clip.frequency);
            int total = s_clip.samples;
            int count = (int)Math.Min(heard, total);
            float[] data = new float[count];
            if (s_heard.Length > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    data[i] = s_heard[i % s_heard.Length];
                }
            }
            s_clip.SetData(data, 0);
            if (s_loop)
            {
                return (int)(heard % total);
            }
            return count;
        }
    }
}
