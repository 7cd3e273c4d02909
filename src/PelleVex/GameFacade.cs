/*
 * Builds the game's single PureMVC facade and wires the whole program to it. A static constructor
 * creates the one GameFacade, and the PureMVC base construction runs the three Initialize
 * overrides. Those overrides register the proxies that hold data and services, map notification
 * name strings to command types, and register the mediators that drive the screens. Once that
 * wiring exists, Startup prepares input, screen orientation and two subsystems, then sends the
 * "startup" notification, which the controller routes to the command type registered under that
 * name. Other code reaches the same facade through Instance to send notifications or retrieve
 * proxies and mediators by name.
 */
using ZenvaNo;
using VelneRel;
using VeltaVia;
using CalneLor;
using Common;
using RenvoVio.GameHall;
using PureMVC.Patterns;

namespace PelleVex
{
    /// <summary>
    /// Subclass of the PureMVC Facade, whose static m_instance field holds the shared facade. It
    /// fills the model, controller and view registries and adds Startup as the game's entry into
    /// the framework.
    /// </summary>
    public class GameFacade : Facade
    {
        /// <summary>
        /// C# runs a static constructor once, before the first instance is created or any static
        /// member is referenced. So m_instance already holds a GameFacade whenever Instance is read
        /// through this class.
        /// </summary>
        static GameFacade()
        {
            // Constructing the facade here runs the base construction, so every proxy, command
            // mapping and mediator below is registered during type initialization. An exception
            // thrown by any of those constructors would surface as a TypeInitializationException
            // on the first use of GameFacade, and the type would stay unusable for the rest of the
            // process.
            m_instance = new GameFacade();
        }

        /// <summary>
        /// 创建Facade
        /// </summary>
        public GameFacade() : base()
        {
        }

        /// <summary>
        /// The new modifier hides the base Instance so callers get a GameFacade without casting.
        /// The cast below throws InvalidCastException if m_instance ever held a facade of another
        /// type.
        /// </summary>
        public static new GameFacade Instance {
            get {
                return (GameFacade)m_instance;
            }
        }

        /// <summary>
        /// PureMVC.Interfaces.IFacade.RegisterProxy(PureMVC.Interfaces.IProxy)。
        ///子类重写该方法用于初始化model，例如注册proxy并且可能会查询数据库等。。
        ///调用该方法之前，Controller和View都已经初始化
        /// </summary>
        protected override void InitializeModel()
        {
            // The base call sets up the model registry that RegisterProxy stores into, so it has
            // to stay ahead of every registration in this method.
            base.InitializeModel();
            // PureMVC keys each proxy by its proxy name, and registering a second proxy under a
            // name already in use replaces the first, so each class in this list must report a
            // distinct name. Each proxy's OnRegister runs as it is registered, in this order. A
            // proxy that retrieves another one from its OnRegister therefore only finds proxies
            // registered above it.
            RegisterProxy(new GAGameProxy());
            RegisterProxy(new HttpProxy());
            RegisterProxy(new PlayerProxy());
            RegisterProxy(new GABackPackProxy());
            RegisterProxy(new GASafeBoxProxy());
            RegisterProxy(new AccountProxy());
            RegisterProxy(new GAStoreProxy());
            RegisterProxy(new AddressProxy());
            RegisterProxy(new ShopLandMarkProxy());
            RegisterProxy(new GAQAProxy());
            RegisterProxy(new GAMsgProxy());
            RegisterProxy(new GAAlertProxy());
            RegisterProxy(new GAMallProxy());
            RegisterProxy(new GALogProxy());
            RegisterProxy(new GABankerProxy());
            RegisterProxy(new GARoomProxy());
            RegisterProxy(new GAHeadPortraitProxy());
            RegisterProxy(new GAActionScriptProxy());
            RegisterProxy(new GAInterestingProxy());
            RegisterProxy(new GATicketsProxy());
            RegisterProxy(new GATaskProxy());
            RegisterProxy(new GAFlickingProxy());
            RegisterProxy(new GAChangeNameProxy());
            RegisterProxy(new GAChangePasswordproxy());
            RegisterProxy(new GALuckBoxProxy());
            RegisterProxy(new GAAwardProxy());
            RegisterProxy(new GAWheelToSignUpProxy());
            RegisterProxy(new GAShareProxy());
            RegisterProxy(new GADdzDeskProxy());
            RegisterProxy(new GAJzdDeskProxy());
            RegisterProxy(new UserRecallProxy());
            RegisterProxy(new TopPriceMatchProxy());
            // Login data is registered late in the list. Proxies above it must not depend on
            // retrieving it while they are being registered, though commands and mediators run
            // later can rely on every proxy in this method being present.
            RegisterProxy(new GALoginProxy());
            RegisterProxy(new GAChallengTaskProxy());
            RegisterProxy(new GAMonthCardProxy());
            RegisterProxy(new GAChatproxy());
            RegisterProxy(new GAAnimalRunProxy());
            RegisterProxy(new GAIncrementallyUpdateProxy());
            RegisterProxy(new GPS_proxy());
            RegisterProxy(new PlayBackProxy());
        }

