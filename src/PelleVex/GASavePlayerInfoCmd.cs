/*
 * Saves the Account from the notification body through the account proxy, passing its user name,
 * password and MD5 password.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace PelleVex
{
	public class GASavePlayerInfoCmd : SimpleCommand
	{
		public override void Execute(INotification notification)
		{
			Account account = notification.Body as Account;
			AccountProxy accountProxy = base.Facade.RetrieveProxy("AccountProxy") as AccountProxy;
			accountProxy.SavePlayerInfo(account.UserNameVar, account.PSWVar, account.MD5PWDVar);
		}
	}
}
