/*
 * Drives the client side of a friend-table (private room) round on top of GAYsWangSanGameBase,
 * mostly by sending named notifications to UI mediators. Server events such as sitting down,
 * standing up, ready, deal, play and settlement each call the base handler, then redraw seats,
 * timers, buttons and the lucky box. Several handlers branch on state read through static calls:
 * FriendTable.GetGameCount(), GameClient.IsOnPlaying() and flags on ddzproxyVar. Func_End is the
 * shared reset: Func_Init, Func_OnUserReady, Func_DealCards and Func_BackGameException call it.
 * Func_WaitPeople locks the UI under the "recoverygame" key, and Func_DealCards releases that
 * lock.
 */
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using LitJson;
using System;
using System.Collections;
using UnityEngine;
using Common;
using PelleVex;
using XLua;
namespace VeltaVia
{
	public class GAYsWangSanFriendTableGameBase : GAYsWangSanGameBase
	{
		private PelleVex.GAChatproxy chatproxyVar;

		/// <summary>
		/// The `as` cast stores null if the "Chatproxy" proxy is missing or is a different type.
		/// </summary>
		public GAYsWangSanFriendTableGameBase()
		{
			this.chatproxyVar = (PelleVex.GameFacade.Instance.RetrieveProxy("Chatproxy") as PelleVex.GAChatproxy);
		}

		public override void Func_InitLoadList()
		{
			base.Func_InitLoadList();
		}

		/// <summary>
		/// Adds only the three friend-table bundle names and does not call the base method, so the
		/// base list is not added here.
		/// </summary>
		public override void Func_InitLoadNonCommonList()
		{
			this.pm.bundleNameVar.Add("LuckBoxMediator");
			this.pm.bundleNameVar.Add("ChatMediator");
			this.pm.bundleNameVar.Add("JzdFriendTableMediator");
		}

		public override void Func_Load()
		{
			base.Func_Load();
		}

		public override void Func_LoadSceneFinish()
		{
			base.Func_LoadSceneFinish();
			// Registers the load callback before sending the load request, so the callback is set
			// by the time the request goes out.
			GAMediatorBase.Func_SetMediatorCallBack("JzdFriendTableMediator", new System.Action<GAMediatorBase>(this.Func_LoadBunlefinish));
			base.SendNotification("JzdFriendTableMediatorload", (object)null);
		}

		/// <summary>
		/// Each of the three mediators gets its callback registered just before its own load
		/// notification, and all three share Func_LoadBunlefinish.
		/// </summary>
		public override void Func_LoadNonCommonRes()
		{
			GAMediatorBase.Func_SetMediatorCallBack("LuckBoxMediator", new System.Action<GAMediatorBase>(this.Func_LoadBunlefinish));
			base.SendNotification("LuckBoxMediatorload", (object)null);
			GAMediatorBase.Func_SetMediatorCallBack("ChatMediator", new System.Action<GAMediatorBase>(this.Func_LoadBunlefinish));
			base.SendNotification("ChatMediatorload", (object)null);
			GAMediatorBase.Func_SetMediatorCallBack("GPSMediator", new System.Action<GAMediatorBase>(this.Func_LoadBunlefinish));
			base.SendNotification("GPSMediatorload", (object)null);
		}

		/// <summary>
		/// After the base init it shows chat, refreshes the lucky box and enables its button, then
		/// calls Func_End to put the table into its idle, between-rounds layout.
		/// </summary>
		public override void Func_Init()
		{
			base.Func_Init();
			base.SendNotification("ChatMediatorshow", (object)null);
			base.SendNotification("openluckybox", LuckyType.Update);
			base.SendNotification("LuckBoxMediatorsetbtnboxenable", true);
			base.SendNotification("LuckBoxMediatorsetluckboxbuttonpaneldepth", 4);
			this.Func_End();
		}

