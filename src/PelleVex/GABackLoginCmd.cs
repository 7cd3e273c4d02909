/*
 * Returns the client to the relogin screen. It hides the UI camera and, only when a game is
 * current, leaves the game room and resets its message handlers. It then masks the screen, unloads
 * lobby audio, clears queued and open alerts, logs out of the hall and sends "openrelogin".
 */
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Common;

namespace PelleVex
{
	public class GABackLoginCmd : SimpleCommand
	{
		public override void Execute(INotification notification)
		{
			GAGameCamera.InstanceVar.UICameraVar.SetActive(false);
			GAGameProxy gAGameProxy = base.Facade.RetrieveProxy("GameProxy") as GAGameProxy;
			if (gAGameProxy.CurGame != null)
			{
				// InitSceneComplete is cleared before the room logout and the reinit of both
				// message handlers.
				TableMessageEvent.InitSceneComplete = false;
				XDataMessage.m_GameClient.LogoutGameRoom();
				ClientMessageEvent.InitMessage();
				TableMessageEvent.InitMessage();
			}
			GAUIMask.InstanceVar.Func_SetMaskAlpha(255);
			GAAudioClipManager.Instance.UnloadLobby(true);
			GAAlertProxy gAAlertProxy = base.Facade.RetrieveProxy("AlertProxy") as GAAlertProxy;
			gAAlertProxy.ClearQuenevent();
			SendNotification("AlertMediatorexitallalert");
			XDataMessage.LogoutHall();
			SendNotification("openrelogin");
		}
	}
}
