/*
 * Runs the championship-match variant of the mahjong table on top of the shared mahjong base. It
 * loads two extra mediators, seats the four table players by display site, and drives the
 * championship UI by sending string notifications. Func_Init opens the table, playing the door
 * animation only on the first entry outside a running game, and then waits for players. After each
 * round, Func_Continue defers to WaitforRank, which reads the match object for the proxy's MatchID
 * and either refreshes championship state or shows the final settlement. While the user is still
 * playing, CheckUserState polls on every late update until it unhooks itself. Several steps are
 * skipped while SettlementPlaying is set.
 */
using System.Collections;
using System.Collections.Generic;
using PelleVex;
using Common;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;
using XLua;

namespace CalneLor

{
	[Hotfix]
	public class MengCunChampionshipGame : MengCunMahjongGameBase
	{
		/// <summary>
		/// Looked up once in Func_Constructor. Its MatchID selects the match object in every
		/// match-room lookup below. It is kept apart from the base's _gproxy, although
		/// Func_ReInitPlayerInfo fetches the same "GameProxy" name.
		/// </summary>
		private GAGameProxy _proxy;

		public override void Func_Constructor()
		{
			base.Func_Constructor();
			_proxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
		}

		public override void Func_InitLoadList()
		{
			base.Func_InitLoadList();
			// These names must match the callbacks registered in InitLoadCallBack and the destroy
			// notifications in Func_BackLoginUnLoad.
			_loadList.Add("ChampionshipMediator");
			_loadList.Add("ChampinShipRankingMediator");
		}

		public override void InitLoadCallBack()
		{
			base.InitLoadCallBack();
			// IsWaiting is raised before the loads start. Each callback is registered before its
			// load notification is sent, so both mediators report back to LoadFinish even if
			// loading completes at once.
			_gproxy.IsWaiting = true;
			GAMediatorBase.Func_SetMediatorCallBack("ChampionshipMediator", LoadFinish);
			SendNotification("ChampionshipMediatorload");
			GAMediatorBase.Func_SetMediatorCallBack("ChampinShipRankingMediator", LoadFinish);
			SendNotification("ChampinShipRankingMediatorload");
		}

		public override void Func_InitPlayerInfo()
		{
			base.Func_InitPlayerInfo();
			_curTalbe = TableMessageEvent.m_gameTable;
			// Display sites map as 0 to self, 1 to right, 2 to opposite and 3 to left.
			// Dictionary.Add throws on a repeated key, so this assumes _players holds no seats
			// yet. Func_ReInitPlayerInfo clears it first for that reason.
			_players.Add(GAPlayerSite.MySite, _curTalbe.GetTableSiteByDSite(0).m_player);
			_players.Add(GAPlayerSite.Left, _curTalbe.GetTableSiteByDSite(3).m_player);
			_players.Add(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(2).m_player);
			_players.Add(GAPlayerSite.Right, _curTalbe.GetTableSiteByDSite(1).m_player);
			_gproxy.Func_SetSoundNumber(GAPlayerSite.Left, _curTalbe.GetTableSiteByDSite(3).m_player.userSex);
			_gproxy.Func_SetSoundNumber(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(2).m_player.userSex);
			_gproxy.Func_SetSoundNumber(GAPlayerSite.Right, _curTalbe.GetTableSiteByDSite(1).m_player.userSex);
			PlayPlayerEffect();
			SendNotification("ChampionshipMediatorset table wait", false);
		}

		public override void InitUI()
		{
			base.InitUI();
			SendNotification("InterestingMediatorset render queue", 3010);
		}

