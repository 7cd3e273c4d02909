/*
 * Connects the TDH help panel to PureMVC. Func_Init creates a GAHelpPaiXingTDHView over the
 * GAUILib.HelpPaiXing_MC asset and shows it, after which the LOAD, SHOW, HIDE and DESTROY
 * notifications are forwarded to it. When the base class's waiting flag is set, every notification
 * is diverted to Func_Enqueue, and a SHOW received then also runs Func_Init again. ViewComponent
 * gives typed access to the base field m_viewComponent. DESTROY unlocks the HelpMediator mask,
 * destroys the view and clears that field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// 推倒胡
    /// </summary>
    public class GAHelpPaiXingTDHMediator : GAMediatorBase
    {
        public new const string NAME = "HelpPaiXingTDHMediator";

        public const string LOAD = "HelpPaiXingTDHMediatorload";

        public const string SHOW = "HelpPaiXingTDHMediatorshow";

        public const string CLOSE = "HelpPaiXingTDHMediatorclose";

        public const string DESTROY = "HelpPaiXingTDHMediatordestroy";

        public const string HIDE = "HelpPaiXingTDHMediatorHide";

        public event Action loadFinish;

        public GAHelpPaiXingTDHMediator() : base(NAME)
        {
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void Func_Init()
        {
            // The new view replaces whatever m_viewComponent held. Hooking loadFinish before
            // Func_Show ensures that a completion raised while showing is not missed.
            ViewComponent = new GAHelpPaiXingTDHView(GAAssetsManager.Instance.GetUIAsset(GAUILib.HelpPaiXing_MC));
            ViewComponent.loadFinish += Func_LoadFinish;

            ViewComponent.Func_Show();
            base.Func_Init();
        }


        public override void OnRemove()
        {
            // Undoes the subscription made in Func_Init, so the view stops calling Func_LoadFinish
            // on this mediator.
            ViewComponent.loadFinish -= Func_LoadFinish;

            base.OnRemove();
        }

        public new GAHelpPaiXingTDHView ViewComponent
        {
            get { return (GAHelpPaiXingTDHView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>()
            {
               GAHelpPaiXingTDHMediator.LOAD,
               GAHelpPaiXingTDHMediator.SHOW,
               GAHelpPaiXingTDHMediator.DESTROY,
               GAHelpPaiXingTDHMediator.HIDE
            };
        }

        public override void HandleNotification(PureMVC.Interfaces.INotification notification)
        {
            if (waiting)
            {
                if (notification.Name.Equals(GAHelpPaiXingTDHMediator.SHOW))
                {
                    //已经注册过，还要再接收，说明先隐藏，后显示
                    Func_Init();
                }

                // The notification is queued instead of handled, even after the SHOW rebuild
                // above. The return keeps the switch from running while waiting is set.
                Func_Enqueue(notification);
                return;
            }

            switch (notification.Name)
            {
                case GAHelpPaiXingTDHMediator.LOAD:
                    {
                        ViewComponent.Func_Show(false);
                    }
                    break;

                case GAHelpPaiXingTDHMediator.SHOW:
                    {
                        // The body is cast straight to string and passed on. The value friendtable
                        // makes the view choose its alternate text IDs, and any other string
                        // selects the default ones. A null body fails when the view calls Equals
                        // on it.
                        string sType = ((string)notification.Body);
                        ViewComponent.Func_ShowUI(sType);
                    }
                    break;

                case GAHelpPaiXingTDHMediator.DESTROY:
                    {
                        if (ViewComponent != null)
                        {
                            GAUIMask.InstanceVar.Func_UnLock("HelpMediator");

                            this.ViewComponent.Func_Destroy();
                            ViewComponent = null;
                        }
                    }
                    break;

                case GAHelpPaiXingTDHMediator.HIDE:
                    {
                        // The container is destroyed before the view is hidden. Once Unity has
                        // processed the destruction, the next SHOW finds no container and lays out
                        // the sprites again.
                        ViewComponent.Func_Del_child();
                        ViewComponent.Func_Hide();

                        ViewComponent.Func_Hide();
                    }
                    break;
            }
        }


        private void Func_Function(string name)
        {
            var t = GameFacade.Instance.RetrieveProxy("MsgProxy") as GAMsgProxy;
            switch (name)
            {
                case "btnExit":
                    {
                        // Closing is routed as a DESTROY notification, so it passes through the
                        // waiting check and the null guard in HandleNotification.
                        SendNotification(GAHelpPaiXingTDHMediator.DESTROY);
                    }
                    break;

                default:
                    break;
            }
        }


        /// <summary>
        /// This method and the four below are public entry points to the GAMediatorBase versions of
        /// the overridden members. Calling BaseHandleNotification bypasses both the waiting queue
        /// and the switch.
        /// </summary>
        public void BaseOnRegister()
        {
            base.OnRegister();
        }


        public void BaseFuncInit()
        {
            base.Func_Init();
        }


        public void BaseOnRemove()
        {
            base.OnRemove();
        }


        public IList<string> BaseListNotificationInterests()
        {
            return base.ListNotificationInterests();
        }


        public void BaseHandleNotification(PureMVC.Interfaces.INotification P0)
        {
            base.HandleNotification(P0);
        }
    }
}
