/*
 * Starts a hall login with a new LoginData that holds only the server address, device details and
 * login_type 1. Before that it locks the UI and shows loading under the same "elteno login" key
 * the account login uses.
 */
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Common;

namespace PelleVex
{
	public class GAFastLoginCmd : SimpleCommand
	{
		public override void Execute(INotification notification)
		{
			GAUIMask.InstanceVar.Func_Lock("elteno login", 99);
			GAUILoading.InstanceVar.Func_Show("elteno login");
			LoginData logindata = new LoginData();
			logindata.server_ip = GameSdkConfig.LoginSvr_Ip;
			logindata.server_port = GameSdkConfig.LoginSvr_Port;
			logindata.machinecode = GAEntry.DeviceID;
			logindata.os_type = GAEntry.SystemType;
			logindata.device_type = (int)GAEntry.MobileType;
			logindata.login_type = 1;
			this.Login(logindata);
		}

		/// <summary>
		/// isServerOn is set only after StartLoginGameHall has been called.
		/// </summary>
		private void Login(LoginData logindata)
		{
			XDataMessage.StartLoginGameHall(logindata);
			Main.instance.isServerOn = true;
		}
	}
}
