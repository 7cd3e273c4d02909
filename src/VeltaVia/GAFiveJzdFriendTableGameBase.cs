/*
 * Drives the friend-table variant of a five-seat card game's client flow by overriding base game
 * hooks and turning each table or game event into named notifications for mediators (desk, menu,
 * settlement, chat, lucky box, GPS). Loading runs through mediator callbacks into
 * Func_LoadBunlefinish, then Func_Init and Func_FlushPlayer draw every seat from the shared table
 * state. Seat, ready and dealing events refresh per-seat labels and timers. Func_End is the common
 * cleanup, reused when a hand is dealt, when a later round's ready arrives, at init and after
 * exceptions. Several hooks branch on FriendTable.GetGameCount() being zero, meaning no game has
 * been played at this table yet.
 */
using System.Collections;
using System;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;

namespace VeltaVia
{
	/// <summary>
	/// Most overrides call the base hook and then add friend-table notifications; the order around
	/// the base call matters where noted below.
	/// </summary>
	public class GAFiveJzdFriendTableGameBase : GAFiveJzdGameBase
	{

		/// <summary>
		/// Fetched once in the constructor from the facade registry under the key "Chatproxy".
		/// </summary>
		private PelleVex.GAChatproxy chatproxyVar;

		public GAFiveJzdFriendTableGameBase() : base()
		{

			chatproxyVar = (PelleVex.GAChatproxy)PelleVex.GameFacade.Instance.RetrieveProxy("Chatproxy");
		}

		public override void Func_InitLoadList()
		{
		    base.Func_InitLoadList();
		}

		public override void Func_InitLoadNonCommonList()
		{
			pm.bundleNameVar.Add("LuckBoxMediator");
			pm.bundleNameVar.Add("ChatMediator");
			pm.bundleNameVar.Add("JzdFriendTableMediator");
		}

		public override void Func_Load()
		{
		    base.Func_Load();
		}

		public override void Func_LoadSceneFinish()
		{
		    base.Func_LoadSceneFinish();
			// The callback is registered before the load notification is sent, so the mediator's
			// completion can reach Func_LoadBunlefinish.
			PelleVex.GAMediatorBase.Func_SetMediatorCallBack("JzdFriendTableMediator", Func_LoadBunlefinish);
			this.SendNotification("JzdFriendTableMediatorload");
		}

		public override void Func_LoadNonCommonRes()
		{
			// Each of the three resources follows the same pattern: register the completion
			// callback, then ask the mediator to load.
			PelleVex.GAMediatorBase.Func_SetMediatorCallBack("LuckBoxMediator", Func_LoadBunlefinish);
			this.SendNotification("LuckBoxMediatorload");

			PelleVex.GAMediatorBase.Func_SetMediatorCallBack("ChatMediator", Func_LoadBunlefinish);
			this.SendNotification("ChatMediatorload");

			PelleVex.GAMediatorBase.Func_SetMediatorCallBack("GPSMediator", Func_LoadBunlefinish);
			this.SendNotification("GPSMediatorload");
		}

		public override void Func_Init()
		{
			base.Func_Init();
			this.SendNotification("ChatMediatorshow");
			this.SendNotification("openluckybox", PelleVex.LuckyType.Update);
			this.SendNotification("LuckBoxMediatorsetbtnboxenable", true);
			this.SendNotification("LuckBoxMediatorsetluckboxbuttonpaneldepth", 4);
            // Func_End resets timers, icons and friend-table buttons once the chat and lucky box
            // are shown.
            Func_End();
		}

		public override void Func_InitNonCommonRes()
		{
			this.SendNotification("JzdMenuMediatorinit_micposition");
			this.SendNotification("JzdMenuMediatorinit_ftableluckboxposition");
			this.SendNotification("JzdFriendTableMediatorshow");
		}

		public override void Func_InitPlayerInfo()
		{
			this.Func_FlushPlayer();
			// Asks the game client to fetch the continue-table data after every seat has been
			// redrawn.
			RenvoVio.GameHall.GameClient.start_get_continueTable();
		}

		public override void Func_RecoveryGame()
		{
			base.Func_RecoveryGame();
			this.Func_FlushPlayer();
		}

