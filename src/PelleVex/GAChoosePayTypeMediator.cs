/*
 * A PureMVC mediator that owns a pay-type chooser view. It builds the view on LOAD, or on SHOW
 * while the base waiting flag is set. SHOW, HIDE and DESTROY notifications are passed on to the
 * view, and the view is torn down when it reports its close button. Func_Init creates the view
 * from a UI asset and subscribes to its load-finished and button events before showing it.
 * OnRemove detaches those same two handlers. Each notification name is NAME plus a suffix, so SHOW
 * is "ChoosePayTypeMediatorshow".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PelleVex
{
    public class GAChoosePayTypeMediator : GAMediatorBase
    {
        /// <summary>
        /// Hides the base NAME; the constructor passes this value to the base as the mediator's
        /// name.
        /// </summary>
        public new const string NAME = "ChoosePayTypeMediator";

        //ChoosePayType 的通知名称
        public const string LOAD = NAME + "load";
        public const string SHOW = NAME + "show";
        public const string CLOSE = NAME + "close";
        public const string DESTROY = NAME + "destroy";
        public const string HIDE = NAME + "Hide";

        public GAChoosePayTypeMediator()
            : base(NAME)
        {

        }

        /// <summary>
        /// Hides the base event; Func_LoadFinish raises this one first and then lets the base
        /// finish its own handling.
        /// </summary>
        public new event System.Action loadFinish;

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void Func_Init()
        {
            //，调用View层代码，添加视图到舞台
            ViewComponent = new GAChoosePayTypeView(GAAssetsManager.Instance.GetUIAsset(GAUILib.ChoosePayType));

            // Both handlers are attached before Func_Show, so a load completion or button click
            // from the new view reaches this mediator.
            ViewComponent.loadFinish += Func_LoadFinish;
            //关注子组件回调事件
            ViewComponent.functionVar += Func_Function;

            ViewComponent.Func_Show();
            base.Func_Init();
        }

        public override void OnRemove()
        {
            // Undoes exactly the two subscriptions made in Func_Init.
            ViewComponent.loadFinish -= Func_LoadFinish;
            //取消关注
            ViewComponent.functionVar -= Func_Function;
            base.OnRemove();
        }

        protected override void Func_LoadFinish()
        {
            if (loadFinish != null)
            {
                loadFinish();
            }
            base.Func_LoadFinish();
        }

        /// <summary>
        /// Typed access to the base m_viewComponent field; the getter casts, and setting null
        /// clears the shared field.
        /// </summary>
        public GAChoosePayTypeView ViewComponent
        {
            set { m_viewComponent = value; }
            get { return (GAChoosePayTypeView)m_viewComponent; }
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>
			{
                LOAD,
                SHOW,
                DESTROY,
                HIDE
			};
        }

        public override void HandleNotification(INotification notification)
        {
            // While waiting, notifications go to Func_Enqueue instead of the switch below; SHOW
            // also starts Func_Init so the view gets built.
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
                case LOAD:
                    Func_Init();
                    break;
                case SHOW:

                    // The view can be null here because DESTROY and the close button both clear
                    // it.
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_ShowChooseUi();
                    }
                    break;
                case DESTROY:

                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_Destroy();
                        // Clearing the reference makes later SHOW, HIDE and DESTROY do nothing
                        // until LOAD builds a new view.
                        ViewComponent = null;
                    }
                    break;
                case HIDE:

                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_Hide();
                    }
                    break;
            }
        }

        private void Func_Function(string name)
        {
            GAMsgProxy msgProxy =GameFacade.Instance.RetrieveProxy("MsgProxy") as GAMsgProxy;
            switch (name)
            {
                // The view passes the clicked GameObject's name, so this matches the close button
                // found at "UseBoxPanel/btnClose".
                case "btnClose":
                    ViewComponent.Func_Destroy();
                    ViewComponent = null;
                    break;
                default:
                    break;
            }
        }
    }
}
