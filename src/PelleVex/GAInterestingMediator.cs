/*
 * Mediates the phrase panel through PureMVC notifications. While the mediator is waiting, the
 * first notification other than DESTROY builds the view, and all but LOAD and DESTROY are queued
 * to run once loading ends. After loading, SHOW and POPPAGE make the view visible, BOUNCEPAGE
 * hides it, and DESTROY unhooks the view's load event and destroys it.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PelleVex
{
    /// <summary>
    /// The table's phrase panel: loaded with the table, popped up and put away by the table's
    /// menu, destroyed when the table goes.
    /// </summary>
    public class GAInterestingMediator : GAMediatorBase
    {
        /// <summary>
        /// new hides the base NAME; the other names are built from it, so each is unique to this
        /// mediator.
        /// </summary>
        public new const string NAME = "InterestingMediator";
        public const string LOAD = NAME + "load";
        public const string SHOW = NAME + "show";
        public const string DESTROY = NAME + "Destroy";
        public const string GETCONFIG = NAME + "Getconfig";
        public const string POPPAGE = NAME + "PopPage";
        public const string BOUNCEPAGE = NAME + "BouncePage";
        public const string SET_RENDER_QUEUE = NAME + "set render queue";

        public GAInterestingMediator() : base(NAME)
        {
        }

        public GAViewBase ViewComponent
        {
            get { return (GAViewBase)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string> { LOAD, SHOW, DESTROY, GETCONFIG, POPPAGE, BOUNCEPAGE, SET_RENDER_QUEUE };
        }

        public override void HandleNotification(INotification notification)
        {
            if (waiting)
            {
                // A destroy that arrives while waiting is dropped, not queued.
                if (notification.Name == DESTROY)
                {
                    return;
                }
                // Any other notification builds the view the first time.
                if (m_viewComponent == null)
                {
                    Func_Init();
                }
                // LOAD is not queued, because the view's loadFinish handler answers it once the
                // asset is in.
                if (notification.Name != LOAD)
                {
                    Func_Enqueue(notification);
                }
                return;
            }

            switch (notification.Name)
            {
                case LOAD:
                    // Already loaded: whoever waits for the load is told at once.
                    Func_LoadFinish();
                    break;
                case SHOW:
                case POPPAGE:
                    ViewComponent.Func_Show(true);
                    break;
                case BOUNCEPAGE:
                    ViewComponent.Func_Hide();
                    break;
                case DESTROY:
                    // The handler comes off first, so the destroyed view no longer holds this
                    // mediator's method.
                    ViewComponent.loadFinish -= Func_LoadFinish;
                    ViewComponent.Func_Destroy();
                    ViewComponent = null;
                    break;
            }
        }

        public override void Func_Init()
        {
            ViewComponent = new GAViewBase(GAAssetsManager.Instance.GetUIAsset(GAUILib.Interesting));
            ViewComponent.loadFinish += Func_LoadFinish;
            // The panel starts put away; the menu pops it up.
            ViewComponent.Func_Show(false);
            base.Func_Init();
        }
    }
}
