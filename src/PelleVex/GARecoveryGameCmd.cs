/*
 * Restores the current game after a reconnect, based on where the round stands. If the round has
 * not ended and the game is not at the Liangfen step, it resets table messages, sends the "C0"
 * action, re-reads the table and recovers the game. A round that has not ended always returns
 * after that check. After the end, the command runs only when the table can be reset. Room type 4
 * clears and resets the table, and other types restore the end screen and the empty desk; type 5
 * also updates the lucky box. Both end paths reset table messages and return to game start.
 */
using System.Collections;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PelleVex;
using UnityEngine;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using XLua;

namespace PelleVex
{
	[Hotfix]
	public class GARecoveryGameCmd : SimpleCommand
	{
		/// <summary>
		/// 断线重连 开局，结束（房餐中止，散场未开始，散场未结束，散场结束）
		/// </summary>
		public GARecoveryGameCmd ()
		{
		}

		#region implemented abstract members of SimpleCommand
		[LuaCallCSharp]
		public override void Execute (INotification notification)
		{
			var proxy = Facade.RetrieveProxy ("GameProxy") as Common.GAGameProxy;

			if (proxy.CurGame != null) {

				// Used only by the end branch, and is null when the body is not an ArrayList.
				var rechargelist = notification.Body as ArrayList;

				// While the round is running, this branch returns below even when the game is at
				// the Liangfen step.
				if (!RenvoVio.BaseCom.GameClient.IsPartEnd ()) {

					//如果没有进入牌局，再进入
					if (!RenvoVio.BaseCom.GameClient.IsOnLiangfenStep ()) {

						TableMessageEvent.InitMessage ();

						//先取得该位置的玩家准备状态，该状态由服务端在进入游戏后返回。
						string bit = string.Empty;

						// With bit empty, the action sent is just "C0".
						RenvoVio.GameHall.GameClient.sendPlayAction ("C0" + bit);

						TableMessageEvent.m_gameTable = RenvoVio.BaseCom.GameClient.GetCurGameTable ();

						var room = RenvoVio.BaseCom.GameClient.GetCurGameRoom ();

						if (room != null && room.IsMatchRoom ()) {

							// Only match rooms re-initialise player info and hide the championship
							// view.
							proxy.CurGame.Func_ReInitPlayerInfo ();

							SendNotification ("ChampionshipMediatorhide");
						}

						// Recovery comes after the table is re-read and the match-room handling is
						// done.
						proxy.CurGame.Func_RecoveryGame ();

						//兼容 狂人任务 断网异常
						SendNotification ("ChallengTaskMediatorupdatetaskbar");

					}

					return;
				}

				//结束部分，断线重连，玩家退出，取得最后的输赢消息。目前不考虑平台修改玩家信息的情况。
				if (RenvoVio.BaseCom.GameClient.CanInitToBankTable ()) {

					//当前房间
					var room = RenvoVio.BaseCom.GameClient.GetCurGameRoom ();

					// Without a current room the result screens are skipped, but the message reset
					// and return below still run.
					if (room != null) {

						//1、不是麻将的金币场 (4) 结算完成弹窗
						if (room.room_Type != 4) {

							// Room types other than 4 restore the end-of-round screen with the
							// list from the body.
							proxy.CurGame.Func_RecoveryGameAtEnd (rechargelist);

							var proxyTask = GameFacade.Instance.RetrieveProxy ("ChallengTaskProxy") as GAChallengTaskProxy;

							bool isGetChallenTaskIng = proxyTask.IsGetChallenTaskIng;

							// The empty desk is shown only while a challenge task request is in
							// progress.
							if (isGetChallenTaskIng) {
								proxy.CurGame.Func_ShowEmptyDesk ();
							}

							if (room.room_Type == 5) {
								//福卡幸运房间	
								GALuckBoxProxy luckBoxProxy = GameFacade.Instance.RetrieveProxy ("LuckBoxProxy") as GALuckBoxProxy;
								RenvoVio.BaseCom.LuckWheel luckWheel = RenvoVio.BaseCom.GameClient.GetLuckWheel ();
								// The final award is updated only when a lucky wheel exists, but
								// the lucky box always opens for type 5.
								if (luckWheel != null) {
									luckBoxProxy.FinalAward = luckWheel.GetFinalAward ();
								}

								SendNotification ("openluckybox", LuckyType.Update);
							}

							proxy.CurGame.Func_BackGameException ();

						} else {

							//2、 麻将的金币场 (4) 结算完成返回
							proxy.CurGame.Func_CleatTable ();

							// Room type 4 clears the table before resetting it, and shows no
							// result screen.
							proxy.CurGame.Func_CanInitToBankTable ();

							var game = Facade.RetrieveProxy ("GameProxy") as Common.GAGameProxy;

							// The championship state is updated only when the current game is not
							// mahjong.
							if (!game.IsCurrengMahjongVar) {
								
								SendNotification ("update championship state");

							}
						}

					}

					TableMessageEvent.InitMessage ();

					// Runs for every end case that passes the check, after the table messages are
					// reset.
					RenvoVio.BaseCom.GameClient.ReturnToGameStart ();
				}

			}
		}
		#endregion
	}
}
