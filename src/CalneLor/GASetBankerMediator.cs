/*
 * Drives the banker selection window. LOAD builds a GASetBankerView from the notification's
 * Transform and subscribes to its two events, and other notifications are routed by name to view
 * calls. When the view reports a selection, the list is stored on the banker proxy and sent, and
 * the view switches to its waiting state. DESTROY hides the view, unregisters the mediator and
 * clears the view, after which every notification except LOAD is ignored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;
using PelleVex;
using XLua;

namespace CalneLor
{
    [Hotfix]
    public class GASetBankerMediator : GAMediatorLocalBase
    {
        /// <summary>
        /// Notification names are this prefix plus a suffix; all of them are listed in
        /// ListNotificationInterests.
        /// </summary>
        public new const string NAME = "SetBankerMediator";
        public const string LOAD = NAME + "load";
        public const string SHOW = NAME + "show";
        public const string CLOSE = NAME + "close";
        public const string HIDE = NAME + "hide";
        public const string HIDEBANKERWINDOW = NAME + "hide banker window";
        public const string SHOW_INFO = NAME + "show info";
        public const string SHOWZUOLAPAOTI = NAME + "show zuo la pao ti";
        public const string SHOWZUOLAPAOTIWAITING = NAME + "show zuo la pao ti waiting";
        public const string DESTROY = NAME + "destroy";

        public event Action loadFinish;

        private GABankerProxy _bProxy = null;

        public GASetBankerMediator()
            : base(NAME)
        {
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public void Func_Init(Transform t)
        {
            Func_InitViewComponent(t);
            ViewComponent.dBanker += this.Func_SetBanker;
            ViewComponent.alertFinish += this.Func_AlertFinish;
            Func_InitExtend();
            ViewComponent.Func_InitView();
        }

        public override void Func_InitViewComponent(Transform root)
        {
            base.Func_InitViewComponent(root);
            ViewComponent = new GASetBankerView(root);
        }

        public override void OnRemove()
        {
            ViewComponent.dBanker -= this.Func_SetBanker;
            ViewComponent.alertFinish -= this.Func_AlertFinish;
            Func_OnRemoveExtend();
            base.OnRemove();
        }

        /// <summary>
        /// Fetches the banker proxy on each call, then stores the list as CurSelect before calling
        /// SendBankInfo. It then puts the view into its hide-and-wait state if the view still
        /// exists.
        /// </summary>
        private void Func_SetBanker(List<int> msg)
        {
            _bProxy = Facade.RetrieveProxy("BankerProxy") as GABankerProxy;
            _bProxy.CurSelect = msg;
            _bProxy.SendBankInfo();
            if (ViewComponent != null)
            {
                ViewComponent.Func_HideAndWait();
            }
        }

        public override IList<string> ListNotificationInterests()
        {
            List<string> list = new List<string>() {
                SHOW,
                LOAD,
                CLOSE,
                HIDE,
                HIDEBANKERWINDOW,
                SHOW_INFO,
                SHOWZUOLAPAOTI,
                SHOWZUOLAPAOTIWAITING,
                DESTROY,
            };
            return Func_ListNotificationInterestsExtend(list);
        }

        public override void HandleNotification(INotification notification)
        {
            // The view is null before LOAD and after DESTROY, so anything except LOAD is dropped
            // here.
            if (!notification.Name.Equals(LOAD) && ViewComponent == null) return;
            switch (notification.Name)
            {
                case LOAD:
                    Transform m_Transform = notification.Body as Transform;
                    Func_Init(m_Transform);
                    break;
                case SHOW:
                    _bProxy = Facade.RetrieveProxy("BankerProxy") as GABankerProxy;
                    ViewComponent.Func_ShowUI();
                    MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.OpenZuoPaoTiWindow);
                    break;
                case CLOSE:
                    break;
                case HIDE:
                    ViewComponent.Func_Hide();
                    break;
                case HIDEBANKERWINDOW:
                    ViewComponent.Func_HideBankerWindow();
                    break;
                case SHOW_INFO:
                    ViewComponent.Func_ShowInfo();
                    break;
                case DESTROY:
                    ViewComponent.Func_Hide();
                    // RemoveMediator triggers OnRemove, which unhooks the view's events, so the
                    // view is cleared only afterwards.
                    Facade.RemoveMediator(NAME);
                    ViewComponent = null;
                    break;
                case SHOWZUOLAPAOTI:
                    // The body is passed as text through ToString, so a null body throws here.
                    ViewComponent.ReceiveZuoLaPaoTiInfo(notification.Body.ToString());
                    break;  
                case SHOWZUOLAPAOTIWAITING:
                    ViewComponent.Func_ShowWaitingTip();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Waits 0.3 seconds before playing the tip sound; it only takes effect when run as a
        /// coroutine.
        /// </summary>
        private IEnumerator Func_PlayZuoPaoTip()
        {
            yield return new WaitForSeconds(0.3f);
            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.ZuoPaoTip);
            yield break;
        }

        public new GASetBankerView ViewComponent
        {
            get { return (GASetBankerView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        /// <summary>
        /// Hides and detaches the view but, unlike DESTROY, leaves the mediator registered.
        /// </summary>
        private void Func_Exit()
        {
            ViewComponent.Func_Hide();
            ViewComponent = null;
        }

        private void Func_AlertFinish()
        {
        }
    }
}
