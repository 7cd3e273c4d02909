/*
 * Handles the result code of a friend-hall login. 0 tells the room mediator the login worked and,
 * in lobby mode, runs the friend advert step. Any other value reports a connection failure.
 */
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
	public class GALoginFriendHallCmd : SimpleCommand
	{
		public override void Execute(INotification notification)
		{
			int num = (int)notification.Body;
			if (num == 0)
			{
				SendNotification("RoomMediatorloginfriendhallok");
				GARoomProxy gARoomProxy = base.Facade.RetrieveProxy("RoomProxy") as GARoomProxy;
				if (gARoomProxy.EnterLobbyModeVar)
				{
					ShowFriendAdvert();
				}
			}
			else
			{
				SendNotification("RoomMediatorshowconnectfriendhallfail");
			}
		}

		/// <summary>
		/// Shows the friend-table sign alert when a pop-up ad banner exists. Otherwise it lets
		/// alerts be pushed to the message queue.
		/// </summary>
		private void ShowFriendAdvert()
		{
			GAAssetsManager.Asset asset = GAAssetsManager.Instance.SvrConfig[100100036u];
			string url = asset.url;
			string[] array = url.Split(';');
			System.DateTime now = System.DateTime.Now;
			GAAlertProxy gAAlertProxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;
			Friend_Pup_Adban pupAdBanner = FrdCenterClient.GetPupAdBanner();
			if (pupAdBanner != null)
			{
				GameFacade.Instance.SendNotification("AlertMediatorshow friend table sign", GATextManager.Instance.GetByID("260028"));
			}
			else
			{
				gAAlertProxy.bCanPushToMessageQueneVar = true;
			}
		}
	}
}
