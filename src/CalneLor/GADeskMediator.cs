/*
 * Drives the mahjong desk view through PureMVC notifications whose names start with the mediator's
 * name. A LOAD builds the desk view, hooks its init and load events and shows it. When the desk
 * raises InitFinish, its slots are looked up and the other table mediators are told to load under
 * the desk transform. Every other notification needs a built view and is queued while the base
 * reports waiting; otherwise it calls one view method. DESTROY tears the view down, and the
 * mediator then waits for the next LOAD.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelleVex;
using PureMVC.Interfaces;
using RenvoVio.BaseCom;

namespace CalneLor
{
    /// <summary>
    /// Mediator of the mahjong desk (seat markers, wall count), registered as "DeskMediator". Its
    /// view is the desk of the scene; once the desk is there the table's other mediators load
    /// under it. Notifications that arrive while the desk loads are queued.
    /// </summary>
    public class GADeskMediator : GAMediatorBase
    {
        public new const string NAME = "DeskMediator";
        /// <summary>
        /// Each notification name is NAME followed by an action, so a sender that writes
        /// "DeskMediatorshow" by hand reaches SHOW here.
        /// </summary>
        public const string LOAD = "DeskMediatorload";
        public const string SHOW = "DeskMediatorshow";
        public const string SET_ROOM_INFO = "DeskMediatorsetroominfo";
        public const string SET_LABEL_STATE = "DeskMediatorset label state";
        public const string UPDATE_POSITION = "DeskMediatorupdate position";
        public const string STOP_UPDATE_POSITION = "DeskMediatorstop update position";
        public const string UPDATE_INDEX = "DeskMediatorupdate index";
        public const string UPDATE_NUM = "DeskMediatorupdate num";
        public const string FENZHANG_EFFECT = "DeskMediatorfenzhang effect";
        public const string PLAY_EFFECT = "DeskMediatorplay effect";
        public const string DESTROY = "DeskMediatordestroy";

        public GADeskMediator() : base(NAME)
        {
        }

        /// <summary>
        /// The as cast yields null when no desk view is set or the stored view is of another type;
        /// the handlers below treat null as not loaded.
        /// </summary>
        public GADeskBaseView ViewComponent
        {
            get { return m_viewComponent as GADeskBaseView; }
            set { m_viewComponent = value; }
        }

        public void Func_Init()
        {
            // The view has to exist before its events can be hooked, and the hooks are in place
            // before base.Func_Init and Func_Show run.
            Func_InitViewComponent();
            // Delegates run in the order they were added, so on each InitFinish the slots are
            // looked up before the other mediators are told to load.
            ViewComponent.InitFinish += Func_InitSlots;
            ViewComponent.InitFinish += Func_InitFinish;
            ViewComponent.loadFinish += Func_LoadFinish;
            Func_InitExtend();
            base.Func_Init();
            ViewComponent.Func_Show(true);
        }

        public override void Func_InitViewComponent()
        {
            base.Func_InitViewComponent();
            ViewComponent = new GADeskView(GAAssetsManager.Instance.GetUIAsset(GAUILib.Desk));
        }

        /// <summary>
        /// The tile slots of the hand and of the settlement ("1" up to Constant.MAXCOUNT, a sprite
        /// in each) and the desk's backgrounds desk1-desk6 (a championship desk takes the sixth),
        /// looked up by name so that the desk holds them before the views under it (of every
        /// variant's desk) and the desk itself list them.
        /// </summary>
        private void Func_InitSlots(Transform t)
        {
            for (int n = 1; n <= 6; n++)
                t.Find("desk/desk/backgrounds/desk" + n);
            for (int n = 1; n <= Constant.MAXCOUNT; n++)
            {
                t.Find("handcard/Panel/card/" + n + "/Sprite");
                t.Find("settlement/Panel_card/card/" + n + "/Sprite");
            }
        }

        /// <summary>The desk root is there: the mediators of the table load under it.</summary>
        protected virtual void Func_InitFinish(Transform t)
        {
            SendNotification("DeskPlayerInfoMediatorload", t);
            SendNotification("HandCardMediatorload", t);
            SendNotification("GameLoadingMediatorload", t);
            SendNotification("SetBankerMediatorload", t);
            SendNotification("SettlementMediatorload", t);
            SendNotification("GameMenuMediatorload", t);
        }

        public override void OnRemove()
        {
            // After DESTROY the view is already null, so its handlers are only detached here when
            // the mediator is removed while the desk still exists.
            if (ViewComponent != null)
            {
                ViewComponent.InitFinish -= Func_InitSlots;
                ViewComponent.InitFinish -= Func_InitFinish;
                ViewComponent.loadFinish -= Func_LoadFinish;
            }
            Func_OnRemoveExtend();
            base.OnRemove();
        }

        public override IList<string> ListNotificationInterests()
        {
            List<string> list = new List<string>
            {
                LOAD, SHOW, SET_ROOM_INFO, SET_LABEL_STATE, UPDATE_POSITION, STOP_UPDATE_POSITION,
                UPDATE_INDEX, UPDATE_NUM, FENZHANG_EFFECT, PLAY_EFFECT, DESTROY
            };
            // Subclasses can add their own names through the extend hook; the list passed in
            // already holds all of the desk's own names.
            return Func_ListNotificationInterestsExtend(list);
        }

        public override void HandleNotification(INotification notification)
        {
            if (notification.Name == LOAD)
            {
                // A repeated LOAD while the desk exists is ignored, so the view and its handlers
                // are built once per load.
                if (ViewComponent == null)
                {
                    Func_Init();
                }
                return;
            }
            // Before the first LOAD, or after DESTROY, every other notification is dropped rather
            // than queued.
            if (ViewComponent == null)
            {
                return;
            }
            if (waiting)
            {
                // Queued notifications are kept for later instead of reaching a desk that is still
                // loading.
                Func_Enqueue(notification);
                return;
            }
            // Looked up for every notification, but only UPDATE_POSITION uses it, and that update
            // is skipped when the proxy is not registered.
            GAMahjongGameProxy gproxy = Facade.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
            switch (notification.Name)
            {
                case SHOW:
                    ViewComponent.Func_ShowUI();
                    break;
                case SET_ROOM_INFO:
                    ViewComponent.Func_SetRoomInfo(notification.Body as GameRoom);
                    break;
                case SET_LABEL_STATE:
                    // Convert.ToInt32 turns a null body into 0.
                    ViewComponent.Func_SetLabelState(Convert.ToInt32(notification.Body));
                    break;
                case UPDATE_POSITION:
                    if (gproxy != null)
                    {
                        ViewComponent.Func_Init(gproxy.MySite, gproxy.BankerPositiion);
                    }
                    break;
                case STOP_UPDATE_POSITION:
                    // A missing body counts as true; only an explicit false passes false.
                    ViewComponent.Func_SetEffect(notification.Body == null || (bool)notification.Body);
                    break;
                case UPDATE_INDEX:
                    // The body must be a boxed GAPlayerSite; any other type makes the unboxing
                    // cast throw.
                    ViewComponent.Func_UpdateIndex((GAPlayerSite)notification.Body);
                    break;
                case UPDATE_NUM:
                    ViewComponent.Func_UpdateLabel();
                    break;
                case FENZHANG_EFFECT:
                    // Here a missing body counts as false, the opposite default to
                    // STOP_UPDATE_POSITION.
                    ViewComponent.Func_FenZhang(notification.Body != null && (bool)notification.Body);
                    break;
                case PLAY_EFFECT:
                    ViewComponent.Func_PlayEffect();
                    break;
                case DESTROY:
                    ViewComponent.Func_Destroy();
                    // Clearing the view makes later notifications drop until a new LOAD builds the
                    // desk again.
                    ViewComponent = null;
                    break;
            }
        }
    }
}
