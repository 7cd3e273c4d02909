/*
 * Fills the stored account's LoginData with the server address, device details and friend room ID.
 * It starts input, sets the loading bar to full, sets login_type 0 and shows the login screen, so
 * Execute does not log in by itself.
 */
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
	public class GALoginCmd : SimpleCommand
	{
		private GALoadingMediator loadingMediator;

		public override void Execute(INotification notification)
		{
			loadingMediator = (GameFacade.Instance.RetrieveMediator("LoadingMediator") as GALoadingMediator);
			GARoomProxy gARoomProxy = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
			AccountProxy accountProxy = GameFacade.Instance.RetrieveProxy("AccountProxy") as AccountProxy;
			LoginData loginData = accountProxy.LoginData;
			loginData.server_ip = GameSdkConfig.LoginSvr_Ip;
			loginData.server_port = GameSdkConfig.LoginSvr_Port;
			loginData.machinecode = GAEntry.DeviceID;
			loginData.os_type = GAEntry.SystemType;
			loginData.device_type = (int)GAEntry.MobileType;
			loginData.login_friend_roomnum = gARoomProxy.Func_FriendTableRoomId;
			string text = null;
			string text2 = null;
			string text3 = null;
			int num = 0;
			accountProxy.GetPlayerInfo(ref text, ref text2, ref text3, ref num);
			InputMng.instance.Start();
			// The loading view can be null, so the progress update is guarded.
			if (loadingMediator.ViewComponent != null)
			{
				loadingMediator.ViewComponent.SetProgressValue(1f);
			}
			loginData.login_type = 0;
			SendNotification("LoginMediatorshow");
		}

		/// <summary>
		/// Sets InitComplete before starting the hall login, then locks the UI under "elteno login"
		/// and marks the server as on.
		/// </summary>
		private void Login(LoginData logindata)
		{
			ClientMessageEvent.InitComplete = true;
			XDataMessage.StartLoginGameHall(logindata);
			GAUIMask.InstanceVar.Func_Lock("elteno login", 99);
			GAUILoading.InstanceVar.Func_Show("elteno login");
			Main.instance.isServerOn = true;
		}

		/// <summary>
		/// Clears the loading text, marks message init as complete and hands control to the
		/// "fast_login" notification.
		/// </summary>
		private void CallBackFastlogin()
		{
			loadingMediator.ViewComponent.NothingStr();
			ClientMessageEvent.InitComplete = true;
			SendNotification("fast_login");
		}
	}
}
