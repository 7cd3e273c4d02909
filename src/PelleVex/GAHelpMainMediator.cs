/*
 * Passes notifications from the facade to a GAHelpMainView. A SHOW that arrives while the base
 * class is waiting builds the view in Func_Init. While waiting, every notification is passed to
 * Func_Enqueue. After that, each notification is dispatched by name to a view method. The view
 * reports button presses through functionVar, and an exit press makes this mediator send destroy
 * notifications for itself and three other help mediators. Func_Init and OnRemove add and remove
 * the same two view handlers.
 */
namespace PelleVex
{
    using PureMVC.Interfaces;
    using PureMVC.Patterns;
    using System;
    using System.Collections.Generic;
    using XLua;

    [Hotfix]
    public class GAHelpMainMediator : GAMediatorBase
    {
        /// <summary>
        /// Same string the constructor passes to the base; the other constants are this name
        /// followed by a suffix.
        /// </summary>
        public const string NAME = "HelpMainMediator";
        public const string LOAD = "HelpMainMediatorload";
        public const string SHOW = "HelpMainMediatorshow";
        public const string SHOW_FRIEND = "HelpMainMediatorshow freind";
        public const string CLOSE = "HelpMainMediatorclose";
        public const string DESTROY = "HelpMainMediatordestroy";
        public const string HIDE = "HelpMainMediatorHide";
        public const string SETPANELDEPTH = "HelpMainMediatorsetpaneldepth";

        public event Action loadFinish;

        public GAHelpMainMediator() : base("HelpMainMediator")
        {
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        /// <summary>
        /// The view is created before the handlers are attached, because both subscriptions go
        /// through ViewComponent; Func_Show runs before the base Func_Init.
        /// </summary>
        public override void Func_Init()
        {
            base.m_viewComponent = new GAHelpMainView(GAAssetsManager.Instance.GetUIAsset(GAUILib.HelpMain));
            ViewComponent.loadFinish += new Action(Func_LoadFinish);
            ViewComponent.functionVar += new Action<string>(this.Func_Function);
            ViewComponent.Func_Show();
            base.Func_Init();
        }

        /// <summary>
        /// Detaches the two handlers that Func_Init attached to the view.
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
        public GAHelpMainView ViewComponent
        {
            get
            {
                return (GAHelpMainView) base.m_viewComponent;
            }
            set
            {
                this.m_viewComponent = value;
            }
        }

        /// <summary>
        /// Only these names are routed to HandleNotification.
        /// </summary>
        public override IList<string> ListNotificationInterests()
        {
            return new List<string> { LOAD, SHOW, SHOW_FRIEND, SETPANELDEPTH, DESTROY ,HIDE};
        }

        public override void HandleNotification(INotification notification)
        {
            // While the base reports waiting, a SHOW first creates the view through Func_Init.
            // Then the notification, SHOW included, is handed to Func_Enqueue instead of being
            // acted on here.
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
                    // LOAD calls Func_Show(false); every other name goes through the chain below,
                    // and a name that matches none of it does nothing.
                    if (!(name == LOAD))
                    {
                        if (name == SHOW)
                        {
                            ViewComponent.Func_ShowUI();
                            return;
                        }
                        if (name == SHOW_FRIEND)
                        {
                            ViewComponent.Func_ShowUIFriend();
                            return;
                        }
                        if (name == DESTROY)
                        {
                            // The null check makes a second DESTROY do nothing. The key
                            // "HelpMediator" is the one GAHelpMainView.Func_ShowUI locks the mask
                            // with, so the first DESTROY releases that lock before destroying the
                            // view.
                            if (ViewComponent != null)
                            {
                                GAUIMask.InstanceVar.Func_UnLock("HelpMediator");
                                ViewComponent.Func_Destroy();
                                ViewComponent = null;
                            }
                            return;
                        }
                        if (name == SETPANELDEPTH)
                        {
                            if (ViewComponent != null)
                            {
                                // The body must be a boxed int, or the unboxing cast throws.
                                ViewComponent.Func_SetPanelDepth((int)notification.Body);
                            }
                            return;
                        }
                        if (name == HIDE)
                        {
                            ViewComponent.Func_Hide();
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
        /// Receives the names the view raises through functionVar; a null name or any name other
        /// than "btnExit" returns without effect.
        /// </summary>
        private void Func_Function(string name)
        {
            GAMsgProxy proxy = base.Facade.RetrieveProxy("MsgProxy") as GAMsgProxy;
            string key = name;
            if (key != null)
            {
                if (!(key == "btnExit"))
                    return;
                // Besides destroying this view, sends the destroy notification names of three
                // other help mediators.
                base.SendNotification(DESTROY);
                base.SendNotification("HelpPaiXingYSMediatordestroy");
                base.SendNotification("HelpPaiXingMCMediatordestroy");
                base.SendNotification("HelpPaiXingTDHMediatordestroy");
            }
        }
    }
}
