/*
 * Connects the room screen (GARoomView) to the PureMVC notification bus and to the room, share and
 * friend-room services. Func_Init builds the view from the room UI asset and subscribes about
 * twenty view events. The handlers mostly forward to GARoomProxy, GAShareProxy, FrdCenterClient or
 * to notifications for other mediators. OnRemove detaches the same set. HandleNotification is the
 * inbound path: it drops most names while the view root is inactive, queues everything while the
 * inherited waiting flag is set, and otherwise dispatches by name to view calls. Static fields on
 * GARoomProxy and GAWheelToSignUpProxy carry data shared with other mediators.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using PureMVC.Interfaces;
using UnityEngine;
using XLua;
using RenvoVio;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;

namespace PelleVex
{
    public class GARoomMediator : GAMediatorBase
    {
        /// <summary>
        /// Hides the base NAME. Every notification constant below is this prefix plus a suffix, so
        /// SHOW is the string "RoomMediatorshow". The strings sent to other mediators in this file
        /// follow the same prefix-plus-suffix pattern.
        /// </summary>
        public new const string NAME = "RoomMediator";

        /// <summary>
        /// Handled by calling Func_Init, which builds and shows a fresh view.
        /// </summary>
        public const string LOAD = NAME + "load";

        /// <summary>
        /// SHOW and SHOWFRIEND are two of the five names that pass the inactive-root gate, and both
        /// also build the view while the mediator is waiting.
        /// </summary>
        public const string SHOW = NAME + "show";
        public const string SHOWFRIEND = NAME + "show friend";
        public const string CLOSE = NAME + "close";
        public const string DESTROY = NAME + "Destroy";
        public const string HIDE = NAME + "Hide";
        public const string HIDEUI = NAME + "hide ui";

        public const string INITROOMDATA = NAME + "InitRoomData";

        public const string INITNORMALROOMDATA = NAME + "InitNormalRoomData";
        /// <summary>
        /// The body must be a semicolon-separated string with at least two parts. Only the second
        /// part is read, and it is used as the game id.
        /// </summary>
        public const string INITWHEELROOMDATA = NAME + "InitWheelRoomData";



        public const string INITROOMTYPE = NAME + "InitRoomtype";
        public const string GETROOMTYPELIST = NAME + "GetRoomTypeList";

        /// <summary>
        /// The body must hold at least two semicolon-separated parts, and the first must parse as
        /// an int.
        /// </summary>
        public const string ENTERROOM = NAME + "EnterRoom";

        public const string INVITATIONPASTE = NAME + "Invitation_Paste";

        public const string SETROOMID = NAME + "setroomid";

        public const string REFRESHGAMEROOMLIST = NAME + "Refresh_GameRoomList";
        public const string REFRESHGAMEWHELLLIST = NAME + "Refresh_GameWhellList";

        public const string QUICKSTART = NAME + "quick start";

        public const string CLOSEWINDOWS = NAME + "closewindows";

        public const string ACTIVE = NAME + "Active";
        /// <summary>
        /// Shadows the base event, and subscribers attach to this one. It is raised from
        /// Func_LoadFinish before the base handling runs.
        /// </summary>
        public new event Action loadFinish;
        public const string FRIENDTABLESVRINFO = NAME + "FriendTableSvrInfo";
        public const string CREATFRIENDRECORDLIST = NAME + "CreatFriendRecordLits";
        public const string SENDFRIENDTABLEINFO = NAME + "SendFriendTableInfo";
        public const string INITFRIENDRECORD = NAME + "InitFriendRecord";
        public const string UPDATEFRIENDPAGEDIAMONDS = NAME + "updatefriendpagediamonds";
        public const string SELECTGAMECALLBACK = NAME + "selectgamecallback";

        public const string LOGINFRIENDHALLOK = NAME + "loginfriendhallok";
        public const string SHOWFRIENDROOMUSERS = NAME + "showfriendroomusers";
        public const string SHOWFRIENDROOMSCORE = NAME + "showfriendroomscore";
        public const string SHOWCONNECTFRIENDHALLFAIL = NAME + "showconnectfriendhallfail";
        public const string REFRESHFRIENDTABLELIST = NAME + "refresh friend table list";
        public const string UPDATEWECHATINFO = NAME + "updatewechatinfo";
        public const string UPDATEBIGVERSIONNEEDDELETESAVE = NAME + "update big version need delete save";
        public const string SHAREROOMIDTOWXWITHWEBPAGE = NAME + "share roomid to wx with web page";
        public const string CLOSECREATEANDJOINFRIENDTABLEUI = NAME + "CloseCreateAndJoinFriendTableUI";
        public const string SENDPUPMSGCOUNT = NAME + "send pup msg count";
        public const string REFRESHMSGTIP = NAME + "refresh msg tip";
        public const string REFRESHCLUBDATA = NAME + "refresh club data";

        public const string SETFRIENDPANELSTATE = NAME + "set friend panel state";

        public const string SETFASTCHACCOUNT = NAME + "setfastchaccount";

        public const string CHECKREDDIAMOND = NAME + "checkreddiamond";
        public const string UPDATASHAREAWARDBTN = NAME + "updatashareawardbtn";
        /// <summary>
        /// Holds the last RoomProxy lookup. Every handler re-fetches it from the facade before use,
        /// so no handler depends on an earlier one having set it.
        /// </summary>
        private GARoomProxy _roomproxyVar;

        /// <summary>
        /// Registers under NAME, the same prefix used to build every notification name this
        /// mediator listens for.
        /// </summary>
        public GARoomMediator() : base(NAME)
        {
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }


        /// <summary>
        /// Creates a new GARoomView from the room UI asset on every call, replacing ViewComponent.
        /// Event handlers stay attached to any earlier view object, and OnRemove only detaches from
        /// the current one. loadFinish is subscribed before Func_Show, so a completion raised
        /// during Func_Show still reaches Func_LoadFinish.
        /// </summary>
        public override void Func_Init()
        {
            ViewComponent = new GARoomView(GAAssetsManager.Instance.GetUIAsset(GAUILib.RoomType));
            this.ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.Func_Show();

            ViewComponent.enterroomVar += Func_EnterRoomEvent;
            ViewComponent.backoffmainpanelVar += Func_BackOffMainPanel;
            ViewComponent.roomtypeselectVar += Func_RoomTypeSelectBtnEvent;

            ViewComponent.showregistrationPanelVar += Func_ShowRegistration;
            ViewComponent.invitationsubmiteventVar += Func_InvitationSubmit;
            ViewComponent.showtask_and_ticketsVar += Func_ShowTask_And_Tickets;
            ViewComponent.openstoreVar += Func_OpenStore;
            ViewComponent.creatfriendtableinfoVar += Func_CreatFriendTableInfo;
            ViewComponent.joinfriendtableVar += Func_JoinInFriendTable;
            ViewComponent.creatfriendtableVar += Func_CrearFriendTable;
            ViewComponent.seletcfriendrecordtabVar += Func_SelectFriendRecordTab;
            ViewComponent.initfriendrecordtabVar += Func_InitFriendRecord;
            ViewComponent.openClubVar += OpenClub;
            ViewComponent.fastChangeAccountVar += FastChangeAccount;
            ViewComponent.leaveFriendHallVar += Func_LeaveFriendHall;

            ViewComponent.functionVar += Func_Function;

            ViewComponent.sendGetRoomUserListVar += Func_SendGetRoomUserList;
            ViewComponent.sendGetRoomScoreVar += Func_SendGetRoomScore;
            ViewComponent.sendJoinRoomVar += Func_SendJoinRoom;
            ViewComponent.sendInviteUrlVar += Func_SendInviteUrl;
            // The base initialisation runs only after all view events are wired.
            base.Func_Init();
        }

        /// <summary>
        /// Detaches exactly the handlers Func_Init attached, from the view currently held. Any
        /// subscription added to Func_Init needs a matching removal here.
        /// </summary>
        public override void OnRemove()
        {
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.enterroomVar -= Func_EnterRoomEvent;
            ViewComponent.backoffmainpanelVar -= Func_BackOffMainPanel;
            ViewComponent.roomtypeselectVar -= Func_RoomTypeSelectBtnEvent;
            ViewComponent.showregistrationPanelVar -= Func_ShowRegistration;
            ViewComponent.invitationsubmiteventVar -= Func_InvitationSubmit;
            ViewComponent.showtask_and_ticketsVar -= Func_ShowTask_And_Tickets;
            ViewComponent.openstoreVar -= Func_OpenStore;
            ViewComponent.creatfriendtableinfoVar -= Func_CreatFriendTableInfo;
            ViewComponent.joinfriendtableVar -= Func_JoinInFriendTable;
            ViewComponent.creatfriendtableVar -= Func_CrearFriendTable;
            ViewComponent.seletcfriendrecordtabVar -= Func_SelectFriendRecordTab;
            ViewComponent.initfriendrecordtabVar -= Func_InitFriendRecord;
            ViewComponent.openClubVar -= OpenClub;
            ViewComponent.fastChangeAccountVar -= FastChangeAccount;
            ViewComponent.leaveFriendHallVar -= Func_LeaveFriendHall;

            ViewComponent.functionVar -= Func_Function;

            ViewComponent.sendGetRoomUserListVar -= Func_SendGetRoomUserList;
            ViewComponent.sendGetRoomScoreVar -= Func_SendGetRoomScore;
            ViewComponent.sendJoinRoomVar -= Func_SendJoinRoom;
            ViewComponent.sendInviteUrlVar -= Func_SendInviteUrl;

            base.OnRemove();
        }

        /// <summary>
        /// Raises this class's own loadFinish event first, then runs the base handling. Subscribers
        /// therefore see completion before the base reacts.
        /// </summary>
        protected override void Func_LoadFinish()
        {
            if (loadFinish != null)
            {
                loadFinish();
            }
            base.Func_LoadFinish();
        }

        /// <summary>
        /// Only names returned here are delivered to HandleNotification. A new constant must be
        /// added both to this list and to the switch below.
        /// </summary>
        public override IList<string> ListNotificationInterests()
        {
            return new List<string>
            {
                SHOW,
                SHOWFRIEND,
                LOAD,
                CLOSE,
                HIDEUI,
                DESTROY,
                INITROOMDATA,
                INITROOMTYPE, GETROOMTYPELIST,
                INITNORMALROOMDATA,
                INITWHEELROOMDATA,
                ENTERROOM, HIDE, INVITATIONPASTE, SETROOMID, REFRESHGAMEROOMLIST,
                REFRESHGAMEWHELLLIST,
                QUICKSTART,
                CLOSEWINDOWS,
                ACTIVE,
                FRIENDTABLESVRINFO,
                CREATFRIENDRECORDLIST, SENDFRIENDTABLEINFO, INITFRIENDRECORD, UPDATEFRIENDPAGEDIAMONDS, SELECTGAMECALLBACK,
                UPDATEBIGVERSIONNEEDDELETESAVE,
                SHAREROOMIDTOWXWITHWEBPAGE, CLOSECREATEANDJOINFRIENDTABLEUI,
                SETFASTCHACCOUNT,
                CHECKREDDIAMOND,
                UPDATASHAREAWARDBTN,
                LOGINFRIENDHALLOK,
                SHOWFRIENDROOMUSERS,
                SHOWFRIENDROOMSCORE,
                SHOWCONNECTFRIENDHALLFAIL,
                REFRESHFRIENDTABLELIST,
                UPDATEWECHATINFO,
                SENDPUPMSGCOUNT,
                REFRESHMSGTIP,
                REFRESHCLUBDATA,
                SETFRIENDPANELSTATE
            };
        }

        public override void HandleNotification(INotification notification)
        {
            // While a view exists but its root GameObject is inactive, only SHOW, SHOWFRIEND,
            // DESTROY, LOAD and ACTIVE get through. Other names are dropped here and are not
            // queued. When ViewComponent or its Root is null, this gate lets every name through,
            // so the switch cases must cope with the view's state themselves.
            if (ViewComponent != null &&
                ViewComponent.Root != null &&
                            !ViewComponent.Root.activeSelf &&
                            notification.Name.Equals(SHOW)==false&&
                            notification.Name.Equals(SHOWFRIEND) == false &&
                            notification.Name.Equals(DESTROY) == false &&
                            notification.Name.Equals(LOAD) == false &&
                            notification.Name.Equals(ACTIVE) == false)
            {
                return;
            }


            // While the inherited waiting flag is set, notifications are queued with Func_Enqueue
            // instead of handled. SHOW and SHOWFRIEND first call Func_Init so the view exists, and
            // then they are queued as well. Because the gate runs first, a dropped notification
            // never reaches this queue.
            if (waiting)
            {
                if (notification.Name.Equals(SHOW) || notification.Name.Equals(SHOWFRIEND))
                {
                    Func_Init();
                }
                Func_Enqueue(notification);
                return;
            }

            switch (notification.Name)
            {
                case LOAD:
                    Func_Init();
                    break;
                case SHOW:
                    // Shows the UI, refreshes the message count, starts input listening and
                    // requests a clipboard read.
                    ViewComponent.Func_ShowUI();
                    Func_OnPupMesRefresh();
                    InputMng.instance.Startlistener();
                    SendNotification("start get system clipboard");
                    // The gift mediator is always hidden first and then shown again only when
                    // RechargeItem_Yh.pup_window is set, so its final state follows that flag.
                    GameFacade.Instance.SendNotification("PackageGiftMediatorHide");
                    if (RechargeItem_Yh.pup_window)
                    {
                        GameFacade.Instance.SendNotification("PackageGiftMediatorshow");
                    }
                    break;
                case SHOWFRIEND:
                    // Works like SHOW, except that it requests friend-table info instead of
                    // refreshing messages, and it leaves the gift mediator hidden.
                    ViewComponent.Func_ShowUI();
                    Func_CreatFriendTableInfo();
                    InputMng.instance.Startlistener();
                    GameFacade.Instance.SendNotification("PackageGiftMediatorHide");
                    break;
                case CLOSE:

                    break;
                case DESTROY:
                    // Tears down in a fixed order: view events, then the view itself, then its
                    // update event, then the reference. Because of the null check, a second
                    // DESTROY does nothing. Once ViewComponent is null, the inactive-root gate
                    // above stops filtering.
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_RemoveEvent();
                        ViewComponent.Func_Destroy();
                        ViewComponent.Func_DectroyUpdateEvent();
                        ViewComponent = null;
                        // The record list is static on GARoomProxy and outlives this view.
                        // Clearing it here means the next view starts with no records.
                        GARoomProxy.friendgamerecoVar.Clear();
                    }

                    break;

                case INITROOMTYPE:
                    ViewComponent.Func_ShowMainPanel();
                    break;
                case INITWHEELROOMDATA:
                    {
                        // For a body "a;b", gstrs[1] is "b". It is mapped to a GameId_Type whose
                        // ToString text keys gameroomListVar. A body with no ';' makes gstrs[1]
                        // throw IndexOutOfRangeException.
                        var gstrs = notification.Body.ToString().Split(';');
                        var gametype = GlobalVar.GetGameIdType(gstrs[1]);
                        ViewComponent.Func_SetConfig(GARoomProxy.gameroomListVar[gametype.ToString()].game_csv, gstrs[1]);
                        ViewComponent.Func_ShowWheelPanel();
                        // Sends false to the lobby top-menu notification while the wheel panel is
                        // shown. Func_BackOffMainPanel sends true to the same notification.
                        SendNotification("LobbyMediatortop menu active", false);
                    }
                    break;
                case HIDE:
                    ViewComponent.Func_Hide();
                    break;
                case ENTERROOM:
                    // Worked example: body "3;1001" calls GetRoomById("1001", 3). A non-numeric
                    // first part throws FormatException from int.Parse.
                    var strs = notification.Body.ToString().Split(';');
                    var room = GameRoomList.GetRoomById(strs[1], int.Parse(strs[0]));
                    ViewComponent.Func_EnterRoom(room.room_Type.ToString(), room.site_count.ToString());
                    break;
                case INVITATIONPASTE:
                    ViewComponent.Func_Set_Invitation_Paste(notification.Body.ToString());
                    break;

                case SETROOMID:
                    ViewComponent.Func_TicketEventToWhell(notification.Body.ToString());
                    break;

                case REFRESHGAMEROOMLIST:
                    // The room list is refreshed only when the view holds at least one room, and
                    // only then is the sign-up mediator destroyed.
                    if (ViewComponent != null && ViewComponent.gameroomlistVar.Count != 0)
                    {
                        ViewComponent.Func_Refresh_RoomList();
                        SendNotification("WheelToSignUpMediatorDestroy");
                    }
                    break;

                case REFRESHGAMEWHELLLIST:
                    if (ViewComponent != null && ViewComponent.gameroomlistVar.Count != 0)
                    {
                    }
                    break;

                case QUICKSTART:
                    // Quick start reads the first room's game id and the selected room type, and
                    // stores a recommended room id on RoomProxy. Room type "2" then opens
                    // registration, and any other type locks the UI and requests "select game". A
                    // return inside this case leaves HandleNotification entirely.
                    if(ViewComponent.gameroomlistVar!=null)
                    { 

                        // Index 0 is read below, so an empty list ends handling here.
                        if (this.ViewComponent.gameroomlistVar == null || this.ViewComponent.gameroomlistVar.Count == 0)
                        {
                            return;
                        }

                        // This returns before int.Parse, which would throw FormatException on an
                        // empty room type.
                        if (ViewComponent.room_typeVar == string.Empty)
                        {
                            return;
                        }

                        _roomproxyVar = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
                        // Worked example: room_typeVar "1" and a first room with gameid G give
                        // roomidVar = GetRecommendRoomId(G, 1).ToString().
                        _roomproxyVar.gameidVar = ViewComponent.gameroomlistVar[0].gameid;
                        _roomproxyVar.roomidVar = GameRoomList.GetRecommendRoomId(_roomproxyVar.gameidVar,
                            int.Parse(this.ViewComponent.room_typeVar)).ToString();

                        // Type "2" shows the registration panel for the recommended room's object
                        // and skips the lock, loading screen and "select game" below.
                        if (this.ViewComponent.room_typeVar == "2")
                        {
                            Func_ShowRegistration(ViewComponent.Func_GetRoomObj(_roomproxyVar.roomidVar).gameObject);
                            return;
                        }


                        // The mask lock and the loading screen are both tagged with NAME.
                        GAUIMask.InstanceVar.Func_Lock(NAME, 40);
                        GAUILoading.InstanceVar.Func_Show(NAME);
                        SendNotification("select game");
                    }
                    break;

                case CLOSEWINDOWS:
                    // null is passed as the argument that these two methods take.
                    ViewComponent.Func_CloseInvitationPanel(null);
                    ViewComponent.Func_HideWheel_Rules(null);
                    ViewComponent.Func_HideClubList();
                    break;

                case ACTIVE:
                    // The body must be a boxed bool, or the cast throws InvalidCastException.
                    // ACTIVE passes the inactive-root gate, so it can run while the root is
                    // hidden.
                    ViewComponent.Func_Active((bool)notification.Body);
                    break;
                case FRIENDTABLESVRINFO:
                    {
                        // The background reset is a static call and runs even when there is no
                        // view. Only the view updates are guarded, and the clipboard request is
                        // always sent.
                        GALobbyView.Func_SetDefaultBackground();
                        if (ViewComponent != null)
                        {
                            this.ViewComponent.Func_ShowShareAward();
                            this.ViewComponent.Func_ShowFriendPanelUI();
                            this.ViewComponent.Func_SetFastChangeAccount(true);
                        }
                    }
                    SendNotification("start get system clipboard");
                    break;
                case CREATFRIENDRECORDLIST:
                    // Uses the static currtablegameidVar last set by Func_SelectFriendRecordTab or
                    // Func_InitFriendRecord, so the list matches the most recently chosen tab.
                    ViewComponent.Func_CreatFriendRecordLits(GARoomProxy.currtablegameidVar);
                    break;
                case SENDFRIENDTABLEINFO:
                    Func_CreatFriendTableInfo();
                    break;
                case INITFRIENDRECORD:
                    break;
                case HIDEUI:
                    break;

                case UPDATEFRIENDPAGEDIAMONDS:
                    if (this.ViewComponent != null)
                        this.ViewComponent.Func_SetDiamonds();
                    break;

                case SELECTGAMECALLBACK:
                    if (ViewComponent != null)
                        ViewComponent.Func_SelectGameCallBack();
                    break;

                case UPDATEBIGVERSIONNEEDDELETESAVE:
                    ViewComponent.Func_DeletePlayerPrefsSave();
                    break;

                case CLOSECREATEANDJOINFRIENDTABLEUI:
                    if (ViewComponent != null)
                        ViewComponent.Func_CloseCreateAndJoinFriendTableUI();
                    break;

                case LOGINFRIENDHALLOK:
                    {
                        ViewComponent.Func_ShowFriendRoomList();
                    }
                    break;

                case SHOWFRIENDROOMUSERS:
                    // A body that is not a string arrives as null through the as-cast instead of
                    // throwing.
                    ViewComponent.Func_ShowFtbRoomUserList(notification.Body as string);
                    break;

                case SHOWFRIENDROOMSCORE:
                    ViewComponent.Func_ShowRoomScores(notification.Body as string);
                    break;

                case SHOWCONNECTFRIENDHALLFAIL:
                    ViewComponent.Func_ShowConnectFriendHallFail();
                    break;
                case REFRESHFRIENDTABLELIST:
                    ViewComponent.Func_ShowFriendRoomList();
                    break;
                case UPDATEWECHATINFO:
                    if (this.ViewComponent != null)
                    {
                        ViewComponent.Func_UpdateWxInfo();
                    }
                    break;
                case SENDPUPMSGCOUNT:
                    Func_SendPupMsgCount();
                    break;
                case REFRESHMSGTIP:
                    Func_OnPupMesRefresh();
                    break;
                case SETFRIENDPANELSTATE:
                    // Convert.ToBoolean accepts a bool, the strings "True"/"False" or a number,
                    // where any nonzero value gives true. A null body is skipped.
                    if (notification.Body != null)
                        SetFriendPanelState(Convert.ToBoolean(notification.Body));
                    break;
                case SHAREROOMIDTOWXWITHWEBPAGE:
                    {
                        // Shares the room number currently held on the share proxy.
                        var _shareproxy =
                            GameFacade.Instance.RetrieveProxy("ShareProxy") as GAShareProxy;
                        Func_SendInviteUrl(_shareproxy.roomNumVar);
                        break;
                    }
                case REFRESHCLUBDATA:
                    if (ViewComponent != null)
                        this.ViewComponent.Func_CheckClubCount(true);
                    break;
                case SETFASTCHACCOUNT:
                    if (ViewComponent != null)
                        this.ViewComponent.Func_SetFastChangeAccount((bool)notification.Body);
                    break;
                case CHECKREDDIAMOND:
                    // Runs only when a view exists and it is in friend-table mode.
                    if (ViewComponent != null && ViewComponent.Func_IsFriendTable)
                    {
                        ViewComponent.CheckRedDiamond();
                    }
                    break;
                case UPDATASHAREAWARDBTN:
                    {
                        if (ViewComponent != null)
                            this.ViewComponent.Func_ShowShareAward();
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// UI物体引用
        /// </summary>
        public GARoomView ViewComponent
        {
            // A typed view over the base m_viewComponent. A null value casts to null, and an
            // object of another type throws InvalidCastException.
            get { return (GARoomView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        /// <summary>
        /// Receives button names from the view's functionVar event and maps them to notifications.
        /// The match is an exact, case-sensitive string comparison, and unknown names are ignored.
        /// </summary>
        private void Func_Function(string name)
        {
            switch (name)
            {
                case "btn_gold":
                    SendNotification("opengetaward");
                    break;
                case "Btn_BackPack":
                    SendNotification("open bag");
                    break;
                case "btn_store":
                    // This entry point sends -10 as the body, while Func_OpenStore sends -11 to
                    // the same notification.
                    SendNotification("open store", -10);
                    break;
                case "btn_share":
                    SendNotification("LobbyMediatorshow recommend down");
                    break;
                case "MoreBtn":
                    SendNotification("LobbyMediatorshow more button");
                    break;

                case "btn_binding":
                    SendNotification("BindingNumMediatorshow binding");
                    var _bindingmediator =
                        GameFacade.Instance.RetrieveMediator("BindingNumMediator") as GABindingNumMediator;
                    break;
                case "share_award":
                    // The static flag is set before the notification is sent, so it is already
                    // true when the notification goes out.
                    GAAlertProxy._isShareGiftInitVar = true;
                    SendNotification("show share get award");
                    break;

                case "btnFlushRoomList":
                    ViewComponent.Func_ShowFriendRoomList();
                    break;
                case "btnReconect":
                    this.ReconnectFriendHall();
                    break;

                case "btn_Invite":
                    {
                        //1.房间是否存在
                        var _shareproxy =
                           GameFacade.Instance.RetrieveProxy("ShareProxy") as GAShareProxy;
                        // Looks up the room by the share proxy's roomNumVar. If no room is found,
                        // the invite does nothing.
                        var friendroom = FrdCenterClient.GetFriendRoomByRoomNum(_shareproxy.roomNumVar);
                        if (friendroom != null)
                        {
                            var _curr_user_count = friendroom.cur_user_count;
                            var _curr_user_count_max = friendroom.user_count_max;
                            // Free seats are the maximum minus the current count. For example, a
                            // maximum of 4 with 1 seated gives 3, which is formatted into the
                            // title text.
                            var _curr_user_other = _curr_user_count_max - _curr_user_count;

                            var _gametitle = Func_CopyInviteTitleKey(friendroom.gameid);
                            var _gametitelmsg = GATextManager.Instance.GetByID(_gametitle);

                            var _speplayways = friendroom.speplay_ways;
                            var _spewaysmsg = string.Empty;
                            var _spewayarray = GetSpeWayArray(friendroom.gameid);
                            var _costwayarray = GetCostWayArray(friendroom.gameid);
                            // Each entry of speplay_ways is an index into the game's rule-text
                            // array, and the texts are joined with no separator. Indices past the
                            // array end, and games with no array, add nothing. For example, ways
                            // [0,2] append text 0 and then text 2.
                            for (var i = 0; i < _speplayways.Count; i++)
                            {
                                var _index = _speplayways[i]; ;
                                if (_spewayarray != null && _index < _spewayarray.Length)
                                {
                                    _spewaysmsg += GATextManager.Instance.GetByID(_spewayarray[_index]);
                                }
                            }

                            //禁用道具
                            if (1 == friendroom.disable_daoju)
                            {
                                _spewaysmsg += GATextManager.Instance.GetByID("340020");
                            }
                            // Each flag adds its fixed text only when it equals exactly 1. Any
                            // other value adds nothing.
                            if (1 == friendroom.req_regmobile)
                            {
                                _spewaysmsg += GATextManager.Instance.GetByID("340028");
                            }

                            // cost_way indexes the game's cost-text array. The text is appended
                            // only when an array exists and cost_way is below its length.
                            if (_costwayarray != null && friendroom.cost_way < _costwayarray.Length)
                            {
                                _spewaysmsg += GATextManager.Instance.GetByID(_costwayarray[friendroom.cost_way]);
                            }
                            // The content is the formatted text for game count and base score,
                            // followed by the rule texts collected above.
                            var _contentmsg = GATextManager.Instance.GetByID("340013", friendroom.game_count_max.ToString(), friendroom.di_fen.ToString()) + _spewaysmsg;


                            _shareproxy.titleVar = GATextManager.Instance.GetByID("330042", _curr_user_other.ToString());
                            // roomNumVar is overwritten with the formatted text built from it.
                            // After this line, anything that reads roomNumVar gets that text
                            // rather than the bare number.
                            _shareproxy.roomNumVar = GATextManager.Instance.GetByID("330043", _shareproxy.roomNumVar);

                            _shareproxy.gameNameVar = _gametitelmsg;
                            _shareproxy.contentVar = _contentmsg;
                            if (friendroom.club_id > 0)
                            {
                                // A positive club id is left-padded to four digits, so 7 becomes
                                // "0007" and 12345 stays "12345". Zero or negative ids clear the
                                // field.
                                _shareproxy.ClubIDVar = friendroom.club_id.ToString().PadLeft(4, '0');
                            }
                            else
                            {
                                _shareproxy.ClubIDVar = string.Empty;
                            }

                            // The share mediator is shown only after every share-proxy field above
                            // has been filled.
                            GameFacade.Instance.SendNotification("ShareMediatorshow");
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns false when there is no view, and otherwise whatever the view reports.
        /// </summary>
        public bool Func_isFirstMenu()
        {
            bool isfirstMenu = false;
            if (ViewComponent != null)
            {
                isfirstMenu = ViewComponent.Func_isFirstMenu();
            }
            return isfirstMenu;
        }

        private void Func_Exit()
        {
            ViewComponent.Func_Hide();
        }


        private void Func_SendPupMsgCount()
        {
            // Asks the support server for the count and passes Func_OnPupMsgCount as the reply
            // callback.
            SupportConnect.SendToSupportServer((DataCommand)48, null, Func_OnPupMsgCount);
        }

        public void Func_OnPupMsgCount(char result, string msg)
        {
            // Only the result code '1' triggers a refresh. Every other code is ignored.
            if (result == '1')
            {
                Func_OnPupMesRefresh();
            }
        }

        /// <summary>
        /// The view count is refreshed only when a view exists, but the lobby is always asked to
        /// refresh its count as well.
        /// </summary>
        public void Func_OnPupMesRefresh()
        {
            if (ViewComponent != null)
            {
                ViewComponent.Func_RefreshPupMsgCount();
            }
            GameFacade.Instance.SendNotification("LobbyMediatorgetpupmsgcount");
        }

        private void Func_BackOffMainPanel()
        {
            // Re-shows the lobby top menu that INITWHEELROOMDATA hid, then hides the lobby's start
            // button.
            SendNotification("LobbyMediatortop menu active", true);

            SendNotification("LobbyMediatorSetBtnStartHide");
        }

        private void Func_EnterRoomEvent(string roomid, string gameid, string match_signup)
        {
            // Enters a room with no invite code. Func_InvitationSubmit uses the same proxy call
            // with an empty match_signup and a code instead.
            _roomproxyVar = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
            _roomproxyVar.Func_Send_EnterRoom_Info(roomid, gameid, match_signup, string.Empty);
        }

        private void Func_RoomTypeSelectBtnEvent()
        {
            SendNotification("LobbyMediatorSetBtnStartShow");
        }

        /// <summary>
        /// Copies label texts from fixed child paths of the room object into static whelldata. A
        /// missing child makes Find return null, and the following GetComponent then throws. All
        /// fields are written before the sign-up notification is sent.
        /// </summary>
        private void Func_ShowRegistration(GameObject go)
        {
            GAWheelToSignUpProxy.whelldata.titel = go.transform.Find("roomtitles").GetComponent<UILabel>().text;
            GAWheelToSignUpProxy.whelldata.gameid = go.transform.Find("gameid").GetComponent<UILabel>().text;
            GAWheelToSignUpProxy.whelldata.roomid = go.transform.Find("roomid").GetComponent<UILabel>().text;
            GAWheelToSignUpProxy.whelldata.tickets = go.transform.Find("tickets/text").GetComponent<UILabel>().text;
            GAWheelToSignUpProxy.whelldata.score = go.transform.Find("score/text").GetComponent<UILabel>().text;
            GAWheelToSignUpProxy.whelldata.awardType = go.transform.Find("text1").GetComponent<UILabel>().text;

            SendNotification("WheelToSignUpMediatorShowUI");
        }

        //邀请码
        private void Func_InvitationSubmit(string roomid, string gameid, string code)
        {
            _roomproxyVar = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
            _roomproxyVar.Func_Send_EnterRoom_Info(roomid, gameid, string.Empty, code);
        }


        /// <summary>
        /// 显示任务
        /// </summary>
        private void Func_ShowTask_And_Tickets(bool bshow)
        {

            // true shows the ticket/task area in the lobby, and false hides it.
            if (bshow)
            {
                SendNotification("LobbyMediatorSetTicketTaskShow");
            }
            else
            {
                SendNotification("LobbyMediatorSetTicketTaskHide");
            }
        }


        private void Func_HideTask_And_Tickets()
        {

        }

        /// <summary>
        /// 打开商店
        /// </summary>
        private void Func_OpenStore()
        {
            // Sends -11 as the store body, unlike the -10 sent from Func_Function.
            SendNotification("open store", -11);
        }

        /// <summary>
        /// 创建好友桌信息
        /// </summary>
        public void Func_CreatFriendTableInfo()
        {
            // Asks RoomProxy to send the friend-table info request. It is called both from the
            // view event and from SHOWFRIEND and SENDFRIENDTABLEINFO.
            _roomproxyVar = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
            _roomproxyVar.Func_SendFriendTableInfo();
        }

        /// <summary>
        /// 创建好友桌
        /// </summary>
        private void Func_CrearFriendTable()
        {
            // Two gates run in order before a table is created: the GPS requirement first, then
            // the phone-binding requirement.
            _roomproxyVar = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
            PlayerProxy _playerproxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            GPS_proxy _gpsproxy = Facade.RetrieveProxy("GPS_proxy") as GPS_proxy;
            // Because of short-circuit evaluation, Check_and_open runs only when the proxy exists,
            // its Check is set and GPS is mandatory. When it returns false, an alert is shown and
            // creation stops.
            if (_gpsproxy != null && _gpsproxy.Check && GPSManager.Instance.MustOpenGps && !GPSManager.Instance.Check_and_open(false))
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow message", new AlertInfo(GATextManager.Instance.GetByID("330034"), GATextManager.Instance.GetByID("330035"), GATextManager.Instance.GetByID("330036"),
                       GPSManager.Instance.OpenWithNoCall, true));
                return;
            }
            // When the server requires a mobile, a phone value that is empty or exactly "-" counts
            // as unbound. In that case a two-button alert is shown whose buttons call
            // Func_CancerBindding and Func_ToBindPhone.
            if (GARoomProxy.ftablesvrinfoVar.isReqMobile == true)
            {
                if (!string.IsNullOrEmpty(_playerproxy.MyInfo.PhoneVar) && !_playerproxy.MyInfo.PhoneVar.Equals("-"))
                    _roomproxyVar.Func_CreatFriendTable();
                else
                {
                    SendNotification(
                        "AlertMediatorshow message",
                        new AlertInfo(
                            GATextManager.Instance.GetByID("330022"),
                            GATextManager.Instance.GetByID("330023"),
                            GATextManager.Instance.GetByID("260006"),
                            GATextManager.Instance.GetByID("330024"),
                            Func_CancerBindding,
                            Func_ToBindPhone,
                            BtnColor.red, BtnColor.green,
                            false
                        ));
                }
            }
            else
                _roomproxyVar.Func_CreatFriendTable();
        }

        /// <summary>
        /// The cancel button's callback does nothing beyond letting the alert close.
        /// </summary>
        private void Func_CancerBindding()
        {

        }
        private void Func_ToBindPhone()
        {
            SendNotification("BindingNumMediatorshow binding");
        }
        private void Func_SelectFriendRecordTab(string tabname)
        {
            // Maps tab names to game ids by position: Tab1 gives entry 0, Tab3 entry 1, Tab2 entry
            // 2, Tab4 entry 3 and Tab5 entry 4. This happens only when the list is long enough.
            // For example, "Tab2" with two games stays "Tab2" and is sent unchanged.
            List<FriendTableSvrInfo> _gamelist = FriendTable.GetFriendTalbeGameList();
            if (tabname == "Tab1" && _gamelist.Count > 0)
            {
                tabname = _gamelist[0].gameid;
            }

            if (tabname == "Tab2" && _gamelist.Count > 2)
            {
                tabname = _gamelist[2].gameid;
            }

            if (tabname == "Tab3" && _gamelist.Count > 1)
            {
                tabname = _gamelist[1].gameid;
            }

            if (tabname == "Tab4" && _gamelist.Count > 3)
            {
                tabname = _gamelist[3].gameid;
            }

            if (tabname == "Tab5" && _gamelist.Count > 4)
            {
                tabname = _gamelist[4].gameid;
            }

            // Stored statically so that CREATFRIENDRECORDLIST later builds the list for this same
            // id.
            GARoomProxy.currtablegameidVar = tabname;
            _roomproxyVar = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
            _roomproxyVar.Func_SendFriendGameReco(tabname);
        }
        private void Func_InitFriendRecord(string tabname)
        {
            // Unlike the select handler, this does no tab-to-game mapping and uses the name as
            // given.
            GARoomProxy.currtablegameidVar = tabname;
            _roomproxyVar = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
            _roomproxyVar.Func_SenFriendGameRecoInit(tabname);
        }

        public void Func_JoinInFriendTable(List<string> room_num)
        {
            string _roomnum = string.Empty;
            // Joins the first six entries with no separator, so ["1","2","3","4","5","6"] becomes
            // "123456". The list must hold at least six entries, and any entries after the sixth
            // are ignored.
            for (int i = 0; i < 6; i++)
            {
                _roomnum += room_num[i];
            }

            _roomproxyVar = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
            _roomproxyVar.Func_JoinInFriendTable(_roomnum);
        }

        public void Func_LeaveFriendHall()
        {
            // Logs out of the friend hall before switching the view to the game list.
            // Func_LeaveFriendHallToNormalHall does the same steps without the logout.
            _roomproxyVar = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
            _roomproxyVar.Func_LogoutFriendRoomHall();
            ViewComponent.Func_ShowGameListPanel();

            SendNotification("PackageGiftMediatorshow");
        }

        public void Func_LeaveFriendHallToNormalHall()
        {
            ViewComponent.Func_ShowGameListPanel();
            SendNotification("PackageGiftMediatorshow");
        }

        public void Func_SendGetRoomUserList(string roomnum)
        {
            // Differs from Func_SendGetRoomScore only in the second argument, which is 0 here and
            // 1 there.
            FrdCenterClient.GetFriendRoomInfo(roomnum, 0);
        }

        public void Func_SendGetRoomScore(string roomnum)
        {
            FrdCenterClient.GetFriendRoomInfo(roomnum, 1);
        }

        public void Func_SendJoinRoom(string roomnum)
        {
            var _friendroom = FrdCenterClient.GetFriendRoomByRoomNum(roomnum);
            if (_friendroom != null)
            {
                // Joins only when gamestate is 0, sending the GPS pre-join message first. An
                // unknown room or any other state does nothing.
                if (_friendroom.gamestate == 0)
                {
                    GPSManager.Instance.SendBeforeJoin();
                    //这里开始进入房间
                    var _roomproxy = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
                    _roomproxy.Func_JoinInFriendTable(roomnum);
                }
            }
        }

        public void Func_SendInviteUrl(string roomnum)
        {
            // Does nothing for a room number unknown to FrdCenterClient. A known room ends in a
            // public alert.
            var _friendroom = FrdCenterClient.GetFriendRoomByRoomNum(roomnum);
            if (_friendroom != null)
            {
                Texture2D _iconVar = GAShareIconResManager.InstanceVar.Func_GetCurTextureByName("share_04") as Texture2D;
                var _url = GAAssetsManager.Instance.SvrConfig[100100026u].url;

                _url += "room=" + roomnum;

                var _curr_user_count = _friendroom.cur_user_count;
                var _curr_user_count_max = _friendroom.user_count_max;
                var _curr_user_other = _curr_user_count_max - _curr_user_count;

                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("280026")));
            }
        }

        /// <summary>
        /// Maps a game id's type to a title text id. Paired types share one id, and types not
        /// listed return string.Empty.
        /// </summary>
        private string Func_GetInviteTitleKey(string gid)
        {
            string result = string.Empty;
            var titlemjkey = "340012";
            var titltjhkey = "280041";
            var titllfkey = "280079";
            var titlddzkey = "280078";
            var titljzdkey = "280035";
            var titljzdfkey = "310038";
            var titleddkey = "381000";
            var titletdhkey = "371000";
            var titleljkey = "280130";
            var titlezpkey = "383005";
            switch (GlobalVar.GetGameIdType(gid))
            {
                case GameId_Type.MAJIANG:
                    return titlemjkey;
                case GameId_Type.ZHAJINHUA:
                    return titltjhkey;
                case GameId_Type.LONGFENG:
                    return titllfkey;
                case GameId_Type.DDZ:
                    return titlddzkey;
                case GameId_Type.JZD:
                    return titljzdkey;
                case GameId_Type.JZDF:
                    return titljzdfkey;
                case GameId_Type.ER_MAJIANG:
                    return titleljkey;
                case GameId_Type.SH_DE_MAJIANG:
                case GameId_Type.YA_MAJIANG:
                    return titleddkey;
                case GameId_Type.TD_MAJIANG:
                case GameId_Type.FC_MAJIANG:
                    return titletdhkey;
                case GameId_Type.SZ_MAJIANG:
                    return titlezpkey;
            }
            return result;
        }

        /// <summary>
        /// Same shape as Func_GetInviteTitleKey but with its own text ids. btn_Invite uses it to
        /// build the game name for sharing.
        /// </summary>
        private string Func_CopyInviteTitleKey(string gid)
        {
            string result = string.Empty;
            var titlemjkey = "330041";
            var titltjhkey = "330040";
            var titllfkey = "330039";
            var titlddzkey = "330038";
            var titljzdkey = "330037";
            var titljzdfkey = "330051";
            var titleddkey = "330044";
            var titletdhkey = "330045";
            var titleljkey = "330046";
            var titlezpkey = "330052";
            switch (GlobalVar.GetGameIdType(gid))
            {
                case GameId_Type.MAJIANG:
                    return titlemjkey;
                case GameId_Type.ZHAJINHUA:
                    return titltjhkey;
                case GameId_Type.LONGFENG:
                    return titllfkey;
                case GameId_Type.DDZ:
                    return titlddzkey;
                case GameId_Type.JZD:
                    return titljzdkey;
                case GameId_Type.JZDF:
                    return titljzdfkey;
                case GameId_Type.ER_MAJIANG:
                    return titleljkey;
                case GameId_Type.SH_DE_MAJIANG:
                case GameId_Type.YA_MAJIANG:
                    return titleddkey;
                case GameId_Type.TD_MAJIANG:
                case GameId_Type.FC_MAJIANG:
                    return titletdhkey;
                case GameId_Type.SZ_MAJIANG:
                    return titlezpkey;
            }
            return result;
        }


        /// <summary>
        /// The arrays are rebuilt on every call. The position of a text id within an array is the
        /// index that speplay_ways entries refer to. Types with no case, such as YA_MAJIANG and
        /// FC_MAJIANG, return null, so no rule texts are added for them.
        /// </summary>
        private string[] GetSpeWayArray(string gid)
        {
            var groomtyp = GlobalVar.GetGameIdType(gid);
            var mjrivertspewayarr = new string[] { "280068", "280069", "280070", "280071", "280098", "2800114", "280132", "2800116", "2800115", "371009", "280138", "280139", "280148" };
            var mjxzddspewayarr = new string[] { "280068", "280069", "280070", "280071", "280098", "2800114", "280132", "2800116", "2800115", "371009", "280138", "280139" };
            var ljspewayarr = new string[] { "280072", "280073", "280129", "340014", "340015", "340016" };
            var ddspewayarr = new string[] { "340014", "340015", "340016", "340025", "340026", "340027" };
            var spewayarr = new string[] { "280072", "280073", "280074", "280127", "280128" };
            var spewayarr2 = new string[] { "280072", "280073", "280074" };
            var tdhspewayarr = new string[] { "371005", "371006", "371006", "280071", "280098", "2800114", "280132", "371007", "371008", "371009", string.Empty, string.Empty, "371010", "371011", "371012" };
            var szzpspewayarr = new string[] { "381008", "381009", "381009", "280071", "280098", "2800114", "280132", "381005", "381006", "381007", "381002", "381003", "381004", "381010" };
            var spewayarr3 = new string[] { "310040", "310041", "310041" };
            var szzpspewayarr2 = new string[] { "383007", "383008", "383009", "383010", "383011" };
            switch (groomtyp)
            {
                case GameId_Type.MAJIANG:
                    return ddspewayarr;
                case GameId_Type.ZHAJINHUA:
                    return ljspewayarr;
                case GameId_Type.LONGFENG:
                    return spewayarr2;
                case GameId_Type.ER_MAJIANG:
                    return spewayarr;
                case GameId_Type.JZD:
                    return mjrivertspewayarr;
                case GameId_Type.DDZ:
                    return mjxzddspewayarr;
                case GameId_Type.SH_DE_MAJIANG:
                    return szzpspewayarr;
                case GameId_Type.TD_MAJIANG:
                    return tdhspewayarr;
                case GameId_Type.JZDF:
                    return spewayarr3;
                case GameId_Type.SZ_MAJIANG:
                    return szzpspewayarr2;
            }
            return null;
        }

        /// <summary>
        /// Every array has three entries, so only cost_way values 0 to 2 produce text. Types with
        /// no case return null.
        /// </summary>
        private string[] GetCostWayArray(string gid)
        {
            var grmtype = GlobalVar.GetGameIdType(gid);
            var mjcostwayarr = new string[] { "280114", "280115", "280116" };
            var ddcostwayarr = new string[] { "340017", "340018", "340019" };
            var otrcostwawarr = new string[] { "2800117", "2800118", "2800119" };
            switch (grmtype)
            {
                case GameId_Type.MAJIANG:
                    return ddcostwayarr;
                case GameId_Type.ER_MAJIANG:
                case GameId_Type.SZ_MAJIANG:
                case GameId_Type.ZHAJINHUA:
                case GameId_Type.LONGFENG:
                    return mjcostwayarr;
                case GameId_Type.SH_DE_MAJIANG:
                case GameId_Type.YA_MAJIANG:
                case GameId_Type.TD_MAJIANG:
                case GameId_Type.FC_MAJIANG:
                case GameId_Type.JZDF:
                case GameId_Type.JZD:
                case GameId_Type.DDZ:
                    return otrcostwawarr;
            }
            return null;
        }

        /// <summary>
        /// Starts a new friend-hall login and, when a view exists, shows the loading state on the
        /// connection-failure panel.
        /// </summary>
        private void ReconnectFriendHall()
        {
            var _roomproxy = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
            _roomproxy.Func_LoginFriendRoomHall();
            if (ViewComponent != null)
            {
                ViewComponent.Func_ShowConnectFriendHallFailLoading(true);
            }
        }
        /// <summary>
        /// Returns false when there is no view, so callers never need to check ViewComponent first.
        /// </summary>
        public bool IsFriendTable
        {
            get
            {
                if (this.ViewComponent == null) return false;
                return this.ViewComponent.Func_IsFriendTable;
            }
        }
        public void SetFriendPanelState(bool state)
        {
            if (this.ViewComponent == null) return;
            this.ViewComponent.Func_SetFriendPanelState(state);
        }
        /// <summary>
        /// When tg_code is set, opens a web page whose address is text "261000" with the user id
        /// and MD5 password appended as query parameters, and whose title is formatted with
        /// tg_code. Otherwise it sends "openfriendclub".
        /// </summary>
        private void OpenClub()
        {
            if (!string.IsNullOrEmpty(FriendYhCode.tg_code))
            {
                var userid = ClientMessageEvent.g_client.GetMyUserId();
                var md5psw = ClientMessageEvent.g_client.GetMyMd5UserPsw();
                var clubweb = GATextManager.Instance.GetByID("261000") + "?userid=" + userid + "&userpsw=" + md5psw;
                Main.instance.OpenWebPage(GATextManager.Instance.GetByID("130231", FriendYhCode.tg_code), clubweb, "关闭");
            }
            else
                SendNotification("openfriendclub");
        }
        /// <summary>
        /// The fast account-change button opens the settings screen.
        /// </summary>
        private void FastChangeAccount()
        {
            SendNotification("open setting");
        }
    }
}