        /// <summary>
        /// PureMVC.Interfaces.IFacade.RegisterCommand(System.String,System.Type)。
        /// PureMVC.Interfaces.IFacade.RegisterCommand(System.String,System.Func{PureMVC.Interfaces.INotification,PureMVC.Interfaces.IAsyncCommand})。
        /// 子类重写该方法用于初始化controller
        /// 以key-value的形式进行RegisterCommand
        /// key:通知名
        /// value:类型,type,一个生成command的lamda函数
        /// </summary>
        protected override void InitializeController()
        {
            // The base call prepares the controller that the RegisterCommand calls store their
            // mappings in, so it must run first.
            base.InitializeController();
            // Each mapping stores a command type against a notification name. When
            // SendNotification is called with that exact name, the controller creates a fresh
            // instance of the type and calls Execute with the notification, so commands keep no
            // state between runs. Startup sends this first name, which makes StartupCommand the
            // first command executed.
            this.RegisterCommand("startup", typeof(StartupCommand));
            this.RegisterCommand("check version", typeof(CheckVersionCmd));
            this.RegisterCommand("load assets", typeof(GALoadAssetsCmd));
            // Several login routes get separate names and separate command types. A sender picks
            // the route by choosing which of these strings to send, and nothing here makes one
            // route fall back to another.
            this.RegisterCommand("login", typeof(GALoginCmd));
            this.RegisterCommand("gameconfig", typeof(GAGameConfigCmd));
            this.RegisterCommand("save player information", typeof(GASavePlayerInfoCmd));
            this.RegisterCommand("elteno login", typeof(GAElteNoLoginCmd));
            this.RegisterCommand("qq login auth", typeof(GAQQLoginCmd));
            this.RegisterCommand("use tecent qq to login", typeof(GAUseTecentQQToLoginCmd));
            this.RegisterCommand("wechatlogin", typeof(GAOpenWxLoginCmd));
            this.RegisterCommand("openwechatauth", typeof(GAOpenWechatAuthCmd));
            this.RegisterCommand("open get password", typeof(GAOpenGetPasswordCmd));
            this.RegisterCommand("get password code", typeof(GAGetPasswordCodeCmd));
            this.RegisterCommand("get password", typeof(GAGetPasswordCmd));
            this.RegisterCommand("confirm code", typeof(GAConfirmCodeCmd));
            this.RegisterCommand("enter lobby", typeof(GAEnterLobbyCmd));
            // Keys are compared as exact strings, so spacing, underscores and letter case all
            // matter. This key, with its underscore, would not be matched by "open log", and the
            // same holds for every mixed-style name in this method.
            this.RegisterCommand("open_log", typeof(GAOpenLogCmd));
            this.RegisterCommand("open msg", typeof(GAOpenMsgCmd));
            this.RegisterCommand("open help", typeof(GAOpenHelpCmd));
            this.RegisterCommand("open bug", typeof(GAOpenBugCmd));
            this.RegisterCommand("open gift", typeof(GAOpenGiftCmd));
            this.RegisterCommand("open recharge", typeof(GAOpenRechargeCmd));
            this.RegisterCommand("open setting", typeof(GAOpenSettingCmd));
            this.RegisterCommand("add gold", typeof(GABuyGoldCmd));
            this.RegisterCommand("task help", typeof(GATaskHelpCmd));
            this.RegisterCommand("quick start", typeof(GAQuickStartCmd));
            this.RegisterCommand("open bag", typeof(GAOpenBagCmd));
            this.RegisterCommand("open store", typeof(GAOpenStoreCmd));
            this.RegisterCommand("open task", typeof(GAOpenTaskCmd));
            this.RegisterCommand("open ticket", typeof(GAOpenTicketCmd));
            this.RegisterCommand("open user info", typeof(GAOpenUserInfoCmd));
            this.RegisterCommand("open set voice", typeof(GAOpenSetVoiceCmd));
            this.RegisterCommand("leave lobby", typeof(GALeaveLobbyCmd));
            this.RegisterCommand("open change password", typeof(GAOpenChangePassworCmd));
            this.RegisterCommand("change password", typeof(GAChangePasswordCmd));
            this.RegisterCommand("open set city", typeof(GAOpenSetAddressCmd));
            this.RegisterCommand("open id verification", typeof(GAOpenIDVerificationCmd));
            this.RegisterCommand("confirm id", typeof(GAConfirmIDCmd));
            this.RegisterCommand("open change name", typeof(GAOpenChangeNameCmd));
            this.RegisterCommand("change name", typeof(GAChangeNameCmd));
            this.RegisterCommand("send binding code", typeof(GASendBindingCodeCmd));
            this.RegisterCommand("binding num", typeof(GABindingNumCmd));
            this.RegisterCommand("send unbinding code", typeof(GASendUnbindingCodeCmd));
            this.RegisterCommand("unbinding num", typeof(GAUnBindingNumCmd));
            this.RegisterCommand("set address", typeof(GASetAddressCmd));
            // Unlike most keys, this one starts with a capital letter, and a sender must match
            // that case exactly for GAGetTherewardsCmd to run.
            this.RegisterCommand("Get the rewards", typeof(GAGetTherewardsCmd));
            this.RegisterCommand("open vip", typeof(GAOpenVIPCmd));
            this.RegisterCommand("update role info", typeof(GAUpdateRoleInfoCmd));
            // The alert and tween alert names map to two different command types. Sending one
            // never triggers the other, even though both deal with lobby messages.
            this.RegisterCommand("deal lobby messagebox", typeof(GAAlertCmd));
            this.RegisterCommand("deal auto tween alert", typeof(GAAlertTweenCmd));
            //lobby end

            //接收对局相关命令
            this.RegisterCommand("enter game", typeof(GAEnterGameCmd));
            // This waiting name is separate from "quick start", registered earlier. Sending "quick
            // start" runs only GAQuickStartCmd and does not by itself run GAStartWaitingCmd.
            this.RegisterCommand("quick start waiting", typeof(GAStartWaitingCmd));
            this.RegisterCommand("play card", typeof(GAPlayCardCmd));
            this.RegisterCommand("get card", typeof(GAGetCardCmd));
            this.RegisterCommand("card event", typeof(GACardEventCmd));
            this.RegisterCommand("help ting", typeof(GAHelpTingMsgCmd));
            this.RegisterCommand("update card", typeof(GAUpdateCardCmd));
            this.RegisterCommand("show hu", typeof(GAHuPaiCmd));
            this.RegisterCommand("show score", typeof(GAShowScoreCmd));
            this.RegisterCommand("select game", typeof(GASelectGameCmd));
            this.RegisterCommand("init scene", typeof(GAInitSceneCmd));
            this.RegisterCommand("open funny view", typeof(GAOpenFunnyCmd));
            this.RegisterCommand("continue", typeof(GAContinueCmd));
            this.RegisterCommand("restitution", typeof(GARestitutionCmd));
            this.RegisterCommand("back lobby", typeof(GABackLobbyCmd));
            this.RegisterCommand("auto play state", typeof(GAAutoPlayStateCmd));
            this.RegisterCommand("game end", typeof(GAGameEndCmd));
            this.RegisterCommand("exit wheel sign up", typeof(GAExitWheelSignUpCmd));
            this.RegisterCommand("deal cards", typeof(GADealCardsCmd));
            // This key also starts with a capital letter, so it has to be sent with the same
            // spelling and case.
            this.RegisterCommand("InitWheelData", typeof(GAInitWheelDataCmd));
            this.RegisterCommand("exit match wait", typeof(GAExitMatchCmd));
            // A disconnect runs through this command only if some code sends this exact name. The
            // mapping on its own does not watch the network.
            this.RegisterCommand("disconnect", typeof(GADisconnectCmd));
            this.RegisterCommand("start give cards", typeof(GAStartEffectFinishCmd));
            this.RegisterCommand("update play time", typeof(GAUpdatePlayTimeCmd));
            this.RegisterCommand("getandroidbattery", typeof(GAGetbatterycmd));
            this.RegisterCommand("in app phurchase", typeof(GAInAppPhurchaseCmd));
            this.RegisterCommand("in app baba", typeof(GAInAppBaBaCmd));
            // The command type is qualified with the Mahjong namespace. Moving or renaming that
            // namespace means updating this entry as well as the using directives at the top of
            // the file.
            this.RegisterCommand("start match singup", typeof(Mahjong.GAMatchSignUpCmd));
            this.RegisterCommand("players join game", typeof(GAPlayersJoinGameCmd));
            this.RegisterCommand("close all ui except lobby", typeof(GAHideAllUiCmd));
            this.RegisterCommand("exit application", typeof(GAExitGameCmd));
            this.RegisterCommand("open android scaner", typeof(GAOpenScanerCmd));
            this.RegisterCommand("open photo", typeof(GAOpenPhotoCmd));
            this.RegisterCommand("call Phone num", typeof(GACallPhoneCmd));
            this.RegisterCommand("set opensdk loding", typeof(GASetOpenSdkLodingCmd));
            this.RegisterCommand("oper network delay", typeof(GANetWorkDelayCmd));
            this.RegisterCommand("openrelogin", typeof(GAOpenReLoginCmd));
            this.RegisterCommand("open wechat share", typeof(GAOpenWxShareCmd));
            this.RegisterCommand("open wechat share to friend", typeof(GAOpenWxShareToFriend));
            this.RegisterCommand("fast_login", typeof(GAFastLoginCmd));
            this.RegisterCommand("open wechat share result", typeof(GAOpenWxShareResultCmd));
            this.RegisterCommand("opensaveimagetogallery", typeof(GAOpenSaveImageToGalleryCmd));
            this.RegisterCommand("openluckybox", typeof(GALuckBoxCmd));
            this.RegisterCommand("openczqe", typeof(GAOpenQeCzCmd));
            this.RegisterCommand("openupmppay", typeof(GAOpenUpmpPayCmd));
            this.RegisterCommand("openczbaba", typeof(GAOpenCzBabaCmd));
            this.RegisterCommand("opengetaward", typeof(GAOpenAwardCmd));
            this.RegisterCommand("openphonebillmatch", typeof(GAOpenPhoneBillmatchCmd));
            this.RegisterCommand("opensharecodetocircle", typeof(GAOpenShareCodeToCircle));
            this.RegisterCommand("opensharecodetofriend", typeof(GAOpenShareCodeToFriendCmd));
            this.RegisterCommand("open send sms to friends", typeof(GAOpenSendSmsToFriends));
            // This entry names the RentaVelBar type explicitly.
            this.RegisterCommand("daguodi", typeof(RentaVelBar.GARentaVelBarDaGuoDiCmd));
            // The name string and the command class differ in wording here. Searches for the
            // notification should use the string, and searches for the behaviour should use the
            // type.
            this.RegisterCommand("recoverygame", typeof(GARecoveryGameCmd));
            this.RegisterCommand("emptytable", typeof(GAEmptyTableCmd));
            this.RegisterCommand("takeincallback", typeof(GAGameTakeInCmd));
            this.RegisterCommand("newwork", typeof(GANetWorkCmd));
            this.RegisterCommand("netdelaynotify", typeof(GANetDelayNotifyCmd));
            this.RegisterCommand("reconnectbackcall", typeof(GAReconnectBackCmd));
            this.RegisterCommand("luckboxcallback", typeof(GALuckBoxCallBackCmd));
            this.RegisterCommand("luckboxcrabcallback", typeof(GALuckBoxCrabCallBackCmd));
            this.RegisterCommand("interstingtranslate", typeof(GAInterestingTranslateCmd));
            this.RegisterCommand("interestingplay", typeof(GAInterestingCmd));
            this.RegisterCommand("gameingbacklogin", typeof(GABackLoginCmd));
            this.RegisterCommand("exitgametable", typeof(GAExitGameTableCmd));
            // The single-letter command groups are registered under differently styled keys, some
            // with spaces, some with underscores and some run together. "deal h commands" and
            // "dealcommandsath" map to two different types, so each sender must use the key for
            // the command it needs.
            this.RegisterCommand("deal h commands", typeof(GADealHCommands));
            this.RegisterCommand("deal_i_commands", typeof(GADealICommands));
            this.RegisterCommand("deal_y_commands", typeof(DealYCommands));
            this.RegisterCommand("deal_P_commands", typeof(GADealPCommands));
            this.RegisterCommand("dealcommandsaty", typeof(GADealCommandsAtYCmd));
            this.RegisterCommand("dealcommandsath", typeof(GADealCommandsAtHCmd));
            this.RegisterCommand("dealcommandsatk", typeof(GADealCommandAtKCmd));
            this.RegisterCommand("dealjzdnumberioner", typeof(GAJzdNumberOneCmd));
            // Both of these keys must be sent with exactly the spelling shown. Correcting the
            // spelling here without changing every sender would leave those notifications with no
            // command.
            this.RegisterCommand("destorygamereresource", typeof(GADestoryGameResourceCmd));
            this.RegisterCommand("resourceloadcoplete", typeof(GAResourceLoadCompleteCmd));
            this.RegisterCommand("userrecall", typeof(GAUserRecallCmd));
            this.RegisterCommand("toppricematch", typeof(GATopPriceMatchCmd));
            this.RegisterCommand("update championship state", typeof(GAUpdateMatchStateCmd));
            this.RegisterCommand("top price match giveup mask", typeof(GATopPriceMatchGiveUpMaskCmd));
            this.RegisterCommand("save picture to desktop", typeof(GASavePictureToDesktopCmd));
            this.RegisterCommand("save picture to clipboard", typeof(GASavePictureToClipboardCmd));
            this.RegisterCommand("startupdategameassets", typeof(GAUpdateGameAssetCmd));
            this.RegisterCommand("show share get award", typeof(GAShareGetAwardCmd));
            this.RegisterCommand("share request award", typeof(GAShareRequestGetAwardCmd));
            this.RegisterCommand("opencheckchallengtask", typeof(GAOpenCheckChallengTaskCmd));
            this.RegisterCommand("openmonthcard", typeof(GAOpenMonthCardCmd));
            this.RegisterCommand("zhang mao alert", typeof(GAZhangMaoCmd));
            this.RegisterCommand("fastjoinfriendtable", typeof(GAFastJoinFriendTableCmd));
            // Connecting and disconnecting the chat server go through two separate commands.
            // Sending one name never runs the other's command.
            this.RegisterCommand("connectchatserver", typeof(GAConnectChatServerCmd));
            this.RegisterCommand("disconnectchatservercmd", typeof(GADisConnectChatServerCmd));
            this.RegisterCommand("chatrecord", typeof(GACharRecordCmd));
            this.RegisterCommand("joinchatroom", typeof(GAJoinChatRoomCmd));
            this.RegisterCommand("leavechatroom", typeof(GALeaveChatRoomCmd));
            this.RegisterCommand("playchatcontent", typeof(GAPlayChatContentCmd));
            this.RegisterCommand("updatechatvol", typeof(GAUpdateChatVolCmd));
            this.RegisterCommand("setchatvoiceenablecmd", typeof(GASetChatVoiceEnable));
            // The update flow is split across three names. A sender has to send each step's name
            // for that step's command to run.
            this.RegisterCommand("incrementally update", typeof(GAIncrementallyUpdateCommand));
            this.RegisterCommand("install update apk", typeof(GAInstallUpdateApkCommand));
            this.RegisterCommand("merge update apk", typeof(GAMergeUpdateApkCommand));

            // In PureMVC, registering a command under a name already mapped replaces the earlier
            // type. A duplicate key added anywhere in this method would therefore override the
            // first mapping without any error.
            this.RegisterCommand("give up friend table", typeof(GAGiveUpFriendTableCmd));
            this.RegisterCommand("ready friend table", typeof(GAFriendReadyCmd));
            this.RegisterCommand("exit game delay", typeof(GAExitGameDelayCmd));


            // The tip name, the friend hall login and the friend room lookup are each mapped here.
            // Their commands run only when those exact names are sent.
            this.RegisterCommand("give up tip show state", typeof(GAGiveUpTipCmd));
            this.RegisterCommand("login friendhall", typeof(GALoginFriendHallCmd));
            this.RegisterCommand("getfriendroominfo", typeof(GAGetFriendRoomInfoCmd));
            this.RegisterCommand("deal_u_commands", typeof(GADealUCommand));
            //回放
            this.RegisterCommand("stop playback auto play", typeof(GAStopPlaybackAutoCmd));

            // The clipboard names map to separate commands for checking, starting to read and
            // cleaning the system clipboard. Each runs only when its own name is sent.
            this.RegisterCommand("check system clipboard", typeof(GACheckSystemClipboardCmd));
            this.RegisterCommand("start get system clipboard", typeof(GAtartGetSystemClipboardCmd));
            this.RegisterCommand("open wechat share with text", typeof(GAShareTextToWXCmd));
            this.RegisterCommand("fast start playback", typeof(GAFastStartPlayBackCmd));
            this.RegisterCommand("clean system clipboard", typeof(GACleanClipboardCmd));
            this.RegisterCommand("startbyotherappcmd", typeof(GAStartByOtherAppCmd));
            this.RegisterCommand("openfriendclub",typeof(GAOpenFriendClubCmd));

            // These are the last mappings. Any notification sent under a name not listed in this
            // method reaches only the mediators interested in it and runs no command.
            this.RegisterCommand("reconnectfriendhall",typeof(GAReconnectFriendHallCmd));
            this.RegisterCommand("onuserreadyinfriendtable",typeof(GAUserReadyInFriendTableCmd));
        }

