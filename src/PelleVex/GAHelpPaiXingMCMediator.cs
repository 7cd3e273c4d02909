/*
 * Drives one help panel through PureMVC notifications. Func_Init builds a GAHelpPaiXingMCView from
 * the HelpPaiXing_MC UI asset and starts showing it, and the LOAD, SHOW, HIDE and DESTROY
 * notifications are then routed to that view. While the inherited waiting flag is set,
 * notifications go to Func_Enqueue instead of the switch, and a SHOW that arrives in that state
 * first rebuilds the view. The view is stored in the base field m_viewComponent and read through
 * the typed ViewComponent property; DESTROY clears it.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// 麻城跑法
    /// </summary>
    public class GAHelpPaiXingMCMediator : GAMediatorBase
    {
        public new const string NAME = "HelpPaiXingMCMediator";

        public const string LOAD = "HelpPaiXingMCMediatorload";

        public const string SHOW = "HelpPaiXingMCMediatorshow";

        public const string CLOSE = "HelpPaiXingMCMediatorclose";

        public const string DESTROY = "HelpPaiXingMCMediatordestroy";

        public const string HIDE = "HelpPaiXingMCMediatorHide";

        public event Action loadFinish;

        public GAHelpPaiXingMCMediator() : base(NAME)
        {
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void Func_Init()
        {
            // Each call creates a new view. The listener is attached before Func_Show, so a
            // completion raised while showing still reaches Func_LoadFinish. base.Func_Init runs
            // only once the view exists.
            ViewComponent = new GAHelpPaiXingMCView(GAAssetsManager.Instance.GetUIAsset(GAUILib.HelpPaiXing_MC));
            ViewComponent.loadFinish += Func_LoadFinish;

            ViewComponent.Func_Show();
            base.Func_Init();
        }


        public override void OnRemove()
        {
            ViewComponent.loadFinish -= Func_LoadFinish;

            base.OnRemove();
        }

        public new GAHelpPaiXingMCView ViewComponent
        {
            // This is an explicit cast, so an empty field reads as null and a view of any other
            // type throws InvalidCastException.
            get { return (GAHelpPaiXingMCView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>()
            {
               GAHelpPaiXingMCMediator.LOAD,
               GAHelpPaiXingMCMediator.SHOW,
               GAHelpPaiXingMCMediator.DESTROY,
               GAHelpPaiXingMCMediator.HIDE
            };
        }

        public override void HandleNotification(PureMVC.Interfaces.INotification notification)
        {
            if (waiting)
            {
                if (notification.Name.Equals(GAHelpPaiXingMCMediator.SHOW))
                {
                    //已经注册过，还要再接收，说明先隐藏，后显示
                    Func_Init();
                }

                // The notification is queued and the switch is skipped, and this includes SHOW.
                Func_Enqueue(notification);
                return;
            }

            switch (notification.Name)
            {
                case GAHelpPaiXingMCMediator.LOAD:
                    {
                        ViewComponent.Func_Show(false);
                    }
                    break;

                case GAHelpPaiXingMCMediator.SHOW:
                    {
                        // The body must be a non-null string, because the cast throws on other
                        // types and the view calls Equals on it. The value friendtable selects the
                        // alternate text.
                        string sType = ((string)notification.Body);
                        ViewComponent.Func_ShowUI(sType);
                    }
                    break;

                case GAHelpPaiXingMCMediator.DESTROY:
                    {
                        // A repeated DESTROY does nothing, because the first one clears
                        // ViewComponent.
                        if (ViewComponent != null)
                        {
                            GAUIMask.InstanceVar.Func_UnLock("HelpMediator");

                            this.ViewComponent.Func_Destroy();
                            ViewComponent = null;
                        }
                    }
                    break;

                case GAHelpPaiXingMCMediator.HIDE:
                    {
                        // The generated container is destroyed first. After Unity has carried out
                        // the destruction, the next SHOW builds the content again instead of
                        // reusing it.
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
                        SendNotification(GAHelpPaiXingMCMediator.DESTROY);
                    }
                    break;

                default:
                    break;
            }
        }


        /// <summary>
        /// This method and the four below are public pass-throughs that reach the GAMediatorBase
        /// implementations past this class's overrides. BaseHandleNotification skips both the
        /// waiting check and the switch.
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
