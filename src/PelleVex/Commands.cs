/*
 * Holds the program's command names as string constants, grouped by comments into a start-up and
 * login block, a lobby section and a game section. The class has no state or methods; its
 * constants are the only shared values. Because they are const, the compiler copies each value
 * into every place that uses it, so changing a value needs those places rebuilt. Each value can
 * also serve as a case label in a switch over a string. Values mix spaces, underscores and letter
 * case, and == on strings is ordinal and case-sensitive, so a value must be matched exactly as
 * written.
 */
namespace PelleVex
{
    /// <summary>
    /// Static, so it cannot be instantiated; only its constants are used.
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// Values in this first block are lowercase and mostly space-separated; FAST_LOGIN below is
        /// the one that uses an underscore.
        /// </summary>
        public const string STARTUP = "startup";
        public const string CHECK_VERSION = "check version";
        public const string LOAD_ASSETS = "load assets";
        public const string BACKLOBBYLOCK = "back lobby lock";
        public const string ENTERLOBBYLOCK = "enter lobby lock";
        public const string LOGIN = "login";
        public const string ENTER_LOBBY = "enter lobby";
        public const string SAVE_PLAYER_INFO = "save player information";
        public const string SAVE_GAME_KEY = "save game key";

        public const string QQ_LOGIN_AUTH = "qq login auth";
        public const string USETECENTQQTOLOGIN = "use tecent qq to login";

        /// <summary>
        /// The underscore is part of the value, so "fast login" with a space would not match it.
        /// </summary>
        public const string FAST_LOGIN = "fast_login";

        public const string ELTENO_LOGIN = "elteno login";

        /// <summary>
        /// Both of these values are written without spaces, unlike most of their neighbours.
        /// </summary>
        public const string WECHATLOGIN = "wechatlogin";
        public const string OPENWECHATAUTH = "openwechatauth";
        //   ================lobby==================
        public const string GAMECONFIG = "gameconfig";
        /// <summary>
        /// The value abbreviates the name: OPEN_MESSAGE is "open msg".
        /// </summary>
        public const string OPEN_MESSAGE = "open msg";
        public const string OPEN_HELP = "open help";
        public const string OPEN_BUG = "open bug";
        public const string OPEN_GIFT = "open gift";
        public const string OPEN_RECHARGE = "open recharge";
        public const string OPEN_SETTING = "open setting";
        public const string ADD_GOLD = "add gold";
        public const string TASK_HELP = "task help";
        /// <summary>
        /// LOAD_GAME's value is "quick start", which differs from its name. QUICK_START_WAITING
        /// uses the longer "quick start waiting", so the two never compare equal.
        /// </summary>
        public const string LOAD_GAME = "quick start";
        public const string LOGINMATCH = "login match";
        public const string OPEN_BAG = "open bag";
        public const string OPEN_STORE = "open store";
        public const string OPEN_TASK = "open task";
        public const string OPEN_TICKET = "open ticket";
        public const string OPEN_USERINFO = "open user info";
        public const string OPEN_SET_VOICE = "open set voice";
	
        public const string LEAVE_LOBBY = "leave lobby";
        /// <summary>
        /// Unlike the lowercase values around it, this one is mixed case with an underscore, so it
        /// needs an exact, case-sensitive match.
        /// </summary>
        public const string ROTATE_VIEW_PORTRAIT = "RotateView_PortraitType";

        /// <summary>
        /// The value reads "open change password" whatever the constant's spelling, so callers
        /// depend on the value, not the name.
        /// </summary>
        public const string OPNE_CHANGE_PASSWORD = "open change password";
        public const string OPEN_SET_ADDRESS = "open set city";
        public const string OPEN_IDVERIFICATION = "open id verification";
        public const string OPEN_CHANGE_NAME = "open change name";
        public const string OPEN_CHANGE_HEAD = "open change head";