        /// <summary>
        /// 用于初始化View IFacade#RegisterMediator:注册并绑定mediator
        /// </summary>
        protected override void InitializeView()
        {
            // The base call prepares the view, which holds the mediator registry and the observer
            // lists used to deliver notifications. It must run before any RegisterMediator.
            base.InitializeView();
            // Registering a mediator subscribes it to the notification names it lists as interests
            // and then calls its OnRegister. In PureMVC, a mediator whose name is already
            // registered is ignored, so each mediator here needs a distinct name. Because all of
            // this happens during construction, every mediator is already subscribed when Startup
            // sends "startup".
            RegisterMediator(new GALoginMediator());
            RegisterMediator(new GALoadingMediator());
            RegisterMediator(new GALobbyMediator());
            RegisterMediator(new GAQAMediator());
            RegisterMediator(new GAAlertMediator());
            RegisterMediator(new GAMsgMediator());
            RegisterMediator(new GAUserInfoMediator());
            RegisterMediator(new GAChangePasswordMediator());
            RegisterMediator(new GASetVoiceMediator());
            RegisterMediator(new GABackPackMediator());
            RegisterMediator(new GASafeBoxMediator());
            RegisterMediator(new GAIDVerificationMediator());
            RegisterMediator(new GAStoreMediator());
            RegisterMediator(new GAGetPasswordMediator());
            RegisterMediator(new GAChangeNameMediator());
            RegisterMediator(new GABindingNumMediator());
            RegisterMediator(new GAMallMediator());
            RegisterMediator(new GASetAddressMediator());
            RegisterMediator(new GAInterestingMediator());
            RegisterMediator(new GABubbleMediator());
            // Mediators are registered in list order. A mediator that retrieves another from its
            // OnRegister finds only those registered above it, while notifications sent later
            // reach all of them.
            RegisterMediator(new GAPlayerCardMediator());
            RegisterMediator(new GARoomMediator());
            RegisterMediator(new GALogMediator());
            RegisterMediator(new GAHeadPortraitMediator());
            RegisterMediator(new GATicketsMediator());
            RegisterMediator(new GATaskMediator());
            RegisterMediator(new GAFlickingMediator());
            RegisterMediator(new GALuckBoxMediator());
            RegisterMediator(new GAAwardMediator());
            RegisterMediator(new GAWheelToSignUpMediator());
            RegisterMediator(new GARecordMediator());
            RegisterMediator(new GAJzdDeskMediator());
            RegisterMediator(new GAJzdMenuMediator());
            RegisterMediator(new GAJzdPokerMediator());
            RegisterMediator(new GAJzdSettlementMediator());
            RegisterMediator(new GAJzdHandPokerMediator());
            RegisterMediator(new GAJzdFriendTableMediator());
            RegisterMediator(new GAUserRecallMediator());
            RegisterMediator(new GATopPriceMatchMediator());
            RegisterMediator(new GAChampinShipRankingMediator());
            RegisterMediator(new GAWindowframeMediator());
            RegisterMediator(new GALuckyCardMediator());
            RegisterMediator(new GAChampionshipMediator());
            RegisterMediator(new GAChallengTaskMediator());
            RegisterMediator(new GAMonthCardMediator());
            RegisterMediator(new GAAnimalrunMediator());
            RegisterMediator(new ChatMediator());
            RegisterMediator(new GAVipMediator());
            RegisterMediator(new GAPackageGiftMediator());
            RegisterMediator(new GAChoosePayTypeMediator());
            RegisterMediator(new GAAgentCodeMediator());
            // Poker and mahjong playback each have their own mediator. Each must report a distinct
            // mediator name, or the later registration would be ignored.
            RegisterMediator(new PokerPlayBackMediator());
            RegisterMediator(new MahjongPlayBackMediator());
            RegisterMediator(new GPSMediator());
            RegisterMediator(new GAShareMediator());
            RegisterMediator(new FriendClubMediator());
            RegisterMediator(new GAHelpMediator());
            RegisterMediator(new GAHelpMainMediator());
            RegisterMediator(new GAHelpPaiXingYSMediator());
            RegisterMediator(new GAHelpPaiXingMCMediator());
            // This is the last mediator. From here on, notifications sent through the facade reach
            // every mediator registered in this method that lists their name as an interest.
            RegisterMediator(new GAHelpPaiXingTDHMediator());
        }

        /// <summary>
        /// 游戏架构开始的接口方法
        /// 游戏启动
        /// 游戏入口类调用2
        /// </summary>
        public void Startup()
        {
            // The preparation calls run one after another before the notification is sent.
            // StartupCommand, and anything it triggers, therefore begins with input stopped, the
            // screen set to landscape and both subsystems initialized.
            InputMng.instance.Stop();
            Main.instance.SetSceenLandscape();
            // With multi-touch disabled, Unity reports only one touch, so input handling sees at
            // most one finger at a time.
            UnityEngine.Input.multiTouchEnabled = false;
            GAEntry.instance.Func_Init();
            XDataMessage.InitStart();
            // This name reaches StartupCommand through the mapping made in InitializeController.
            // It also reaches any mediator that lists it as an interest. Calling Startup again
            // would send the notification again and run a new StartupCommand instance.
            SendNotification("startup");
        }

        /// <summary>
        /// 游戏结束后的清理函数
        /// </summary>
        public void End()
        {
        }
    }
}
