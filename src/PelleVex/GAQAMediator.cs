/*
 * Mediates the feedback screen. Func_Init builds a GAQAView from the QA UI asset, wires the view's
 * submit, upload, cancel and two back events to handlers here, then shows it, and loadFinish is
 * raised when the view reports loading done. View events go out either to GAQAProxy (save
 * feedback, cancel upload) or as notifications (close, return to lobby, open photo). Incoming
 * notifications named in ListNotificationInterests are routed by HandleNotification to view calls,
 * except while the base reports waiting, when they are queued. DESTROY clears ViewComponent, so
 * view-bound notifications need a view rebuilt by LOAD or SHOW first.
 */
using RenvoVio.BaseCom;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

namespace PelleVex
{
    public class GAQAMediator : GAMediatorBase
    {
        /// <summary>
        /// Hides the base NAME constant; it is the name given to the base constructor and the key
        /// released from GAUIMask on DESTROY.
        /// </summary>
        public new const String NAME = "QAMediator";
        public const String LOAD = "QAMediatorLoad";
        public const String SUBMIT = "QAMediatorSubmit";
        public const String UPLOADIMAGE = "QAMediatorUpLoadImage";
        public const String BACKOFF = "QAMediatorBackOff";
        public const String SHOW = "QAMediatorShowUI";
        public const String DESTROY = "QAMediatorDestroy";
        public const String HIDE = "QAMediatorHide";
        public const String DATAINIT = "QAMediatorDataInit";
        public const String REFRESH = "QAMediatorRefresh";
        public const String UPLOADTEXRURE = "QAMediatorUPLOADTEXRURE";
        public const String QALISTINITDATA = "QAMediatorQAListInitData";
        public const String CANCELUPLOAD = "QAMediatorCancelUpload";
        public const String SHOWPROGRESS = "QAMediatorShowProgress";
        public const String UPLOADIMAGESUCCESSFUL = "QAMediatorUpload image successful";
        public const String NEWMESSAGE = "QAMediatorNew Message";
        public const String SETTOREPLY = "QAMediatorSetToReply";
        public const String SHOWREPLY = "QAMediatorShowReply";
        /// <summary>
        /// Holds the latest GAQAProxy lookup; each handler that uses it fetches it again from
        /// GameFacade first, so it needs no setup in advance.
        /// </summary>
        private GAQAProxy proxyVar;

        /// <summary>
        /// 加载完成事件
        /// </summary>
        public event Action loadFinish;

        public GAQAMediator() : base(NAME) { }

        /// <summary>
        /// Mediator通知持有类布控通知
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
            // Each call creates a fresh view from the QA UI asset; all view events are subscribed
            // before Func_Show, so an event raised while showing already has its handler.
            ViewComponent = new GAQAView(GAAssetsManager.Instance.GetUIAsset(GAUILib.QA));
            ViewComponent.loadFinish += Func_LoadFinish;

            ViewComponent.esubmitVar += Func_SubmitEvent;
            ViewComponent.euploadVar += Func_UpLoadImageEvent;
            ViewComponent.backVar += Func_BackOffEvent;
            ViewComponent.canceleventVar += Func_CancelUpLoadImageEvent;
            ViewComponent.backcenterVar += Func_BackOffEventCenter;
            ViewComponent.Func_Show();

            base.Func_Init();
        }

        /// <summary>
        /// 初始化完成
        /// </summary>
        protected override void Func_LoadFinish()
        {
            // Checked because the event has no subscribers until a caller attaches one; outside
            // listeners run before the base load-finish handling.
            if (loadFinish != null)
            {
                loadFinish();
            }
            base.Func_LoadFinish();
        }

        public new GAQAView ViewComponent
        {
            // Casts the stored base component: it yields null after DESTROY and throws
            // InvalidCastException if anything other than a GAQAView was stored.
            get { return (GAQAView)m_viewComponent; }

            set { m_viewComponent = value; }
        }

        private void Func_CancelUpLoadImageEvent()
        {
            proxyVar = GameFacade.Instance.RetrieveProxy(GAQAProxy.NAME) as GAQAProxy;
            proxyVar.Send_CancelFeedBackUpload_Message();
        }
        private void Func_SubmitEvent()
        {
            proxyVar = GameFacade.Instance.RetrieveProxy(GAQAProxy.NAME) as GAQAProxy;
            // Submission reads three values from the view at click time: the uploaded image URL,
            // the typed feedback text and the image type.
            proxyVar.Send_FeedBack_Save_Message(ViewComponent._urlVar, ViewComponent.Func_GetFeedbackInput(), ViewComponent.imagetypeVar);
        }

        IEnumerator Func_Submit()
        {

            yield return new WaitForEndOfFrame();
        }
        /// <summary>
        /// 提交返回成功结果
        /// </summary>
        /// <param name="xel"></param>
        private void Func_Back(XElement xel)
        {
        }

        private void Func_UpLoadImageEvent()
        {
            // Image selection is handed to whoever handles the "open photo" notification; no proxy
            // is involved.
            SendNotification("open photo");
        }