		public override void Func_WaitPeople()
		{
			XDataMessage.click_site_down();
			// The loading screen and the mask lock named "recoverygame" stay up until
			// Func_DealCards hides and unlocks them.
			if (ddzproxyVar.CanRecoveryGameVar) {
				PelleVex.GAUILoading.InstanceVar.Func_Show("recoverygame");
				PelleVex.GAUILoading.InstanceVar.Func_ShowLodingLable(PelleVex.GATextManager.Instance.GetByID("230005"));
				PelleVex.GAUIMask.InstanceVar.Func_Lock("recoverygame", 99);
				XDataMessage.m_GameClient.CanRecoveryGame();
			}
			this.SendNotification("JzdMenuMediatorshowemptydeskmens", false);
		}

		public override void Func_OnSiteDown(int usite)
		{
			TableSite p_TableSite = TableMessageEvent.m_gameTable.GetTableSiteByDSite(usite);
			if (p_TableSite != null) {
				this.SendNotification("JzdDeskMediatorshow persion", new VelneRel.GADeskInfo(usite, true));
				this.SendNotification("JzdDeskMediatorshow other person name", new VelneRel.GADeskInfo(usite, p_TableSite.m_player.username, p_TableSite.m_player.iUserID.ToString(), p_TableSite.m_player.wx_userimg));
				this.SendNotification("JzdDeskMediatorsetjzdfivefriendtablescore");

				// GPS seat updates are sent only before the first game, never for seat 0 and not
				// while playing; "1" marks a seated player and "0" a departed one.
				if (FriendTable.GetGameCount() == 0 && usite != 0 && !RenvoVio.BaseCom.GameClient.IsOnPlaying()) {
					this.SendNotification("GPSMediatorset_site_down", usite, "1");
				}
			}
		}

		public override void Func_OnSiteStandUp(int usite, bool isKicked = false)
		{
			// When the local player (seat 0) stands up and is not the room owner, they leave the
			// room. A kick shows an alert whose confirm button runs Func_ConfirmKickedOut. Any
			// other stand-up goes to the lobby at once. The return skips the seat clearing below.
			// A room owner at seat 0 falls through and has that seat cleared like any other.
			if (!FriendTable.MyIsRoomOwner() && usite == 0) {
				XDataMessage.m_GameClient.LogoutGameRoom();

				if (isKicked) {
					this.SendNotification("AlertMediatorshow_message_public", new PelleVex.AlertInfo(PelleVex.GATextManager.Instance.GetByID("260008"), PelleVex.GATextManager.Instance.GetByID("280015"), PelleVex.GATextManager.Instance.GetByID("260007"), Func_ConfirmKickedOut, false));
				} else {
					Func_ConfirmKickedOut();
				}
				return;
			}

			this.SendNotification("JzdDeskMediatorshow persion", new VelneRel.GADeskInfo(usite, false));
			this.SendNotification("JzdDeskMediatorshow other person name", new VelneRel.GADeskInfo(usite, string.Empty, string.Empty, string.Empty));
			this.SendNotification("JzdMenuMediatorshowusercalltextlabel", new VelneRel.TextInfo(usite, string.Empty));
			this.Func_UpdateReadyState();

			if (FriendTable.GetGameCount() == 0 && usite != 0 && !RenvoVio.BaseCom.GameClient.IsOnPlaying()) {
				this.SendNotification("GPSMediatorset_site_down", usite, "0");
			}
		}

		private void Func_ConfirmKickedOut()
		{
			this.SendNotification("back lobby");
		}

		public override void Func_OnUserReady(int usite, int isReady)
		{
			// Before the first game, the local ready button follows the reported state (1 means
			// ready). In later rounds, a ready from seat 0 runs Func_End to clear the previous
			// hand's display.
			if (usite == 0 && FriendTable.GetGameCount() == 0) {
				this.SendNotification("JzdMenuMediatorupdate_readybutton", (isReady == 1));
			}
			if (FriendTable.GetGameCount() != 0 && usite == 0)
            {
                Func_End();
            }
			this.SendNotification("JzdSettlementMediatorupdateftablecontinuegamebutton");
			this.Func_UpdateReadyState();
		}