		public override void Func_InitNonCommonRes()
		{
			base.SendNotification("JzdMenuMediatorinit_micposition", (object)null);
			base.SendNotification("JzdMenuMediatorinit_ftableluckboxposition", (object)null);
			base.SendNotification("JzdFriendTableMediatorshow", (object)null);
		}

		/// <summary>
		/// Redraws every seat before asking the hall client for the continue-table data.
		/// </summary>
		public override void Func_InitPlayerInfo()
		{
			this.Func_FlushPlayer();
			RenvoVio.GameHall.GameClient.start_get_continueTable();
		}

		public override void Func_RecoveryGame()
		{
			base.Func_RecoveryGame();
			this.Func_FlushPlayer();
		}

		/// <summary>
		/// When a recovery is possible, the loading screen and the priority-99 mask lock stay up
		/// under the key "recoverygame" until Func_DealCards hides and unlocks that key.
		/// </summary>
		public override void Func_WaitPeople()
		{
			XDataMessage.click_site_down();
			if (this.ddzproxyVar.CanRecoveryGameVar)
			{
				GAUILoading.InstanceVar.Func_Show("recoverygame");
				GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));
				GAUIMask.InstanceVar.Func_Lock("recoverygame", 99);
				XDataMessage.m_GameClient.CanRecoveryGame();
			}
			base.SendNotification("JzdMenuMediatorshowemptydeskmens", false);
		}

		/// <summary>
		/// A seat number with no TableSite is ignored. Otherwise the seat is drawn as occupied and
		/// named. The GPS view gets flag "1" only for seats other than 0, and only when the game
		/// count is zero and no game is in progress.
		/// </summary>
		public override void Func_OnSiteDown(int usite)
		{
			TableSite tableSiteByDSite = RenvoVio.GameHall.TableMessageEvent.m_gameTable.GetTableSiteByDSite(usite);
			if (tableSiteByDSite != null)
			{
				base.SendNotification("JzdDeskMediatorshow persion", new VelneRel.GADeskInfo(usite, true));
				base.SendNotification("JzdDeskMediatorshow other person name", new VelneRel.GADeskInfo(usite, tableSiteByDSite.m_player.username, tableSiteByDSite.m_player.iUserID.ToString(), tableSiteByDSite.m_player.wx_userimg));
				base.SendNotification("JzdDeskMediatorsetjzdfivefriendtablescore", null);
				if (RenvoVio.BaseCom.FriendTable.GetGameCount() == 0 && usite != 0 && !RenvoVio.BaseCom.GameClient.IsOnPlaying())
				{
					base.SendNotification("GPSMediatorset_site_down", usite, "1");
				}
			}
		}

		/// <summary>
		/// If the caller is not the room owner and seat 0 stands up, the client leaves the room and
		/// returns to the lobby, either directly or after a kick alert whose confirm button does
		/// the return. Every other case clears the seat, its label and its ready text, and sends
		/// the GPS flag "0", which mirrors Func_OnSiteDown.
		/// </summary>
		public override void Func_OnSiteStandUp(int usite, bool isKicked = false)
		{
			if (!RenvoVio.BaseCom.FriendTable.MyIsRoomOwner() && usite == 0)
			{
				XDataMessage.m_GameClient.LogoutGameRoom();
				if (isKicked)
				{
					base.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("280015"), GATextManager.Instance.GetByID("260007"), new System.Action(this.Func_ConfirmKickedOut), false));
				}
				else
				{
					this.Func_ConfirmKickedOut();
				}
			}
			else
			{
				base.SendNotification("JzdDeskMediatorshow persion", new VelneRel.GADeskInfo(usite, false));
				base.SendNotification("JzdDeskMediatorshow other person name", new VelneRel.GADeskInfo(usite, string.Empty, string.Empty, string.Empty));
				base.SendNotification("JzdMenuMediatorshowusercalltextlabel", new VelneRel.TextInfo(usite, string.Empty));
				this.Func_UpdateReadyState();
				if (RenvoVio.BaseCom.FriendTable.GetGameCount() == 0 && usite != 0 && !RenvoVio.BaseCom.GameClient.IsOnPlaying())
				{
					base.SendNotification("GPSMediatorset_site_down", usite, "0");
				}
			}
		}

		private void Func_ConfirmKickedOut()
		{
			base.SendNotification("back lobby", null);
		}

		/// <summary>
		/// For seat 0, the ready button is updated only while the game count is zero; with a
		/// nonzero count, Func_End runs instead. isReady 1 maps to true, and any other value maps
		/// to false.
		/// </summary>
		public override void Func_OnUserReady(int usite, int isReady)
		{
			if (usite == 0 && RenvoVio.BaseCom.FriendTable.GetGameCount() == 0)
			{
				base.SendNotification("JzdMenuMediatorupdate_readybutton", isReady == 1);
			}
			if (RenvoVio.BaseCom.FriendTable.GetGameCount() != 0 && usite == 0)
			{
				this.Func_End();
			}
			base.SendNotification("JzdSettlementMediatorupdateftablecontinuegamebutton", null);
			this.Func_UpdateReadyState();
		}

		/// <summary>
		/// Counts seats whose g_site_state is 6 and shows the ready label on those seats. With 3
		/// seats: 3 ready hides the friend-table buttons; 1 ready shows them if the game count is
		/// zero; exactly 2 ready matches neither branch and leaves the buttons as they are.
		/// </summary>
		public override void Func_UpdateReadyState()
		{
			string text = string.Empty;
			int num = 0;
			for (int i = 0; i < this.ddzproxyVar.SiteCountVar; i++)
			{
				TableSite tableSiteByDSite = RenvoVio.BaseCom.FriendTable.GetTableSiteByDSite(i);
				if (tableSiteByDSite != null)
				{
					text = ((tableSiteByDSite.g_site_state != 6) ? string.Empty : VelneRel.TextInfo.ready);
					if (tableSiteByDSite.g_site_state == 6)
					{
						num++;
					}
				}
				else
				{
					text = string.Empty;
				}
				base.SendNotification("JzdMenuMediatorshowusercalltextlabel", new VelneRel.TextInfo(i, text));
			}
			if (num > this.ddzproxyVar.SiteCountVar - 1)
			{
				base.SendNotification("JzdMenuMediatorset_friendtablebuttonsactive", false);
			}
			else if (num < this.ddzproxyVar.SiteCountVar - 1 && RenvoVio.BaseCom.FriendTable.GetGameCount() == 0)
			{
				base.SendNotification("JzdMenuMediatorset_friendtablebuttonsactive", true);
			}
		}

		/// <summary>
		/// The lucky-box play effect is sent before the base settlement and only when
		/// IsFriendTableEnd is false. The refresh at the end always runs.
		/// </summary>
		public override void Func_Settlement(string str)
		{
			if (!GAGameProxy.IsFriendTableEnd)
			{
				base.SendNotification("openluckybox", LuckyType.ToPlayEffect);
			}
			base.Func_Settlement(str);
			// Resets NpreFirstOnePosiVar to -1 after the base settlement.
			this.ddzproxyVar.NpreFirstOnePosiVar = -1;
			base.SendNotification("JzdMenuMediatorset_friendtablebuttonsactive", false);
			base.SendNotification("PlayerCareMediatorhide card", null);
			base.SendNotification("JzdDeskMediatorupdatefriendtablegameprogress", null);
			base.SendNotification("JzdDeskMediatorsetjzdfivefriendtablescore", null);
			// Sends the -1, false TimeInfo to every seat, the same form the play and card handlers
			// send for one seat.
			for (int i = 0; i < this.ddzproxyVar.SiteCountVar; i++)
			{
				base.SendNotification("JzdMenuMediatorstarttimeerbank", new VelneRel.TimeInfo(i, -1f, false));
			}
			base.SendNotification("openluckybox", LuckyType.Update);
		}

		public override void Func_CleatTable()
		{
			base.SendNotification("JzdMenuMediatorshowemptydeskmens", false);
		}

		/// <summary>
		/// The settlement buttons are set from IsOnPlaying before the base restitution runs; the
		/// follow-up then branches on the same check.
		/// </summary>
		public override void Func_Restitution(string cmd)
		{
			base.SendNotification("JzdSettlementMediatorsetftablebuttons", !RenvoVio.BaseCom.GameClient.IsOnPlaying());
			base.SendNotification("JzdDeskMediatorsetjzdfivefriendtablescore", null);
			base.Func_Restitution(cmd);
			if (!RenvoVio.BaseCom.GameClient.IsOnPlaying())
			{
				this.Func_UpdateReadyState();
				base.SendNotification("JzdSettlementMediatorupdateftablecontinuegamebutton", null);
			}
			else
			{
				base.SendNotification("JzdSettlementMediatorhideroominfo", null);
				base.SendNotification("JzdSettlementMediatorclosefriendtablesettlement", null);
			}
			base.SendNotification("openluckybox", LuckyType.Update);
		}

		public override void Func_RestitutionNonCommonRes()
		{
		}

		/// <summary>
		/// Both IDs go through Convert.ToInt32, so a non-numeric user or table ID throws before any
		/// notification is sent. The chat room is left before the chat server disconnect, and the
		/// base lobby return runs last.
		/// </summary>
		public override void Func_BackLobby()
		{
			PlayerProxy playerProxy = PelleVex.GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
			int chatUID = Convert.ToInt32(playerProxy.MyInfo.UserIDVar);
			int roomID = Convert.ToInt32(RenvoVio.BaseCom.FriendTable.GetCurFriendTableId());
			base.SendNotification("leavechatroom", new GAChatPack(chatUID, roomID));
			base.SendNotification("disconnectchatservercmd", null);
			base.Func_BackLobby();
		}

		/// <summary>
		/// Destroys the friend-table mediators before the base unload.
		/// </summary>
		public override void Func_BackLoginUnLoad()
		{
			base.SendNotification("GPSMediatordestroy", null);
			base.SendNotification("ChatMediatordestroy", null);
			base.SendNotification("JzdFriendTableMediatordestroy", null);
			base.SendNotification("PlayerCareMediatordestroy", null);
			base.Func_BackLoginUnLoad();
		}

		public override void Func_UsedProps(int siteFrom, int siteTo, int type, int count)
		{
			base.Func_UsedProps(siteFrom, siteTo, type, count);
		}

		/// <summary>
		/// cmd must be non-empty. A leading '0' clears the settlement and room info and runs
		/// Func_End before the base deal.
		/// </summary>
		public override void Func_DealCards(string cmd)
		{
			if (cmd[0] == '0')
			{
				base.SendNotification("JzdSettlementMediatorhideroominfo", null);
				base.SendNotification("JzdMenuMediatorset_friendtablebuttonsactive", false);
				base.SendNotification("JzdSettlementMediatorclosefriendtablesettlement", null);
				base.SendNotification("JzdSettlementMediatorsetftablebuttons", false);
				this.Func_End();
				base.SendNotification("JzdDeskMediatorupdatefriendtablegameprogress", null);
				base.SendNotification("JzdDeskMediatorsetjzdfivefriendtablescore", null);
			}
			base.Func_DealCards(cmd);
			// Releases the loading and mask keys, including "recoverygame" from Func_WaitPeople,
			// after the deal has been handled.
			GAUIMask.InstanceVar.Func_UnLock("JzdbarGamebase");
			GAUILoading.InstanceVar.Func_Hide("JzdbarGamebase");
			GAUILoading.InstanceVar.Func_Hide("recoverygame");
			GAUIMask.InstanceVar.Func_UnLock("recoverygame");
			GAUILoading.InstanceVar.Func_Hide("toppricematch");
		}

		public override void Func_DaGuoDi(string cmd)
		{
			base.Func_DaGuoDi(cmd);
			base.SendNotification("openluckybox", LuckyType.Update);
		}

		/// <summary>
		/// Sets jCountVar to zero before the base end logic runs.
		/// </summary>
		public override void Func_End()
		{
			VelneRel.GAPokerManager.instance.jCountVar = 0;
			base.Func_End();
			if (!this.ddzproxyVar.IsOnPlayingVar)
			{
				base.SendNotification("JzdMenuMediatorshoworhidecancertuoguan", false);
			}
			base.SendNotification("PlayerCareMediatorhide card", null);
			if (RenvoVio.BaseCom.FriendTable.GetGameCount() > 0)
			{
				base.SendNotification("JzdMenuMediatorupdatedifen", RenvoVio.BaseCom.FriendTable.GetCurDifen().ToString());
			}
			// The friend-table buttons are active only when GetFriendGameState() returns 0.
			base.SendNotification("JzdMenuMediatorset_friendtablebuttonsactive", (RenvoVio.BaseCom.FriendTable.GetFriendGameState() == 0)?true:false);
			for (int i = 0; i < this.ddzproxyVar.SiteCountVar; i++)
			{
				base.SendNotification("JzdMenuMediatorstarttimeerbank", new VelneRel.TimeInfo(i, -1f, false));
			}
			base.SendNotification("JzdDeskMediatorhidealldizhuicon", null);
			base.SendNotification("JzdDeskMediatorhideeventicons", null);
            GAJzdSoundHelper.instance.Func_StopDdzBkMusic();
			// The top info text is cleared only when the game count is zero.
			if (RenvoVio.BaseCom.FriendTable.GetGameCount() == 0)
			{
				base.SendNotification("JzdMenuMediatorupdatetopinfo", string.Empty);
			}
			base.SendNotification("JzdSettlementMediatorsetftablebuttons", false);
			base.SendNotification("JzdSettlementMediatorclosefriendtablesettlement", null);
			base.SendNotification("JzdFriendTableMediatorshowtotalsettlement", null);
			base.SendNotification("LuckBoxMediatorsetbtnboxenable", true);
			base.SendNotification("openluckybox", LuckyType.Update);
		}

		public override void Func_PlayVoice(string id, int length)
		{
			base.Func_PlayVoice(id, length);
			base.SendNotification("JzdDeskMediatorplaychattips", new VelneRel.ChatInfo(id, length));
		}

		/// <summary>
		/// A comma-separated command such as "x,2" resets the timer for seat 2. array[1] is parsed
		/// with Convert.ToInt32, so a non-numeric second field throws before the base handler runs.
		/// A command without a comma skips the reset.
		/// </summary>
		public override void Func_DealCommandsH(string cmd)
		{
			int index = -1;
			if (cmd.Contains(","))
			{
				string[] array = cmd.Split(new char[]
				{
					','
				});
				index = Convert.ToInt32(array[1]);
				base.SendNotification("JzdMenuMediatorstarttimeerbank", new VelneRel.TimeInfo(index, -1f, false));
			}
			base.Func_DealCommandsH(cmd);
		}

		public override void Func_CardEvent(string cmd)
		{
			// Reads the seat from the second character, so "a2..." gives seat 2. cmd needs at
			// least two characters.
			int num = (int)(cmd[1] - '0');
			base.SendNotification("JzdMenuMediatorstarttimeerbank", new VelneRel.TimeInfo(num, -1f, false));
			base.Func_CardEvent(cmd);
			base.SendNotification("openluckybox", LuckyType.Update);
		}

		public override void Func_PlayCard(string cmd)
		{
			// Reads the seat from the first character; "1..." clears the timer of seat 1 before
			// the base play.
			int num = (int)(cmd[0] - '0') ;
			base.SendNotification("JzdMenuMediatorstarttimeerbank", new VelneRel.TimeInfo(num, -1f, false));
			base.Func_PlayCard(cmd);
		}

		public override void Func_RecoveryGameAtEnd(ArrayList arrayList)
		{
			base.Func_RecoveryGameAtEnd(arrayList);
			 // Stops CoroutineManager after the base recovery has run.
			 CoroutineManager.Instance.Stop();
		}

		/// <summary>
		/// After the base handler: if there is no end score and the friend game state is 2 or more,
		/// the client logs out and goes to the lobby through the facade. Any other case falls back
		/// to Func_End.
		/// </summary>
		public override void Func_BackGameException()
		{
			base.Func_BackGameException();
            
			FriendEndScore friendEndScore = RenvoVio.BaseCom.FriendTable.GetFriendEndScore();
            if (friendEndScore == null)
			{
				if (RenvoVio.BaseCom.FriendTable.GetFriendGameState() >= 2)
				{
					XDataMessage.m_GameClient.LogoutGameRoom();
					PelleVex.GameFacade.Instance.SendNotification("back lobby");
				}
				else
				{
					this.Func_End();
				}
			}
			else
			{
				this.Func_End();
			}
			
		}

		public override void Func_SetGiveUpTip(bool state)
		{
			base.SendNotification("JzdSettlementMediatorshowsettmentbtntips", state);
		}

		public override void Func_NetWork(string msg)
		{
			if (string.IsNullOrEmpty(msg))
			{
				return;
			}
			if (msg.Length < 3)
			{
				return;
			}
			// Site digit first, then a flag digit, then the seconds; "3015" gives site 3, flag 0
			// and 15 seconds. A message without seconds is ignored above, and any non-digit tail
			// throws FormatException.
			int num = (int)(msg[0] - '0');
			int num2 = (int)(msg[1] - '0');
			int num3 = Convert.ToInt32(msg.Substring(2));
			// Only flag 0 with a positive count starts the countdown; other flags and zero seconds
			// are ignored.
			if (num2 == 0 && num3 > 0)
			{
				// Sends the -1, false TimeInfo to the clock before starting the timer bank with
				// the parsed seconds.
				base.SendNotification("JzdMenuMediatorshowtimeclock", new VelneRel.TimeInfo(num, -1f, false));
				base.SendNotification("JzdMenuMediatorstarttimeerbank", new VelneRel.TimeInfo(num, (float)num3, true));
			}
		}

		/// <summary>
		/// Redraws all seats from the hall's GameTable and rebuilds the friend-table UI state.
		/// </summary>
		public override void Func_FlushPlayer()
		{
			string text = string.Empty;
			string text2 = string.Empty;
			// Clears IsEmptyDeskVar on every flush.
			this.ddzproxyVar.IsEmptyDeskVar = false;
			GameTable gameTable = RenvoVio.GameHall.TableMessageEvent.m_gameTable;
			// Each seat is first drawn empty and then drawn occupied if it has a TableSite, so
			// seats that were vacated are cleared too.
			for (int i = 0; i < gameTable.site_count; i++)
			{
				base.SendNotification("JzdDeskMediatorshow persion", new VelneRel.GADeskInfo(i, false));
				base.SendNotification("JzdDeskMediatorshow other person name", new VelneRel.GADeskInfo(i, string.Empty, string.Empty, string.Empty));
				TableSite tableSiteByDSite = gameTable.GetTableSiteByDSite(i);
				if (tableSiteByDSite != null)
				{
					base.SendNotification("JzdDeskMediatorshow persion", new VelneRel.GADeskInfo(i, true));
					base.SendNotification("JzdDeskMediatorshow other person name", new VelneRel.GADeskInfo(i, tableSiteByDSite.m_player.username, tableSiteByDSite.m_player.iUserID.ToString(), tableSiteByDSite.m_player.wx_userimg));
					if (RenvoVio.BaseCom.FriendTable.GetGameCount() == 0 && i == 0)
					{
						base.SendNotification("JzdMenuMediatorupdate_readybutton", tableSiteByDSite.g_site_state == 6);
					}
					// Outside play, with a game count of zero, seats other than 0 go into two
					// comma lists: text for occupied seats and text2 for empty ones. With 4 seats
					// and seats 1 and 3 taken, text becomes "1,3" and text2 becomes "2".
					if (RenvoVio.BaseCom.FriendTable.GetGameCount() == 0 && i != 0 && !RenvoVio.BaseCom.GameClient.IsOnPlaying())
					{
						if (string.IsNullOrEmpty(text))
						{
							text = i.ToString();
						}
						else
						{
							text = text + "," + i.ToString();
						}
					}
				}
				else if (RenvoVio.BaseCom.FriendTable.GetGameCount() == 0 && i != 0 && !RenvoVio.BaseCom.GameClient.IsOnPlaying())
				{
					if (string.IsNullOrEmpty(text2))
					{
						text2 = i.ToString();
					}
					else
					{
						text2 = text2 + "," + i.ToString();
					}
				}
			}
			base.SendNotification("JzdMenuMediatorshowemptydeskmens", false);
			// The friend-table buttons and the settlement buttons take the opposite game-count
			// condition, so outside play exactly one of the two groups is enabled.
			base.SendNotification("JzdMenuMediatorset_friendtablebuttonsactive", RenvoVio.BaseCom.FriendTable.GetGameCount() == 0 && !RenvoVio.BaseCom.GameClient.IsOnPlaying());
			base.SendNotification("JzdSettlementMediatorsetftablebuttons", RenvoVio.BaseCom.FriendTable.GetGameCount() != 0 && !RenvoVio.BaseCom.GameClient.IsOnPlaying());
			if (RenvoVio.BaseCom.GameClient.IsPartEnd() && RenvoVio.BaseCom.FriendTable.GetGameCount() != 0)
			{
				base.SendNotification("JzdSettlementMediatorupdateftablecontinuegamebutton", null);
			}
			// Ready labels are redrawn only when no game is in progress.
			if (!this.ddzproxyVar.IsOnPlayingVar)
			{
				this.Func_UpdateReadyState();
			}
			base.SendNotification("JzdDeskMediatorupdatefriendtablegameprogress", null);
			base.SendNotification("JzdDeskMediatorsetjzdfivefriendtablescore", null);
			if (!RenvoVio.BaseCom.GameClient.IsOnPlaying())
			{
				base.SendNotification("JzdSettlementMediatorshowspecialtips", null);
			}
			base.SendNotification("JzdDeskMediatorshowfriendroomid", null);
			if (RenvoVio.BaseCom.FriendTable.GetGameCount() == 0 && !RenvoVio.BaseCom.GameClient.IsOnPlaying())
			{
				// Sends the empty-seat list with flag "0" and the occupied-seat list with flag
				// "1", the same flags Func_OnSiteStandUp and Func_OnSiteDown send.
				base.SendNotification("GPSMediatorFlushPlayer", text2, "0");
				base.SendNotification("GPSMediatorFlushPlayer", text, "1");
			}
			if (RenvoVio.BaseCom.FriendTable.GetGameCount() > 0 && !this.ddzproxyVar.IsOnPlayingVar)
			{
				base.SendNotification("JzdMenuMediatorupdatedifen", RenvoVio.BaseCom.FriendTable.GetCurDifen().ToString());
			}
			// Opens the friend-table lucky box, then sends the same Update refresh used by most
			// handlers.
			base.SendNotification("openluckybox", LuckyType.OpenFtableLuckBox);
			base.SendNotification("openluckybox", LuckyType.Update);
		}

		public override void Func_LuckBoxAwardCallBack()
		{
		}

		public override void Func_GetCard(string cmd)
		{
			base.Func_GetCard(cmd);
			base.SendNotification("openluckybox", LuckyType.Update);
		}
	}
}
