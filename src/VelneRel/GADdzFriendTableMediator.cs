/*
 * Drives the friend-table game view through PureMVC notifications, including its end-of-match
 * settlement panel and the share or save-to-album flow for that settlement. Func_Init builds the
 * view from an already loaded UI asset and hooks its events; OnRemove unhooks the same three
 * handlers. While the base class reports waiting, notifications are queued and a LOAD also
 * triggers initialisation. Afterwards they are dispatched straight to the view. A share press
 * makes the view prepare the settlement. Its finish event then starts a timed coroutine that asks
 * for the picture to be saved, shows a result alert and resets the share button.
 */
using PureMVC.Interfaces;
using RenvoVio.BaseCom;
using System.Collections.Generic;
using UnityEngine;
using System;
using PelleVex;
using System.Collections;



namespace VelneRel
{
    public class GADdzFriendTableMediator : GAMediatorBase
    {
        /// <summary>
        /// Hides the base NAME. Every notification name below is this string plus a suffix, so SHOW
        /// is "DdzFriendTableMediatorshow".
        /// </summary>
        public new const string NAME = "DdzFriendTableMediator";

        public const string LOAD = NAME + "load";

        public const string SHOW = NAME + "show";

        public const string CLOSE = NAME + "close";

        public const string HIDE = NAME + "hide";

        public const string DESTROY = NAME + "destroy";

        public const string SHOWTOTALSETTLEMENT = NAME + "showtotalsettlement";

        public const string CLOSETOTALSETTLEMENT = NAME + "closetotalsettlement";

        public GADdzFriendTableMediator() : base(NAME)
        {
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void Func_Init()
        {
            //已经预加载过资源了
            UIAsset ass = GAAssetsManager.Instance.GetUIAsset(GAUILib.DdzFriendTable);

            // Handlers are attached before base.Func_Init runs, so events the view raises during
            // base initialisation already reach this mediator.
            ViewComponent = new GADdzFriendTableBaseView(ass);

            ViewComponent.loadFinish +=  Func_LoadFinish;

            ViewComponent.onPressfTableButtonsVar += Func_OnPressfTableButtons;

            ViewComponent.initShareFinishVar += Func_InitShareFinish;

            base.Func_Init();

            // The view starts hidden; only a SHOW notification makes it visible.
            ViewComponent.Func_Show(false);

        }

        public override void OnRemove()
        {

            // Detaches the same three handlers added in Func_Init, so a destroyed view keeps no
            // reference to this mediator.
            ViewComponent.loadFinish -= Func_LoadFinish;

            ViewComponent.onPressfTableButtonsVar -= Func_OnPressfTableButtons;

            ViewComponent.initShareFinishVar -= Func_InitShareFinish;

            base.OnRemove();
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>()
            {
                SHOW,
                LOAD,
                CLOSE,
                DESTROY,
                HIDE,
                SHOWTOTALSETTLEMENT,
                CLOSETOTALSETTLEMENT
            };
        }

        public override void HandleNotification(INotification notification)
        {

            // While waiting, every notification is queued for later rather than handled. A LOAD
            // additionally starts initialisation, and is queued as well.
            if (waiting)
            {
                if (notification.Name.Equals(LOAD))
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
                        ViewComponent.Func_Show(false);
                        break;
                    case SHOW:
                        ViewComponent.Func_Show();
                        break;
                    case CLOSE:
                        break;
                    case HIDE:
                        if (ViewComponent != null)
                        {
                            ViewComponent.Func_Hide();
                        }
                        break;
                    case DESTROY:
                        if (ViewComponent != null)
                        {
                            ViewComponent.Func_Destroy();
                            // The mediator unregisters itself after destroying the view; the view
                            // reference is then cleared so the later null checks skip HIDE and the
                            // settlement notifications.
                            this.Facade.RemoveMediator(NAME);
                            ViewComponent = null;
                        }
                        break;
                    case SHOWTOTALSETTLEMENT:
                        if (ViewComponent != null)
                        {
                            ViewComponent.Func_ShowfTableEndSettleMent();
                        }
                        break;
                    case CLOSETOTALSETTLEMENT:
                        if (ViewComponent != null)
                        {
                            ViewComponent.Func_ClosefTableEndSettleMent();
                        }
                        break;
                }
            } 
        }

        public GADdzFriendTableBaseView ViewComponent
        {
            // Exposes the base view field as the concrete view type; a null field gives null, and
            // a view of another type makes the cast throw InvalidCastException.
            get { return (GADdzFriendTableBaseView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        private void Func_OnPressfTableButtons(string name)
        {
            switch (name)
            {
                case "btnback":
                    SendNotification("back lobby");
                    break;
                // The share and save-to-album buttons take the same path: both hide the auto alert
                // and ask the view to prepare the settlement for sharing.
                case "btnshare":
                    Func_ShareSettleMentToFriend();
                    break;
                case "btnSaveToPhoto":
                    Func_ShareSettleMentToFriend();
                    break;
            }
        }

        private void Func_ShareSettleMentToFriend()
        {
            if (ViewComponent!=null)
            {

                SendNotification("AlertMediatorhideautotweenalert");

                ViewComponent.Func_ShareSettleMent();

            }
            
        }

        private void Func_InitShareFinish()
        {
            // The coroutine runs on Main.instance, so its waits depend on that object staying
            // active.
            Main.instance.StartCoroutine(Func_Share());
        }

        IEnumerator Func_Share()
        {
            yield return new WaitForSeconds(0.5f);

            // Waits half a second before requesting the save, then passes Func_ShareFinishAlert as
            // the callback that reports success or failure.
            SendNotification("save picture to desktop", new PictureInfo(this.Func_ShareFinishAlert, null));

            //弹出保存到相册成功的提示框

            //然后初始化保存按钮
            yield return new WaitForSeconds(0.1f);

            // After a further 0.1 s the view's share button is reinitialised, so another share can
            // be made.
            ViewComponent.Func_ShareButtonInit();

        }

        private void Func_ShareFinishAlert(bool state)
        {
            if (state)
            {
                // Success and failure use the same title and button text IDs; only the message ID
                // differs between the two branches.
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("160016"), GATextManager.Instance.GetByID("160017"), GATextManager.Instance.GetByID("160018"), Func_AlertOk));
            }
            else
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("160016"), GATextManager.Instance.GetByID("160034"), GATextManager.Instance.GetByID("160018"), Func_AlertOk));
            }
        }

        /// <summary>
        /// OK callback for the result alert; pressing OK does nothing beyond what the alert does
        /// itself.
        /// </summary>
        private void Func_AlertOk()
        {

        }



    }
}
