/*
 * Starts a playback from an external video code passed as the notification body. The code is
 * stored on PlayBackProxy and the room state is set to 4. If the user name is also present, the
 * command checks readiness. Startup not complete, game resources still loading, a disabled UI
 * camera, an open scene or a current room all clear the code and stop. Otherwise the friend table
 * view requests the video part and logs into the friend room hall, while any other view closes
 * UIs, resets the alert queue and shows the friend room.
 */
using RenvoVio.BaseCom;
using UnityEngine;
using RenvoVio.GameHall;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using XLua;

namespace PelleVex
{
	[Hotfix]
	public class GAFastStartPlayBackCmd : SimpleCommand
	{
		/// <summary>
		/// 启动回放详单
		/// </summary>
		public GAFastStartPlayBackCmd ()
		{
		}

		private PlayBackProxy proxy;
		private GARoomProxy rproxy;

		#region implemented abstract members of SimpleCommand
		[LuaCallCSharp]
		public override void Execute (INotification notification)
		{
			this.proxy = GameFacade.Instance.RetrieveProxy ("PlayBackProxy") as PlayBackProxy;
			this.rproxy = GameFacade.Instance.RetrieveProxy ("RoomProxy") as GARoomProxy;

			// The body is turned into a string with ToString, so a null body throws here.
			var paramStr = notification.Body.ToString ();

			string userName = XDataMessage.m_GameClient.GetMyUserName ();

			GameRoom gameRoom = RenvoVio.BaseCom.GameClient.GetCurGameRoom ();

			// Stored before any check, so the code stays pending unless a guard below clears it.
			this.proxy.extern_video_code = paramStr;

			if (!string.IsNullOrEmpty (this.proxy.extern_video_code)) {
				GARoomProxy.iReconnectFriendHallStateVar = 4;
			}

			if (!string.IsNullOrEmpty (paramStr) && !string.IsNullOrEmpty (userName)) {

				var loadingMediator = GameFacade.Instance.RetrieveMediator ("LoadingMediator") as GALoadingMediator;

				//是否初始化完成
				if (!ClientMessageEvent.InitComplete || Main.instance.IsLoadIngGameResouse || !GAGameCamera.InstanceVar.UICameraVar.GetComponent<UICamera> ().enabled) {
					// Clearing the code means nothing is left pending when the app is not ready.
					this.proxy.extern_video_code = string.Empty;

					return;
				}

				//是否判断cmd进入 
				if (Main.instance.scene != null || gameRoom != null ) {
					// Clearing the code is also required when a scene or room is already active.
					this.proxy.extern_video_code = string.Empty;

					return;
				}

				//是否在好友大厅 好友大厅拦截
				if (this.rproxy.isFriendTableViewVar) {

					if (!string.IsNullOrEmpty (paramStr)) {
						
						// The mask and loading display are keyed by "fast start playback", so they
						// can only be released under that key.
						GAUIMask.InstanceVar.Func_Lock ("fast start playback");
						GAUILoading.InstanceVar.Func_Show ("fast start playback");

						// Login into the friend room hall happens only when the request returns an
						// id greater than zero.
						int requestId = FrdGameRecList.StartGetGameRecPartVideo (paramStr);
						if (requestId > 0) {
							this.rproxy.Func_LoginFriendRoomHall ();
						}
					}

				} else {

					//关闭打开的界面，回大厅

					this.SendNotification ("close all ui except lobby");

					var alertProxy = GameFacade.Instance.RetrieveProxy ("AlertProxy") as GAAlertProxy;

					// The queue is emptied before pushing is enabled again, so no stale alerts are
					// shown.
					alertProxy.ClearQuenevent ();

					alertProxy.bCanPushToMessageQueneVar = true;

					GameFacade.Instance.SendNotification ("AlertMediatorexitallalert");

					// Opens the friend room, which is the route taken outside the friend table
					// view.
					this.SendNotification ("RoomMediatorshow friend");

				}

			}
			
		}

		#endregion
	}
}