        /// <summary>
        /// Values in this block have no "open" prefix, which keeps them distinct from the OPEN_
        /// values above, e.g. "change name" versus "open change name".
        /// </summary>
        public const string CHANGE_PASSWORD = "change password";
        public const string CHANGE_NAME = "change name";
        public const string CONFIRM_ID = "confirm id";
        public const string OPEN_GET_PASSWORD = "open get password";
        public const string GET_PASSWORD = "get password";  
        public const string SET_ADDRESS = "set address";
        public const string BINDING_NUM = "binding num";
        public const string SEND_BINDING_CODE = "send binding code";
        public const string SEND_UNBINDING_CODE = "send unbinding code";
        public const string UNBINDING_NUM = "unbinding num";
        public const string GET_PASSWORD_CODE = "get password code";
        public const string CONFIRM_CODE = "confirm code";

        /// <summary>
        /// Uses an underscore, like FAST_LOGIN, rather than a space.
        /// </summary>
        public const string OPEN_LOG = "open_log";

        public const string UPDATE_ROLE_INFO = "update role info";
        public const string DEALlOBBYMESSAGEBOX = "deal lobby messagebox";
        public const string DEALAUTOTWEENALERT = "deal auto tween alert";

        public const string ENTER_GAME = "enter game";
        public const string SELECT_GAME = "select game";
        public const string INIT_SCENE = "init scene";
        public const string OPEN_FUNNY_VIEW = "open funny view";

        //================game================
        public const string CONTINUE = "continue";
        /// <summary>
        /// The game section starts here; its values are mostly lowercase, space-separated phrases.
        /// </summary>
        public const string RESTITUTION = "restitution";
        public const string BACK_LOBBY = "back lobby";

        public const string LOGIN_HALL = "login hall";
        /// <summary>
        /// 显示是否正在挂机游戏界面
        /// </summary>
        public const string AUTO_PLAY_STATE = "auto play state";

        public const string GAME_END = "game end";
        public const string DESTORY_GAME_ASSETS = "destory game assets";
        /// <summary>
        /// Starts with a capital G, so "get the rewards" in lowercase would not be equal to it.
        /// </summary>
        public const string GET_THE_REWARDS = "Get the rewards";
        public const string EXIT_WHEEL_SIGN_UP = "exit wheel sign up";
        public const string EXIT_MATCH_WAIT = "exit match wait";
        public const string START_GIVE_CARDS = "start give cards";
        public const string UPDATE_PALY_TIME = "update play time";
        /// <summary>
        /// The value spells "singup", and any sender or listener must use exactly that spelling.
        /// </summary>
        public const string START_MATCH_SIGNUP = "start match singup";
        public const string SHOW_ZHAMA_EFFECT = "show zhama effect";
        public const string PLAYERS_JOIN_GAME = "players join game";

        public const string EXIT_GAME_DELAY = "exit game delay";

        public const string OPEN_VIP = "open vip";

        public const string QUICK_START_WAITING = "quick start waiting";
        public const string PLAY_CARD = "play card";
        public const string GET_CARD = "get card";
        public const string CARD_EVENT = "card event";
        public const string HELP_TING = "help ting";
        public const string UPDATE_CARD = "update card";
        public const string SHOW_HU = "show hu";
        public const string SHOW_SCORE = "show score";
        public const string DEAL_CARDS = "deal cards";
        /// <summary>
        /// 大厅setup node之后渲染转盘的数据
        /// </summary>
        public const string INITWHEELDATA = "InitWheelData";

        public const string CLOSEALLUIEXCEPTLOBBY = "close all ui except lobby";
        public const string EXITAPPLICATION = "exit application";
        public const string OPENANDROIDSCANER = "open android scaner";
        public const string OPENPHOTO = "open photo";
        public const string CALLPHONENUMBER = "call Phone num";
        public const string SETOPENSDKLODING = "set opensdk loding";
        public const string OPERNETWORKDELAY = "oper network delay";

