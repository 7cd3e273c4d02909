/*
 * Drives the help detail screen, a GAHelp_View, in the same way as the main help mediator. A SHOW
 * received while the base is waiting creates the view, every notification received then goes to
 * Func_Enqueue, and later ones are dispatched by name. SHOW carries a bool passed on as the
 * reconnect flag, and SHOW_DETAIL carries a string. HIDE and the exit button also send hide or
 * destroy notifications to three other help mediators. The mask lock keyed by NAME is released on
 * both HIDE and DESTROY.
 */
namespace PelleVex
{
    using PureMVC.Interfaces;
    using PureMVC.Patterns;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class GAHelpMediator : GAMediatorBase
    {
        /// <summary>
        /// Registers under the same string as NAME.
        /// </summary>
        public GAHelpMediator() : base("HelpMediator")
        {
        }

        public event Action loadFinish;

        public override void OnRegister()
        {
            base.OnRegister();
        }

        /// <summary>
        /// Builds the view from the Help UI asset, attaches its load and function handlers, shows
        /// it, and only then lets the base finish init.
        /// </summary>
        public override void Func_Init()
        {
            base.m_viewComponent = new GAHelp_View(GAAssetsManager.Instance.GetUIAsset(GAUILib.Help));
            ViewComponent.loadFinish += new Action(Func_LoadFinish);
            ViewComponent.functionVar += new Action<string>(this.Func_Function);
            ViewComponent.Func_Show();
            base.Func_Init();
        }

        /// <summary>
        /// Detaches the two handlers attached in Func_Init.
        /// </summary>
        public override void OnRemove()
        {
            ViewComponent.loadFinish -= new Action(Func_LoadFinish);
            ViewComponent.functionVar -= new Action<string>(this.Func_Function);
            base.OnRemove();
        }

         /// <summary>
         /// Typed wrapper over the base m_viewComponent; DESTROY sets it to null to release the
         /// view.
         /// </summary>
         public GAHelp_View ViewComponent
        {
            get
            {
                return (GAHelp_View) base.m_viewComponent;
            }
            set
            {
                this.m_viewComponent = value;
            }
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string> { LOAD, SHOW, SHOW_FRIEND, SHOW_DETAIL, SETPANELDEPTH, DESTROY, HIDE };
        }

        public override void HandleNotification(INotification notification)
        {
            // While waiting, a SHOW creates the view first; then the notification is handed to
            // Func_Enqueue rather than handled here.
            if (base.waiting)
            {
                if (notification.Name.Equals(SHOW))
                {
                    this.Func_Init();
                }
                base.Func_Enqueue(notification);
            }
            else
            {
                string name = notification.Name;
                if (name != null)
                {
                    bool isReconnect;
                    if (!(name == LOAD))
                    {
                        if (name == SHOW)
                        {
                            // The body must be a boxed bool, or the unboxing cast throws;
                            // GAHelpMainView sends true here when a rule button is pressed.
                            isReconnect = (bool)notification.Body;
                            ViewComponent.Func_ShowUI(isReconnect);
                            return;
                        }
                        if (name == SHOW_FRIEND)
                        {
                            ViewComponent.Func_ShowUIFriend();
                            return;
                        }
                        if (name == SHOW_DETAIL)
                        {
                            // The body is cast to string, so a null body passes null to the view.
                            ViewComponent.Func_ShowUIDetail((string)notification.Body);
                            return;
                        }
                        if (name == DESTROY)
                        {
                            // Releases the mask lock under NAME, the key
                            // GAHelpMainView.Func_ShowUI locks with, then destroys the view; the
                            // null check makes a second DESTROY do nothing.
                            if (ViewComponent != null)
                            {
                                GAUIMask.InstanceVar.Func_UnLock(NAME);
                                ViewComponent.Func_Destroy();
                                ViewComponent = null;
                            }
                            return;
                        }
                        if (name == SETPANELDEPTH)
                        {
                            if (ViewComponent != null)
                            {
                                ViewComponent.Func_SetPanelDepth((int)notification.Body);
                            }
                            return;
                        }
                        if (name == HIDE)
                        {
                            // Unlike DESTROY, keeps the view, but still releases the mask lock and
                            // sends hide notifications to three other help mediators.
                            ViewComponent.Func_Hide();
                            GAUIMask.InstanceVar.Func_UnLock(NAME);
                            base.Facade.SendNotification("HelpPaiXingYSMediatorHide");
                            base.Facade.SendNotification("HelpPaiXingMCMediatorHide");
                            base.Facade.SendNotification("HelpPaiXingTDHMediatorHide");
                        }
                    }
                    else
                    {
                        ViewComponent.Func_Show(false);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Only "btnExit" acts: it destroys this view and sends destroy for the same three
        /// mediators that HIDE hides.
        /// </summary>
        private void Func_Function(string name)
        {
            GAMsgProxy proxy = base.Facade.RetrieveProxy("MsgProxy") as GAMsgProxy;
            string key = name;
            if (key != null)
            {
                if (!(key == "btnExit"))
                    return;
                base.SendNotification(DESTROY);
                base.SendNotification("HelpPaiXingYSMediatordestroy");
                base.SendNotification("HelpPaiXingMCMediatordestroy");
                base.SendNotification("HelpPaiXingTDHMediatordestroy");
            }
        }

        /// <summary>
        /// Each constant below is NAME followed by a suffix; GAHelpMainView sends SHOW as the
        /// literal string "HelpMediatorshow".
        /// </summary>
        public const string NAME = "HelpMediator";

        public const string LOAD = "HelpMediatorload";

        public const string SHOW = "HelpMediatorshow";

        public const string SHOW_FRIEND = "HelpMediatorshow freind";

        public const string SHOW_DETAIL = "HelpMediatorshow detail";

        public const string CLOSE = "HelpMediatorclose";

        public const string DESTROY = "HelpMediatordestroy";

        public const string HIDE = "HelpMediatorHide";

        public const string SETPANELDEPTH = "HelpMediatorsetpaneldepth";
    }
}
