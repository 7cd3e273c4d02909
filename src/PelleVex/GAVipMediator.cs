/*
 * Runs the VIP panel. Func_Init builds a GAVipView from the RANK UI asset and listens for its
 * button and load events. A SHOW notification locks the UI mask under NAME and shows the view.
 * DESTROY, or either panel button, runs Exit, which destroys the view, releases the lock and
 * notifies the lobby.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using PureMVC.Interfaces;

namespace PelleVex
{
    public class GAVipMediator: GAMediatorBase
    {
        public const string NAME = "VipMediator";

        public const string LOAD = NAME + "load";

        public const string SHOW = NAME + "show";

        public const string HIDE = NAME + "hide";

        public const string DESTROY = NAME + "destroy";

        public GAVipMediator(): base(NAME)
        {
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void Func_Init()
        {
            ViewComponent = new GAVipView(GAAssetsManager.Instance.GetUIAsset(GAUILib.RANK));

            ViewComponent.buttonEvent += Func_ButtonEvent;
            ViewComponent.loadFinish += Func_LoadFinish;

            ViewComponent.Func_Show();
            base.Func_Init();
        }

        public override void OnRemove()
        {
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.buttonEvent -= Func_ButtonEvent;
            base.OnRemove();
        }

        public GAVipView ViewComponent
        {
            get
            {
                return (GAVipView)m_viewComponent;
            }

            set
            {
                m_viewComponent = value;
            }
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>{ SHOW, LOAD, HIDE, DESTROY };
        }

        public override void HandleNotification(INotification notification)
        {
            // While the base class is waiting, notifications are queued through Func_Enqueue, and
            // a SHOW in that state first builds the view.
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
                case SHOW:
                    // The lock key is NAME, which matches the Func_UnLock call in Exit.
                    GAUIMask.InstanceVar.Func_Lock(NAME,(int)GetInstanceID.GAVip);
                    ViewComponent.ShowUI();
                    break;
                case DESTROY:
                    Exit();
                    break;
                default:
                    break;
            }
        }

        void Exit()
        {
            // The null check lets Exit run again once the view is gone, e.g. a DESTROY arriving
            // after btn_close.
            if (ViewComponent != null)
            {
                ViewComponent.Func_Destroy();
                ViewComponent = null;
            }
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            SendNotification("LobbyMediatorshow vip grade");
        }

        /// <summary>
        /// Receives the clicked GameObject's name from the view, so these cases depend on the
        /// object names in the UI asset; any other name is ignored.
        /// </summary>
        public void Func_ButtonEvent(string name)
        {
            switch (name)
            {
                case "btn_close":
                    Exit();
                        break;
                case "btn_chongzhi":
                    Exit();

                        // After closing the panel, sends the "open store" notification with -10 as
                        // its body.
                        SendNotification("open store", -10);
                        break;
            }
        }
    }
}
