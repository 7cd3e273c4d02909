/*
 * Drives the friend-table screen from PureMVC notifications. Func_Init builds a table view chosen
 * by the room's seat count and hooks the view's load, button and share-ready events.
 * HandleNotification maps this mediator's notification names onto that view's show, hide, destroy
 * and settlement calls. A share or save-to-photo button press starts a share sequence: the view
 * prepares the settlement, then a delayed coroutine sends a save-picture request and shows a
 * result alert through its callback.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PelleVex;
using Common;
using RenvoVio.BaseCom;
namespace VeltaVia
{
    public class GAJzdFriendTableMediator : GAMediatorBase
    {
        /// <summary>
        /// Each name is prefixed with NAME, which ties these notification strings to this mediator;
        /// together they are the set returned by ListNotificationInterests.
        /// </summary>
        public new const string NAME = "JzdFriendTableMediator";
        public const string LOAD = NAME + "load";
        public const string SHOW = NAME + "show";
        public const string CLOSE = NAME + "close";
        public const string HIDE = NAME + "hide";
        public const string DESTROY = NAME + "destroy";
        public const string SHOWTOTALSETTLEMENT = NAME + "showtotalsettlement";
        public const string CLOSETOTALSETTLEMENT = NAME + "closetotalsettlement";

		public GAJzdFriendTableMediator()
			: base(NAME)
		{

        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

		public override void Func_Init()
        {
            UIAsset asset = GAAssetsManager.Instance.GetUIAsset(GAUILib.DdzFriendTable);
            
            GameRoom r = GameClient.GetCurGameRoom();

			// Seat count picks the view: 3 uses the base friend-table view, while 5 and 4 use
			// their own subclasses, all stored through the typed ViewComponent property.
			if (r.site_count == 3)
            {
                ViewComponent = new GAJzdFriendTableBaseView(asset);
            }
            else if (r.site_count == 5)
            {
                ViewComponent = new GAJzdFiveFriendTableView(asset);      
            }
            else if (r.site_count == 4)
            {
                ViewComponent = new JzdFourFriendTableView(asset);
            }
            // These three view events are attached here and detached in OnRemove in matching
            // pairs, so each handler is removed when the mediator is removed.
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.onPressfTableButtonsVar += Func_OnPressfTableButtons;
            ViewComponent.initShareFinishVar += Func_InitShareFinish;
            base.Func_Init();
            ViewComponent.Func_Show(false);
        }

        public override void OnRemove()
        {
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
            // While the base class reports waiting, notifications are queued instead of handled; a
            // LOAD arriving in that state first builds the view and is still queued like the rest.
            if (waiting)
            {
                if (notification.Name.Equals(LOAD))
                {
                    Func_Init();
                }
                Func_Enqueue(notification);
                return;
            }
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
                    // HIDE, DESTROY and the settlement cases check for null because DESTROY clears
                    // ViewComponent, after which these notifications do nothing.
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_Hide();
                    }
                    break;
                case DESTROY:
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_Destroy();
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
                default:
                    break;
            }
        }

        /// <summary>
        /// Reads the base mediator's m_viewComponent as GAJzdFriendTableBaseView, which the five-
        /// and four-seat views derive from; DESTROY drops the view by setting null here.
        /// </summary>
        public new GAJzdFriendTableBaseView ViewComponent
        {
            get
            {
                return (GAJzdFriendTableBaseView)m_viewComponent;
            }
            set
            {
                m_viewComponent = value;
            }
        }

        private void Func_OnPressfTableButtons(string name)
        {
            switch (name)
            {
                // The share and save-to-photo buttons take the same share path; any other name is
                // ignored.
                case "btnback":
                    SendNotification("back lobby");
                    break;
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
            if (ViewComponent != null)
            {
                // The auto-tween alert is hidden before the view starts sharing; the view later
                // raises initShareFinishVar, which leads to Func_Share on Main.instance.
                SendNotification("AlertMediatorhideautotweenalert");
                ViewComponent.Func_ShareSettleMent();
            }
        }

        private void Func_InitShareFinish()
        {
            Main.instance.StartCoroutine(Func_Share());
        }

        private System.Collections.IEnumerator Func_Share()
        {
            // Sends the save request half a second after the view reports it is ready, then 0.1 s
            // later lets the view reset its share button; the save result comes back through
            // Func_ShareFinishAlert.
            yield return new WaitForSeconds(0.5f);
            SendNotification("save picture to desktop", new PictureInfo(Func_ShareFinishAlert, null));
            yield return new WaitForSeconds(0.1f);
            ViewComponent.Func_ShareButtonInit();
        }

        private void Func_ShareFinishAlert(bool state)
        {
            // Success and failure use the same title and button texts (160016, 160018) and differ
            // only in the message id: 160017 on success, 160034 otherwise.
            if (state == true)
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("160016"),
                GATextManager.Instance.GetByID("160017"), GATextManager.Instance.GetByID("160018"), Func_AlertOk));
            }
            else
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("160016"),
               GATextManager.Instance.GetByID("160034"), GATextManager.Instance.GetByID("160018"), Func_AlertOk));
            }
        }

        /// <summary>
        /// Passed as the alert's confirm callback; confirming runs nothing more.
        /// </summary>
        private void Func_AlertOk()
        {

        }

    }
}
