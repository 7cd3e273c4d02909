/*
 * Holds three commands. The first passes a take-in result from the notification to the current
 * game and updates the challenge task bar. The second starts the login to the room stored on the
 * room proxy and blocks the UI while it waits. The third shows or hides the loading display and
 * mask from a boolean body. The second and third both lock the mask with the value 99.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PelleVex;
using XLua;

namespace PelleVex
{
	/// <summary>
	/// 游戏 带入 回调
	/// </summary>
	[Hotfix]
	public class GAGameTakeInCmd : SimpleCommand
	{
		public GAGameTakeInCmd ()
		{
		}

		#region implemented abstract members of SimpleCommand
		[LuaCallCSharp]
		public override void Execute (INotification notification)
		{
			// If no game is current, the whole result is dropped.
			var proxy = Facade.RetrieveProxy ("GameProxy") as Common.GAGameProxy;

			if (proxy.CurGame != null) {

				TakeInCallBackInfo info = notification.Body as TakeInCallBackInfo;

				// The table id, error code and message are passed through unchanged. A body that
				// is not TakeInCallBackInfo makes info null and this call throws.
				proxy.CurGame.Func_TakeInCallBack (info.tableId, info.errorCode, info.errorInfo);

				SendNotification ("ChallengTaskMediatorupdatetaskbar");

				// Only error code 6 also changes the task bar and closes the challenge tips.
				if (info.errorCode == 6) {

					var proxyTask = Facade.RetrieveProxy ("ChallengTaskProxy") as GAChallengTaskProxy;

					// The empty table buttons are turned off only while a challenge task request
					// is in progress.
					if (proxyTask.IsGetChallenTaskIng) {
						proxy.CurGame.Func_SetEmptyTableButtons (false);
					}

					SendNotification ("ChallengTaskMediatorsettaskbarenable", true);

					SendNotification ("ChallengTaskMediatorclosechallengtips");
				}
			}
		}
		#endregion
	}
	[Hotfix]
	public class GATopPriceMatchCmd : SimpleCommand
	{
		/// <summary>
		/// 顶级赛 发送进入请求
		/// </summary>
		public GATopPriceMatchCmd ()
		{
		}

		#region implemented abstract members of SimpleCommand
		[LuaCallCSharp]
		public override void Execute (INotification notification)
		{
			var proxy = Facade.RetrieveProxy ("RoomProxy") as GARoomProxy;

			// roomidVar is converted with Convert.ToInt32, so a non-numeric value throws before
			// the login starts.
			int roomid = Convert.ToInt32 (proxy.roomidVar);

			RenvoVio.GameHall.XDataMessage.m_GameClient.startLoginGameRoom (proxy.gameidVar, roomid);

			//显示loading，防止点击按钮
			GAUILoading.InstanceVar.Func_Show ("toppricematch");

			GAUIMask.InstanceVar.Func_Lock ("toppricematch", 99);

		}
		#endregion
	}
	/// <summary>
	/// 顶级赛放弃 屏蔽
	/// </summary>
	[Hotfix]
	public class GATopPriceMatchGiveUpMaskCmd : SimpleCommand 
	{
		public GATopPriceMatchGiveUpMaskCmd ()
		{
		}

		#region implemented abstract members of SimpleCommand
		[LuaCallCSharp]
		public override void Execute (INotification notification)
		{
			// A null body does nothing, and so does not count as unlock.
			if (notification.Body == null) {
				return;
			}

			// Convert.ToBoolean accepts a bool, or strings such as "True" and "false", and throws
			// on other text.
			bool isLock = Convert.ToBoolean (notification.Body);

			if (isLock) {
				//loading
				GAUILoading.InstanceVar.Func_Show ("top price match giveup mask");

				GAUIMask.InstanceVar.Func_Lock ("top price match giveup mask", 99);
			} else {

				GAUILoading.InstanceVar.Func_Hide("top price match giveup mask");

				// Releases the same key that the true branch locked.
				GAUIMask.InstanceVar.Func_UnLock ("top price match giveup mask");
			}
		}
		#endregion
	}

}
