/*
 * Handles a launch from another app that carries login credentials. It does nothing while a scene
 * is loaded or a game room is current. Otherwise it takes a user name and password from the body
 * strings and stores them on the account proxy. Only when both are usable does Login tear down
 * hall state, alerts and UI, show loading and send "login".
 */
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace PelleVex
{
	public class GAStartByOtherAppCmd : SimpleCommand
	{
		private AccountProxy aProxy;

		public override void Execute(INotification notification)
		{
			GameRoom curGameRoom = GameClient.GetCurGameRoom();
			if (Main.instance.scene != null || curGameRoom != null)
			{
				return;
			}
			this.aProxy = (GameFacade.Instance.RetrieveProxy("AccountProxy") as AccountProxy);
			if (notification.Body == null)
			{
				return;
			}
			string text = string.Empty;
			string text2 = string.Empty;
			string text3 = string.Empty;
			string myUserName = XDataMessage.m_GameClient.GetMyUserName();
			string myUserId = XDataMessage.m_GameClient.GetMyUserId();
			// With two entries, each value follows a 4-character prefix, so
			// ["abcdjohn","wxyz1234"] gives name "john" and password "1234". With three entries,
			// the name follows an 8-character prefix in the third entry and the password is in the
			// second.
			string[] array = notification.Body as string[];
			if (array != null)
			{
				if (array.Length == 2)
				{
					if (array[0].Length > 4 && array[1].Length > 4)
					{
						text = array[0].Substring(4);
						text2 = array[1].Substring(4);
					}
				}
				else if (array.Length == 3 && array[0].Length > 4 && array[1].Length > 4 && array[2].Length > 8)
				{
					text3 = array[0].Substring(4);
					text2 = array[1].Substring(4);
					text = array[2].Substring(8);
				}
				GALoginMediator gALoginMediator = GameFacade.Instance.RetrieveMediator("LoginMediator") as GALoginMediator;
				// Both values are stored even when empty, before any of the checks below can
				// return.
				this.aProxy.externUerName = text;
				this.aProxy.externUserPwd = text2;
				if (string.IsNullOrEmpty(text))
				{
					return;
				}
				// A name of "-" is treated the same as no name.
				if (!string.IsNullOrEmpty(text) && text == "-")
				{
					return;
				}
				if (string.IsNullOrEmpty(text2))
				{
					return;
				}
				// When no user name or ID is known yet, a login mediator with isNull set stops the
				// relogin.
				if (string.IsNullOrEmpty(myUserName) || string.IsNullOrEmpty(myUserId))
				{
					if (gALoginMediator.isNull)
					{
						return;
					}
				}
				this.Login(text, text2);
			}
		}

		private void Login(string name, string psw)
		{
			GARoomMediator gARoomMediator = GameFacade.Instance.RetrieveMediator("RoomMediator") as GARoomMediator;
			XDataMessage.LogoutHall();
			ClientMessageEvent.ClearMessage();
			GAAlertProxy gAAlertProxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;
			gAAlertProxy.ClearQuenevent();
			GameFacade.Instance.SendNotification("AlertMediatorexitallalert");
			GAUIMask.InstanceVar.Func_ForceUnLock();
			GAUILoading.InstanceVar.Func_ForceHide();
			base.SendNotification("close all ui except lobby");
			ClientMessageEvent.InitComplete = true;
			GameFacade.Instance.SendNotification("LoadingMediatorshow");
			GALoadingMediator gALoadingMediator = GameFacade.Instance.RetrieveMediator("LoadingMediator") as GALoadingMediator;
			// If the room view is active, the loading text is cleared and progress is set to full.
			if (!gARoomMediator.isNull && gARoomMediator.ViewComponent.Root.activeSelf)
			{
				gALoadingMediator.ViewComponent.NothingStr();
				gALoadingMediator.ViewComponent.SetProgressValue(1f);
			}
			base.SendNotification("login");
		}
	}
}
