/*
 * Runs the inbox screen through notifications. SHOW shows the view and selects panel 1. SHOW_BODY,
 * whose body is a message id, opens that message and refreshes the list. DESTROY, or any call of
 * the view's function event, closes the screen. A click on a list row asks GAMsgProxy for that
 * message's body. While the base class's waiting flag is set, notifications go to Func_Enqueue
 * instead of the view.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// The hall inbox screen: shows the list that "open msg" fetched, opens a message's body on
    /// a click, and closes on its exit button.
    /// </summary>
    public class GAMsgMediator : GAMediatorBase
    {
        public new const string NAME = "MsgMediator";
        public const string SHOW = NAME + "show";
        public const string DESTROY = NAME + "destroy";
        public const string SHOW_BODY = NAME + "showbody";

        public GAMsgMediator() : base(NAME)
        {
        }

        public GAMsgView ViewComponent
        {
            get { return (GAMsgView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string> { SHOW, DESTROY, SHOW_BODY };
        }

        public override void HandleNotification(INotification notification)
        {
            // While waiting, only SHOW builds the view. Other notifications are handed to
            // Func_Enqueue even when no view exists yet, and DESTROY is dropped.
            if (waiting)
            {
                if (notification.Name == DESTROY)
                {
                    return;
                }
                if (notification.Name == SHOW && m_viewComponent == null)
                {
                    Func_Init();
                }
                Func_Enqueue(notification);
                return;
            }

            switch (notification.Name)
            {
                case SHOW:
                    ViewComponent.Func_ShowUI();
                    ViewComponent.Func_showWhichpanel(1);
                    break;
                case SHOW_BODY:
                    // Unboxing requires the body to be a boxed int; any other body throws here.
                    int id = (int)notification.Body;
                    ViewComponent.Func_OpenMsgBody(id);
                    // After the message body is opened and its row refreshed, the notification
                    // named "LobbyMediatorgetpupmsgcount" is sent. That name follows the
                    // NAME-plus-suffix pattern these mediators use.
                    ViewComponent.Func_UpdateMsgListView(id);
                    SendNotification("LobbyMediatorgetpupmsgcount");
                    break;
                case DESTROY:
                    Func_Close();
                    break;
            }
        }

        public override void Func_Init()
        {
            ViewComponent = new GAMsgView(GAAssetsManager.Instance.GetUIAsset(GAUILib.MsgActivity));
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.function += Func_Function;
            ViewComponent.onClickMsgItemsVar += Func_OnClickItem;
            ViewComponent.Func_Show();
            base.Func_Init();
        }

        private void Func_Function(string name)
        {
            // The only button of the screen is its exit ("Anchorright/btnExit/Sprite").
            Func_Close();
        }

        /// <summary>A row was clicked: its parent carries the message id as its name.</summary>
        private void Func_OnClickItem(GameObject go)
        {
            int id;
            // The message id is taken from the clicked object's parent name. A click with no
            // parent, or whose parent name is not an integer, is ignored. A valid id goes to the
            // proxy's RequestMsgBody.
            if (go.transform.parent != null && int.TryParse(go.transform.parent.name, out id))
            {
                GAMsgProxy proxy = Facade.RetrieveProxy(GAMsgProxy.NAME) as GAMsgProxy;
                proxy.RequestMsgBody(id);
            }
        }

        private void Func_Close()
        {
            if (ViewComponent != null)
            {
                ViewComponent.function -= Func_Function;
                ViewComponent.onClickMsgItemsVar -= Func_OnClickItem;
                ViewComponent.loadFinish -= Func_LoadFinish;
                ViewComponent.Func_Destroy();
                ViewComponent = null;
            }
            // The mask is unlocked under NAME even when the view was already gone, so a close with
            // no view still releases the lock.
            GAUIMask.InstanceVar.Func_UnLock(NAME);
        }
    }
}
