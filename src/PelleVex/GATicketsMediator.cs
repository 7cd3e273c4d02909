/*
 * A PureMVC mediator that owns a GATicketsView. It builds the view on LOAD, or on SHOW while
 * waiting, and subscribes to the view's close, sort and submit events. When the view finishes
 * loading, it asks GATicketsProxy for the match ticket list. An INITLIST notification later hands
 * a List<MatchTicket> to the view. Func_Exit removes the view's update callback, destroys the view
 * and unlocks the UI mask under NAME. Submitting a ticket exits first and then sends room-entry
 * notifications.
 */
using PureMVC.Interfaces ;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RenvoVio.BaseCom;

namespace PelleVex
{
    public class GATicketsMediator : GAMediatorBase
    {
        /// <summary>
        /// Uses new to hide the base NAME, so this mediator registers as TicketsMediator.
        /// </summary>
        public new const string NAME = "TicketsMediator";//当前中介器的名字
        public const string LOAD = "TicketsMediatorload";
        public const string SHOW = "TicketsMediatorshow";
        public const string CLOSE = "TicketsMediatorclose";
        public const string HIDE = "TicketsMediatorhide";
        public const string DESTROY = "TicketsMediatorDestroy";

        public const string INITLIST = "TicketsMediatorInitList";
        public const string GETTICKETSDATA = "TicketsMediatorGetTicketsData";

        /// <summary>
        /// Raised when the view finishes loading, before the ticket list is requested.
        /// </summary>
        public event System.Action loadFinish;
        private GATicketsProxy ticketproxyVar;

        public GATicketsMediator() : base(NAME) { }

        public override void OnRegister()
        {
            base.OnRegister();
        }
        /// <summary>
        /// Each call creates a new view. Its events are subscribed before base.Func_Init runs.
        /// </summary>
        public override void Func_Init()
        {
            ViewComponent = new GATicketsView(GAAssetsManager.Instance.GetUIAsset(GAUILib.TicketsView)) as GATicketsView;
            ViewComponent.loadFinish += LoadFinish;
            ViewComponent.Func_Show();
            ViewComponent.closepageVar += Func_Exit;
            ViewComponent.selectsortVar += Func_SelectTypeSort;
            ViewComponent.submiteventVar += Func_SubmitEvent;
            base.Func_Init();
        }

        public override void OnRemove()
        {
            ViewComponent.loadFinish -= LoadFinish;
            base.OnRemove();
        }

        /// <summary>
        /// Runs in this order: outside listeners, then the base load-finish, then the proxy fetch.
        /// The proxy is looked up by the string TicketsProxy, and the as cast gives null if the
        /// registered object is another type.
        /// </summary>
        private void LoadFinish()
        {
            if (loadFinish != null)
            {
                loadFinish();
            }
            base.Func_LoadFinish();
            ticketproxyVar = GameFacade.Instance.RetrieveProxy("TicketsProxy") as GATicketsProxy;
            ticketproxyVar.GetMatchTicketList();//获取比赛券列表信息
        }

        public override IList<string> ListNotificationInterests()
        {
            var obj = new List<string>();
            obj.Add(GATicketsMediator.SHOW);
            obj.Add(GATicketsMediator.LOAD);
            obj.Add(GATicketsMediator.CLOSE);
            obj.Add(GATicketsMediator.HIDE);
            obj.Add(GATicketsMediator.DESTROY);
            obj.Add(GATicketsMediator.INITLIST);
            obj.Add(GATicketsMediator.GETTICKETSDATA);
            return obj;
        }

        /// <summary>
        /// While waiting, every notification is queued. SHOW is also queued, but it builds the view
        /// first.
        /// </summary>
        public override void HandleNotification(INotification notification)
        {
            if (waiting)
            {
                if (notification.Name.Equals(SHOW))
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
                    ViewComponent.ShowUI();
                    break;
                // CLOSE does nothing, while HIDE and DESTROY both tear down the view completely.
                case CLOSE:
                    break;
                case HIDE:
                    Func_Exit();
                    break;
                case DESTROY:
                    Func_Exit();
                    break;
                case INITLIST:
                    // The body is cast directly, so a body of any other type throws
                    // InvalidCastException.
                    ViewComponent.Func_InitTicketsList((List<MatchTicket>)notification.Body);
                    break;
                case GETTICKETSDATA:
                    ticketproxyVar = GameFacade.Instance.RetrieveProxy("TicketsProxy") as GATicketsProxy;
                    ticketproxyVar.GetMatchTicketList();
                    break;
            }
        }

        /// <summary>
        /// Hides the base property and casts the stored m_viewComponent to GATicketsView.
        /// </summary>
        public new GATicketsView ViewComponent
        {
            get { return (GATicketsView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        /// <summary>
        /// The update callback is removed before the view is destroyed. A repeat call skips the
        /// teardown but still unlocks the mask.
        /// </summary>
        private void Func_Exit()
        {
            if (ViewComponent != null)
            {
                ViewComponent.Func_RemoveUpdateEvent();
                ViewComponent.Func_Destroy();
                ViewComponent = null;
            }
            GAUIMask.InstanceVar.Func_UnLock(GATicketsMediator.NAME);
        }

        private void Func_SelectTypeSort(string type)
        {
            ticketproxyVar = GameFacade.Instance.RetrieveProxy("TicketsProxy") as GATicketsProxy;
            ticketproxyVar.SetSortType(type);
        }

        /// <summary>
        /// Exits first, then builds "roomid;gameid", for example room 5 and game 12 give "5;12".
        /// </summary>
        private void Func_SubmitEvent(string gameid,string roomid,string ticketid)
        {
            Func_Exit();
            string str = roomid + ";" + gameid;
            SendNotification("RoomMediatorEnterRoom", str);  
            SendNotification("RoomMediatorsetroomid", roomid);        
        }
    }
}
