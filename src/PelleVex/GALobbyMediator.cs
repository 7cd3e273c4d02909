/*
 * Mediates the lobby. Notifications that arrive while the mediator is waiting are queued, and SHOW
 * or SHOW_FRIEND builds the view first if there is none. Once the view has loaded, each
 * notification maps onto one lobby view call, and SHOW and SHOW_FRIEND also refresh the player's
 * info and send the room mediator's matching page. The view reports button presses through
 * functionVar with the pressed object's name, and Func_Function turns each name into a command
 * notification or a view call. DESTROY unhooks both view events before destroying the view.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PelleVex
{
    /// <summary>
    /// Lobby mediator: creates the lobby view on first show, turns the lobby's button presses
    /// into the commands and screens they open, and forwards the lobby notifications to the view.
    /// </summary>
    public class GALobbyMediator : GAMediatorBase
    {
        /// <summary>
        /// new hides the base NAME; every name below starts with it, so none can clash with another
        /// mediator's names.
        /// </summary>
        public new const string NAME = "LobbyMediator";

        public const string SHOW = NAME + "show";
        public const string SHOW_FRIEND = NAME + "show friend";
        public const string HIDE = NAME + "hide";
        public const string DESTROY = NAME + "destroy";
        public const string UPDATE_ROLE_INFO = NAME + "update role info";
        public const string TOP_MENU_ACTIVE = NAME + "top menu active";
        public const string TOP_MENU_ACTIVE1 = NAME + "top menu active1";
        public const string SHOW_CENTER = NAME + "ShowCenter";
        public const string ACTIVE = NAME + "Active";
        public const string CLOSE_SHARE_PAGE = NAME + "CloseSharePage";
        public const string SET_BTN_START_SHOW = NAME + "SetBtnStartShow";
        public const string SET_BTN_START_HIDE = NAME + "SetBtnStartHide";
        public const string SET_MAJHONG_HELO_SHOW = NAME + "SetMajhongHeloShow";
        public const string SET_MAJHONG_HELO_HIDE = NAME + "SetMajhongHeloHide";
        public const string SET_MONTH_CARD = NAME + "SetMonthCard";
        public const string SET_TICKET_TASK_SHOW = NAME + "SetTicketTaskShow";
        public const string SET_TICKET_TASK_HIDE = NAME + "SetTicketTaskHide";
        public const string SET_TIPS_TIME_HIDE = NAME + "SetTipsTimeHide";
        public const string GET_PUP_MSG_COUNT = NAME + "getpupmsgcount";
        public const string SHOW_VIP_GRADE = NAME + "show vip grade";
        public const string SHOW_RECOMMEND_DOWN = NAME + "show recommend down";
        public const string SHOW_MORE_BUTTON = NAME + "show more button";

        public GALobbyMediator() : base(NAME)
        {
        }

        public GALobbyView ViewComponent
        {
            get { return (GALobbyView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        /// <summary>
        /// Only names listed here reach HandleNotification, so a new notification needs both an
        /// entry here and a case in the switch.
        /// </summary>
        public override IList<string> ListNotificationInterests()
        {
            return new List<string>
            {
                SHOW,
                SHOW_FRIEND,
                HIDE,
                DESTROY,
                UPDATE_ROLE_INFO,
                TOP_MENU_ACTIVE,
                TOP_MENU_ACTIVE1,
                SHOW_CENTER,
                ACTIVE,
                CLOSE_SHARE_PAGE,
                SET_BTN_START_SHOW,
                SET_BTN_START_HIDE,
                SET_MAJHONG_HELO_SHOW,
                SET_MAJHONG_HELO_HIDE,
                SET_MONTH_CARD,
                SET_TICKET_TASK_SHOW,
                SET_TICKET_TASK_HIDE,
                SET_TIPS_TIME_HIDE,
                GET_PUP_MSG_COUNT,
                SHOW_VIP_GRADE,
                SHOW_RECOMMEND_DOWN,
                SHOW_MORE_BUTTON
            };
        }

        public override void HandleNotification(INotification notification)
        {
            // Until the view exists and has loaded, a show creates it and everything waits in
            // the queue; a destroy of a lobby that was never built has nothing to do.
            if (waiting)
            {
                if (notification.Name == DESTROY && m_viewComponent == null)
                {
                    return;
                }
                if ((notification.Name == SHOW || notification.Name == SHOW_FRIEND) && m_viewComponent == null)
                {
                    Func_Init();
                }
                // The show that triggered Func_Init is queued too, so it still runs once the view
                // has loaded.
                Func_Enqueue(notification);
                return;
            }

            switch (notification.Name)
            {
                case SHOW:
                    // The lobby shows the game list (the room mediator's hall page) over it.
                    ViewComponent.Func_ShowUI();
                    ViewComponent.Func_UpdateRoleInfo(PlayerInfo());
                    SendNotification(GARoomMediator.SHOW);
                    break;
                case SHOW_FRIEND:
                    ViewComponent.Func_ShowUI();
                    ViewComponent.Func_UpdateRoleInfo(PlayerInfo());
                    // This sends the friend page of the same room mediator instead of its hall
                    // page.
                    SendNotification(GARoomMediator.SHOWFRIEND);
                    break;
                case HIDE:
                    ViewComponent.Func_Hide();
                    break;
                case DESTROY:
                    // Both handlers come off before the destroy, so the destroyed view holds no
                    // reference back to this mediator.
                    ViewComponent.functionVar -= Func_Function;
                    ViewComponent.loadFinish -= Func_LoadFinish;
                    ViewComponent.Func_DectroyUpdateEvent();
                    ViewComponent.Func_Destroy();
                    // Clearing the field lets the waiting branch above tell that no lobby exists.
                    ViewComponent = null;
                    break;
                case UPDATE_ROLE_INFO:
                    ViewComponent.Func_UpdateRoleInfo(PlayerInfo());
                    break;
                case TOP_MENU_ACTIVE:
                    // Convert.ToBoolean reads a null body as false.
                    ViewComponent.Func_TopActive(Convert.ToBoolean(notification.Body));
                    break;
                case TOP_MENU_ACTIVE1:
                    ViewComponent.Func_TopMenuActive(Convert.ToBoolean(notification.Body));
                    break;
                case SHOW_CENTER:
                    // Here a null body means show, so SHOW_CENTER with no body opens the panel,
                    // unlike the other flag notifications.
                    ViewComponent.Func_ShowCenterPanel(notification.Body == null || Convert.ToBoolean(notification.Body));
                    break;
                case ACTIVE:
                    ViewComponent.Func_Active(Convert.ToBoolean(notification.Body));
                    break;
                case CLOSE_SHARE_PAGE:
                    ViewComponent.Func_CloseSharePage(null);
                    break;
                case SET_BTN_START_SHOW:
                    ViewComponent.Func_SetBtnStartShow();
                    break;
                case SET_BTN_START_HIDE:
                    ViewComponent.Func_SetBtnStartHide();
                    break;
                case SET_MAJHONG_HELO_SHOW:
                    ViewComponent.SetMajhongShow();
                    break;
                case SET_MAJHONG_HELO_HIDE:
                    ViewComponent.Func_SetMajhongHide();
                    break;
                case SET_MONTH_CARD:
                    ViewComponent.Func_SetMonthCardShow();
                    break;
                case SET_TICKET_TASK_SHOW:
                    ViewComponent.Func_SetTicketTaskShow();
                    break;
                case SET_TICKET_TASK_HIDE:
                    ViewComponent.Func_SetTicketTaskHide();
                    break;
                case SET_TIPS_TIME_HIDE:
                    ViewComponent.Func_SetTipsTimeHide();
                    break;
                case GET_PUP_MSG_COUNT:
                    ViewComponent.Func_RefreshPupMsgCount();
                    break;
                case SHOW_VIP_GRADE:
                    ViewComponent.Func_SetVIPGrade();
                    break;
                case SHOW_RECOMMEND_DOWN:
                    // the friend page's share: the lobby's share page
                    ViewComponent.Func_ShowSharePage();
                    break;
                case SHOW_MORE_BUTTON:
                    // the friend page's more: the lobby's menu panel
                    ViewComponent.Func_ShowCenterPanel(true);
                    break;
            }
        }

        public override void Func_Init()
        {
            // The lobby's game list and room kinds come from their configs ("gameconfig").
            SendNotification("gameconfig");
            // The loadFinish and functionVar handlers added here are the ones removed on DESTROY.
            ViewComponent = new GALobbyView(GAAssetsManager.Instance.GetUIAsset(GAUILib.Lobby));
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.functionVar += Func_Function;
            ViewComponent.Func_Show();
            base.Func_Init();
        }

        /// <summary>
        /// The player proxy is read on each call, so role info reflects the proxy's current MyInfo.
        /// </summary>
        private Player PlayerInfo()
        {
            PlayerProxy proxy = Facade.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy;
            return proxy.MyInfo;
        }

        /// <summary>
        /// A lobby button was pressed; the view names it by its object's name.
        /// </summary>
        private void Func_Function(string name)
        {
            // Names with no case are ignored, and names share a case where two buttons open the
            // same screen.
            switch (name)
            {
                case "btn_msg":
                    SendNotification("open msg");
                    break;
                case "btn_help":
                case "btn_AboutUs":
                    // the command reads its body as the page asked for: the button's name opens the plain help
                    SendNotification("open help", name);
                    break;
                case "btn_gift":
                    SendNotification("open gift");
                    break;
                case "btn_gold":
                    // The log screen opens on its recharge type, passed as the enum value's name
                    // string.
                    SendNotification("open_log", GALogProxy.LogType.recharge.ToString());
                    break;
                case "btn_set":
                    // btn_set and close open and close the same centre panel without any command.
                    ViewComponent.Func_ShowCenterPanel(true);
                    break;
                case "close":
                    ViewComponent.Func_ShowCenterPanel(false);
                    break;
                case "btn_sound":
                    SendNotification("open set voice");
                    break;
                case "btn_user":
                case "bg_photo":
                    SendNotification("open user info");
                    break;
                case "btn_Clear":
                    // The file cache is cleared directly, with no notification.
                    CachingMng.CleanFileCache();
                    break;
                case "btn_change":
                    SendNotification("openrelogin");
                    break;
                case "btn_bug":
                    // the command takes whether to open on the record tab: the feedback tab here
                    SendNotification("open bug", false);
                    break;
                case "btn_binding":
                    // Other mediators' notification names are spelled out whole, prefix included.
                    SendNotification("BindingNumMediatorshow binding");
                    break;
                case "relief":
                    SendNotification("AlertMediatorshowjiujijinalert");
                    break;
                case "btnFlush":
                    // The button's look changes first, then fresh role info is asked for through
                    // "update role info". That name has no mediator prefix, so it is not this
                    // mediator's UPDATE_ROLE_INFO.
                    ViewComponent.Func_UpDateFlushBtnView(true);
                    SendNotification("update role info");
                    break;
                case "btn_store":
                    SendNotification("open store");
                    break;
                case "btn_bag":
                    SendNotification("open bag");
                    break;
                case "btn_rank":
                case "VIP":
                    SendNotification("open vip");
                    break;
                case "month_card":
                    SendNotification("openmonthcard");
                    break;
                case "share_award":
                    SendNotification("AlertMediatorshow share award");
                    break;
                case "btn_share":
                    // The lobby's own share page opens and closes here, and only the two share
                    // targets go out as commands.
                    ViewComponent.Func_ShowSharePage();
                    break;
                case "share_close":
                    ViewComponent.Func_CloseSharePage(null);
                    break;
                case "share_friend":
                    SendNotification("open wechat share to friend");
                    break;
                case "share_circle":
                    SendNotification("open wechat share");
                    break;
            }
        }
    }
}