		public override void Func_Init()
		{
			// base.Func_Init is not called, so the whole opening sequence is laid out here.
			InitUI();
			SendNotification("open funny view");
			SendNotification("ChampionshipMediatorhide");
			_gproxy.CurInfo.Func_Reset();
			InputMng.instance.TouchStart();
			InitModelAndAnimation();
			GAUILoading.InstanceVar.Func_Hide("gamebase loadassets");
			GAUIMask.InstanceVar.Func_UnLock("gamebase loadassets");
			GAUILoading.InstanceVar.Func_Hide("toppricematch");
			GAUIMask.InstanceVar.Func_UnLock("toppricematch");
			SendNotification("HandCardMediatorhide");
			GameRoom room = GameClient.GetCurGameRoom();
			SendNotification("DeskMediatorsetroominfo", room);
			// The first entry with no game in progress plays the door animation, and the coroutine
			// shows the desk and then waits for players. A later entry, or a reconnect into a
			// running game, shows the desk at once and moves the camera straight to its
			// post-effect position.
			if (!_isOpenedDoor && !_gproxy.IsGameing)
			{
				_isOpenedDoor = true;
				SendNotification("GameLoadingMediatorshow");
				SendNotification("GameLoadingMediatorplay");
				GAGameCamera.InstanceVar.Func_PlayAnimation();
				Main.instance.StartCoroutine(WaitforOpenDoorEffect());
			}
			else
			{
				ShowDesk();
				Func_WaitPeople();
				GAGameCamera.InstanceVar.Func_RefreshPositionToEffectFinish();
			}
			_gproxy.SettlementPlaying = false;
			SendNotification("GameMenuMediatorshow waiting", false);
			SendNotification("GameMenuMediatorshow");
		}

