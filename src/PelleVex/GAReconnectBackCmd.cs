/*
 * After a successful reconnect, closes the open alert, passes the integer body to the current
 * game's reconnect callback and enables the challenge task button.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using XLua;

namespace PelleVex
{
	[Hotfix]
	public class GAReconnectBackCmd : SimpleCommand 
	{
		/// <summary>
		/// 重连游戏成功回来
		/// </summary>
		public GAReconnectBackCmd ()
		{
		}

		#region implemented abstract members of SimpleCommand
		[LuaCallCSharp]
		public override void Execute (INotification notification)
		{
			var proxy = Facade.RetrieveProxy ("GameProxy") as Common.GAGameProxy;

			if (proxy.CurGame != null) {

				// The alert is closed before the game handles the reconnect.
				SendNotification ("AlertMediatorexitalert");

				// A null body converts to 0.
				proxy.CurGame.Func_ReConnectCallBack (Convert.ToInt32(notification.Body));

				SendNotification ("ChallengTaskMediatorsetbuttonstate", true);
			}

		}
		#endregion
	}
}
