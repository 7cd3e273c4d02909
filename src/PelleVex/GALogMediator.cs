/*
 * Drives the log screen through PureMVC notifications. SHOWUI shows the view and sets its title
 * from GALogProxy.titel. INIT_RECHARGE_DATA and INIT_BACKPACK_DATA each switch to their panel and
 * fill it from the list carried in the notification body. DESTROY and the view's close event both
 * end in Func_Close. While the base class's waiting flag is set, nothing is applied to the view:
 * notifications are handed to Func_Enqueue, and the first of them builds the view.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PelleVex
{
    /// <summary>
    /// The log screen (recharge log, item log): shown when the log proxy has the list the
    /// server sent, closed by its close button.
    /// </summary>
    public class GALogMediator : GAMediatorBase
    {
        public new const string NAME = "LogMediator";
        public const string SHOWUI = NAME + "ShowUI";
        public const string DESTROY = NAME + "Destroy";
        public const string INIT_BACKPACK_DATA = NAME + "init backpack data";
        public const string INIT_RECHARGE_DATA = NAME + "init recharge data";

        public GALogMediator() : base(NAME)
        {
        }

        public GALogView ViewComponent
        {
            get { return (GALogView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string> { SHOWUI, DESTROY, INIT_BACKPACK_DATA, INIT_RECHARGE_DATA };
        }

        public override void HandleNotification(INotification notification)
        {
            // Until waiting clears, nothing reaches the view directly. Any notification except
            // DESTROY creates the view if there is none yet and is then handed to Func_Enqueue. A
            // DESTROY in this state is dropped.
            if (waiting)
            {
                if (notification.Name == DESTROY)
                {
                    return;
                }
                if (m_viewComponent == null)
                {
                    Func_Init();
                }
                Func_Enqueue(notification);
                return;
            }

            switch (notification.Name)
            {
                case SHOWUI:
                    ViewComponent.Func_ShowUI();
                    ViewComponent.Func_SetTitelText(GALogProxy.titel);
                    break;
                case INIT_RECHARGE_DATA:
                    ViewComponent.Func_SetPanelShow("RechargePanel");
                    // The body is cast with as, so a body of any other type reaches the view as
                    // null.
                    ViewComponent.Func_InitRecharegUIList(notification.Body as List<GALogProxy.RechargeData>);
                    break;
                case INIT_BACKPACK_DATA:
                    ViewComponent.Func_SetPanelShow("BackPackPanel");
                    ViewComponent.Func_InitBackPackLogUIList(notification.Body as List<GALogProxy.BackPackLogData>);
                    break;
                case DESTROY:
                    Func_Close();
                    break;
            }
        }

        public override void Func_Init()
        {
            // The handlers are attached before Func_Show is called, so an event raised during
            // Func_Show already reaches this mediator.
            ViewComponent = new GALogView(GAAssetsManager.Instance.GetUIAsset(GAUILib.Log));
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.closeVar += Func_Close;
            ViewComponent.Func_Show();
            base.Func_Init();
        }

        private void Func_Close()
        {
            // Makes a second close a no-op, for example the close button followed by a DESTROY
            // notification.
            if (ViewComponent == null)
            {
                return;
            }
            // Unsubscribing first keeps the view being destroyed from calling back into this
            // mediator. Clearing the reference afterwards is what makes the early return above
            // work.
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.closeVar -= Func_Close;
            ViewComponent.Func_DectroyUpdateEvent();
            ViewComponent.Func_Destroy();
            ViewComponent = null;
        }
    }
}
