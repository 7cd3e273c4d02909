/*
 * Holds process-wide client settings in static fields and wraps PlayerPrefs storage of login
 * details, per-game keys and the single-click card option. The static constructor runs Init, which
 * passes the support server address, port and port count to SupportClient before any member is
 * first used. The other helpers derive display data: a room title together with the current room
 * id, a seat's display index, a shortened nickname, a platform code, and a device class guessed
 * from the screen aspect ratio.
 */
using System;
using System.Text;

using UnityEngine;

using RenvoVio.BaseCom;

namespace RenvoVio.GameHall
{
    public class GameSdkConfig
    {
        public static string LoginSvr_Ip = "203.0.113.5";
        public static string BaseHome_Url = "http://203.0.113.5/wap/"; /////大厅的url,　查询大厅有没有新版本
        public static int LoginSvr_Port = 8587;
        public static string SupportSvr_Ip = "203.0.113.5";
        public static int SupportSvr_Port = 9200;
        public static int SupportSvr_PortCount = 10;


        public static string Phone_Info = "0";
        public static string my_username = null;
        public static string my_userid = null;
        public static string my_md5psw = null;
        public const char SEPARAT_CHAR = (char)2;
        public static int mj_table_type = 0;


        /// <summary>
        /// 当前房间id，没有的话就是－1
        /// </summary>
        public static int cur_room_id = -1;



        /// <summary>
        /// By index: 0 username, 1 password, 2 remember-password flag, 3 stored hash string, 4
        /// single-click option. SavePlayerInfo, GetPlayerInfo and the SClickPutCard accessors all
        /// use these slots by position.
        /// </summary>
        static String[] PrefsCfg_Key = { "CYVIFEN_MJ_UNAME", "CYVIFEN_MJ_UPSW", "CYVIFEN_MJ_RMPSW", "CYVIFEN_MJ_MD5PSW", "CYVIFEN_MJ_CLKPAI" };
        /// <summary>
        /// 房间0－５号的名称
        /// </summary>
        public static string[] ROOM_TITLE = { "新手", "初级", "中级", "高级", "VIP", "比赛场" };

        public static bool isSClickPutCard = false;
        public enum MobileType
        {
            iPad=1,
            iPhone4=2,
            iPhone5_android=3
        }
        /// <summary>
        /// Keeps this initial value until GetMobileType classifies the screen, and a ratio that
        /// matches no band leaves it unchanged.
        /// </summary>
        public static MobileType m_mobileType = MobileType.iPhone4;
        static GameSdkConfig()
        {
            Init();
        }

        public static void Init()
        {
            // Init is public, so calling it again repeats the SupportClient setup with whatever
            // values the static fields hold at that moment.
            SupportClient.InitNetSetting(SupportSvr_Ip, SupportSvr_Port, SupportSvr_PortCount);
        }

        public static string GetCurRoomName(int rid)
        {
            // cur_room_id is overwritten even when the id is out of range: rid 7 leaves
            // cur_room_id at 7 and returns the fixed fallback title, while rid 103 becomes 5 and
            // uses ROOM_TITLE[5].
            cur_room_id = rid;
            if (cur_room_id >= 100)//服务器兼容处理，房间id为100以上－５号房间
                cur_room_id = 5;
            if (cur_room_id < 0 || cur_room_id > 5)
                return "黄骅麻将 V1.0.1";

            StringBuilder sb = new StringBuilder(30);
            sb.Append("黄骅麻将 -").Append(ROOM_TITLE[cur_room_id]);
            return sb.ToString();
        }

        public static int GetPlayerCount()
        {
            return 4;
        }

        public static int GetDisplaySite(int site)
        {

            // Only two-player tables (type 1) remap, showing seat 1 at index 2; every other seat
            // keeps its index.
            if (mj_table_type == 1 && site == 1)
                return 2;//2人麻将上家显示对门下标

            return site;
        }

        public static String GetDispSortNick(String nick)
        {
            //处理较长的身份呢称
            int max_sl = 10; //最多显示长度
            // Counts display width: characters with code 0x391 or above count 2 and the rest count
            // 1. Once more than 7 narrow characters are seen, the limit max_sl drops from 10 to 8.
            // cur_keep_sl records the character count at the first point where the width reaches
            // max_sl+1.
            int len = nick.Length;
            if (len <= 6)
                return nick;

            int disp_sl = 0;  //当前实际长度
            int keep_sl = 0; //保持长度
            int cur_keep_sl = -1; //之前的长度

            for (int ii = 0; ii < len; ii++)
            {
                int code = nick[ii];
                if (code >= 0x391) //大于的东西都算２分
                {
                    disp_sl += 2;
                }
                else
                {
                    disp_sl++;
                    keep_sl++;
                    if (keep_sl > 7)
                        max_sl = 8;
                }

                // E.g. eight wide characters reach width 12 at the sixth character, so cur_keep_sl
                // is 6; the total of 16 exceeds 12, and the result is the first six characters
                // plus '..'.
                if (disp_sl >= max_sl + 1 && cur_keep_sl == -1)
                    cur_keep_sl = ii + 1;
            }

            // Twelve narrow characters: max_sl becomes 8 at the eighth, width 9 is reached at the
            // ninth, and the total of 12 exceeds 10, giving nine characters plus '..'. Ten narrow
            // characters total 10 and are returned whole.
            if (disp_sl <= max_sl + 2 || cur_keep_sl == -1)
                return nick;

            return nick.Substring(0, cur_keep_sl) + "..";
        }

