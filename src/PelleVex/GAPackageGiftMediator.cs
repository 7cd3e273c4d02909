/*
 * Mediates the package gift panel through PureMVC notifications. On LOAD, or on SHOW while the
 * base class is waiting, Func_Init builds a GAPackageGiftView from the PackageGift UI asset, wires
 * up its load-finish and button events, and shows it. Later SHOW, HIDE and DESTROY notifications
 * are passed straight to that view. When the view reports that loading has finished, loadFinish
 * subscribers run before the base handler. A press on the gift button becomes a notification for
 * the alert mediator's recharge offer.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using RenvoVio;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace PelleVex
{
    public class GAPackageGiftMediator : GAMediatorBase
    {
        public new const string NAME = "PackageGiftMediator";

        public new const string LOAD = "PackageGiftMediatorload";

        public new const string SHOW = "PackageGiftMediatorshow";

        public const string CLOSE = "PackageGiftMediatorclose";

        public new const string DESTROY = "PackageGiftMediatordestroy";

        public new const string HIDE = "PackageGiftMediatorHide";

        private Action _loadFinishAction;

        public GAPackageGiftMediator()
            : base("PackageGiftMediator")
        {
        }

        /// <summary>
        /// Add and remove swap the delegate with a compare-exchange loop. If another thread changes
        /// _loadFinishAction between the read and the swap, the returned value differs from the one
        /// that was combined, so the loop retries on the fresh value and no subscription is lost.
        /// </summary>
        public event Action loadFinish
        {
            add
            {
                Action action = this._loadFinishAction;
                Action action2;
                do
                {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this._loadFinishAction, (Action)Delegate.Combine(action2, value), action);
                }
                while (action != action2);
            }
            remove
            {
                Action action = this._loadFinishAction;
                Action action2;
                do
                {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this._loadFinishAction, (Action)Delegate.Remove(action2, value), action);
                }
                while (action != action2);
            }
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        /// <summary>
        /// The handlers are attached before Func_Show, so any load-finish or button event raised
        /// from then on reaches this mediator.
        /// </summary>
        public override void Func_Init()
        {
            ViewComponent = new GAPackageGiftView(GAAssetsManager.Instance.GetUIAsset(GAUILib.PackageGift));
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.functionVar += Func_Function;
            ViewComponent.Func_Show();
            base.Func_Init();
        }

        public override void OnRemove()
        {
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.functionVar -= Func_Function;
            base.OnRemove();
        }

        /// <summary>
        /// Subscribers to loadFinish run first and the base handling runs after them; with no
        /// subscribers, only the base runs.
        /// </summary>
        protected override void Func_LoadFinish()
        {
            if (this._loadFinishAction != null)
            {
                this._loadFinishAction();
            }
            base.Func_LoadFinish();
        }

        /// <summary>
        /// Typed access to the base's m_viewComponent; the getter casts, so a null reads back as
        /// null.
        /// </summary>
        public new GAPackageGiftView ViewComponent
        {
            get
            {
                return (GAPackageGiftView)m_viewComponent;
            }
            set
            {
                m_viewComponent = value;
            }
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>()
            {
                LOAD,  
                SHOW,  
                DESTROY,  
                HIDE  
            };
        }

        public override void HandleNotification(INotification notification)
        {
            // While waiting, every notification is queued for the base class, and a SHOW also
            // calls Func_Init first so that the view gets built.
            if (waiting)
            {
                if (notification.Name.Equals(SHOW))
                {
                    Func_Init();
                }
                Func_Enqueue(notification);
            }
            else
            {
                switch (notification.Name)
                {
                    case LOAD:
                        Func_Init();
                        break;
                    case SHOW:
                        ViewComponent.Func_ShowUI();
                        break;
                    case DESTROY:
                        // Clearing the reference after destroying the view makes a repeated
                        // DESTROY do nothing.
                        if (ViewComponent != null)
                        {
                            ViewComponent.Func_Destroy();
                            ViewComponent = null;
                        }
                        break;
                    case HIDE:
                        ViewComponent.Func_Hide();
                        break;
                    default:
                        break;
                }
            }
        }
        void Func_Function(string name)
        {
            GAMsgProxy msgPorxy = GameFacade.Instance.RetrieveProxy("MsgProxy") as GAMsgProxy;
            // The name comes from the clicked GameObject in the view, so only an object named
            // btn_package_gift sends the alert notification; any other name is ignored.
            switch (name)
            {
                case "btn_package_gift":
                    SendNotification("AlertMediatorshow recharge favourable");
                    break;
                default:
                    break;
            }
        }
    }
}
