// Stand-in for Unity's engine API: AudioClip (sample data kept), AudioSource (no sound is made; a clip "plays" for its
// length in game time), and AudioType (Microphone: Microphone.cs).
using System;

namespace UnityEngine
{
    public enum AudioType { UNKNOWN = 0, ACC = 1, AIFF = 2, IT = 10, MOD = 12, MPEG = 13, OGGVORBIS = 14, S3M = 17, WAV = 20, XM = 21, XMA = 22, VAG = 23, AUDIOQUEUE = 24 }

    public sealed class AudioClip : Object
    {
        float[] m_data = new float[0];
        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, m_data = new float[lengthSamples * channels] };
        }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            return Create(name, lengthSamples, channels, frequency, stream);
        }
        public bool GetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * channels;
            Array.Copy(m_data, Math.Min(start, m_data.Length), data, 0, Math.Max(0, Math.Min(data.Length, m_data.Length - start)));
            return true;
        }
        public bool SetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * channels;
            Array.Copy(data, 0, m_data, Math.Min(start, m_data.Length), Math.Max(0, Math.Min(data.Length, m_data.Length - start)));
            return true;
        }
        internal override Object Copy()
        {
            var c = (AudioClip)base.Copy();
            c.m_data = (float[])m_data.Clone();
            return c;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        float m_start, m_pausedAt = -1f;
        bool m_playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        /// <summary>
        /// Keeps counting while paused, since only Time.time and the start are used; Unity's time
        /// holds still during a pause.
        /// </summary>
        public float time { get { return m_playing ? Time.time - m_start : 0f; } set { m_start = Time.time - value; } }
        public bool isPlaying
        {
            get
            {
                if (!m_playing || m_pausedAt >= 0f) return false;
                if (loop || clip == null) return loop && clip != null;
                if (Time.time - m_start <= clip.length) return true;
                m_playing = false;
                return false;
            }
        }
        public void Play() { if (clip == null) return; m_playing = true; m_pausedAt = -1f; m_start = Time.time; }
        public void Stop() { m_playing = false; m_pausedAt = -1f; }
        public void Pause() { if (m_playing && m_pausedAt < 0f) m_pausedAt = Time.time; }
    }
}
