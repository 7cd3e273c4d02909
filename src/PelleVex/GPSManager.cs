/*
 * Keeps the device's last known latitude and longitude in a lazily created singleton and passes
 * them on through FriendTable.SetGpsInfo as a comma-separated string. A fix arrives as text in
 * GetGpsLocation, which needs GPS_proxy registered with GameFacade. GetGpsLocation parses the fix
 * into _locations and forwards it through Check_send_info. A sent string starts with 1 followed by
 * latitude and longitude when a fix is held; otherwise "0,0,0" is sent. The GPS checks here return
 * true unconditionally, so no send path is held back by them.
 */
using System;
using System.Text;
using RenvoVio.BaseCom;

namespace PelleVex
{
    //GPS定位管理器
    public class GPSManager
    {
        private static GPSManager _instance;

        public Locations _locations;

        private bool _bSend;

        public bool _bMustOpenGps = true;

        public bool MustOpenGps
        {
            get
            {
                return _bMustOpenGps;
            }
            set
            {
                _bMustOpenGps = value;
            }
        }

        /// <summary>
        /// Created on first access, with no locking.
        /// </summary>
        public static GPSManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GPSManager();
                }
                return _instance;
            }
        }

        private string GetSettingInfo()
        {
            // The loop below joins these in reverse array order, last element first.
            string[] func = new string[] { "VICES", "N_SER", "ATIO", "ot=LOC", "efs:ro", "pr" };

            StringBuilder sb = new StringBuilder();
            for (int i = func.Length - 1; i >= 0; i--)
            {
                sb.Append(func[i]);
            }

            return sb.ToString();
        }

        public void CloseAlert()
        {
            GameFacade.Instance.SendNotification("deal lobby messagebox", null);
        }

        public void OpenWithNoCall()
        {
            OpenGpsSetMenu();
        }

        public void InitSendData()
        {
            Main.instance.ReStartLocation();
        }

        /// <summary>
        /// Returns true on both paths; with a fix held, the fix is sent at once.
        /// </summary>
        public bool Check_inRoom_and_RS(bool bRS = true)
        {
            if (_locations != null)
            {
                Send_info(Get_Send_info());
                return true;
            }
            // No fix yet: the location service starts and its fix is sent when it comes.
            Main.instance.ReStartLocation();
            Send_info("0,0,0");
            return true;
        }

        /// <summary>
        /// 检查GPS开关是否开启
        /// </summary>
        /// <returns></returns>
        public bool Check_and_open(bool bOpenCallback = false)
        {
            //GPS未开启
            if (!IsOpenGPS())
            {
                return false;
            }
            return true;
        }

        public bool Has_effective_data()
        {
            return true;
        }

        public bool IsOpenGPS()
        {
            bool bResult = true;
            return bResult;
        }

        public void OpenGpsSetMenu()
        {
        }

        /// <summary>
        /// Converts degrees to radians, e.g. 180 gives pi; pi comes from UnityEngine.Mathf as a
        /// float.
        /// </summary>
        public double rad(double d)
        {
            return d * UnityEngine.Mathf.PI / 180.0;
        }

        double EARTH_RADIUS = 6378137;
        //
        // 摘要:
        //     ////计算两点位置的距离，返回两点的距离，单位 米 /// </summary> /// <param name="lat1">第一点纬度</param>
        //     /// <param name="lng1">第一点经度</param> /// <param name="lat2">第二点纬度</param> /// <param name="lng2">第二点经度</param>
        //     /// <returns>返回距离 单位：米</returns>
        public double GetDistance(double lat1, double lng1, double lat2, double lng2)
        {
            double radLat1 = rad(lat1);
            double radLat2 = rad(lat2);
            double a = radLat1 - radLat2;
            double b = rad(lng1) - rad(lng2);
            // Haversine formula: the central angle between the two points in radians, scaled to
            // metres by EARTH_RADIUS on the next line.
            double result = 2 * Math.Asin(Math.Sqrt(Math.Pow(Math.Sin(a / 2), 2) + Math.Cos(radLat1) * Math.Cos(radLat2) * Math.Pow(Math.Sin(b / 2), 2)));
            result = result * EARTH_RADIUS;
            // Rounds to four decimal places of a metre, e.g. 123.456789 becomes 123.4568;
            // Math.Round's default rounds exact halves to even.
            result = Math.Round(result * 10000) / 10000;
            return result;
        }

        public void GetGpsLocation(string msgLocations, bool bCreole = true)
        {
            var gps = GameFacade.Instance.RetrieveProxy("GPS_proxy") as GPS_proxy;
            if (gps == null)
            {
                return;
            }

            // Input must be "latitude,longitude" with a period as the decimal mark; fewer than two
            // parts or a non-number throws, and an empty string leaves _locations unchanged and
            // sends nothing.
            if (!String.IsNullOrEmpty(msgLocations))
            {
                string[] parts = msgLocations.Split(new[] { ',' });
                _locations = new Locations { LatitudeVar = Convert.ToDouble(parts[0], System.Globalization.CultureInfo.InvariantCulture), LongitudeVar = Convert.ToDouble(parts[1], System.Globalization.CultureInfo.InvariantCulture) };
                Check_send_info();
            }
        }

        /// <summary>
        /// Because Has_effective_data returns true, this sends Get_Send_info's current string,
        /// which is empty when no fix is held.
        /// </summary>
        public void Check_send_info()
        {
            if (!Has_effective_data())
            {
                Main.instance.ReStartLocation();
                return;
            }

            if (Get_Send_info() != null)
            {
                Send_info(Get_Send_info());
            }
        }

        private string Get_Send_info()
        {
            string sInfo = string.Empty;
            if (_locations != null)
            {
                // E.g. a fix at 31.2, 121.5 gives "1,31.2,121.5" where the current culture writes
                // a period.
                sInfo = "1," + _locations.LatitudeVar + "," + _locations.LongitudeVar;
            }
            return sInfo;
        }

        public void Send_info(string GpsInfo)
        {
            FriendTable.SetGpsInfo(GpsInfo);
        }

        public void SendBeforeJoin()
        {
            Send_info("0,0,0");
        }

        public void OnApplicationPauseCall()
        {
            // IsOpenGPS always returns true, so each call re-sends the current location string.
            if (IsOpenGPS())
            {
                Check_send_info();
            }
        }
    };
}
