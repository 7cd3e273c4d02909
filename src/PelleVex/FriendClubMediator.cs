/*
 * Runs the friend-club window as a PureMVC mediator, turning notifications into calls on a
 * FriendClubView and view events back into notifications. A SHOW that arrives before the view
 * exists calls Func_Init, which builds the view and enters the base loading state, and the SHOW is
 * queued. It is replayed once the view reports loadFinish. Join and exit clicks arrive through
 * Function. A row's leave button goes through LeaveClub and a confirmation alert to ConfirmLeave,
 * with the chosen club id held in GARoomProxy.iCurrentClubIdVar between the two steps.
 */
using System.Collections.Generic;
using RenvoVio.BaseCom;
using PureMVC.Interfaces;
using UnityEngine;

namespace PelleVex
{
	public class FriendClubMediator : GAMediatorBase
	{
		public new const string NAME = "FriendClubMediator";

		/// <summary>
		/// Each name is NAME plus a suffix, so SHOW is "FriendClubMediatorshow", which keeps these
		/// distinct from other mediators' notifications.
		/// </summary>
		public const string LOAD = NAME + "load";
		
		public const string SHOW = NAME + "show";
		
		public const string HIDE = NAME + "hide";

		public const string DESTROY = NAME + "destroy";
		
		public const string UPDATECLUBDATA = NAME + "updateclubdata";

		public FriendClubMediator() : base(NAME)
		{
			
		}
		
		public override void Func_Init()
		{
			// The view is created here and nowhere else, so after Destroy clears it, the next SHOW
			// rebuilds it.
			ViewComponent = new FriendClubView(GAAssetsManager.Instance.GetUIAsset(GAUILib.FriendClub));
			ViewComponent.loadFinish += Func_LoadFinish;
			ViewComponent.functionVar += Function;
			ViewComponent.leaveClubVar += LeaveClub;
			ViewComponent.Func_Show();
			// The base call sets isLoading, so notifications that arrive until loadFinish fires
			// are queued rather than handled.
			base.Func_Init();
		}

		public override void OnRegister()
		{
			base.OnRegister();
		}


		public override void OnRemove()
		{
			// Unsubscribes the same three handlers added in Func_Init, so a removed mediator gets
			// no more view events.
			ViewComponent.loadFinish -= Func_LoadFinish;
			ViewComponent.functionVar -= Function;
			ViewComponent.leaveClubVar -= LeaveClub;
			base.OnRemove();
		}


		public override void HandleNotification(INotification notification)
		{
			// While waiting, only SHOW starts the view. Any notification is queued only if a load
			// is in progress, and is otherwise dropped.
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
						// A null view here means the window was destroyed. The notification is
						// then ignored.
						if (ViewComponent != null)
						{
							ViewComponent.ShowUI();
							List<FrdClubObj> clubObjs = null;
							if (notification.Body != null)
							{
								// A body that is not a List<FrdClubObj> becomes null, which
								// ShowClubList treats as an empty list.
								clubObjs = notification.Body as List<FrdClubObj>;
							}
							ViewComponent.ShowClubList(clubObjs);
						}
						break;

					case HIDE:
						if (ViewComponent != null)
						{
							ViewComponent.Func_Hide();
							// Releases the mask the view locked under its own type name in
							// Func_InitView and ShowUI.
							GAUIMask.InstanceVar.Func_UnLock(ViewComponent.GetType().Name);
						}
						break;
					
					case UPDATECLUBDATA:
						if (ViewComponent != null)
						{
							List<FrdClubObj> clubObjs = null;
							if (notification.Body != null)
							{
								clubObjs = notification.Body as List<FrdClubObj>;
							}
							ViewComponent.ShowClubList(clubObjs);
						}
						break;
					
					case DESTROY:
						Destroy();
						break;
				}
			}
		}


		public override IList<string> ListNotificationInterests()
		{
			return new List<string>
			{
				SHOW,
				LOAD,
				HIDE,
				DESTROY,
				UPDATECLUBDATA
			};
		}


		public new FriendClubView ViewComponent
		{
			get { return ((FriendClubView) m_viewComponent); }
			set { m_viewComponent = value; }
		}
		
		/// <summary>
		/// function
		/// </summary>
		public void Function(GameObject go)
		{
			switch (go.name)
			{
				case "btnjoinClub":
					// The notification name is a literal, so it must exactly match the name the
					// alert mediator listens for.
					SendNotification(
						"AlertMediatorshow_message_public",
						new AlertInfo(
							GATextManager.Instance.GetByID("130228"),
							GATextManager.Instance.GetByID("130229"),
							GATextManager.Instance.GetByID("130230"),
							ShareCardConnfirm,
							true
						));
					break;
				case "btnExit":
					Destroy();
					break;
			}
		}

		private void ShareCardConnfirm()
		{
			SendNotification("AgentCodeMediatorshow card");
		}
		
		/// <summary>
		/// destroy
		/// </summary>
		private void Destroy()
		{
			if (ViewComponent != null)
			{
				GAUIMask.InstanceVar.Func_UnLock(ViewComponent.GetType().Name);
				ViewComponent.Func_Destroy();
				// Clearing the view makes waiting true again, so later HIDE or UPDATECLUBDATA
				// notifications do nothing until a new SHOW.
				ViewComponent = null;
			}
		}

		/// <summary>
		/// leaveclub
		/// </summary>
		private void LeaveClub(GameObject go)
		{
			// The button sits two levels below its row, and UpdateClubList names each row after
			// its club_id, so parent.parent.name parses to that id.
			GARoomProxy.iCurrentClubIdVar = System.Convert.ToInt32(go.transform.parent.parent.name);
			SendNotification("AlertMediatorshow_message_public",
				new AlertInfo(GATextManager.Instance.GetByID("130217"),
					GATextManager.Instance.GetByID("130218", GARoomProxy.iCurrentClubIdVar.ToString().PadLeft(4, '0')),
					GATextManager.Instance.GetByID("130219"),
					GATextManager.Instance.GetByID("130220"),
					CancelLeave, 
					ConfirmLeave,
					BtnColor.green,
					BtnColor.red,
					false));
		}
		
		/// <summary>
		/// CancelLeave
		/// </summary>
		private void CancelLeave()
		{
				
		}
		
		/// <summary>
		/// ConfirmLeave
		/// </summary>
		private void ConfirmLeave()
		{
			// The lock and loading indicator use the key "openfriendclub", separate from the
			// mediator's own loading key.
			GAUIMask.InstanceVar.Func_Lock("openfriendclub", 99);
			GAUILoading.InstanceVar.Func_Show("openfriendclub");
			int b = FrdClub.ClickExitClub(GARoomProxy.iCurrentClubIdVar);
			GARoomProxy.iReconnectFriendHallStateVar = 7;
			// FriendRoomHall login is requested only when ClickExitClub returns a positive value.
			if (b > 0)
			{
				GARoomProxy roomProxy = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
				roomProxy.Func_LoginFriendRoomHall();
			}
		}
	}
}