		/// <summary>
		/// Rebuilds every seat's ready label from FriendTable and counts seats whose state is 6,
		/// the state shown as ready.
		/// </summary>
		public override void Func_UpdateReadyState()
		{
			string str = string.Empty;
			int iOkNumber = 0;
			for (int i = 0; i < ddzproxyVar.SiteCountVar; i++) {
				TableSite p_TableSite = FriendTable.GetTableSiteByDSite(i);
				if (p_TableSite != null) {
					str = p_TableSite.g_site_state == 6 ? VelneRel.TextInfo.ready : string.Empty;
					if (p_TableSite.g_site_state == 6) {
						iOkNumber++;
					}
				} else {
					str = string.Empty;
				}
				this.SendNotification("JzdMenuMediatorshowusercalltextlabel", new VelneRel.TextInfo(i, str));
			}

			// Worked example with SiteCountVar 5: five ready seats give 5 > 4, so the friend-table
			// buttons turn off. Three ready before any game turns them on. Exactly four ready
			// sends neither notification, so the buttons keep their last state.
			if (iOkNumber > ddzproxyVar.SiteCountVar - 1) {
				this.SendNotification("JzdMenuMediatorset_friendtablebuttonsactive", false);
			} else if (iOkNumber < 4 && FriendTable.GetGameCount() == 0) {
				this.SendNotification("JzdMenuMediatorset_friendtablebuttonsactive", true);
			}
		}

		public override void Func_Settlement(string str)
		{
			// The lucky box effect plays only when the friend table as a whole has not ended.
			if (!Common.GAGameProxy.IsFriendTableEnd) {
				this.SendNotification("openluckybox", PelleVex.LuckyType.ToPlayEffect);
			}

			base.Func_Settlement(str);
			// Reset after the base settlement runs, together with hiding cards and stopping every
			// seat's timer.
			ddzproxyVar.NpreFirstOnePosiVar = -1;
			this.SendNotification("JzdMenuMediatorset_friendtablebuttonsactive", false);
			this.SendNotification("PlayerCareMediatorhide card");
			this.SendNotification("JzdDeskMediatorupdatefriendtablegameprogress");
			this.SendNotification("JzdDeskMediatorsetjzdfivefriendtablescore");
			for (int i = 0; i < ddzproxyVar.SiteCountVar; i++) {
				this.SendNotification("JzdMenuMediatorstarttimeerbank", new VelneRel.TimeInfo(i, -1, false));
			}
			this.SendNotification("openluckybox", PelleVex.LuckyType.Update);
		}

		public override void Func_CleatTable()
		{
			this.SendNotification("JzdMenuMediatorshowemptydeskmens", false);
		}

		public override void Func_Restitution(string cmd)
		{
			// The settlement buttons are enabled only when no hand is in play. The refresh branch
			// below splits on the same check: idle tables refresh ready labels, while in-play
			// tables hide the room info and settlement.
			this.SendNotification("JzdSettlementMediatorsetftablebuttons", !RenvoVio.BaseCom.GameClient.IsOnPlaying());
			this.SendNotification("JzdDeskMediatorsetjzdfivefriendtablescore");
			base.Func_Restitution(cmd);
			if (!RenvoVio.BaseCom.GameClient.IsOnPlaying()) {
				this.Func_UpdateReadyState();
				this.SendNotification("JzdSettlementMediatorupdateftablecontinuegamebutton");
			} else {
				this.SendNotification("JzdSettlementMediatorhideroominfo");
                this.SendNotification("JzdSettlementMediatorclosefriendtablesettlement");
			}
			this.SendNotification("openluckybox", PelleVex.LuckyType.Update);
		}

		/// <summary>
		/// Left empty so the base implementation is not run.
		/// </summary>
		public override void Func_RestitutionNonCommonRes()
		{
		}

		public override void Func_BackLobby()
		{
			PelleVex.PlayerProxy p_playerProxy = (PelleVex.PlayerProxy)PelleVex.GameFacade.Instance.RetrieveProxy("PlayerProxy");
			// Both ids are converted with Convert.ToInt32, which throws FormatException if either
			// string is not numeric. The chat pack carries the user and room ids for leaving the
			// chat room.
			int iUserId = Convert.ToInt32(p_playerProxy.MyInfo.UserIDVar);
			int iRoomId = Convert.ToInt32(FriendTable.GetCurFriendTableId());
			SendNotification("leavechatroom", new PelleVex.GAChatPack(iUserId, iRoomId));
			SendNotification("disconnectchatservercmd");
			// The base lobby transition runs only after the chat leave and disconnect
			// notifications have been sent.
			base.Func_BackLobby();
		}

