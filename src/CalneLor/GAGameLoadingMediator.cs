/*
 * Runs the loading screen's view through PureMVC notifications: LOAD builds a GAGameLoadingView
 * under the given Transform, and SHOW, PLAY, HIDE, CLOSE and DESTROY then drive that view. When
 * the view reports that its play sequence has finished, the mediator sends the "DeskMediatorshow"
 * notification. CLOSE and DESTROY both clear the view, after which only a new LOAD is acted on.
 */
using PureMVC.Patterns;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CalneLor
{
    public class GAGameLoadingMediator : Mediator
    {
        public const string NAME = "GameLoadingMediator";
        /// <summary>
        /// Each name is NAME plus a suffix, e.g. LOAD is "GameLoadingMediatorload".
        /// </summary>
        public const string LOAD = (NAME + "load");
        public const string SHOW = (NAME + "show");
        public const string CLOSE = (NAME + "close");
        public const string HIDE = (NAME + "hide");
        public const string PLAY = (NAME + "play");
        public const string DESTROY = (NAME + "destroy");

        public event Action loadFinish;

        public GAGameLoadingMediator() : base(NAME)
        {
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        /// <summary>
        /// The view's events are attached before Func_InitView, so any play that initialization
        /// starts will still report back here.
        /// </summary>
        public void Func_Init(Transform t)
        {
            ViewComponent = new GAGameLoadingView(t);
            ViewComponent.playFinish += Func_PlayFinish;
            ViewComponent.effectFinish += Func_EffectFinish;
            ViewComponent.Func_InitView();
        }

        public override void OnRemove()
        {
            ViewComponent.playFinish -= Func_PlayFinish;
            ViewComponent.effectFinish -= Func_EffectFinish;
            base.OnRemove();
        }

        private void Func_PlayFinish()
        {
            SendNotification("DeskMediatorshow");
        }

        private void Func_EffectFinish()
        {
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string> { SHOW, LOAD, CLOSE, HIDE, PLAY,DESTROY};
        }

        public override void HandleNotification(PureMVC.Interfaces.INotification notification)
        {
            // Until LOAD has created a view, or after CLOSE or DESTROY has cleared it, every other
            // notification is dropped.
            if (!notification.Name.Equals(LOAD) && ViewComponent == null)
                return;
            switch (notification.Name)
            {
                case LOAD:
                    // The body is cast with as, so a body that is not a Transform arrives as null.
                    var t = notification.Body as Transform;
                    Func_Init(t);
                    break;
                case SHOW:
                    ViewComponent.Func_ShowUI();
                    break;
                case CLOSE:
                    Func_Exit();
                    break;
                case HIDE:
                    ViewComponent.Func_Hide();
                    break;
                case PLAY:
                    ViewComponent.Func_Play();
                    break;
                case DESTROY:
                    ViewComponent.Func_Hide();
                    // The view is cleared only after removal, so OnRemove can still detach its
                    // handlers from it.
                    Facade.RemoveMediator(NAME);
                    ViewComponent = null;
                    break;
                default:
                    break;
            }
        }

        public GAGameLoadingView ViewComponent
        {
            get { return (GAGameLoadingView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        /// <summary>
        /// Hides the view and drops it while the mediator stays registered, so a later LOAD can
        /// build a fresh view.
        /// </summary>
        private void Func_Exit()
        {
            ViewComponent.Func_Hide();
            ViewComponent = null;
        }
    }
}
