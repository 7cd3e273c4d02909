/*
 * Passes the player count in the notification body to the current game so it can refresh the room
 * count, and does nothing when no game is current.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using XLua;

namespace PelleVex
{
	[Hotfix]
	public class GAPlayersJoinGameCmd : SimpleCommand
	{
		/// <summary>
		/// 比赛来了人后 -> 刷新房间人数
		/// </summary>
		public GAPlayersJoinGameCmd ()
		{
		}

		#region implemented abstract members of SimpleCommand
		[LuaCallCSharp]
		public override void Execute (INotification notification)
		{
			var proxy = Facade.RetrieveProxy ("GameProxy") as Common.GAGameProxy;

			if (proxy.CurGame != null) {

				Debug.Log ("PlayersJoinGameCmd .......");

				// The body is converted with Convert.ToInt32, so text that is not a number throws.
				proxy.CurGame.Func_PlayersJoinGame (Convert.ToInt32 (notification.Body));
			}
		}
		#endregion
	}
}
