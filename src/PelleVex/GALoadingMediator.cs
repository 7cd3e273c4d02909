/*
 * A mediator for the loading screen. Func_Init reads the loading UI's url, version and asset name
 * from PlayerPrefs, using built-in defaults when they are missing. If a view already exists it
 * only shows it again. Otherwise it builds a GALoadingView from the stored values when CachingMng
 * reports that version as cached, and from the defaults when it does not. SHOW, HIDE, DESTROY and
 * LOADING_NOTHING act on the existing view; LOAD and CLOSE are accepted but do nothing. IsShow
 * reports false when there is no view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using System.Text;

namespace PelleVex
{
    public class GALoadingMediator : GAMediatorBase
    {
        public new const string NAME = "LoadingMediator";

        //LoadingMediator 的通知名称
        public const string LOAD = NAME + "load";
        public const string SHOW = NAME + "show";
        public const string HIDE = NAME + "hide";
        public const string CLOSE = NAME + "close";
        /// <summary>
        /// A literal that equals NAME + "loading nothing".
        /// </summary>
        public const string LOADING_NOTHING = "LoadingMediatorloading nothing";
        public const string DESTROY = NAME + "destroy";
        /// <summary>
        /// URL, VERSION and NAME also serve as PlayerPrefs keys in Func_Init.
        /// </summary>
        public const string URL = NAME + "url";
        public const string VERSION = NAME + "version";

        public GALoadingMediator()
            : base(NAME)
        {

        }

        public override void OnRemove()
        {
            base.OnRemove();
        }

        public GALoadingView ViewComponent
        {
            set { m_viewComponent = value; }
            get { return (GALoadingView)m_viewComponent; }
        }

        public override IList<string> ListNotificationInterests()
        { 
            return new List<string>
			{
                LOAD,
                SHOW,
                HIDE,
                CLOSE,
                LOADING_NOTHING,
                DESTROY
			};
        }

        public override void HandleNotification(INotification notification)
        {
            // While waiting, notifications are passed to Func_Enqueue; SHOW also runs Func_Init
            // first.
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
                // LOAD and CLOSE are in the interest list but take no action here.
                case LOAD:
                    break;
                case SHOW:
                    if (ViewComponent != null)
                    {
                        ViewComponent.ShowUI();
                    }
                    break;
                case HIDE:
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_Hide();
                    }
                    break;
                case CLOSE:
                    break;
                case LOADING_NOTHING:
                    // Puts the loading text back on the labels and restarts the progress bar at 0.
                    ViewComponent.Nothing();
                    break;
                // DESTROY only hides the view and keeps the reference, so a later SHOW or
                // Func_Init reuses it.
                case DESTROY:
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_Hide();
                    }
                    break;
            }
        }

        public override void Func_Init()
        {
                // With nothing stored, the values are url GAEntry.getpath +
                // "/ui/ui_sceneloadin_g", version -1 and name "sceneloading".
                string _url = PlayerPrefs.GetString(URL, GAEntry.getpath + "/ui/ui_sceneloadin_g");
                int _version = PlayerPrefs.GetInt(VERSION, -1);
                string _name = PlayerPrefs.GetString(NAME, "sceneloading");
                // When the view exists, it is only shown again, and neither the subscription nor
                // base.Func_Init is repeated.
                if (ViewComponent != null)
                {
                    ViewComponent.ShowUI();
                }
                else
                {
                    // If the stored url is not cached at the stored version, the view uses the
                    // default url, "sceneloading" and version -1 instead.
                    if (CachingMng.IsVersionCached(_url, _version))
                    {
                        ViewComponent = new GALoadingView(_url, _name, _version);
                    }
                    else
                    {
                        ViewComponent = new GALoadingView(GAEntry.getpath + "/ui/ui_sceneloadin_g", "sceneloading", -1);
                    }
                    // Subscribed before Func_Show, so a load completion from the view reaches
                    // Func_LoadFinish.
                    ViewComponent.loadFinish += Func_LoadFinish;

                    ViewComponent.Func_Show();
                    base.Func_Init();
                }
        }

        public bool IsShow
        {
            get
            {
                // Returns false instead of reading through a null view.
                if (ViewComponent == null)
                {
                    return false;
                }
                return ViewComponent.IsShow;
            }
        }
    }
}
