using System;
using UnityEngine;
using Common;
using RenvoVio.GameHall;

namespace PelleVex
{
    /// <summary>
    /// The entry of the start: the client's version and device, and where everything is fetched
    /// from. The one setting, the environment variable GAME_HOST (default 127.0.0.1), names the
    /// machine of the servers: Func_Init points the hall, support and home addresses of
    /// GameSdkConfig at it, and the config and file servers are http://GAME_HOST:8090.
    /// </summary>
    public class GAEntry : IEntry
    {
        public const string HOST_SETTING = "GAME_HOST";
        public const int CONFIG_SERVER_PORT = 8090;

        private static GAEntry _instance;

        public static GAEntry instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GAEntry();
                }
                return _instance;
            }
        }

        /// <summary>Version of this client; the config list's version row is compared to it.</summary>
        public string VERSION_ID
        {
            get { return "1.0.1"; }
        }

        /// <summary>Game id that recharge orders carry.</summary>
        public string getCzgameid
        {
            get { return "1"; }
        }

        /// <summary>The machine of the servers, from GAME_HOST.</summary>
        public static string Host
        {
            get
            {
                string host = Environment.GetEnvironmentVariable(HOST_SETTING);
                return string.IsNullOrEmpty(host) ? "127.0.0.1" : host.Trim();
            }
        }

        /// <summary>The config server, serving the config list and config files.</summary>
        public static string getConfigServer
        {
            get { return "http://" + Host + ":" + CONFIG_SERVER_PORT; }
        }

        /// <summary>The file server, where versioned resources are fetched from.</summary>
        public static string getFileServer
        {
            get { return getConfigServer; }
        }

        /// <summary>Prefix of the game's resource paths (UI, sounds, textures, configs).</summary>
        public static string getpath
        {
            get { return getConfigServer; }
        }

        /// <summary>Prefix of the icons (goods, awards, heads).</summary>
        public static string getIconPath
        {
            get { return getConfigServer + "/icon"; }
        }

        /// <summary>Local folder where downloaded resources are cached.</summary>
        public static string getCachePath
        {
            get { return Application.persistentDataPath + "/cache"; }
        }

        /// <summary>Local folder where client updates are downloaded to.</summary>
        public static string getUpdateFilePath
        {
            get { return Application.persistentDataPath + "/update"; }
        }

        public static string DeviceID
        {
            get { return SystemInfo.deviceUniqueIdentifier; }
        }

        /// <summary>Operating system sent at login: 1 Android, 2 iOS, 3 PC.</summary>
        public static int SystemType
        {
            get
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                        return 1;
                    case RuntimePlatform.IPhonePlayer:
                        return 2;
                    default:
                        return 3;
                }
            }
        }

        /// <summary>Screen class of the device; a PC's wide screen lays out as the wide phone.</summary>
        public static GAMobileType MobileType
        {
            get
            {
                float ratio = Screen.height == 0 ? 0f : (float)Screen.width / Screen.height;
                if (ratio > 0f && ratio < 1.4f)
                {
                    return GAMobileType.iPad;
                }
                if (ratio > 0f && ratio < 1.6f)
                {
                    return GAMobileType.iPhone4;
                }
                return GAMobileType.iPhone5_android;
            }
        }

        /// <summary>
        /// Points every server address of GameSdkConfig at the host of the setting and sets the
        /// support client up again with it.
        /// </summary>
        public void Func_Init()
        {
            string host = Host;
            GameSdkConfig.LoginSvr_Ip = host;
            GameSdkConfig.SupportSvr_Ip = host;
            GameSdkConfig.BaseHome_Url = getConfigServer + "/wap/";
            GameSdkConfig.Init();
        }

        /// <summary>
        /// Runs once the config list is read: the list must not move the servers elsewhere, so the
        /// addresses of the setting are applied again.
        /// </summary>
        public void Func_ConfigInit()
        {
            if (GameSdkConfig.LoginSvr_Ip != Host || GameSdkConfig.SupportSvr_Ip != Host)
            {
                Func_Init();
            }
        }
    }
}
