/*
 * Runs the task screen as a PureMVC mediator. LOAD builds the task view and wires its events.
 * GETTASKLISTDATA asks GATaskProxy for data, and INITUI hands the returned list to the view.
 * DESTROY, or the view's own close event, tears the view down and releases the UI mask. While the
 * base class's waiting flag is set, incoming notifications are queued instead of handled. Most of
 * the view's jump events first send DESTROY and then hand off to another proxy or mediator.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using RenvoVio.BaseCom;
namespace PelleVex
{
    public class GATaskMediator : GAMediatorBase
    {
        /// <summary>
        /// Every notification constant below is prefixed with NAME, so each name belongs to this
        /// mediator; for example, SHOW is "TaskMediatorshow". Other senders must use these
        /// constants, because notifications are matched by exact string.
        /// </summary>
        public new const string NAME = "TaskMediator";
        public const string LOAD = NAME + "load";
        public const string SHOW = NAME + "show";
        public const string CLOSE = NAME + "close";
        public const string HIDE = NAME + "hide";
        public const string DESTROY = NAME + "destory";
        public const string INITUI = NAME + "initui";
        public const string RECEIVE = NAME + "receive";
        public const string GETTASKLISTDATA = NAME + "gettasklist";
        /// <summary>
        /// 加载资源结束回调
        /// </summary>
        new public event System.Action loadFinish;
        /// <summary>
        /// 任务代理代载
        /// </summary>
        private GATaskProxy tproxyVar;
        /// <summary>
        /// 构造
        /// </summary>
        public GATaskMediator() : base(NAME)
        {

        }
        /// <summary>
        /// 初始化结束
        /// </summary>
        public override void OnRegister()
        {
            base.OnRegister();
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Func_Init()
        {
            // loadFinish is hooked before Func_Show, so a completion raised while showing still
            // reaches Func_LoadFinish. The other handlers are attached after the view exists.
            ViewComponent = new GATaskView(GAAssetsManager.Instance.GetUIAsset(GAUILib.Task));
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.Func_Show();
            ViewComponent.closeVar += Func_Close;
            ViewComponent.receiveVar += Func_RecevieEvent;
            ViewComponent.flickingVar += Func_JumpToFlicking;
            ViewComponent.gameVar += Func_JumpToGame;
            ViewComponent.mallgoodsVar += Func_JumpToMall;
            ViewComponent.stroeVar += Func_JumpToStore;
            ViewComponent.sendtoflikingVar += Func_SendToFlicjing;
            // The base initialisation runs last, once the view and its handlers are in place.
            base.Func_Init();
        }

        /// <summary>
        /// Hides the base property and casts the stored m_viewComponent to GATaskView. A null value
        /// comes back as null, and any other stored type throws on the cast.
        /// </summary>
        public new GATaskView ViewComponent
        {
            get
            {
                return (GATaskView)m_viewComponent;
            }
            set
            {
                m_viewComponent = value;
            }
        }
        /// <summary>
        /// 移除
        /// </summary>
        public override void OnRemove()
        {
            // 移除对组件事件的处理
            ViewComponent.loadFinish -= Func_LoadFinish;
            base.OnRemove();
        }
        /// <summary>
        /// 加载结束
        /// </summary>
        protected override void Func_LoadFinish()
        {
            // Raises this mediator's own loadFinish event before the base handling. The null check
            // covers the case where nothing has subscribed.
            if (loadFinish != null)
                loadFinish();
            base.Func_LoadFinish();
        }

        
        /// <summary>
        /// 列出消息关系
        /// </summary>
        /// <returns>The notification interests.</returns>
        public override IList<string> ListNotificationInterests()
        {
            // This list must match the switch in HandleNotification, because PureMVC only delivers
            // the names returned here.
            return new List<string>() {
                SHOW,
                LOAD,
                CLOSE,
                HIDE,
                DESTROY,
                INITUI,
                RECEIVE,
                GETTASKLISTDATA
            };
        }
        /// <summary>
        /// 处理消息关系
        /// </summary>
        /// <param name="notification">Notification.</param>
        public override void HandleNotification(INotification notification)
        {
            // While waiting, each notification is enqueued through Func_Enqueue. SHOW also builds
            // the view at once, so the view exists when SHOW is handled later.
            if(waiting)
            {
                if (notification.Name.Equals(SHOW)) Func_Init();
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
                case CLOSE:
                    break;
                case HIDE:
                    break;
                case DESTROY:
                    // The null check lets DESTROY be sent more than once. The mask is unlocked
                    // under NAME even when no view exists.
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_RemoveUpdateEvent();
                        ViewComponent.Func_Destroy();
                        ViewComponent = null;
                    }
                    GAUIMask.InstanceVar.Func_UnLock(NAME);
                    break;
                case INITUI:
                    // This needs a view already built by LOAD or by SHOW, and the body must be a
                    // List<TaskItem>, or the cast throws.
                    ViewComponent.Func_CreatTaskList((List<TaskItem>)notification.Body);
                    break;
                case RECEIVE:
                    break;
                case GETTASKLISTDATA:
                    Func_GetTaskList();
                    break;
            }
        }
        /// <summary>
        /// 关闭
        /// </summary>
        private void Func_Close()
        {
            // Runs the same teardown as DESTROY, but without the null check, when the view raises
            // its close event.
            ViewComponent.Func_RemoveUpdateEvent();
            ViewComponent.Func_Destroy();
            ViewComponent = null;
            GAUIMask.InstanceVar.Func_UnLock(NAME);
        }

        private void Func_RecevieEvent(string taskid)
        {
            // The proxy is looked up through the facade on each call, and the result is kept in
            // tproxyVar.
            tproxyVar = GameFacade.Instance.RetrieveProxy(GATaskProxy.NAME) as GATaskProxy;
            tproxyVar.Receive(taskid);
        }

        private void Func_JumpToMall(string goodsid)
        {
            // DESTROY is sent first, so the task view is torn down before the other screen opens.
            SendNotification(GATaskMediator.DESTROY);
            GAMallProxy mall = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
            mall.InitMall();
        }

        private void Func_JumpToStore(string go)
        {
            SendNotification(GATaskMediator.DESTROY);
            // Opens the store screen with body 0 after closing this one.
            SendNotification("StoreMediatorshow", 0);
        }

        private void Func_SendToFlicjing(string qrcode)
        {
            // The static flag is set before the QR code is handed to the flicking proxy.
            GATaskProxy.isTaskVar = true;
            SendNotification(GATaskMediator.DESTROY);
            GAFlickingProxy flicking = GameFacade.Instance.RetrieveProxy("FlickingProxy") as GAFlickingProxy;
            flicking.Send_QRCODE(qrcode);
        }

        private void Func_JumpToFlicking(string code)
        {
            SendNotification(GATaskMediator.DESTROY);
            // Passes this mediator's NAME as the body, which marks the task screen as the source.
            SendNotification("FlickingMediatorshow", GATaskMediator.NAME);
        }

        private void Func_JumpToGame(string gameid, string roomid, string match_signup)
        {
            // The room id comes first; for example, roomid "12", gameid "7" and match_signup "1"
            // give "12;7;1".
            string roomdata = roomid + ";" + gameid + ";" + match_signup;
            SendNotification(GATaskMediator.DESTROY);
            SendNotification("RoomMediatorEnterRoom", roomdata);
        }

        private void Func_GetTaskList()
        {
            // GATaskProxy's reply sends SHOW and INITUI back to this mediator.
            GATaskProxy task = GameFacade.Instance.RetrieveProxy(GATaskProxy.NAME) as GATaskProxy;
            task.GetTaskList();
        }

    }
}
