/*
 * Connects the flicking view to the rest of the app. Func_Init builds a GAFlickingView, subscribes
 * mediator handlers to its events and shows it. Those handlers either send PureMVC notifications
 * or fetch GAFlickingProxy from GameFacade and call one of its request methods. HandleNotification
 * routes incoming notification names to view calls. While the base `waiting` flag is set, it
 * queues them through Func_Enqueue instead. DESTROY tears the view down and nulls ViewComponent,
 * so a later LOAD has to build a fresh view through Func_Init.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PelleVex
{
    public partial class GAFlickingMediator : GAMediatorBase
    {
        /// <summary>
        /// Reassigned from GameFacade just before each proxy request, so it only ever holds the
        /// most recently retrieved instance.
        /// </summary>
        private GAFlickingProxy proxy;

        /// <summary>
        /// Raised from LoadFinish once the view reports that its assets are loaded, before the base
        /// class is told.
        /// </summary>
        public event System.Action loadFinish;

        public GAFlickingMediator() : base(NAME)
        {
        }

        /// <summary>
        /// 界面初始化
        /// </summary>
        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void Func_Init()
        {
            // Each call builds a new view and attaches the handlers below to that instance; both
            // LOAD and a SHOW received while waiting lead here.
            ViewComponent = new GAFlickingView(GAAssetsManager.Instance.GetUIAsset(GAUILib.Flicking));
            ViewComponent.loadFinish += this.LoadFinish;
            ViewComponent.scanningVar += ScanningEvent;
            ViewComponent.subimtVar += SubmitEventBtn;
            ViewComponent.closeVar += Close;
            ViewComponent.receiveVar += ReceiveEventBtn;
            ViewComponent.getverificationVar += GetverCodeEvent;
            // Assigned with = rather than +=, so backVar holds this single handler and replaces
            // anything assigned before.
            ViewComponent.backVar = BackOfFlickingCode;
            ViewComponent.Func_Show();
            // The base initialisation runs only after the view has been wired and shown.
            base.Func_Init();
        }



        public override void OnRemove()
        {
            ViewComponent.loadFinish -= this.LoadFinish;
            base.OnRemove();
        }
        ///// <summary>
        ///// 资源加载完成
        ///// </summary>
        private void LoadFinish()
        {
            // An event with no subscribers is null, and invoking it would throw a
            // NullReferenceException.
            if (loadFinish != null)
            {
                loadFinish();
            }
            // Outside listeners run first, then the base class completes its own load handling.
            base.Func_LoadFinish();
        }
        /// <summary>
        /// 注册关心notice
        /// </summary>
        public override IList<string> ListNotificationInterests()
        {
            // PureMVC delivers only the names in this list to HandleNotification, so a new
            // notification must be added here as well as to the switch.
            return new List<string>()
            {
                SHOW,
                LOAD,
                CLOSE,
                HIDE,
                PICKUPTHETASK,
                EXCHANGE,
                DESTROY,
                REFRESHSUCCESS,
                ROTATE,
                GETSCANNING,
                ENDACTIVITY
            };
        }
        ///// <summary>
        ///// 响应notice
        ///// </summary>
        ///// <param name="notification">数据内容</param>
        public override void HandleNotification(PureMVC.Interfaces.INotification notification)
        {
            // While waiting, notifications are stored with Func_Enqueue rather than handled. A
            // SHOW also calls Func_Init first so the view starts loading, and is then queued like
            // the rest.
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
                    // The mask is locked under this mediator's NAME; DESTROY releases it with the
                    // same key.
                    GAUIMask.InstanceVar.Func_Lock(NAME,10);
                    ViewComponent.Func_ShowUI();
                    break;
                case DESTROY:
                    // The null check makes a repeated DESTROY harmless once the view has already
                    // been cleared.
                    if (ViewComponent != null)
                    {
                        GAUIMask.InstanceVar.Func_UnLock(NAME);
                        ViewComponent.Func_Destroy();
                        ViewComponent.Func_DectroyUpdateEvent();
                        ViewComponent = null;
                    }
                    break;
                case CLOSE:
                    break;
                case HIDE:
                    Exit();
                    break;
                case GETSCANNING:
                    // The body is cast directly to string, so a non-string body throws
                    // InvalidCastException, while a null body passes through as null.
                    Send_QRCODE((string)notification.Body);
                    break;
                case EXCHANGE:
                    ViewComponent.Func_InitUIExChange();
                    break;
                case PICKUPTHETASK:
                    ViewComponent.Func_InitUIPickTask();
                    break;
                case ENDACTIVITY:
                    ViewComponent.Func_InitUIEndActivity();
                    break;
                case REFRESHSUCCESS:
                    ViewComponent.Func_RefreshSuccess();
                    break;
                case ROTATE:
                    {
                        if (ViewComponent != null)
                        {
                        }
                    } break;
                default:
                    break;
            }


        }

        /// <summary>
        /// Typed access to the base m_viewComponent field; the getter's cast throws if a view of
        /// another type was stored there.
        /// </summary>
        public GAFlickingView ViewComponent
        {
            get { return (GAFlickingView)m_viewComponent; }
            set { m_viewComponent = value; }
        }
        /// <summary>
        /// 点击提交按钮
        /// </summary>
        private void SubmitEventBtn(string SupermarketID, string PrizeID, string num)
        {
            PlayerProxy playerProxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            // A player without a bound phone gets an alert with "back" and "go bind" buttons, the
            // second calling ShwoBangding. Only a bound player's exchange request reaches the
            // proxy.
            if (!playerProxy.MyInfo.IsBindingPhoneVar)
            {
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"),
                   GATextManager.Instance.GetByID("120138"),
                   "返回",
                   "去绑定",
                   CloseAlert,
                   ShwoBangding,
                   BtnColor.red,
                   BtnColor.green,
                   true));
            }
            else
            {
                proxy = GameFacade.Instance.RetrieveProxy(GAFlickingProxy.NAME) as GAFlickingProxy;
                proxy.Send_Goods_Scan_Exchange(SupermarketID, PrizeID, num);
            }
        }

        /// <summary>
        /// 关闭小弹窗
        /// </summary>
        private void CloseAlert()
        {

        }
        /// <summary>
        /// 任务领取按钮
        /// </summary>
        private void ReceiveEventBtn()
        {
            proxy = GameFacade.Instance.RetrieveProxy(GAFlickingProxy.NAME) as GAFlickingProxy;
            proxy.Send_GetTask();
        }

        /// <summary>
        /// 扫码按钮
        /// </summary>
         private void ScanningEvent()
        {
            SendNotification("open android scaner"); 
        }
        /// <summary>
        /// 发送扫码
        /// </summary>
        private void Send_QRCODE(string id)
        {
            proxy = GameFacade.Instance.RetrieveProxy(GAFlickingProxy.NAME) as GAFlickingProxy;
            proxy.Send_QRCODE(id);
        }

        private void Exit()
        {
            ViewComponent.Func_Hide();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        private void Close()
        {
            // Teardown goes through HandleNotification rather than direct calls, so it is also
            // queued while the mediator is waiting.
            SendNotification(DESTROY);
        }

        /// <summary>
        /// 返回打开扫码界面
        /// </summary>
        private void BackOffScaner()
        {
            SendNotification(DESTROY);
            SendNotification("open android scaner"); 
        }

        /// <summary>
        /// 返回打开扫码界面
        /// </summary>
        private void BackOfFlickingCode()
        {
            // The view is destroyed first. If GATaskProxy.isTaskVar is set, the flag is cleared
            // and the scanner is not reopened, so the flag affects only one back action.
            SendNotification(DESTROY);
            if (GATaskProxy.isTaskVar)
            {
                GATaskProxy.isTaskVar = false;
                return;
            }
            SendNotification("open android scaner"); 
        }
        /// <summary>
        /// 显示绑定界面
        /// </summary>
        private void ShwoBangding()
        {
            GABindingNumMediator bindingNumMediator = GameFacade.Instance.RetrieveMediator("BindingNumMediator") as GABindingNumMediator;
            // Removing before adding leaves exactly one BindingResult subscription, however many
            // times this runs.
            bindingNumMediator.finish -= BindingResult;
            bindingNumMediator.finish += BindingResult;
            SendNotification("BindingNumMediatorshow binding", "P");
        }
       
        /// <summary>
        /// 绑定结果回调 
        /// </summary>
        /// <param name="success">成功与否</param>
        private void BindingResult(bool success)
        {
            if (success)
            {
               
            }
            else
            {
               
            }
        }
        /// <summary>
        /// 获取验证码请求
        /// </summary>
        private void GetverCodeEvent()
        {
            proxy = GameFacade.Instance.RetrieveProxy(GAFlickingProxy.NAME) as GAFlickingProxy;
            // The countdown starts as soon as the request is sent, without waiting for the
            // server's reply.
            proxy.ResendVerificationCode();
            ViewComponent.Func_GetverCodecountdown();
        }
    }
}