		public override void Func_BackLoginUnLoad()
		{
			SendNotification("GPSMediatordestroy");
			this.SendNotification("ChatMediatordestroy");
			this.SendNotification("JzdFriendTableMediatordestroy");
			this.SendNotification("PlayerCareMediatordestroy");
			// Clears the two card lists on the shared poker manager before the base unload runs.
			VelneRel.GAPokerManager.instance.lpokerp3sendVar.Clear();
			VelneRel.GAPokerManager.instance.lpokerp4sendVar.Clear();
            base.Func_BackLoginUnLoad();
        }

		public override void Func_UsedProps(int siteFrom, int siteTo, int type, int count)
		{
			base.Func_UsedProps(siteFrom, siteTo, type, count);
		}

		public override void Func_DealCards(string cmd)
		{
			this.SendNotification("JzdSettlementMediatorhideroominfo");
			this.SendNotification("JzdMenuMediatorset_friendtablebuttonsactive", false);
			this.SendNotification("JzdSettlementMediatorclosefriendtablesettlement");
			this.SendNotification("JzdSettlementMediatorsetftablebuttons", false);
			// Func_End runs before the base deal, so its cleanup (timers, icons, settlement close)
			// cannot hide what the new hand draws afterwards.
			this.Func_End();
			base.Func_DealCards(cmd);
			this.SendNotification("JzdDeskMediatorupdatefriendtablegameprogress");
			PelleVex.GAUIMask.InstanceVar.Func_UnLock("JzdbarGamebase");
			PelleVex.GAUILoading.InstanceVar.Func_Hide("JzdbarGamebase");

			// Releases the loading screen and mask locked under "recoverygame" in Func_WaitPeople.
			PelleVex.GAUILoading.InstanceVar.Func_Hide("recoverygame");
			PelleVex.GAUIMask.InstanceVar.Func_UnLock("recoverygame");
			PelleVex.GAUILoading.InstanceVar.Func_Hide("toppricematch");
			this.SendNotification("JzdDeskMediatorsetjzdfivefriendtablescore");

			// Reset again after dealing, as in Func_Settlement.
			ddzproxyVar.NpreFirstOnePosiVar = -1;
			this.SendNotification("openluckybox", PelleVex.LuckyType.Update);
		}

		public override void Func_End()
		{
			base.Func_End();

			// The cancel-auto-play control is hidden only when the proxy reports no hand in play.
			if (!ddzproxyVar.IsOnPlayingVar)
				this.SendNotification("JzdMenuMediatorshoworhidecancertuoguan", false);

			this.SendNotification("PlayerCareMediatorhide card");
			// Friend-table buttons are active only while FriendTable.GetFriendGameState() is 0.
			this.SendNotification("JzdMenuMediatorset_friendtablebuttonsactive", (FriendTable.GetFriendGameState() == 0));

			// A TimeInfo with -1 and false is sent for every seat, the same form each caller here
			// uses to stop a seat's countdown.
			for (int i = 0; i < ddzproxyVar.SiteCountVar; i++) {
				this.SendNotification("JzdMenuMediatorstarttimeerbank", new VelneRel.TimeInfo(i, -1, false));
			}

			this.SendNotification("JzdDeskMediatorhidealldizhuicon");
			this.SendNotification("JzdDeskMediatorhideeventicons");
			GAJzdSoundHelper.instance.Func_StopDdzBkMusic();
			this.SendNotification("JzdSettlementMediatorsetftablebuttons", false);
			this.SendNotification("JzdSettlementMediatorclosefriendtablesettlement");
			this.SendNotification("JzdFriendTableMediatorshowtotalsettlement");
			this.SendNotification("LuckBoxMediatorsetbtnboxenable", true);
			this.SendNotification("openluckybox", PelleVex.LuckyType.Update);
		}

		public override void Func_PlayVoice(string id, int length)
		{
			base.Func_PlayVoice(id, length);
			this.SendNotification("JzdDeskMediatorplaychattips", new VelneRel.ChatInfo(id, length));
		}

