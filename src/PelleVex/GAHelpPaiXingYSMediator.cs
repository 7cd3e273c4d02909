/*
 * Routes PureMVC notifications for the YS help panel to a GAHelpPaiXingYSView. Func_Init builds
 * that view from the HelpPaiXing_YS UI asset, subscribes to its load completion and shows it.
 * After that, LOAD, SHOW, HIDE and DESTROY each call one or two view methods. While the base
 * waiting flag is set, every notification is passed to Func_Enqueue and the switch is skipped, and
 * a SHOW in that state rebuilds the view first. DESTROY clears the stored view after destroying
 * it.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// 盐坪玩法
    /// </summary>
    public class GAHelpPaiXingYSMediator : GAMediatorBase
    {
        /// <summary>
        /// Hides the base NAME and is passed to the base constructor as the registration name. The
        /// notification names below share its prefix.
        /// </summary>
        public new const string NAME = "HelpPaiXingYSMediator";

        public const string LOAD = "HelpPaiXingYSMediatorload";

        public const string SHOW = "HelpPaiXingYSMediatorshow";

        public const string CLOSE = "HelpPaiXingYSMediatorclose";

        public const string DESTROY = "HelpPaiXingYSMediatordestroy";

        public const string HIDE = "HelpPaiXingYSMediatorHide";

        public event Action loadFinish;

        public GAHelpPaiXingYSMediator() : base(NAME)
        {
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void Func_Init()
        {
            // Any previous view reference is replaced. The subscription is made before Func_Show,
            // so a completion raised during that call still reaches Func_LoadFinish.
            ViewComponent = new GAHelpPaiXingYSView(GAAssetsManager.Instance.GetUIAsset(GAUILib.HelpPaiXing_YS));
            ViewComponent.loadFinish += Func_LoadFinish;

            ViewComponent.Func_Show();
            base.Func_Init();
        }


        public override void OnRemove()
        {
            // Detaches the handler attached in Func_Init, so the view no longer calls into this
            // mediator after removal.
            ViewComponent.loadFinish -= Func_LoadFinish;

            base.OnRemove();
        }

        public new GAHelpPaiXingYSView ViewComponent
        {
            // The explicit cast turns a null field into null, but makes a stored view of another
            // type throw InvalidCastException.
            get { return (GAHelpPaiXingYSView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>()
            {
               GAHelpPaiXingYSMediator.LOAD,
               GAHelpPaiXingYSMediator.SHOW,
               GAHelpPaiXingYSMediator.DESTROY,
               GAHelpPaiXingYSMediator.HIDE
            };
        }

        public override void HandleNotification(PureMVC.Interfaces.INotification notification)
        {
            if (waiting)
            {
                if (notification.Name.Equals(GAHelpPaiXingYSMediator.SHOW))
                {
                    //已经注册过，还要再接收，说明先隐藏，后显示
                    Func_Init();
                }

                // The notification is queued, and the return means the switch below handles
                // nothing until waiting is false.
                Func_Enqueue(notification);
                return;
            }

            switch (notification.Name)
            {
                case GAHelpPaiXingYSMediator.LOAD:
                    {
                        ViewComponent.Func_Show(false);
                    }
                    break;

                case GAHelpPaiXingYSMediator.SHOW:
                    {
                        // The body is expected to be a non-null string: other types fail the cast,
                        // and null fails inside the view.
                        string sType = ((string)notification.Body);
                        ViewComponent.Func_ShowUI(sType);
                    }
                    break;

                case GAHelpPaiXingYSMediator.DESTROY:
                    {
                        // Guards against a second DESTROY, since the first one sets ViewComponent
                        // to null.
                        if (ViewComponent != null)
                        {
                            GAUIMask.InstanceVar.Func_UnLock("HelpMediator");

                            this.ViewComponent.Func_Destroy();
                            ViewComponent = null;
                        }
                    }
                    break;

                case GAHelpPaiXingYSMediator.HIDE:
                    {
                        // The content container is removed before hiding, so a SHOW after the
                        // destruction has taken effect builds it again.
                        ViewComponent.Func_Del_child();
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
                        // Exit is sent as a DESTROY notification, so it takes the same path in
                        // HandleNotification as any other DESTROY.
                        SendNotification(GAHelpPaiXingYSMediator.DESTROY);
                    }
                    break;

                default:
                    break;
            }
        }


        /// <summary>
        /// This method and the four below expose the GAMediatorBase implementations past this
        /// class's overrides. BaseHandleNotification skips the waiting check and the switch.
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
