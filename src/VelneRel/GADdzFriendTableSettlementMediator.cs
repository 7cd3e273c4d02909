/*
 * Mediator for the friend-room settlement screen, built on the general settlement mediator. It
 * creates a GADdzFriendTableSettlementView and registers six extra notification names whose cases
 * forward to view methods. While the mediator is active it also hooks the view's settlement button
 * event, turning two button names into outgoing notifications with body true: one to give up the
 * room and one to get ready again.
 */
using PureMVC.Interfaces;
using RenvoVio;
using PelleVex;
using Common;
using System.Collections.Generic;
using UnityEngine;

namespace VelneRel
{
    public class GADdzFriendTableSettlementMediator : GADdzSettlementMediator
    {
		/// <summary>
		/// Each name joins the same prefix parts; senders must use these constants for the switch
		/// in HandleNotification to match.
		/// </summary>
		public const string SETFTABLEBUTTONS = "Ddz" + "SettlementMediator" + "setftablebuttons";

		public const string UPDATEFTABLECONTINUEGAMEBUTTON = "Ddz" + "SettlementMediator" + "updateftablecontinuegamebutton";

		public const string SHOWSPECIALTIPS = "Ddz" + "SettlementMediator" + "showspecialtips";

		public const string CLOSEFRIENDTABLESETTLEMENT = "Ddz" + "SettlementMediator" + "closefriendtablesettlement";

		public const string SHOWSETTMENTBTNTIPS = "Ddz" + "SettlementMediator" + "showsettmentbtntips";

		public const string HIDEROOMINFO = "Ddz" + "SettlementMediator" + "hideroominfo";

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void Func_InitExtend()
        {
            base.Func_InitExtend();
			// Subscribed here and removed in Func_OnRemoveExtend, so the handler stays attached
			// once per init and remove pair.
			ViewComponent.onPressfTableSettleMentButtonsVar += Func_OnPressfTableSettleMentButtons;
        }

        public override void Func_OnRemoveExtend()
        {
            base.Func_OnRemoveExtend();
			ViewComponent.onPressfTableSettleMentButtonsVar -= Func_OnPressfTableSettleMentButtons;
        }

        public override IList<string> Func_ListNotificationInterestsExtend(IList<string> list)
        {
			list.Add(SETFTABLEBUTTONS);
			list.Add(UPDATEFTABLECONTINUEGAMEBUTTON);
			list.Add(SHOWSPECIALTIPS);
			list.Add(CLOSEFRIENDTABLESETTLEMENT);
			list.Add(SHOWSETTMENTBTNTIPS);
			list.Add (HIDEROOMINFO);
            // The six names are appended first, then the list goes to the base, whose result is
            // returned.
            return base.Func_ListNotificationInterestsExtend(list);
        }

        public override void HandleNotification(INotification notification)
        {
            // Base handling runs for every notification; the friend-room cases run only while a
            // view exists.
            base.HandleNotification(notification);
            if (this.ViewComponent != null)
            {
                switch (notification.Name)
                {
					case SETFTABLEBUTTONS:
						// SETFTABLEBUTTONS and SHOWSETTMENTBTNTIPS expect a bool body, and any
						// other body type throws on the cast.
						this.ViewComponent.Func_SetFTableButtonsActive ((bool)notification.Body);
						break;
					case UPDATEFTABLECONTINUEGAMEBUTTON:
						this.ViewComponent.Func_UpdateFTableContinueGameButton ();
						break;
					case SHOWSPECIALTIPS:
						this.ViewComponent.Func_ShowSpecialTips ();
						break;
					case CLOSEFRIENDTABLESETTLEMENT:
						this.ViewComponent.Func_CloseFTableSettlement ();
						break;
					case SHOWSETTMENTBTNTIPS:
						this.ViewComponent.Func_SetSettmentBtnTipsActive((bool)notification.Body);
						break;
					case HIDEROOMINFO:
						this.ViewComponent.Func_HideRoomInfo ();
						break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 初始化场景;
        /// </summary>
        public override void Func_InitViewComponent()
        {
            // Reuses the shared DdzSettlement UI asset for the friend-room view.
            this.ViewComponent = new GADdzFriendTableSettlementView(GAAssetsManager.Instance.GetUIAsset(GAUILib.DdzSettlement));
        }

        /// <summary>
        /// Hides the base property and casts the stored m_viewComponent, so a stored view of
        /// another type throws on get.
        /// </summary>
        public new GADdzFriendTableSettlementView ViewComponent
        {
            set
            {
                this.m_viewComponent = value;
            }
            get
            {
                return (GADdzFriendTableSettlementView)this.m_viewComponent;
            }
        }

		private void Func_OnPressfTableSettleMentButtons(string name)
		{
			// Only btnCancerRoom and btnContinue send notifications; any other name is ignored.
			switch (name) {
			case "btnCancerRoom":
				this.SendNotification ("give up friend table", true);
				break;
			case "btnContinue":
				this.SendNotification ("ready friend table", true);
				break;
			default:
				break;
			}
		}
    }
}
