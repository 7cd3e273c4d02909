/*
 * Holds shared values for the rest of the game: notification name fragments, tile layout spacing,
 * table limits, screen sizes, UI depth levels, payment and order type codes, and a set of key
 * strings. The const members are fixed when compiled into the code that uses them. The public
 * static fields, by contrast, can be reassigned at runtime by any code and are read wherever they
 * are used.
 */
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// Static and never instantiated; every member is reached as Constant.X.
    /// </summary>
    public static class Constant{
        // Parts of notification names: a mediator's NAME followed by these gives the name it
        // listens to (e.g. "ChampionshipMediator" + SHOW + STAGE + INFO = "...show stage info").
        public const string SHOW = "show";
        public const string HIDE = "hide";
        public const string SET = "set";
        /// <summary>
        /// The leading space is part of each of these values, and removing it changes every name
        /// built from them.
        /// </summary>
        public const string STAGE = " stage";
        public const string INFO = " info";
        public const string TABLE = " table";
        public const string WAIT = " wait";
        public const string SAME = " same";
        public const string IP = " ip";
        /// <summary>
        /// Capitalised, unlike the other fragments; names are compared exactly, so case matters.
        /// </summary>
        public const string DESTROY = "Destroy";
        public const string SHOW_WAIT = "show wait";
        public const string SHOW_SETTLEMENT = "show settlement";
        public const string SHARE_FINISH = "share finish";
        public const string HIDEAUTOTWEENALERT = "hideautotweenalert";
        public const string STATETWEENALERT = "set auto tween alert state";
        public const string CLOSECHALLENGTIPS = "closechallengtips";
        public const string CLOSETASKBAR = "closetaskbar";
        public const string CLOSESHARETIPS = "CloseShareTips";
        public const string OFFGPSLIGHT = "off_all_light";

        public const int VIP_GRADE_MAX = 7;
        public const int NOTES_PER_LINE = 64;
        public const int MAX_CHAT_INPUT_BYTE_LENGTH = 60;
		/// <summary>
		/// Unity's three-argument Color constructor sets alpha to 1, so this is opaque black rather
		/// than transparent.
		/// </summary>
		public static readonly Color ClearColor = new Color(0, 0, 0);
        /// <summary>
        /// A static array rather than a const, so its elements can be overwritten at runtime by any
        /// caller.
        /// </summary>
        public static string[] PrefsCfg_Key = { "MELVOVEX_MJ_UNAME", "MELVOVEX_MJ_UPSW", "MELVOVEX_MJ_RMPSW", "MELVOVEX_MJ_GID", "MELVOVEX_MJ_CLKPAI" };
        public static string[] MJGAME_NAME = { "四人麻将", "二人麻将" };
        public static string[] MJROOM_NAME = { "新手","初级","中级","高级","VIP","比赛场" };
        /// <summary>
        /// Compass labels in the order north, east, south, west.
        /// </summary>
        public static string[] MJPOSITON = { "北", "东", "南", "西" };
        //一付牌的数量
        public static int MAXCOUNT = 14;
        //横向的重叠高度
        public static int HORIZONTAL = 9;
        //竖向的重叠高度
        public static int VERTICAL = 6;
        //重叠的层高
        public static int EVERY_DOWN = 3;
        //摆牌的位置距离
        public static float DISTANCEFACTOR = 0.97f;
        /// <summary>
        /// The four distances step by 0.72, the one-tile value, giving 0.72, 1.44, 2.16 and 2.88
        /// for one to four.
        /// </summary>
        public static float KOUPAIFOUR_DISTANCE = 2.88f;
        public static float KOUPAITHREE_DISTANCE = 2.16f;
        public static float KOUPAITWO_DISTANCE = 1.44f;
        public static float KOUPAIONE_DISTANCE = 0.72f;
        public static string KOUPAIDATA = "99";
        //算牌与自己摸打牌的距离
        public static float THREE_DISTANCE = 2.5f;

        public static float FOUR_DISTANCE = 3.2f;

        public static float TWO_DISTANCE = 1.8f;

        public static float ONE_DISTANCE = 1.1f;
        /// <summary>
        /// 34 * 4 is evaluated once by the field initializer and gives 136.
        /// </summary>
        public static int MAX_FOUR_MJ_COUNT = 34 * 4;
        public static int MAX_TWO_MJ_COUNT = 64;
 
		/// <summary>
		/// 1024 by 768 has a 4:3 shape.
		/// </summary>
		public const float STANDARD_WIDTH = 1024;
		public const float STANDARD_HEIGHT = 768;

		/// <summary>
		/// 1280 by 720 has a 16:9 shape.
		/// </summary>
		public const float FULL_SCREEN_WIDTH = 1280;
		public const float FULL_SCREEN_HEIGHT = 720;

		public const float LINE_HEIGHT = 16;
		public const int FONT_BIG = 17;
		public const int FONT_SMALL = 14;

        public const int MAX_ROOM_NAME_LENGTH = 66;
        public const int MAX_NAME_LENGTH = 66;
        public const int MAX_IP_LENGTH = 32;

        public const uint RESOURCE_VERSION = 0;

        public const int NAME_DEP = 200;

        /// <summary>
        /// The menu depths get more negative at each level, from -10 for the first menu down to
        /// -900 for the top menu.
        /// </summary>
        public const int FIRSTMENU_DEP = -10;
        public const int SECONDMENU_DEP = -200;
        public const int THIRDMENU_DEP = -700;
        public const int TOPMENU_DEP = -900;

        public static int SHARE_LIMIT = 40;
        public static int YANSHAN_SHARE_LIMIT = 1;
        public static int MENCUN_SHARE_LIMIT = 1;

        /// <summary>
        /// Equals STANDARD_WIDTH / STANDARD_HEIGHT, that is 1024 / 768; SCREEN_OFFSET below reuses
        /// STANDARD_HEIGHT, so it is 768.
        /// </summary>
        public const float SCREEN_STANDARD = 1.3333334f;
        public const float SCREEN_RATIO = 0.26666662f;
        public const float SCREEN_OFFSET = STANDARD_HEIGHT;

        /// <summary>
        /// A const bool, so any branch on it is fixed when the using code is compiled.
        /// </summary>
        public const bool AUTO = false;

        public const string QUALITY_KEY = "quality";
        public const string TARGET_FRAME_RATE = "targetframerate";
        public const int MEMORY_LIMIT = 600;
        public static bool isBreakPoint = false;

        public static int baseThumbSize = 300;
        public static int baseSize = 1024;

        public const int CZ_YIBAO = 0;//一宝支付
        public const int CZ_BABA = 1;//爸爸支付
        public const int CZ_QE = 2;//趣e支付
        public const int CZ_BABA_YH = 100;//爸爸支付
        public const int CZ_QE_YH = 101;//趣e支付
        public const int CZ_TIANXING = 11;

        public const int CZ_TYPEGETORDER = 2;//支付的手机网站   
        public const int CZ_TYPEGETQRCODEPAYORDER = 8;//扫码支付
        public const int CZ_TYPECZ = 0;//支付充值
        public const int CZ_TYPE_FAIL_CANCER = 4;//支付取消,存储起来

        /// <summary>
        /// These strings are compared by exact value, so editing one changes which key it names.
        /// </summary>
        public const string IncrementallyUpdate_Download_Failed_Time = "Incrementally Update Download Time";
        public const string IncrementallyUpdate_Merge_Failed_Time = "Incrementally Update Merge Time";
        public const string IncrementallyUpdate_Merge_Install_Failed_Time = "Incrementally Update Merge Install Time";
        public const string IncrementallyUpdate_Install_Failed_Time = "Incrementally Update Install Time";
		public const string Update_Version_Debug = "Update Version Debug";
        public const string Countly_Server = "Countly Server";
        public const string Countly_Key = "Countly Key";
        public const string IS_NEW_PLAYER_FOR_ANIMALRUN = "AnimalRun new player";

        public const int RECONNECT_COUNT = 1;

		public static string UP_Assets = "Assets Manager Update";

        public const int UILOADING_TIME_LENGTH = 30;
        public const float DOWNLOADTIMEOUT = 30f;

        /// <summary>
        /// The same applies to the strings below: their exact text is the key, spaces included.
        /// </summary>
        public const string LAST_FRIEND_TABLE_TYPE = "last friend table type";
        public const string LAST_FRIEND_TABLE_MODE = "last friend table mode";
        public const string LAST_FRIEND_TABLE_DI = "last friend table di";
        public const string LAST_FRIEND_PLAY_WAY = "last friend table play way";
        public const string FRIEND_TABLE_LIST = "frined table list";
        public const string isUpdateBIGVersion = "Big Version need friend table update";
        public const string SHOW_POP_COUNT = "friend table show pop count";
        public const string LOCALCLUBLIST = "local club list";

        public const string LASTPOPSIGNTIME = "last pop sign time";

        public const string LASTGAMETYPE = "lastjoingametype";

        public const string LOGIN_MODE = "Login mode";
        public const string LOGIN_TO_HALL = "login to hall";
        public const string LOGIN_TO_FRIENDHALL = "login to friend hall";
        public const string PLAYBACK_NEWPLAYER_GUIDE = "playback newplayer guide";

        public const string REPLAYCODE = "replay code";

        public const string COPYROOMID = "copy room id";


        public const string RENZHENG = "ren zheng";
    }
}