        /// <summary>
        /// These four values share the "open wechat share" prefix, so a prefix test such as
        /// StartsWith would match all of them; only equality tells them apart.
        /// </summary>
        public const string OPENWECHATSHARE = "open wechat share";
        public const string OPENWECHATSHARETOFRIEND = "open wechat share to friend";
        public const string OPENWECHATSHARERESULT = "open wechat share result";
        public const string OPENWECHARSHAREWITHTEXT = "open wechat share with text";
        public const string OPENRELOGIN = "openrelogin";
        public const string OPENSAVEIMAGETOGALLERY = "opensaveimagetogallery";

        /// <summary>
        /// From here the values are single words without spaces, such as "openluckybox".
        /// </summary>
        public const string OPENLUCKYBOX = "openluckybox";
        public const string OPENCZQE = "openczqe";
        public const string OPENUPMPPAY = "openupmppay";
        public const string OPENCZBABA = "openczbaba";
        public const string OPENGETAWARD = "opengetaward";
        public const string OPENPHONEBILLMATCH = "openphonebillmatch";
        public const string OPENSHARECODETOFRIEND = "opensharecodetofriend";
        public const string OPENSHARECODETOCIRCLE = "opensharecodetocircle";

        /// <summary>
        /// Returns to spaced words, though GETANDROIDBATTERY on the next line does not.
        /// </summary>
        public const string OPENSENDSMSTOFRIENDS = "open send sms to friends";
        public const string GETANDROIDBATTERY = "getandroidbattery";
        public const string IN_APP_PHURCHASE = "in app phurchase";
        
        public const string IN_APP_BABA = "in app baba";
        public const string JINHUABARGAMECONTINUE = "jinhuabargamecontinue";
        public const string JINHUABARTASK = "jinhuabartask";
        /// <summary>
        /// Its value "daguodi" is the same string as SHOWHANDDAGUODI, so any comparison by value
        /// treats the two constants as one.
        /// </summary>
        public const string JINHUABARDAGUODI = "daguodi";

        public const string RECOVERYGAME = "recoverygame";
        public const string EMPTYTABLE = "emptytable";
        public const string TAKEINCALLBACK = "takeincallback";
        /// <summary>
        /// The value is "newwork", which differs from the constant name; matches must use the value
        /// as written.
        /// </summary>
        public const string NETWORK = "newwork";
        public const string NETDELAYNOTIFY = "netdelaynotify";
        public const string RECONNECTBACK = "reconnectbackcall";
        public const string LUCKBOXCALLBACK = "luckboxcallback";
        public const string LUCKBOXCRABCALLBACK = "luckboxcrabcallback";
        public const string INTERSTINGTRANSLATE = "interstingtranslate";
        public const string INTERESTINGPLAY = "interestingplay";
        public const string DISCONNECT = "disconnect";
        public const string GAMEINGBACKLOGIN = "gameingbacklogin";
        public const string EXITGAMETABLE = "exitgametable";
        /// <summary>
        /// DEALHCOMMANDS uses spaces, while the DEAL_I, DEAL_Y and DEAL_P values use underscores,
        /// and DEAL_P's value keeps an uppercase P.
        /// </summary>
        public const string DEALHCOMMANDS = "deal h commands";
        public const string DEAL_I_COMMANDS = "deal_i_commands";
        public const string DEAL_Y_COMMANDS = "deal_y_commands";
        public const string DEAL_P_COMMANDS = "deal_P_commands";
        /// <summary>
        /// The value ends in "ioner", which is longer than the name's "IONE".
        /// </summary>
        public const string DEALJZDNUMBERIONE = "dealjzdnumberioner";
        public const string DEALCOMMANDSATY = "dealcommandsaty";
        public const string DEALCOMMANDSATH = "dealcommandsath";
        public const string DEALCOMMANDSATK = "dealcommandsatk";
        public const string SHOWHANDGAMECONTINUE = "showhandgamecontinue";
        /// <summary>
        /// Equal to JINHUABARDAGUODI's value.
        /// </summary>
        public const string SHOWHANDDAGUODI = "daguodi";
        public const string DESTORYGAMERERERESOURCE = "destorygamereresource";
        /// <summary>
        /// The value is spelled "coplete", and code compares against that exact text.
        /// </summary>
        public const string RESOURCELOADCOMPLETE = "resourceloadcoplete";
        public const string STOPINPUTMNG = "stopinputmng";

