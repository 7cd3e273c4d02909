/*
 * Adapts the two-player table game to friend-room play, adding a chat mediator and a friend-table
 * mediator and steering almost all UI through named notifications to mediators. Most overrides
 * call the base implementation first, then send extra friend-mode notifications. The player map is
 * built from the shared game table, with seat 0 stored as MySite and seat 1 as Opposite. Init,
 * recovery and restitution each begin by calling DealGameFinish. When the friend game state is 2
 * or higher and an end score exists, that check hands control to Func_End, which opens the
 * friend-table settlement instead of dealing another hand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PelleVex;
using Common;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using PureMVC.Interfaces;
using UnityEngine;

namespace CalneLor
{
	public class YanShanTwoPeopleFriendsGame : YanShanTwoPeopleGame
	{
		/// <summary>
		/// Fetched once in Func_Constructor. Func_BackLobby reads its Connected flag with no null
		/// check, so the constructor must have run and the proxy must be registered as a
		/// GAChatproxy.
		/// </summary>
		private GAChatproxy chatproxy;

		public override void Func_Constructor()
		{
            base.Func_Constructor();
			// The as cast yields null if the registered "Chatproxy" proxy is not a GAChatproxy.
			chatproxy = (GameFacade.Instance.RetrieveProxy("Chatproxy") as GAChatproxy);
		}

		public override void RegisterMediator()
		{
			base.RegisterMediator();
			Facade.RegisterMediator(new ChatMediator());
		}

		public override void Func_InitLoadList()
		{
			base.Func_InitLoadList();
			// Appended after the base entries. Both names match mediators whose load callbacks are
			// pointed at LoadFinish in InitLoadCallBack and Func_UpDatePatchReouse.
			_loadList.Add("FriendTableMediator");
			_loadList.Add("ChatMediator");
		}

		public override void InitLoadCallBack()
		{
			base.InitLoadCallBack();
			// The callback is registered before the load notification is sent, so the mediator's
			// completion reaches LoadFinish.
			GAMediatorBase.Func_SetMediatorCallBack("ChatMediator", new Action<GAMediatorBase>(LoadFinish));
			SendNotification("ChatMediatorload");
		}

		protected override void LoadSceneFinish()
		{
            base.LoadSceneFinish();
		}

		public override void Func_UpDatePatchReouse()
		{
			base.Func_UpDatePatchReouse();
			// Unlike the chat mediator, the friend-table mediator is created here, during the
			// patch-resource step, and gets its callback and instance in one call.
			GAMediatorBase.Func_SetMediatorCallBack("FriendTableMediator", new GAFriendTableMediator(), new Action<GAMediatorBase>(LoadFinish));
			SendNotification("FriendTableMediatorload");
        }

        public override void Func_InitPlayerInfo()
        {
			// Requests the continued table before the shared m_gameTable is read on the next line.
			RenvoVio.GameHall.GameClient.start_get_continueTable();
            _curTalbe = TableMessageEvent.m_gameTable;
            // Seat 0 is assumed occupied; its player's sex picks the sound set for the local
            // player.
            _gproxy.Func_InitSoundNumber(_curTalbe.GetTableSiteByDSite(0).m_player.userSex);
            _gproxy.EmptyTableMessage = false;
            SendNotification("SettlementMediatorhide");
            // A settlement still animating is cut short. Coroutines are stopped, the flag is
            // cleared and the card data is reset, so the rebuilt table does not show stale
            // results.
            if (_gproxy.SettlementPlaying)
            {
              CoroutineManager.Instance.Stop();
              _gproxy.SettlementPlaying = false;
              SendNotification("SettlementMediatorhide");
              SendNotification("HandCardMediatorhide");
              SendNotification("DeskPlayerInfoMediatorshow");
              _gproxy.Func_ResetCardData();
            }
            var gproxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            gproxy.waitingState = false;
            // If the proxy already holds a dictionary, it is cleared and reused. Otherwise a new
            // dictionary is created and kept only in _players.
            _players = _gproxy.Players;
            if (_players == null)
            {
              _players = new Dictionary<GAPlayerSite, GameMember>();
            }
            else
            {
              _players.Clear();
            }
            SendNotification("closepregameresult");
            Debug.Log(("InitPlayerInfo--------------MySite--------" + _curTalbe.GetTableSiteByDSite(0).m_player.getCurMoney()));
            _players.Add(GAPlayerSite.MySite, _curTalbe.GetTableSiteByDSite(0).m_player);
            // Seat 1 is null while the friend has not joined; the map then holds only MySite.
            var tableSiteByDSite = _curTalbe.GetTableSiteByDSite(1);
            if (tableSiteByDSite != null)
            {
                _players.Add(GAPlayerSite.Opposite, tableSiteByDSite.m_player);
                _gproxy.Func_SetFriendSoundNumber(GAPlayerSite.Opposite, tableSiteByDSite.m_player.userSex);
            }
            SendNotification("DeskPlayerInfoMediatorupdate role info");
            SendNotification("GameMenuMediatorshow waiting", false);
            SendNotification("SettlementMediatorhide");
            SendNotification("GameMenuMediatorset friend info");
            SendNotification("GameMenuMediatorfriend mode");
        }

		public override void Func_WaitPeople()
		{
            base.Func_WaitPeople();
            XDataMessage.click_site_down();
            _gproxy.IsGameFinish = false;
		}

		public override void ShowBankerInfo(string msg)
		{
            // The first special play way decides whether banker info is shown. For example, [0,2]
            // shows nothing, [1] calls the base, and null or an empty list returns at once.
            List<int> spePlayWays = FriendTable.GetSpePlayWays();
			if (spePlayWays == null || spePlayWays.Count == 0)
			{
				return;
			}
			if (spePlayWays[0] != 0)
			{
                base.ShowBankerInfo(msg);
			}
		}

		public override void IsReady()
		{
			// Replaces the base ready handling: in friend mode the deal starts as soon as this is
			// called.
			SendNotification("start give cards");
        }

        public override void GameEndInitView()
        {
            base.GameEndInitView();
            SendNotification("SettlementMediatorshow", false);
            SendNotification("openluckybox", LuckyType.Hide);
        }

		public override void Func_Init()
		{
            // Resets the proxy's player map and the per-hand info before the UI is rebuilt.
            _gproxy.Players.Clear();
            InitUI();
			_loadList.Clear();
			InputMng.instance.TouchStart();
			InitModelAndAnimation();
			_gproxy.CurInfo.Func_Reset();
			var curGameRoom = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
			// With no current room, nothing after this runs: no desk, no loading cleanup and no
			// finish check.
			if (curGameRoom == null)	return;
			SendNotification("DeskMediatorsetroominfo", curGameRoom);
			// The door animation plays only on the first open when no game is in progress, and
			// _isOpenedDoor keeps it from repeating. Later entries, or joining a running game,
			// show the desk at once and wait for players.
			if (!_isOpenedDoor && !_gproxy.IsGameing)
			{
				_isOpenedDoor = true;
				GAUILoading.InstanceVar.Func_Hide("gamebase loadassets");
				GAUIMask.InstanceVar.Func_UnLock("gamebase loadassets");
				SendNotification("GameLoadingMediatorshow");
				SendNotification("GameLoadingMediatorplay");
				GAGameCamera.InstanceVar.Func_PlayAnimation();
				Main.instance.StartCoroutine(WaitforOpenDoorEffect());
			}
			else
			{
				ShowDesk();
				GAUILoading.InstanceVar.Func_Hide("gamebase loadassets");
				GAUIMask.InstanceVar.Func_UnLock("gamebase loadassets");
				Func_WaitPeople();
				GAGameCamera.InstanceVar.Func_RefreshPositionToEffectFinish();
			}

			// The recovery overlay is always cleared first; it is shown again just below only
			// while a game is running.
			GAUILoading.InstanceVar.Func_Hide("recoverygame");
			GAUIMask.InstanceVar.Func_UnLock("recoverygame");

			if (_gproxy.IsGameing)
			{
				// The loading layer gets 51 and the mask 50, so the label sits above the mask that
				// blocks input.
				GAUILoading.InstanceVar.Func_Show("recoverygame", 51);
				GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));
				GAUIMask.InstanceVar.Func_Lock("recoverygame", 50);
				Debug.LogWarning("Init_gproxy.IsGameing-----------------" + _gproxy.IsGameing);
            }
			_gproxy.SettlementPlaying = false;
			SendNotification("ZLSMediatorshow continue", false);
			SendNotification("GameMenuMediatorset friend info");
			SendNotification("GameMenuMediatorfriend mode");
            SendNotification("DeskPlayerInfoMediatorhide info");
            // Runs last, so a friend game that has already ended switches to its settlement after
            // the normal setup.
            DealGameFinish();
		}

		public override void InitUI()
		{
			base.InitUI();
			var list = new List<Transform>();
			SendNotification("PlayerCareMediatorset card position", list);
			// GameMenuMediator must already be registered, because its mic position is read with
			// no null check.
			var gamemenuMediator = Facade.RetrieveMediator("GameMenuMediator") as GAGameMenuMediator;
			SendNotification("ChatMediatorsetmictransform", gamemenuMediator.Func_GetMicPosition());
			SendNotification("PlayerCareMediatorset render quene", 2945);
			SendNotification("FriendTableMediatorhide");
            SendNotification("HelpMediatorHide");
			SendNotification("DeskPlayerInfoMediatorcan click");
			SendNotification("ChatMediatorshow");
		}

		public override void Func_Restitution(string cmd)
		{
            // A friend game that has ended goes to the settlement, and the hand is not restored.
            if (DealGameFinish()) return;

			// Keeps the first two characters, so cmd must be at least two long. The second
			// character is read as a digit: "a0…" gives 0, which only hides the recovery overlay
			// and returns, while "a2…" gives 2 and continues to the base restore.
			string str = cmd.Remove(2);
			SendNotification("GameMenuMediatorhide pot");
			SendNotification("GameMenuMediatorautomatic play", false);
			SendNotification("GameMenuMediatorshow sihu alert", false);
			SendNotification("HandCardMediatorclear data");
			SendNotification("HandCardMediatorstop timer");
			SendNotification("HandCardMediatorhide button");
			SendNotification("SetBankerMediatorhide");
			_gproxy.Func_ResetCardData();
			SendNotification("SettlementMediatorhide");
			if (str[1] - '0' < 1)
			{
				GAUILoading.InstanceVar.Func_Hide("recoverygame");
				GAUIMask.InstanceVar.Func_UnLock("recoverygame");
				return;
			}
            base.Func_Restitution(cmd);
			SendNotification("GameMenuMediatorhide");
			SendNotification("GameMenuMediatorfriend mode");
			SendNotification("GameMenuMediatorset friend info");
			SendNotification("GameMenuMediatorhide friend button");
			SendNotification("DeskPlayerInfoMediatorhide ready icon");
			SendNotification("ChatMediatorshow");
		}

		public override void Func_OnSiteDown(int usite)
		{
            // Only enum values 0 and 1 are handled. Value 1 becomes Opposite, and any other value
            // is cast to its own member. The usite argument does not affect which seats are read.
            foreach (int num in Enum.GetValues(typeof(GAPlayerSite)))
			{
				var num2 = num;
                if (num2 > 1) continue;
				var tableSiteByDSite = TableMessageEvent.m_gameTable.GetTableSiteByDSite((int)((GAPlayerSite)num));
				if (tableSiteByDSite != null)
				{
					Debug.Log(string.Concat(new object[]
					{
						"OnSiteDown : ",
						tableSiteByDSite,
						"   ========= user=",
						tableSiteByDSite.m_player.username,
						",",
						tableSiteByDSite.m_player.wx_userimg
					}));
					GAPlayerSite gaplayerSite = GAPlayerSite.MySite;
					if (num2 == 1){
						gaplayerSite = GAPlayerSite.Opposite;
					}
					else{
						gaplayerSite = (GAPlayerSite)((int)num);
					}
					// Overwrites an existing entry rather than adding it, since Add would throw on
					// a seat already present.
					if (_players.ContainsKey(gaplayerSite)){
						_players[gaplayerSite] = tableSiteByDSite.m_player;
					}
					else{
						_players.Add(gaplayerSite, tableSiteByDSite.m_player);
					}
					_gproxy.Func_SetFriendSoundNumber(gaplayerSite, tableSiteByDSite.m_player.userSex);
				}
			}
            SendNotification("DeskPlayerInfoMediatorupdate role info");
        }

		public override void Func_OnSiteStandUp(int usite, bool isKicked = false)
		{
			GAPlayerSite gaplayerSite = GAPlayerSite.MySite;
			// Same seat mapping as Func_OnSiteDown: 1 becomes Opposite, and other values are cast
			// directly.
			if (usite == 1){
				gaplayerSite = GAPlayerSite.Opposite;
			}
			else{
				gaplayerSite = (GAPlayerSite)usite;
			}
			SendNotification("PlayerCareMediatorhide card by site", (int)_gproxy.Func_GetPlayerSite(usite));
			// A stand-up at seat 0 by someone who is not the room owner means the local player has
			// left the room. The client logs out and returns to the lobby, after an alert if the
			// player was kicked. It returns before the player map is touched.
			if (!FriendTable.MyIsRoomOwner() && usite == 0)
			{
				XDataMessage.m_GameClient.LogoutGameRoom();

                if (isKicked){
                    var popText = GATextManager.Instance.GetByID("280015");
                    var popTitle = GATextManager.Instance.GetByID("260008");
                    var leaveBtn = GATextManager.Instance.GetByID("260007");
                    var info = new AlertInfo(popTitle, popText, leaveBtn, ConfirmKickedOut, false);
					SendNotification("AlertMediatorshow_message_public", info);
				}
                else{
                    ConfirmKickedOut();
                }
				return;
			}

            _gproxy.Func_RemoveSoundNumber(gaplayerSite);

            if (_players == null)   return;
			if (_players.ContainsKey(gaplayerSite)){
				_players.Remove(gaplayerSite);
			}
            // Seat 0 is removed from the map, but no info refresh is sent for it.
            if (usite == 0) return;
            SendNotification("DeskPlayerInfoMediatorupdate role info");
            SendNotification("GameMenuMediatorupdate friend button");
		}

        private void ConfirmKickedOut()
        {
            SendNotification("back lobby");
        }

		public override void Func_OnUserReady(int usite, int isReady)
		{
			SendNotification("DeskPlayerInfoMediatorupdate role info");
			if (usite == 0){
				SendNotification("GameMenuMediatorfriend mode");
			}
			// The friend button is refreshed only before the first game of the room.
			if (_gameproxy.GetGameCount == 0){
				SendNotification("GameMenuMediatorupdate friend button");
			}
		}

		public override void Func_End()
		{
            SendNotification("DeskPlayerInfoMediatorupdate role info");
			var endScore = FriendTable.GetFriendEndScore();
			// No end score means the room goes on. The table is cleared first if the local player
			// stood up, then the next hand starts through Func_Continue.
			if (endScore == null)
			{
				if (_gproxy.IsStandUp){
					Func_CleatTable();
				}
				SendNotification("closepregameresult");
				Func_Continue(true);
			}
			else{
				// The help and hand settlement overlays are hidden before the friend-table
				// settlement is initialised and shown.
				SendNotification("FriendTableMediatorhide");
                SendNotification("SettlementMediatorhide");
                SendNotification("HelpMediatorHide");
				SendNotification("FriendTableMediatorinit settlement");
				SendNotification("FriendTableMediatorshow settlement");
			}
		}

		public override void Func_Continue(bool flag)
		{
			SendNotification("SetBankerMediatorhide");
			SendNotification("HandCardMediatorclear data");
			SendNotification("HandCardMediatorhide");
			SendNotification("HandCardMediatorhide button");
            SendNotification("GameLoadingMediatorhide");
			SendNotification("DeskMediatorshow");
			_gproxy.Count = 99;
			SendNotification("DeskMediatorset label state", 0);
			_gproxy.EmptyTableMessage = false;
			SendNotification("GameMenuMediatorshow next exit");
			_gproxy.Func_ResetCardData();
			SendNotification("GameMenuMediatorautomatic play", false);
			SendNotification("GameMenuMediatorshow sihu alert", false);
			SendNotification("HandCardMediatorset ting star effect", false);
			_gproxy.CurInfo.Func_Reset();
            // Resets the hand UI and card data, then marks the table to continue automatically.
            _autoContinue = true;
            GALastCardEffectManager.Instance.Func_HideEffect();
            // Any exception from these two client calls is caught and dropped, so Func_Continue
            // still returns normally.
            try
            {
                RenvoVio.BaseCom.GameClient.SetExitPartState(_gproxy.WaitForOut);
                RenvoVio.GameHall.GameClient.SetCanStartNextPart();
            }
            catch { }
		}

		public override void Func_BackLobby()
		{
			// Leaving the chat room is sent only while connected. Both IDs go through
			// Convert.ToInt32, which throws on non-numeric text. The disconnect below is sent
			// either way.
			if (chatproxy.Connected)
			{
				int userid = Convert.ToInt32(_pProxy.MyInfo.UserIDVar);
				var friendTableId = Convert.ToInt32(FriendTable.GetCurFriendTableId());
				SendNotification("leavechatroom", new GAChatPack(userid, friendTableId));
			}
            SendNotification("disconnectchatservercmd");
            SendNotification("PlayerCareMediatordestroy");
			base.Func_BackLobby();
		}

		public override void Func_BackLoginUnLoad()
		{
            // The base unload runs first, then the friend-mode mediators are destroyed and the
            // cached banker infos are emptied.
            base.Func_BackLoginUnLoad();
			SendNotification("FriendTableMediatordestroy");
			SendNotification("ChatMediatordestroy");
			SendNotification("GPSMediatordestroy");
			SendNotification("ChatMediatordestroy");
			var gabankerProxy = Facade.RetrieveProxy("BankerProxy") as GABankerProxy;
			gabankerProxy.BankerInfos.Clear();
		}

		public override void Func_RecordValume(int cur)
		{
			SendNotification("GameMenuMediatorupdate sound volume", cur);
		}

		public override void Func_PlayVoice(string id, int length)
		{
			// Packs both values as "id,length", for example "v12,4".
			var text = id + "," + length;
			SendNotification("DeskPlayerInfoMediatorplay voice", text);
		}

		public override void Func_VoiceError(int type)
		{            
			// Types 0 and 1 show different alert texts under the same title; any other type shows
			// nothing.
			switch (type)
			{
			case 0:
				var popText = GATextManager.Instance.GetByID("280033");
				var popTitle = GATextManager.Instance.GetByID("260008");
				var info = new AlertInfo(popTitle, popText);
				SendNotification("AlertMediatorshow_message_public", info);
				break;
			case 1:
				popText = GATextManager.Instance.GetByID("280034");
				popTitle = GATextManager.Instance.GetByID("260008");
				info = new AlertInfo(popTitle, popText);
				SendNotification("AlertMediatorshow_message_public", info);
				break;
			}
		}

		public override void Func_RecoveryGameAtEnd(ArrayList dataMessages)
		{
			// Clears the hand and menu UI much as Func_Restitution does, but then shows the plain
			// desk rather than replaying the hand.
			SendNotification("GameMenuMediatorhide pot");
			SendNotification("GameMenuMediatorautomatic play", false);
			SendNotification("GameMenuMediatorshow sihu alert", false);
			SendNotification("HandCardMediatorclear data");
			SendNotification("HandCardMediatorstop timer");
			SendNotification("HandCardMediatorhide button");
			SendNotification("HandCardMediatorhide");
			SendNotification("SetBankerMediatorhide");
			_gproxy.Func_ResetCardData();
			SendNotification("SettlementMediatorhide");
			SendNotification("GameMenuMediatorfriend mode");
			SendNotification("PlayerCareMediatorhide");
			SendNotification("FriendTableMediatorhide");
			SendNotification("HelpMediatorHide");
			SendNotification("DeskPlayerInfoMediatorcan click");
			SendNotification("DeskMediatorstop update position");
			SendNotification("DeskMediatorshow");
			SendNotification("DeskPlayerInfoMediatorhide info");
			DealGameFinish();
		}

		/// <summary>
		/// Returns true only after Func_End has run. For example, state 2 with a score ends the
		/// game, while state 1, or a null score, returns false and changes nothing.
		/// </summary>
		private bool DealGameFinish()
		{
			var flag = false;
			var endScore = FriendTable.GetFriendEndScore();
			var friendGameState = FriendTable.GetFriendGameState();
			if (friendGameState >= 2 && endScore != null)
			{
				Func_End();
				flag = true;
			}
			return flag;
		}

		public override void Func_CleatTable()
		{
			// The empty desk is skipped while a settlement is playing, so its animation is not
			// interrupted. The effects and the recovery overlay are cleared either way.
			if (!_gproxy.SettlementPlaying)
			{
				Func_ShowEmptyDesk();
			}
            GALastCardEffectManager.Instance.Func_HideEffect();
			GAUILoading.InstanceVar.Func_Hide("recoverygame");
			GAUIMask.InstanceVar.Func_UnLock("recoverygame");
		}

		public override void Func_Settlement(string msg)
		{
			// Friend-table and help overlays are hidden so they do not cover the hand settlement
			// drawn by the base.
			SendNotification("FriendTableMediatorhide");
            SendNotification("HelpMediatorHide");
			SendNotification("GameMenuMediatorhide");
			base.Func_Settlement(msg);
		}

		public override void Func_AutoPlayState(string msg)
		{
            base.Func_AutoPlayState(msg);
			SendNotification("PlayerCareMediatorhide card");
		}

		public override void Func_DealCommandsH(string cmd)
		{
            base.Func_DealCommandsH(cmd);
			SendNotification("PlayerCareMediatorhide card");
		}

		public override void Func_DealCommandsI(string cmd)
		{
            base.Func_DealCommandsI(cmd);
			SendNotification("PlayerCareMediatorhide card");
		}

		public override void Func_CardEvent(string msg)
		{
            base.Func_CardEvent(msg);
			// The first comma-separated field is the seat number. Convert.ToInt32 throws if it is
			// not numeric. Only the local player's own card event hides the overlays.
			var array = msg.Split(new char[]{ ',' });
			var gaplayerSite = (GAPlayerSite)Convert.ToInt32(array[0]);
			if (gaplayerSite == GAPlayerSite.MySite)
			{
				SendNotification("PlayerCareMediatorhide card");
                SendNotification("FriendTableMediatorhide");
                SendNotification("HelpMediatorHide");
			}
		}

		public override void Func_ShareFinish()
		{
			SendNotification("FriendTableMediatorshare finish");
		}

		/// <summary>
		/// Take-in results are ignored in friend mode.
		/// </summary>
		public override void Func_TakeInCallBack(int tableid, int err_code, string err_msg)
		{
		}

		public override void InitGameEnd(List<string> list)
		{
            base.InitGameEnd(list);
			SendNotification("DeskPlayerInfoMediatorcan click");
		}

		public override void Func_RecoveryGame()
		{
            // An ended friend game goes straight to the settlement. Otherwise the per-hand info is
            // reset, unless a settlement is still playing, and input stays locked behind the
            // recovery overlay.
            if (DealGameFinish()) return;
			if (!_gproxy.SettlementPlaying)
			{
				_gproxy.CurInfo.Func_Reset();
			}
			GAUILoading.InstanceVar.Func_Show("recoverygame", 51);
			GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));
			GAUIMask.InstanceVar.Func_Lock("recoverygame", 50);
			SendNotification("GameMenuMediatorupdate time");
		}

		public override void Func_NetWorkDelayNotify(string state)
		{
			// "1" shows a two-second delay alert; every other state does nothing.
			if (state == "1"){
				GameFacade.Instance.SendNotification("deal auto tween alert", new GAAlertTweenInfo(GATextManager.Instance.GetByID("230004"), 2f, MsgType.Nomal));
			}
			else if (state == "0")
			{
			}
		}

        /// <summary>
        /// Overridden empty so the base auto-play message never shows in friend mode.
        /// </summary>
        protected override void ShowDealAutoMessage()
        {
        }

		public override void Func_SetGiveUpTip(bool state)
		{
			// The same give-up tip state goes to both the settlement and the menu mediators.
			SendNotification("SettlementMediatorset give up tip", state);
			SendNotification("GameMenuMediatorset give up tip", state);
		}
	}
}