		public override void Func_DealCommandsH(string cmd)
		{
			int sitePosi = -1;
			// The seat is the second comma field: "x,2,y" stops seat 2's timer. A command without
			// a comma leaves every timer running and goes straight to the base.
			if (cmd.Contains(",")) {
				string[] argset = cmd.Split(',');
				sitePosi = Convert.ToInt32(argset[1]);
				this.SendNotification("JzdMenuMediatorstarttimeerbank", new VelneRel.TimeInfo(sitePosi, -1, false));
			}
			base.Func_DealCommandsH(cmd);
		}

		public override void Func_CardEvent(string cmd)
		{
			// The seat is the second character as a digit: "a3..." gives 3. A cmd shorter than two
			// characters throws IndexOutOfRangeException.
			int T = cmd[1] - '0';
			this.SendNotification("JzdMenuMediatorstarttimeerbank", new VelneRel.TimeInfo(T, -1, false));
			base.Func_CardEvent(cmd);
			this.SendNotification("openluckybox", PelleVex.LuckyType.Update);
		}

		public override void Func_PlayCard(string cmd)
		{
			// Here the seat is the first character: "2..." gives seat 2.
			int T = cmd[0] - '0';
			this.SendNotification("JzdMenuMediatorstarttimeerbank", new VelneRel.TimeInfo(T, -1, false));
			base.Func_PlayCard(cmd);
		}

		public override void Func_RecoveryGameAtEnd(ArrayList arrayList)
		{
			base.Func_RecoveryGameAtEnd(arrayList);
			// Stops the coroutine manager once the base recovery has finished.
			PelleVex.CoroutineManager.Instance.Stop();
		}

		public override void Func_BackGameException()
		{
		    base.Func_BackGameException();
			// With no end score and friend game state 2 or higher, the player leaves the room and
			// returns to the lobby. In every other case Func_End cleans up the table.
			FriendEndScore friendEndScore = FriendTable.GetFriendEndScore();
			if (friendEndScore == null) {
				if (FriendTable.GetFriendGameState() >= 2) {
					XDataMessage.m_GameClient.LogoutGameRoom();
					PelleVex.GameFacade.Instance.SendNotification("back lobby");
				} else {
					Func_End();
				}
			} else {
				Func_End();
			}
		}

		public override void Func_SetGiveUpTip(bool state)
		{
			this.SendNotification("JzdSettlementMediatorshowsettmentbtntips", state);
		}

		public override void Func_NetWork(string msg)
		{
			// Guards the two leading single-digit fields read below; with "" or one character
			// nothing is shown, nor with two, which leave no seconds for Substring(2).
			if (string.IsNullOrEmpty(msg) || msg.Length < 3)
				return;

			// Worked example: "1015" gives T=1, position=0 and R=15, so seat 1 shows a clock and
			// starts a 15-unit timer. Any non-zero second digit, or R of 0 or less, shows nothing.
			// A non-numeric tail makes Convert.ToInt32 throw FormatException.
			int T = msg[0] - '0';
			int position = msg[1] - '0';
			int R = Convert.ToInt32(msg.Substring(2));
			if (position == 0 && R > 0) {
				this.SendNotification("JzdMenuMediatorshowtimeclock", new VelneRel.TimeInfo(T, -1, false));
				this.SendNotification("JzdMenuMediatorstarttimeerbank", new VelneRel.TimeInfo(T, R, true));
			}
		}