        public const string USERRECALL = "userrecall";

        /// <summary>
        /// TOPPRICEMATCH has no spaces, while the two values after it do.
        /// </summary>
        public const string TOPPRICEMATCH = "toppricematch";
        public const string TOPPRICEMATCHGIVEUPMASK = "top price match giveup mask";
        public const string UPDATE_CHAMPIONSHIP_STATE = "update championship state";

        public const string SAVEPICTURETODESKTOP = "save picture to desktop";
        public const string SAVEPICTURETOCLIPBOARD = "save picture to clipboard";
        public const string STARTUPDATEGAMEASSETS = "startupdategameassets";
        public const string SHOWSHAREGETAWARD = "show share get award";
        public const string SHAREREQUESTAWARD = "share request award";
        public const string OPENCHECKCHALLENGTASK = "opencheckchallengtask";
        public const string OPENMONTHCARD = "openmonthcard";
        public const string ZHANGMAOALERT = "zhang mao alert";

        public const string FASTJOINFRIENDTABLE = "fastjoinfriendtable";


        /// <summary>
        /// Chat values are single lowercase words; DISCONNECTCHATSERVER's value ends in "cmd"
        /// though its name does not.
        /// </summary>
        public const string CHATRECORD = "chatrecord";
        public const string CONNECTCHATSERVER = "connectchatserver";
        public const string DISCONNECTCHATSERVER = "disconnectchatservercmd";
        public const string JOINCHATROOM = "joinchatroom";
        public const string LEAVECHATROOM = "leavechatroom";
        public const string PLAYCHATCONTENT = "playchatcontent";
        public const string UPDATECHATVOL = "updatechatvol";
        public const string SETCHATVOICEENABLECMD = "setchatvoiceenablecmd";


        /// <summary>
        /// Update and friend-table values return to space-separated words.
        /// </summary>
        public const string INCREMENTALLY_UPDATE = "incrementally update";
        public const string INSTALL_UPDATE_APK = "install update apk";
        public const string MERGE_UPDATE_APK = "merge update apk";
        public const string GIVEUP_FRIENDTABLE = "give up friend table";
        public const string READY_FRIENDTABLE = "ready friend table";

        public const string HHDZBARCONTINUEGAME = "hhdz continue game";
        public const string GIVEUPTIP = "give up tip show state";
        public const string DEAL_U_COMMANDS = "deal_u_commands";
        public const string LOGINFRIENDHALL = "login friendhall";
        public const string GETFRIENDROOMINFO = "getfriendroominfo";

        public const string STOPPLAYBACKAUTOPLAY = "stop playback auto play";

        /// <summary>
        /// The three clipboard values differ only in their first word, so each must be matched
        /// whole.
        /// </summary>
        public const string CHECKSYSTEMCLIPBOARD = "check system clipboard";
        public const string STARTGETSYSTEMCLIPBOARD = "start get system clipboard";
        public const string CLEANSYSTEMCLIPBOARD = "clean system clipboard";
        public const string FASTSTARTPLAYBACK = "fast start playback";
        public const string FRIENDTABLESERVERTRYAGAIN = "friend table server try again";

        public const string STARTBYOTHERAPPCMD = "startbyotherappcmd";


        /// <summary>
        /// The last three values are unspaced lowercase words.
        /// </summary>
        public const string OPENFRIENDCLUB = "openfriendclub";
        public const string RECONNECTFRIENDHALL = "reconnectfriendhall";
        public const string ONUSERREADYINFRIENDTABLE = "onuserreadyinfriendtable";
    }

}
