/*
 * Logs into the game hall using a string array of user name, password and login type. If the name
 * matches a saved account and the given password passes the MD5 check, the saved MD5 password is
 * used. Otherwise the given password is used as it is. The old data is saved before the login
 * starts.
 */
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Common;

namespace PelleVex
{
	public class GAElteNoLoginCmd : SimpleCommand
	{
		public override void Execute(INotification notification)
		{
			GAUIMask.InstanceVar.Func_Lock("elteno login", 99);
			GAUILoading.InstanceVar.Func_Show("elteno login");
			string[] array = notification.Body as string[];
			AccountProxy accountProxy = GameFacade.Instance.RetrieveProxy("AccountProxy") as AccountProxy;
			LoginData loginData = accountProxy.LoginData;
			if (accountProxy.Accounts != null && accountProxy.Accounts.ContainsKey(array[0]))
			{
				Account account = accountProxy.Accounts[array[0]];
				if (account != null && GameClient.CheckUserPswIsMd5(array[1]))
				{
					loginData.userpsw = account.MD5PWDVar;
				}
				else
				{
					loginData.userpsw = array[1];
				}
			}
			else
			{
				loginData.userpsw = array[1];
			}
			loginData.username = array[0];
			// The third entry must parse as an integer.
			loginData.login_type = int.Parse(array[2]);
			accountProxy.SaveOldData();
			XDataMessage.StartLoginGameHall(loginData);
			Main.instance.isServerOn = true;
		}
	}
}