		public override void Func_FlushPlayer()
		{
			string str_ready_posi = string.Empty;
			string str_not_ready_posi = string.Empty;
			// Marks the desk as not empty before the seats are rebuilt.
			ddzproxyVar.IsEmptyDeskVar = false;
			GameTable p_GameTable = TableMessageEvent.m_gameTable;
			for (int i = 0; i < p_GameTable.site_count; i++) {
				// Each seat is first drawn empty and then redrawn with its player if occupied, so
				// seats vacated since the last flush end up cleared.
				this.SendNotification("JzdDeskMediatorshow persion", new VelneRel.GADeskInfo(i, false));
				this.SendNotification("JzdDeskMediatorshow other person name", new VelneRel.GADeskInfo(i, string.Empty, string.Empty, string.Empty));
				TableSite p_TableSite = p_GameTable.GetTableSiteByDSite(i);
				if (p_TableSite != null) {
					this.SendNotification("JzdDeskMediatorshow persion", new VelneRel.GADeskInfo(i, true));
					this.SendNotification("JzdDeskMediatorshow other person name", new VelneRel.GADeskInfo(i, p_TableSite.m_player.username, p_TableSite.m_player.iUserID.ToString(), p_TableSite.m_player.wx_userimg));
					if (FriendTable.GetGameCount() == 0 && i == 0) {
						this.SendNotification("JzdMenuMediatorupdate_readybutton", (p_TableSite.g_site_state == 6));
					}

					// str_ready_posi collects every occupied seat other than 0, whatever its ready
					// state, and str_not_ready_posi collects the empty ones. With site_count 5,
					// seats 1 and 3 occupied and seats 2 and 4 empty, they become "1,3" and "2,4".
					if (FriendTable.GetGameCount() == 0 && i != 0 && !RenvoVio.BaseCom.GameClient.IsOnPlaying()) {
						if (string.IsNullOrEmpty(str_ready_posi)) {
							str_ready_posi = i.ToString();
						} else {
							str_ready_posi = str_ready_posi + "," + i;
						}
					}
				} else {
					if (FriendTable.GetGameCount() == 0 && i != 0 && !RenvoVio.BaseCom.GameClient.IsOnPlaying()) {
						if (string.IsNullOrEmpty(str_not_ready_posi)) {
							str_not_ready_posi = i.ToString();
						} else {
							str_not_ready_posi = str_not_ready_posi + "," + i;
						}
					}
				}
			}
			this.SendNotification("JzdMenuMediatorshowemptydeskmens", false);
			// Before the first game the friend-table buttons show; in later rounds the settlement
			// buttons show instead, both only while no hand is in play.
			this.SendNotification("JzdMenuMediatorset_friendtablebuttonsactive", (FriendTable.GetGameCount() == 0 && !RenvoVio.BaseCom.GameClient.IsOnPlaying()));
			this.SendNotification("JzdSettlementMediatorsetftablebuttons", (FriendTable.GetGameCount() != 0 && !RenvoVio.BaseCom.GameClient.IsOnPlaying()));
			if (RenvoVio.BaseCom.GameClient.IsPartEnd() && FriendTable.GetGameCount() != 0) {
				this.SendNotification("JzdSettlementMediatorupdateftablecontinuegamebutton");
			}
			// Ready labels are rebuilt only when the proxy reports no hand in play.
			if (!ddzproxyVar.IsOnPlayingVar) {
				this.Func_UpdateReadyState();
			}
			this.SendNotification("JzdDeskMediatorupdatefriendtablegameprogress");
			this.SendNotification("JzdDeskMediatorsetjzdfivefriendtablescore");
			if (!RenvoVio.BaseCom.GameClient.IsOnPlaying()) {
				this.SendNotification("JzdSettlementMediatorshowspecialtips");
			}
			this.SendNotification("JzdDeskMediatorshowfriendroomid");

			// The empty-seat list is sent with "0" and the occupied list with "1", matching the
			// per-seat GPS updates in Func_OnSiteDown and Func_OnSiteStandUp.
			if (FriendTable.GetGameCount() == 0 && !RenvoVio.BaseCom.GameClient.IsOnPlaying())
            {
				this.SendNotification("GPSMediatorFlushPlayer", str_not_ready_posi, "0");
				this.SendNotification("GPSMediatorFlushPlayer", str_ready_posi, "1");
			}
			// Opens the friend-table lucky box and then refreshes it.
			this.SendNotification("openluckybox", PelleVex.LuckyType.OpenFtableLuckBox);
			this.SendNotification("openluckybox", PelleVex.LuckyType.Update);
		}

		public override void Func_GetCard(string cmd)
		{
			base.Func_GetCard(cmd);
			this.SendNotification("openluckybox", PelleVex.LuckyType.Update);
		}

		/// <summary>
		/// Both lucky box callbacks are left empty, so the base implementations do not run at this
		/// table.
		/// </summary>
		public override void Func_LuckBoxAwardCallBack()
		{
		}

		public override void Func_LuckBoxCrabCallBack(int carbCount)
		{
		}
	}
}
