// Stand-in for Unity's engine API (UnityEngine.LocationService, Input.location): the device's location. The host says
// where the device is (SetDevicePosition; none: no fix, the service fails). Start initialises and reports the position
// from the next frame on, as a device does.
namespace UnityEngine
{
    public enum LocationServiceStatus { Stopped = 0, Initializing = 1, Running = 2, Failed = 3 }

    public struct LocationInfo
    {
        public float latitude;
        public float longitude;
        public float altitude;
        public float horizontalAccuracy;
        public double timestamp;
    }

    public class LocationService
    {
        static bool s_hasFix;
        static float s_lat, s_lng;
        bool m_started;
        int m_startFrame;

        /// <summary>Host side: where the device is from now on.</summary>
        public static void SetDevicePosition(float latitude, float longitude)
        {
            s_hasFix = true;
            s_lat = latitude;
            s_lng = longitude;
        }

        /// <summary>Host side: the device has no position (no fix).</summary>
        public static void ClearDevicePosition()
        {
            s_hasFix = false;
        }

        public bool isEnabledByUser { get { return true; } }

        public LocationServiceStatus status
        {
            get
            {
                if (!m_started)
                    return LocationServiceStatus.Stopped;
                if (Time.frameCount <= m_startFrame)
                    return LocationServiceStatus.Initializing;
                return s_hasFix ? LocationServiceStatus.Running : LocationServiceStatus.Failed;
            }
        }

        public LocationInfo lastData
        {
            get
            {
                if (status != LocationServiceStatus.Running)
                    return new LocationInfo();
                return new LocationInfo { latitude = s_lat, longitude = s_lng, horizontalAccuracy = 10f, timestamp = Time.realtimeSinceStartup };
            }
        }

        public void Start()
        {
            Start(10f, 10f);
        }

        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters)
        {
            if (m_started && status != LocationServiceStatus.Failed)
                return;
            m_started = true;
            m_startFrame = Time.frameCount;
        }

        public void Stop()
        {
            m_started = false;
        }
    }
}
