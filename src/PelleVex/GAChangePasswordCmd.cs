/*
 * Submits a password change to the support server and handles its reply. Execute keeps the first
 * two body entries as code and new password, because CallBack needs the new password later.
 * CallBack unlocks the UI and closes the password dialog in both cases. On success it offers a
 * relogin alert and saves the account with the new password.
 */
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using System.Collections.Generic;

namespace PelleVex
{
	public class GAChangePasswordCmd : SimpleCommand
	{
		private string newPwd = string.Empty;

		private string code = string.Empty;

		public override void Execute(INotification notification)
		{
			// The body must be a list of at least two strings, and the whole list is sent
			// unchanged.
			List<string> list = (List<string>)notification.Body;
			this.code = list[0];
			this.newPwd = list[1];
			SupportConnect.SendToSupportServer(DataCommand.ClinetReport_ChangePassword, list, this.CallBack);
			GAUIMask.InstanceVar.Func_Lock("change password", 30);
			GAUILoading.InstanceVar.Func_Show("change password");
		}

		private void CallBack(char ch, string str)
		{
			GAUIMask.InstanceVar.Func_UnLock("change password");
			GAUILoading.InstanceVar.Func_Hide("change password");
			// '1' means success: str is then passed as the third Account argument. On any other
			// character, str is shown as the alert text instead.
			if (ch.Equals('1'))
			{
				SendNotification("GetPasswardMediatordestroy");
				SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("200092"), GATextManager.Instance.GetByID("200093"), GATextManager.Instance.GetByID("200094"), new Action(this.ReLogin)));
				AccountProxy accountProxy = GameFacade.Instance.RetrieveProxy("AccountProxy") as AccountProxy;
				LoginData loginData = accountProxy.LoginData;
				Account content = new Account(loginData.username, this.newPwd, str);
				SendNotification("save player information", content);
			}
			else
			{
				SendNotification("GetPasswardMediatordestroy");
				SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("200092"), str));
			}
		}

		/// <summary>
		/// Restarts input for the alert mediator before opening the relogin screen.
		/// </summary>
		private void ReLogin()
		{
			InputMng.instance.Start("AlertMediator");
			SendNotification("openrelogin");
		}
	}
}