		public static void SaveGameKeys(string Gameid, string gkeys)
		{
			// The key is prefixed per game id, and Save flushes it to disk immediately.
			PlayerPrefs.SetString ("MELVOVEX_GKEY_" + Gameid, gkeys);
			PlayerPrefs.Save ();
		}

		public static string GetDeviceId()
		{
			string id = SystemInfo.deviceUniqueIdentifier;
			
			return id;
		}
		
		public static int GetSystemType()
		{
			// Platform codes are Android 1, iPhone 2, WP8 3, XBOX360 4 and PS3 5; anything else
			// gives 0.
			if (Application.platform == RuntimePlatform.Android)
				return 1;
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
				return 2;
			else if (Application.platform == RuntimePlatform.WP8Player)
				return 3;
			else if (Application.platform == RuntimePlatform.XBOX360)
				return 4;
			else if (Application.platform == RuntimePlatform.PS3)
				return 5;
			else
				return 0;
		}
	
		
		public static string GetGameKeys(string Gameid)
		{
			String btn = "MELVOVEX_GKEY_" + Gameid;
			// Returns null when no key was saved for that game id.
			if (PlayerPrefs.HasKey (btn))
				return PlayerPrefs.GetString(btn);
			else
				return null;
		}
        /// <summary>
        /// 保存玩家登录信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="myuserid"></param>
        /// <param name="pwd"></param>
        /// <param name="md5psw"></param>
        /// <param name="rm_pwd"></param>
        public static void SavePlayerInfo(string username, int myuserid, string pwd, string md5psw, int rm_pwd)
        {
            // The in-memory my_md5psw comes from ZXBase.getMD5String(pwd), while the md5psw
            // argument is what gets persisted in slot 3; my_userid keeps the id as text.
            my_md5psw = ZXBase.getMD5String(pwd);
            my_userid = myuserid.ToString();
            my_username = username;

            PlayerPrefs.SetString(PrefsCfg_Key[0], username);
            PlayerPrefs.SetString(PrefsCfg_Key[1], pwd);
            PlayerPrefs.SetInt(PrefsCfg_Key[2], rm_pwd);
            PlayerPrefs.SetString(PrefsCfg_Key[3], md5psw);
            PlayerPrefs.Save();
        }

        public static Boolean GetPlayerInfo(ref string username, ref string pwd, ref string md5psw, ref int rm_pwd)
        {
            // Each ref argument is overwritten only when its key exists, so the caller's initial
            // values survive for missing keys. The result is false only when username ends up as
            // the empty string.
            if (PlayerPrefs.HasKey(PrefsCfg_Key[0]))
                username = PlayerPrefs.GetString(PrefsCfg_Key[0]);
            if (PlayerPrefs.HasKey(PrefsCfg_Key[1]))
                pwd = PlayerPrefs.GetString(PrefsCfg_Key[1]);
            if (PlayerPrefs.HasKey(PrefsCfg_Key[2]))
                rm_pwd = PlayerPrefs.GetInt(PrefsCfg_Key[2]);
            if (PlayerPrefs.HasKey(PrefsCfg_Key[3]))
                md5psw = PlayerPrefs.GetString(PrefsCfg_Key[3]);

            return username != String.Empty;
        }

        public static bool GetSClickPutCard()
        {
            // With no stored setting the option defaults to true, and the field is refreshed from
            // storage on every call.
            if (PlayerPrefs.HasKey(PrefsCfg_Key[4]))
                isSClickPutCard = PlayerPrefs.GetInt(PrefsCfg_Key[4]) == 1;
            else
                isSClickPutCard = true;

            return isSClickPutCard;
        }

        public static void SetSClickPutCard(Boolean aflag)
        {
            isSClickPutCard = aflag;
            int iflag = 0;
            if (aflag)
                iflag = 1;
            // Stored as 1 or 0 and flushed at once, so GetSClickPutCard reads it back after a
            // restart.
            PlayerPrefs.SetInt(PrefsCfg_Key[4], iflag);
            PlayerPrefs.Save();
        }

        public static bool isPad()
        {
            // Reclassifies the screen from its current size on each call.
            GetMobileType();
            return m_mobileType == MobileType.iPad;
        }

        public static MobileType GetMobileType()
        {
            float devType = (float)Screen.width / (float)Screen.height;
            // Aspect-ratio bands: a ratio below 1.43 is iPad (1024x768 gives 1.33, and any
            // portrait screen also falls here). Within 0.1 of 1.77 is iPhone5_android (1136x640
            // gives 1.775), and within 0.1 of 1.5 is iPhone4 (960x640). 1280x800 gives 1.6,
            // matches no band and keeps the previous value.
            if (devType < 1.43f)
                m_mobileType = MobileType.iPad;
            else if (Mathf.Abs(devType - 1.77f) < 0.1f)
                m_mobileType = MobileType.iPhone5_android;
            else if (Mathf.Abs(devType - 1.5f) < 0.1f)
                m_mobileType = MobileType.iPhone4;
            return m_mobileType;
        }
    }
}