        private void Func_BackOffEvent()
        {
            // The QA view is torn down first. The lobby is shown again only when the room proxy
            // says the friend table view is not active, and in that case the room mediator is also
            // notified.
            SendNotification(DESTROY);
            GARoomProxy proxy = Facade.RetrieveProxy("RoomProxy") as GARoomProxy;
            if (!proxy.isFriendTableViewVar)
            {
                SendNotification("LobbyMediatorshow");

                SendNotification("RoomMediatorsend pup msg count");
            }
        }

        private void Func_BackOffEventCenter()
        {
            SendNotification(DESTROY);
            // Unlike Func_BackOffEvent, this path always goes to the lobby centre, with no
            // room-proxy check.
            SendNotification("LobbyMediatorShowCenter");
        }

        /// <summary>
        /// 将自关系的Notification名字存在List<string>链表中
        /// </summary>
        /// <returns></returns>
        public override IList<string> ListNotificationInterests()
        {
            return new List<string>()
            {
                SUBMIT,
                UPLOADIMAGE,
                BACKOFF,
                SHOW,
                DESTROY,
                LOAD,
                DATAINIT,
                REFRESH,
                UPLOADTEXRURE,
                QALISTINITDATA,
                CANCELUPLOAD,
                SHOWPROGRESS,
                UPLOADIMAGESUCCESSFUL,
                HIDE,
                NEWMESSAGE,
                SHOWREPLY
        };
        }
        /// <summary>
        /// 处理接受到的消息通知
        /// </summary>
        /// <param name="notification"></param>
        public override void HandleNotification(PureMVC.Interfaces.INotification notification)
        {
            // While waiting, every notification is queued through Func_Enqueue instead of handled.
            // SHOW also calls Func_Init at once, so receiving SHOW while waiting still creates the
            // view.
            if (waiting)
            {
                if (notification.Name.Equals(SHOW))
                    Func_Init();
                Func_Enqueue(notification);
                return;
            }

            switch (notification.Name)
            {
                case LOAD:///加载
                    Func_Init();
                    break;

                case SUBMIT:///提交
                    break;

                case UPLOADIMAGE:///上传图片
                    break;

                case BACKOFF:///失败
                    break;

                case SHOW://///显示
                    ViewComponent.Func_ShowUI();
                    break;

                case DESTROY://///销毁
                    // The mask lock under NAME is released even if the view is already gone;
                    // thanks to the null check, a repeated DESTROY only unlocks again.
                    GAUIMask.InstanceVar.Func_UnLock(NAME);
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_Destroy();
                        ViewComponent = null;
                    }
                    break;

                case DATAINIT://///数据返回
                    break;

                case REFRESH:
                    // REFRESH and QALISTINITDATA both rebuild the list from a body that must be a
                    // List<string>; any other body type throws InvalidCastException.
                    Func_QAListInitData((List<string>)notification.Body);
                    break;

                case UPLOADTEXRURE:
                    // The body is passed through ToString, so any non-null body type reaches the
                    // view as text.
                    ViewComponent.Func_Texture2D(notification.Body.ToString());
                    break;
                case QALISTINITDATA:
                    Func_QAListInitData((List<string>)notification.Body);
                    break;
                case UPLOADIMAGESUCCESSFUL:
                    ViewComponent.Func_UploadImageSuccessful();
                    break;
                case SHOWPROGRESS:
                    ViewComponent.Func_ShowProgress((String)notification.Body);
                    break;
                case CANCELUPLOAD:
                    ViewComponent.Func_CancelUpLoad();
                    break;
                case HIDE:
                    ViewComponent.Func_Hide();
                    break;
                case NEWMESSAGE:
                    // NEWMESSAGE and SHOWREPLY are handled identically, by the proxy's
                    // SuccessAndjumpPage.
                    proxyVar = GameFacade.Instance.RetrieveProxy(GAQAProxy.NAME) as GAQAProxy;
                    proxyVar.SuccessAndjumpPage();
                    break;
                case SHOWREPLY:
                    proxyVar = GameFacade.Instance.RetrieveProxy(GAQAProxy.NAME) as GAQAProxy;
                    proxyVar.SuccessAndjumpPage();
                    break;
                default:
                    break;
            }
        }

        private void Func_QAListInitData(List<string> list)
        {
            ViewComponent.Func_CreatList(list);
        }

        private void Func_SetToReply(bool b)
        {
            proxyVar = GameFacade.Instance.RetrieveProxy(GAQAProxy.NAME) as GAQAProxy;
            // Sets the static flag on GAQAProxy, which every proxy instance shares; the fetched
            // proxy itself is not used.
            GAQAProxy.toReplyVar = b;
        }
        #region 自动生成HotfixFlag调用方法
        /// <summary>
        /// Public wrappers that call the base-class versions directly, skipping this class's
        /// overrides.
        /// </summary>
        public void fks() { base.OnRegister(); }
        public void fkt() { base.Func_Init(); }
        public void fku() { base.Func_LoadFinish(); }
        public IList<string> fkv() { return base.ListNotificationInterests(); }
        public void fkw(PureMVC.Interfaces.INotification P0) { base.HandleNotification(P0); }
        #endregion
    }
}