		private IEnumerator WaitforOpenDoorEffect()
		{
			MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.OpenDoor);
			ShowDesk();
			// The one-second gap separates the door sound from the matchmaking sound and from the
			// call to Func_WaitPeople.
			yield return new UnityEngine.WaitForSeconds(1f);
			MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.MatchPlayer);
			Func_WaitPeople();
		}

		public override void Func_WaitPeople()
		{
			// InitTableComplete is flagged before client messages are pulled and the seat-down
			// request is sent.
			TableMessageEvent.InitTableComplete = true;
			XDataMessage.GetClientMessageEvent();
			SendNotification("update championship state");
			base.Func_WaitPeople();
			if (_gproxy.IsGameFinish)
			{
				_gproxy.IsGameFinish = false;
			}
			XDataMessage.click_site_down();
			// While recovering a game in progress, the loading label is shown at 51, above the
			// input mask at 50, to block the table until recovery ends.
			if (_gproxy.IsGameing)
			{
				UnityEngine.Debug.LogWarning("Init_gproxy.IsGameing-----------------" + _gproxy.IsGameing);
				GAUILoading.InstanceVar.Func_Show("recoverygame", 51);
				GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));
				GAUIMask.InstanceVar.Func_Lock("recoverygame", 50);
			}
			MatchRoom matchRoom = XDataMessage.m_GameClient.curMatchRoom;
			if (matchRoom != null)
			{
				ChampMatchObj matchObj = matchRoom.GetMatchObj(_proxy.MatchID);
				// A user already Waiting in the match has no round to recover, so the recovery
				// lock is released straight away.
				if (matchObj != null && matchObj.user_mstate == UserChMatch_State.Waiting)
				{
					GAUILoading.InstanceVar.Func_Hide("recoverygame");
					GAUIMask.InstanceVar.Func_UnLock("recoverygame");
				}
			}
		}

		public override void UpdateScore()
		{
			SendNotification("GameMenuMediatorupdate info");
		}

		public override void Func_Restitution(string cmd)
		{
			base.Func_Restitution(cmd);
			SendNotification("GameMenuMediatorshow championship info");
			SendNotification("GameMenuMediatorupdate info");
			SendNotification("ChampionshipMediatorset table wait", false);
		}

		public override void Func_DealCards(string msg)
		{
			base.Func_DealCards(msg);
		}

		public override void Func_Continue(bool flag)
		{
			// The flag is ignored. After one second, WaitforRank decides what follows the round.
			CoroutineManager.Instance.Play(1f, WaitforRank);
		}

		private void WaitforRank()
		{
			SendNotification("SettlementMediatorhide");
			SendNotification("GameMenuMediatorshow");
			SendNotification("GameMenuMediatorupdate info");
			MatchRoom matchRoom = XDataMessage.m_GameClient.curMatchRoom;
			if (matchRoom != null)
			{
				ChampMatchObj matchObj = matchRoom.GetMatchObj(_proxy.MatchID);
				if (matchObj != null)
				{
					// The enum is compared by order. States up to Final are still in progress.
					// Finish or later shows the championship settlement. A state above Final but
					// below Finish would take neither branch, yet still continues.
					if (matchObj.match_state <= ChampMatch_State.Final)
					{
						SendNotification("update championship state");
						if (matchObj.user_mstate == UserChMatch_State.Playing)
						{
							// Subscribed once per round. CheckUserState removes itself, so the
							// handler does not pile up across rounds.
							Main.lateUpdateEvent += CheckUserState;
						}
					}
					else if (matchObj.match_state >= ChampMatch_State.Finish)
					{
						SendNotification("ChampionshipMediatorshow settlement");
					}
					// Reached only when both the match room and the match object exist. Otherwise
					// base.Func_Continue is never called.
					base.Func_Continue(true);
				}
			}
		}

		/// <summary>
		/// Runs on every late update. It keeps polling only while the user is out of the Game
		/// state, a scene exists, the match is found and the user is not yet Waiting. Each other
		/// outcome unsubscribes it.
		/// </summary>
		private void CheckUserState()
		{
			UnityEngine.Debug.Log("CheckUserState    !!!!!!!!!!!!!");
			if (_pProxy.MyInfo.StateVar != GAPlayerState.Game && Main.instance.scene != null)
			{
				MatchRoom matchRoom = XDataMessage.m_GameClient.curMatchRoom;
				// A MatchID of -1 means no match is selected, so polling stops.
				if (matchRoom != null && _proxy.MatchID != -1)
				{
					ChampMatchObj matchObj = matchRoom.GetMatchObj(_proxy.MatchID);
					if (matchObj != null)
					{
						if (matchObj.user_mstate == UserChMatch_State.Waiting)
						{
							SendNotification("update championship state");
							Main.lateUpdateEvent -= CheckUserState;
						}
					}
					else
					{
						Main.lateUpdateEvent -= CheckUserState;
					}
				}
				else
				{
					Main.lateUpdateEvent -= CheckUserState;
				}
			}
			else
			{
				Main.lateUpdateEvent -= CheckUserState;
			}
		}

		public override void IsReady()
		{
			MatchRoom matchRoom = XDataMessage.m_GameClient.curMatchRoom;
			if (matchRoom != null)
			{
				// The looked-up object is unused. Only the room's existence gates the alert and
				// the card deal three seconds later.
				matchRoom.GetMatchObj(_proxy.MatchID);
				SendNotification("ChampionshipMediatorshow alert");
				CoroutineManager.Instance.Play(3f, Func_GiveCards);
			}
		}

		public override void GameEndInitView()
		{
			base.GameEndInitView();
			SendNotification("SettlementMediatorhide");
		}

		public override void Func_BackLobby()
		{
			// Pending CoroutineManager work is stopped before the room is left and the game
			// resources are destroyed.
			CoroutineManager.Instance.Stop();
			XDataMessage.m_GameClient.LogoutGameRoom();
			SendNotification("destorygamereresource");
			SendNotification("update role info");
			GAUILoading.InstanceVar.Func_Hide("exitgametable");
			GAUIMask.InstanceVar.Func_UnLock("exitgametable");
		}

		public override void Func_CleatTable()
		{
			// Skipped while a settlement is playing, so card data and the menus stay in place
			// until it ends. The same guard protects Func_RecoveryGameAtEnd and
			// Func_CanInitToBankTable.
			if (!_gproxy.SettlementPlaying)
			{
				_gproxy.Func_ResetCardData();
				_gproxy.CurInfo.Func_Reset();
				SendNotification("DeskPlayerInfoMediatorshow");
				SendNotification("GameMenuMediatorshow waiting", false);
				SendNotification("SettlementMediatorhide");
				SendNotification("GameMenuMediatorhide");
				SendNotification("DeskMediatorstop update position");
				SendNotification("DeskPlayerInfoMediatorstop update");
				SendNotification("HandCardMediatorhide");
				SendNotification("GameMenuMediatorshow waiting", false);
			}
		}

		public override void InitPosition(string msg)
		{
			base.InitPosition(msg);
			_gproxy.Func_InitPosition(msg);
		}

		public override void Func_RecoveryGameAtEnd(ArrayList dataMessages)
		{
			if (_gproxy.SettlementPlaying)
			{
				return;
			}
			// With or without settlement messages, the table is cleared and championship state is
			// refreshed.
			List<string> settlementMsg = GetSettlementMsg(dataMessages);
			if (settlementMsg.Count > 0)
			{
				Func_CleatTable();
				SendNotification("update championship state");
			}
			else
			{
				Func_CleatTable();
				SendNotification("update championship state");
			}
		}

		public override void Func_MatchStateChange()
		{
			base.Func_MatchStateChange();
			SendNotification("GameMenuMediatorupdate info");
			MatchRoom matchRoom = XDataMessage.m_GameClient.curMatchRoom;
			ChampMatchObj matchObj = matchRoom.GetMatchObj(_proxy.MatchID);
			if (matchObj != null)
			{
				ChampMatch_State matchState = matchObj.match_state;
				UserChMatch_State userState = matchObj.user_mstate;
				// Only the states strictly between SignUp and Finish are handled. SignUp, Ready
				// and Enter users get the desk player info, Waiting users get a menu refresh, and
				// any other user state does nothing.
				if (matchState > ChampMatch_State.SignUp && matchState < ChampMatch_State.Finish)
				{
					switch (userState)
					{
						case UserChMatch_State.SignUp:
						case UserChMatch_State.Ready:
						case UserChMatch_State.Enter:
							SendNotification("DeskPlayerInfoMediatorshow");
							break;
						case UserChMatch_State.Waiting:
							SendNotification("GameMenuMediatorupdate info");
							break;
					}
				}
			}
		}

		public override void Func_Settlement(string msg)
		{
			base.Func_Settlement(msg);
			SendNotification("ChampinShipRankingMediatorcloseranking");
		}

		public override void Func_ReInitPlayerInfo()
		{
			// A settlement still playing is cut short. Its coroutines stop, the flag clears, and
			// the settlement and hand-card views are hidden before the seats are rebuilt.
			if (_gproxy.SettlementPlaying)
			{
				CoroutineManager.Instance.Stop();
				_gproxy.SettlementPlaying = false;
				SendNotification("SettlementMediatorhide");
				SendNotification("HandCardMediatorhide");
				SendNotification("DeskPlayerInfoMediatorshow");
				_gproxy.Func_ResetCardData();
			}
			GAGameProxy gameProxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
			gameProxy.waitingState = false;
			// Reuses the proxy's Players dictionary, so the proxy sees the rebuilt seats. It is
			// cleared rather than replaced to avoid duplicate-key exceptions from Add.
			_players = _gproxy.Players;
			if (_players == null)
			{
				_players = new Dictionary<GAPlayerSite, GameMember>();
			}
			else
			{
				_players.Clear();
			}
			_curTalbe = TableMessageEvent.m_gameTable;
			_players.Add(GAPlayerSite.MySite, _curTalbe.GetTableSiteByDSite(0).m_player);
			_players.Add(GAPlayerSite.Left, _curTalbe.GetTableSiteByDSite(3).m_player);
			_players.Add(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(2).m_player);
			_players.Add(GAPlayerSite.Right, _curTalbe.GetTableSiteByDSite(1).m_player);
			// Unlike Func_InitPlayerInfo, this also initialises the local player's sound number
			// from DSite 0.
			_gproxy.Func_InitSoundNumber(_curTalbe.GetTableSiteByDSite(0).m_player.userSex);
			_gproxy.Func_SetSoundNumber(GAPlayerSite.Left, _curTalbe.GetTableSiteByDSite(3).m_player.userSex);
			_gproxy.Func_SetSoundNumber(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(2).m_player.userSex);
			_gproxy.Func_SetSoundNumber(GAPlayerSite.Right, _curTalbe.GetTableSiteByDSite(1).m_player.userSex);
		}

		public override void Func_BackLoginUnLoad()
		{
			base.Func_BackLoginUnLoad();
			SendNotification("ChampionshipMediatordestroy");
			SendNotification("ChampinShipRankingMediatordestroy");
			SendNotification("TopPriceMatchMediatordestroy");
		}

		public override void ReconnectUnLock()
		{
			base.ReconnectUnLock();
			GAUILoading.InstanceVar.Func_Hide("newwork");
			GAUIMask.InstanceVar.Func_UnLock("newwork");
			SendNotification("GameMenuMediatordisconnect", false);
		}

		public override void Func_CanInitToBankTable()
		{
			base.Func_CanInitToBankTable();
			if (!_gproxy.SettlementPlaying)
			{
				SendNotification("update championship state");
			}
		}

		/// <summary>
		/// The empty override replaces the base handling of this command with nothing.
		/// </summary>
		public override void Func_DealCommandsH(string cmd)
		{
		}

		protected override IEnumerator WaitForPlay(int rightCount, int oppoCount, int leftCount)
		{
			return base.WaitForPlay(rightCount, oppoCount, leftCount);
		}
	}
}
