/*
 * Runs the friend-room variant of a TuiDaoHu mahjong table by overriding hooks of
 * TuiDaoHuMajongGameBase and turning game events into string notifications for UI mediators. Every
 * override first reads its own static DelegateBridge; when that bridge is set, it receives the
 * call and the C# body is skipped entirely. The shared state is the base-class game proxy
 * (_gproxy), the seat-to-member dictionary _players, the chat proxy, and FriendTable's end score,
 * game state and game count. Init, recovery and restitution paths all pass through DealGameFinish,
 * which jumps straight to Func_End once the friend series has a final score. Func_Constructor must
 * run before Func_BackLobby, because it is what fills the chat proxy field.
 */
namespace CalneLor
{
    using PelleVex;
    using Common;
    using RenvoVio;
    using RenvoVio.BaseCom;
    using RenvoVio.GameHall;
    using PureMVC.Interfaces;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    /// <summary>
    /// Most overrides call the base implementation first and then add friend-room UI steps. A few
    /// replace the base behaviour entirely: IsReady, Func_End, Func_Continue, Func_Init and the
    /// voice and network handlers.
    /// </summary>
    public class TuiDaoHuFriendsGame : TuiDaoHuMajongGameBase
    {
        /// <summary>
        /// Set only in Func_Constructor, from the facade's "Chatproxy" entry, and read in
        /// Func_BackLobby to decide whether a leave-room message is still needed.
        /// </summary>
        private GAChatproxy chatproxy;
        /// <summary>
        /// One static bridge per overridable method. When a bridge is non-null, the matching method
        /// forwards `this` and its arguments to it and returns, so none of the C# logic below runs
        /// for that call.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_Func_Constructor;
        private static DelegateBridge __Hotfix0_Func_InitLoadList;
        private static DelegateBridge __Hotfix0_InitLoadCallBack;
        private static DelegateBridge __Hotfix0_Func_UpDatePatchReouse;
        private static DelegateBridge __Hotfix0_Func_InitPlayerInfo;
        private static DelegateBridge __Hotfix0_Func_WaitPeople;
        private static DelegateBridge __Hotfix0_InitPosition;
        private static DelegateBridge __Hotfix0_ShowBankerInfo;
        private static DelegateBridge __Hotfix0_InitBanker;
        private static DelegateBridge __Hotfix0_Func_DealCards;
        private static DelegateBridge __Hotfix0_InitGame;
        private static DelegateBridge __Hotfix0_IsReady;
        private static DelegateBridge __Hotfix0_GameEndInitView;
        private static DelegateBridge __Hotfix0_Func_Init;
        private static DelegateBridge __Hotfix0_InitUI;
        private static DelegateBridge __Hotfix0_Func_Restitution;
        private static DelegateBridge __Hotfix0_Func_OnSiteDown;
        private static DelegateBridge __Hotfix0_Func_OnSiteStandUp;
        private static DelegateBridge __Hotfix0_ConfirmKickedOut;
        private static DelegateBridge __Hotfix0_Func_OnUserReady;
        private static DelegateBridge __Hotfix0_Func_End;
        private static DelegateBridge __Hotfix0_Func_Continue;
        private static DelegateBridge __Hotfix0_Func_BackLobby;
        private static DelegateBridge __Hotfix0_Func_BackLoginUnLoad;
        private static DelegateBridge __Hotfix0_Func_RecordValume;
        private static DelegateBridge __Hotfix0_Func_PlayVoice;
        private static DelegateBridge __Hotfix0_Func_VoiceError;
        private static DelegateBridge __Hotfix0_Func_RecoveryGameAtEnd;
        private static DelegateBridge __Hotfix0_DealGameFinish;
        private static DelegateBridge __Hotfix0_Func_CleatTable;
        private static DelegateBridge __Hotfix0_Func_Settlement;
        private static DelegateBridge __Hotfix0_WaitForTime;
        private static DelegateBridge __Hotfix0_Func_AutoPlayState;
        private static DelegateBridge __Hotfix0_Func_DealCommandsH;
        private static DelegateBridge __Hotfix0_Func_DealCommandsI;
        private static DelegateBridge __Hotfix0_Func_CardEvent;
        private static DelegateBridge __Hotfix0_Func_ShareFinish;
        private static DelegateBridge __Hotfix0_Func_TakeInCallBack;
        private static DelegateBridge __Hotfix0_InitGameEnd;
        private static DelegateBridge __Hotfix0_Func_ReInitPlayerInfo;
        private static DelegateBridge __Hotfix0_Func_RecoveryGame;
        private static DelegateBridge __Hotfix0_Func_SetGiveUpTip;
        private static DelegateBridge __Hotfix0_Func_NetWork;

        /// <summary>
        /// Besides the optional bridge call, the constructor does no work; setup happens later in
        /// Func_Constructor.
        /// </summary>
        public TuiDaoHuFriendsGame()
        {
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
        }

        /// <summary>
        /// These Base* wrappers each call the base-class version of one override and add nothing.
        /// They give outside code, such as a bridged replacement body, a way to reach base
        /// behaviour that the overrides in this class would otherwise hide.
        /// </summary>
        public void BaseFunc_Constructor()
        {
            base.Func_Constructor();
        }

        public void BaseFunc_InitLoadList()
        {
            base.Func_InitLoadList();
        }

        public void BaseInitLoadCallBack()
        {
            base.InitLoadCallBack();
        }

        public void BaseFunc_UpDatePatchReouse()
        {
            base.Func_UpDatePatchReouse();
        }

        public void BaseFunc_InitPlayerInfo()
        {
            base.Func_InitPlayerInfo();
        }

        public void BaseFunc_WaitPeople()
        {
            base.Func_WaitPeople();
        }

        public void BaseInitPosition(string msg)
        {
            base.InitPosition(msg);
        }

        public void BaseInitBanker(string cmd)
        {
            base.InitBanker(cmd);
        }

        public void BaseFunc_DealCards(string msg)
        {
            base.Func_DealCards(msg);
        }

        public void BaseInitGame(string msg)
        {
            base.InitGame(msg);
        }

        public void BaseIsReady()
        {
            base.IsReady();
        }

        public void BaseGameEndInitView()
        {
            base.GameEndInitView();
        }

        public void BaseFunc_Init()
        {
            base.Func_Init();
        }

        public void BaseInitUI()
        {
            base.InitUI();
        }

        public void BaseFunc_Restitution(string cmd)
        {
            base.Func_Restitution(cmd);
        }

        public void BaseFunc_OnSiteDown(int usite)
        {
            base.Func_OnSiteDown(usite);
        }

        public void BaseFunc_OnSiteStandUp(int usite, bool isKicked)
        {
            base.Func_OnSiteStandUp(usite, isKicked);
        }

        public void BaseFunc_OnUserReady(int usite, int isReady)
        {
            base.Func_OnUserReady(usite, isReady);
        }

        public void BaseFunc_End()
        {
            base.Func_End();
        }

        public void BaseFunc_Continue(bool flag)
        {
            base.Func_Continue(flag);
        }

        public void BaseFunc_BackLobby()
        {
            base.Func_BackLobby();
        }

        public void BaseFunc_BackLoginUnLoad()
        {
            base.Func_BackLoginUnLoad();
        }

        public void BaseFunc_RecordValume(int cur)
        {
            base.Func_RecordValume(cur);
        }

        public void BaseFunc_PlayVoice(string id, int length)
        {
            base.Func_PlayVoice(id, length);
        }

        public void BaseFunc_VoiceError(int type)
        {
            base.Func_VoiceError(type);
        }

        public void BaseFunc_RecoveryGameAtEnd(ArrayList dataMessages)
        {
            base.Func_RecoveryGameAtEnd(dataMessages);
        }

        public void BaseFunc_CleatTable()
        {
            base.Func_CleatTable();
        }

        public void BaseFunc_Settlement(string msg)
        {
            base.Func_Settlement(msg);
        }

        public void BaseWaitForTime()
        {
            base.WaitForTime();
        }

        public void BaseFunc_AutoPlayState(string msg)
        {
            base.Func_AutoPlayState(msg);
        }

        public void BaseFunc_DealCommandsH(string cmd)
        {
            base.Func_DealCommandsH(cmd);
        }

        public void BaseFunc_DealCommandsI(string cmd)
        {
            base.Func_DealCommandsI(cmd);
        }

        public void BaseFunc_CardEvent(string msg)
        {
            base.Func_CardEvent(msg);
        }

        public void BaseFunc_ShareFinish()
        {
            base.Func_ShareFinish();
        }

        public void BaseFunc_TakeInCallBack(int tableid, int err_code, string err_msg)
        {
            base.Func_TakeInCallBack(tableid, err_code, err_msg);
        }

        public void BaseInitGameEnd(List<string> list)
        {
            base.InitGameEnd(list);
        }

        public void BaseFunc_ReInitPlayerInfo()
        {
            base.Func_ReInitPlayerInfo();
        }

        public void BaseFunc_RecoveryGame()
        {
            base.Func_RecoveryGame();
        }

        public void BaseFunc_SetGiveUpTip(bool state)
        {
            base.Func_SetGiveUpTip(state);
        }

        public void BaseFunc_NetWork(string msg)
        {
            base.Func_NetWork(msg);
        }

        /// <summary>
        /// Adds one step after the base handling: a PlayerCare card that is still open is hidden
        /// whenever auto-play state changes.
        /// </summary>
        public override void Func_AutoPlayState(string msg)
        {
            DelegateBridge bridge = __Hotfix0_Func_AutoPlayState;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, msg);
            }
            else
            {
                base.Func_AutoPlayState(msg);
                SendNotification("PlayerCareMediatorhide card");
            }
        }

        /// <summary>
        /// Leaves the chat room before disconnecting, so the server receives the leave message
        /// while the link is still up. The disconnect and the base lobby return happen even when
        /// chat was never connected.
        /// </summary>
        public override void Func_BackLobby()
        {
            DelegateBridge bridge = __Hotfix0_Func_BackLobby;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                // The pack carries the local user id and the current friend table id, both
                // converted to int. Convert.ToInt32 throws if either value cannot be parsed.
                if (this.chatproxy.Connected)
                {
                    int userID = Convert.ToInt32(base._pProxy.MyInfo.UserIDVar);
                    int tableId = Convert.ToInt32(FriendTable.GetCurFriendTableId());
                    base.SendNotification("leavechatroom", new GAChatPack(userID, tableId));
                }
                base.SendNotification("disconnectchatservercmd");
                base.Func_BackLobby();
            }
        }

        /// <summary>
        /// Tears down the friend-room mediators and empties the banker proxy's BankerInfos before
        /// the base unload runs. Without the Clear, banker entries from this room would survive
        /// into the next table, because the proxy outlives the game.
        /// </summary>
        public override void Func_BackLoginUnLoad()
        {
            DelegateBridge bridge = __Hotfix0_Func_BackLoginUnLoad;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                base.SendNotification("PlayerCareMediatordestroy");
                base.SendNotification("FriendTableMediatordestroy");
                base.SendNotification("ChatMediatordestroy");
                base.SendNotification("GPSMediatordestroy");
                // This assumes a "BankerProxy" of type GABankerProxy is registered. Otherwise the
                // `as` cast yields null and the Clear call throws.
                GABankerProxy retrieveProxy = Facade.RetrieveProxy("BankerProxy") as GABankerProxy;
                retrieveProxy.BankerInfos.Clear();
                base.Func_BackLoginUnLoad();
            }
        }

        /// <summary>
        /// The base card handling runs first. After that, a card event raised by the local seat
        /// closes the friend info, PlayerCare, friend-table and help panels, so none of them stay
        /// over the table while this player acts.
        /// </summary>
        public override void Func_CardEvent(string msg)
        {
            DelegateBridge bridge = __Hotfix0_Func_CardEvent;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, msg);
            }
            else
            {
                base.Func_CardEvent(msg);
                // The first comma-separated field is a display seat number. For example, "0,..."
                // maps to seat 0, and that seat is then compared with GAPlayerSite.MySite. A
                // non-numeric first field throws FormatException.
                string[] strArray = msg.Split(new char[] { ',' });
                GAPlayerSite dsite = (GAPlayerSite)Convert.ToInt32(strArray[0]);
                if (dsite == GAPlayerSite.MySite)
                {
                    SendNotification("GameMenuMediatorhide friend info");
                    SendNotification("PlayerCareMediatorhide card");
                    SendNotification("FriendTableMediatorhide");
                    SendNotification("HelpMediatorHide");
                }
            }
        }

        /// <summary>
        /// Clears the table without calling the base. The empty desk is drawn only while no
        /// settlement animation is playing. The last-card effect, the "recoverygame" loader and the
        /// "recoverygame" mask lock are always released here, which also ends the overlay that
        /// Func_Init and Func_RecoveryGame raise during recovery.
        /// </summary>
        public override void Func_CleatTable()
        {
            DelegateBridge bridge = __Hotfix0_Func_CleatTable;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                if (!base._gproxy.SettlementPlaying)
                {
                    base.Func_ShowEmptyDesk();
                }
                GALastCardEffectManager.Instance.Func_HideEffect();
                GAUILoading.InstanceVar.Func_Hide("recoverygame");
                GAUIMask.InstanceVar.Func_UnLock("recoverygame");
            }
        }

        /// <summary>
        /// Passed as the alert's confirm action in Func_OnSiteStandUp, and also called directly
        /// there when the player left without being kicked.
        /// </summary>
        private void ConfirmKickedOut()
        {
            DelegateBridge bridge = __Hotfix0_ConfirmKickedOut;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                SendNotification("back lobby");
            }
        }

        /// <summary>
        /// Base construction comes first, then the chat proxy is looked up from
        /// GameFacade.Instance. If no "Chatproxy" of type GAChatproxy exists, the field stays null.
        /// </summary>
        public override void Func_Constructor()
        {
            DelegateBridge bridge = __Hotfix0_Func_Constructor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                base.Func_Constructor();
                this.chatproxy = GameFacade.Instance.RetrieveProxy("Chatproxy") as GAChatproxy;
            }
        }

        /// <summary>
        /// Resets the table for the next hand without calling the base. It hides the banker and
        /// hand-card UI, shows the desk, clears card data and the current-hand info, turns off the
        /// auto-play, sihu and ting-star indicators, and sets _autoContinue. Func_End calls it with
        /// true when no final friend score exists yet.
        /// </summary>
        public override void Func_Continue(bool flag)
        {
            DelegateBridge bridge = __Hotfix0_Func_Continue;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp12(this, flag);
            }
            else
            {
                SendNotification("SetBankerMediatorhide");
                SendNotification("HandCardMediatorclear data");
                SendNotification("HandCardMediatorhide");
                SendNotification("HandCardMediatorhide button");
                SendNotification("GameLoadingMediatorhide");
                SendNotification("DeskMediatorshow");
                // The count is set to a fixed value and the empty-table flag is cleared.
                // Func_InitPlayerInfo clears the same flag again when players are re-read.
                base._gproxy.Count = 0x63;
                base._gproxy.EmptyTableMessage = false;
                SendNotification("GameMenuMediatorshow next exit");
                base._gproxy.Func_ResetCardData();
                SendNotification("GameMenuMediatorautomatic play", false);
                SendNotification("GameMenuMediatorshow sihu alert", false);
                SendNotification("HandCardMediatorset ting star effect", false);
                base._gproxy.CurInfo.Func_Reset();
                base._autoContinue = true;
                GALastCardEffectManager.Instance.Func_HideEffect();
                // Any exception from the two GameClient calls is caught and discarded. The state
                // reset above has already been applied by then, so it stands even if the client
                // calls fail.
                try
                {
                    RenvoVio.BaseCom.GameClient.SetExitPartState(base._gproxy.WaitForOut);
                    RenvoVio.GameHall.GameClient.SetCanStartNextPart();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Positions are handled twice: first by the base class, then by the game proxy's own
        /// Func_InitPosition using the same message string.
        /// </summary>
        public override void InitPosition(string msg)
        {
            DelegateBridge bridge = __Hotfix0_InitPosition;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, msg);
            }
            else
            {
                base.InitPosition(msg);
                base._gproxy.Func_InitPosition(msg);
            }
        }

        /// <summary>
        /// After the base deal, the table switches to friend-mode menus, shows chat and player
        /// info, hides ready icons, and closes every open alert. The flag in the first character of
        /// msg then sets whether the player-info panel can be clicked.
        /// </summary>
        public override void Func_DealCards(string msg)
        {
            DelegateBridge bridge = __Hotfix0_Func_DealCards;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, msg);
            }
            else
            {
                base.Func_DealCards(msg);
                SendNotification("GameMenuMediatorhide friend info");
                SendNotification("GameMenuMediatorfriend mode");
                SendNotification("GameMenuMediatorhide friend button");
                SendNotification("DeskPlayerInfoMediatorshow");
                SendNotification("DeskPlayerInfoMediatorhide ready icon");
                SendNotification("ChatMediatorshow");
                SendNotification("AlertMediatorexitallalert");
                // msg must have at least one character, or this indexing throws. A leading '0'
                // disables clicks and hides the PlayerCare card. A leading '2' enables clicks. Any
                // other leading character leaves the clickable state as it was.
                char ch = msg[0];
                if (ch.Equals('0'))
                {
                    SendNotification("DeskPlayerInfoMediatorcan click", false);
                    SendNotification("PlayerCareMediatorhide card");
                }
                if (ch.Equals('2'))
                {
                    SendNotification("DeskPlayerInfoMediatorcan click");
                }
            }
        }

        /// <summary>
        /// Returns true only when FriendTable reports a game state of 2 or higher and a non-null
        /// end score. In that case Func_End has already run by the time it returns. For example,
        /// state 3 with a score gives true, while state 1 with a score, or state 2 with no score,
        /// gives false and does nothing.
        /// </summary>
        private bool DealGameFinish()
        {
            DelegateBridge bridge = __Hotfix0_DealGameFinish;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp11(this);
            }
            bool flag = false;
            FriendEndScore friendEndScore = FriendTable.GetFriendEndScore();
            int friendGameState = FriendTable.GetFriendGameState();
            if ((friendGameState >= 2) && (friendEndScore != null))
            {
                Func_End();
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Both command handlers keep the base behaviour and then close any open PlayerCare card.
        /// </summary>
        public override void Func_DealCommandsH(string cmd)
        {
            DelegateBridge bridge = __Hotfix0_Func_DealCommandsH;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, cmd);
            }
            else
            {
                base.Func_DealCommandsH(cmd);
                SendNotification("PlayerCareMediatorhide card");
            }
        }

        public override void Func_DealCommandsI(string cmd)
        {
            DelegateBridge bridge = __Hotfix0_Func_DealCommandsI;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, cmd);
            }
            else
            {
                base.Func_DealCommandsI(cmd);
                SendNotification("PlayerCareMediatorhide card");
            }
        }

        /// <summary>
        /// Replaces the base end. Player info is refreshed first. With no final friend score, the
        /// hand just ended: a stood-up player's table is cleared, the pre-game result is closed,
        /// and Func_Continue(true) prepares the next hand. With a final score, the friend table,
        /// help and settlement panels are hidden instead. Both paths then initialise the
        /// friend-table settlement and show it, in that order.
        /// </summary>
        public override void Func_End()
        {
            DelegateBridge bridge = __Hotfix0_Func_End;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                SendNotification("DeskPlayerInfoMediatorupdate role info");
                FriendEndScore friendEndScore = FriendTable.GetFriendEndScore();
                if (friendEndScore == null)
                {
                    // Reached from DealGameFinish only when a score exists, so this branch runs
                    // only when Func_End is called from somewhere else.
                    if (this._gproxy.IsStandUp)
                    {
                        this.Func_CleatTable();
                    }
                    SendNotification("closepregameresult");
                    this.Func_Continue(true);
                }
                else
                {
                    SendNotification("FriendTableMediatorhide");
                    SendNotification("HelpMediatorHide");
                    SendNotification("SettlementMediatorhide");
                }
                SendNotification("FriendTableMediatorinit settlement");
                SendNotification("FriendTableMediatorshow settlement");
            }
        }

        /// <summary>
        /// Rebuilds the table view without calling the base. Players and the load list are cleared,
        /// InitUI and the model setup run, and the current-hand info is reset. Everything after
        /// that requires GameClient to report a current room; with no room, none of the desk,
        /// loader or friend-menu steps run.
        /// </summary>
        public override void Func_Init()
        {
            DelegateBridge bridge = __Hotfix0_Func_Init;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                this._gproxy.Players.Clear();
                this.InitUI();
                this._loadList.Clear();
                InputMng.instance.TouchStart();
                this.InitModelAndAnimation();
                this._gproxy.CurInfo.Func_Reset();
                RenvoVio.BaseCom.GameRoom curGameRoom = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
                if (curGameRoom != null)
                {
                    SendNotification("DeskMediatorsetroominfo", curGameRoom);
                    // The door-opening sequence plays at most once per instance, because
                    // _isOpenedDoor is set here and never cleared in this class. It is also
                    // skipped while a game is in progress. Otherwise the desk is shown directly,
                    // the camera jumps to its post-effect position, and Func_WaitPeople runs.
                    if (!this._isOpenedDoor && !this._gproxy.IsGameing)
                    {
                        this._isOpenedDoor = true;
                        GAUILoading.InstanceVar.Func_Hide("gamebase loadassets");
                        GAUIMask.InstanceVar.Func_UnLock("gamebase loadassets");
                        SendNotification("GameLoadingMediatorshow");
                        SendNotification("GameLoadingMediatorplay");
                        GAGameCamera.InstanceVar.Func_PlayAnimation();
                        Main.instance.StartCoroutine(this.WaitforOpenDoorEffect());
                    }
                    else
                    {
                        this.ShowDesk();
                        GAUILoading.InstanceVar.Func_Hide("gamebase loadassets");
                        GAUIMask.InstanceVar.Func_UnLock("gamebase loadassets");
                        this.Func_WaitPeople();
                        GAGameCamera.InstanceVar.Func_RefreshPositionToEffectFinish();
                    }
                    // The recovery loader is always released first. It is raised again only while
                    // a game is running, and stays up until Func_CleatTable, or the '0' branch of
                    // Func_Restitution, hides it.
                    GAUILoading.InstanceVar.Func_Hide("recoverygame");
                    GAUIMask.InstanceVar.Func_UnLock("recoverygame");
                    if (this._gproxy.IsGameing)
                    {
                        GAUILoading.InstanceVar.Func_Show("recoverygame", 0x33);
                        GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));
                        GAUIMask.InstanceVar.Func_Lock("recoverygame", 50);
                        Debug.LogWarning("Init_gproxy.IsGameing-----------------" + this._gproxy.IsGameing);
                    }
                    // The settlement flag is forced off, so a later Func_CleatTable can draw the
                    // empty desk again.
                    this._gproxy.SettlementPlaying = false;
                    SendNotification("ZLSMediatorshow continue", false);
                    SendNotification("GameMenuMediatorset friend info");
                    SendNotification("GameMenuMediatorfriend mode");
                    SendNotification("DeskPlayerInfoMediatorhide info");
                    // The return value is ignored here. Only its side effect matters: a finished
                    // friend series goes straight to Func_End.
                    this.DealGameFinish();
                }
            }
        }

        /// <summary>
        /// Fills the list of load steps with eleven names. In this class, "loadscene", "loadaudio"
        /// and six mediators are started in InitLoadCallBack, and "FriendTableMediator" is started
        /// in Func_UpDatePatchReouse.
        /// </summary>
        public override void Func_InitLoadList()
        {
            DelegateBridge bridge = __Hotfix0_Func_InitLoadList;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                this._loadList.Clear();
                this._loadList.Add("loadscene");
                this._loadList.Add("loadaudio");
                this._loadList.Add("GPSMediator");
                this._loadList.Add("BubbleMediator");
                this._loadList.Add("DeskMediator");
                this._loadList.Add("FriendTableMediator");
                this._loadList.Add("ChatMediator");
                this._loadList.Add("PlayerCareMediator");
                this._loadList.Add("UpdateMediator");
                this._loadList.Add("LoadGameScene");
                this._loadList.Add("LuckBoxMediator");
            }
        }

        /// <summary>
        /// Refreshes the continuing table and rebuilds the seat-to-member map from
        /// TableMessageEvent.m_gameTable. If a settlement is still playing, its coroutines are
        /// stopped and its views hidden, so the new hand does not start under them. The player at
        /// display seat 0 sets the base sound number, and each other seat gets its own.
        /// </summary>
        public override void Func_InitPlayerInfo()
        {
            DelegateBridge bridge = __Hotfix0_Func_InitPlayerInfo;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                RenvoVio.GameHall.GameClient.start_get_continueTable();
                this._curTalbe = TableMessageEvent.m_gameTable;
                // Throws if display seat 0 has no TableSite. This code expects the local player's
                // seat to be filled by this point.
                this._gproxy.Func_InitSoundNumber(this._curTalbe.GetTableSiteByDSite(0).m_player.userSex);
                this._gproxy.EmptyTableMessage = false;
                SendNotification("SettlementMediatorhide");
                if (this._gproxy.SettlementPlaying)
                {
                    CoroutineManager.Instance.Stop();
                    this._gproxy.SettlementPlaying = false;
                    SendNotification("SettlementMediatorhide");
                    SendNotification("HandCardMediatorhide");
                    SendNotification("DeskPlayerInfoMediatorshow");
                    this._gproxy.Func_ResetCardData();
                }
                GAGameProxy gameobject = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
                gameobject.waitingState = false;
                // _players becomes the very dictionary held by _gproxy.Players. Clearing it also
                // empties the proxy's map, and the refill below is visible through both
                // references. A fresh dictionary is created only when the proxy has none, and that
                // new dictionary is not written back to the proxy.
                this._players = this._gproxy.Players;
                if (this._players == null)
                {
                    this._players = new Dictionary<GAPlayerSite, GameMember>();
                }
                else
                {
                    this._players.Clear();
                }
                SendNotification("closepregameresult");
                // Every GAPlayerSite value is looked up as a display seat, and seats with no
                // TableSite are skipped. The indexer assignment overwrites an existing entry, so a
                // seat that is seen again replaces its member rather than throwing on a duplicate
                // Add.
                foreach (GAPlayerSite site2 in Enum.GetValues(typeof(GAPlayerSite)))
                {
                    TableSite tableSiteByDSite = TableMessageEvent.m_gameTable.GetTableSiteByDSite((int) site2);
                    if (tableSiteByDSite != null)
                    {
                        Debug.Log(string.Concat(new object[] { "site : ", tableSiteByDSite, "   ========= user=", tableSiteByDSite.m_player.username, ",", tableSiteByDSite.m_player.wx_userimg }));
                        if (this._players.ContainsKey(site2))
                        {
                            this._players[site2] = tableSiteByDSite.m_player;
                        }
                        else
                        {
                            this._players.Add(site2, tableSiteByDSite.m_player);
                        }
                        // The local seat is excluded here because its sound number was set from
                        // display seat 0 above.
                        if (site2 != GAPlayerSite.MySite)
                        {
                            this._gproxy.Func_SetFriendSoundNumber(site2, tableSiteByDSite.m_player.userSex);
                        }
                    }
                }
                SendNotification("DeskPlayerInfoMediatorupdate role info");
                SendNotification("GameMenuMediatorshow waiting", false);
                SendNotification("SettlementMediatorhide");
                SendNotification("GameMenuMediatorfriend mode");
                SendNotification("GameMenuMediatorset friend info");
                base.SetLuckBox();
            }
        }

        public override void Func_NetWork(string msg)
        {
            DelegateBridge bridge = __Hotfix0_Func_NetWork;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, msg);
            }
            else
            {
                // Expected format is one digit, one digit, then an integer. For example, "1030"
                // gives num=1, num2=0, num3=30, which starts the store timer with 30 for seat "1".
                // Messages without the integer are ignored. A non-digit throws FormatException.
                if ((msg != null) && (msg.Length > 2))
                {
                    char ch = msg[0];
                    int num = Convert.ToInt32(ch.ToString());
                    ch = msg[1];
                    int num2 = Convert.ToInt32(ch.ToString());
                    string str = msg.Substring(2);
                    int num3 = Convert.ToInt32(str);
                    // Only a second digit of 0 acts. A message like "1130" is still fully parsed,
                    // so a non-numeric tail still throws, but it then sends nothing.
                    if (num2 == 0)
                    {
                        SendNotification("HandCardMediatorstart store timer", num3, num.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Re-syncs _players with the table whenever someone sits down. This relies on _players
        /// being non-null, as Func_InitPlayerInfo leaves it. The usite argument is not used: every
        /// seat is rescanned instead.
        /// </summary>
        public override void Func_OnSiteDown(int usite)
        {
            DelegateBridge bridge = __Hotfix0_Func_OnSiteDown;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp27(this, usite);
            }
            else
            {
                string str = string.Empty;
                string msg = string.Empty;
                // Two comma-separated seat lists are built. str holds occupied seats other than
                // MySite, and msg holds empty seats other than number 0. With four seats where
                // only 0 and 2 are filled, str is "2" and msg is "1,3", assuming MySite is 0.
                foreach (GAPlayerSite site2 in Enum.GetValues(typeof(GAPlayerSite)))
                {
                    int num = (int) site2;
                    TableSite tableSiteByDSite = TableMessageEvent.m_gameTable.GetTableSiteByDSite((int) site2);
                    if (tableSiteByDSite != null)
                    {
                        Debug.Log(string.Concat(new object[] { "OnSiteDown : ", tableSiteByDSite, "   ========= user=", tableSiteByDSite.m_player.username, ",", tableSiteByDSite.m_player.wx_userimg }));
                        if (this._players.ContainsKey(site2))
                        {
                            this._players[site2] = tableSiteByDSite.m_player;
                        }
                        else
                        {
                            this._players.Add(site2, tableSiteByDSite.m_player);
                        }
                        this._gproxy.Func_SetFriendSoundNumber(site2, tableSiteByDSite.m_player.userSex);
                        // Both lists grow only before the first friend game and while GameClient
                        // is not playing. After that, both stay empty.
                        if (((FriendTable.GetGameCount() == 0) && (site2 != GAPlayerSite.MySite)) && !RenvoVio.BaseCom.GameClient.IsOnPlaying())
                        {
                            if (string.IsNullOrEmpty(str))
                            {
                                str = num.ToString();
                            }
                            else
                            {
                                str = str + "," + num.ToString();
                            }
                        }
                    }
                    else if (((FriendTable.GetGameCount() == 0) && (num != 0)) && !RenvoVio.BaseCom.GameClient.IsOnPlaying())
                    {
                        if (string.IsNullOrEmpty(msg))
                        {
                            msg = num.ToString();
                        }
                        else
                        {
                            msg = msg + "," + num.ToString();
                        }
                    }
                }
                SendNotification("DeskPlayerInfoMediatorupdate role info");
                // GPS receives the empty-seat list with "0" and the occupied list with "1", under
                // the same before-first-game condition used to build the lists.
                if ((FriendTable.GetGameCount() == 0) && !RenvoVio.BaseCom.GameClient.IsOnPlaying())
                {
                    SendNotification("GPSMediatorFlushPlayer", msg, "0");
                    SendNotification("GPSMediatorFlushPlayer", str, "1");
                }
            }
        }

        /// <summary>
        /// Handles a seat being vacated. When seat 0 stands up and the local player is not the room
        /// owner, the local player logs out of the room and is sent back to the lobby. If kicked,
        /// that happens only after an alert is confirmed. Otherwise, the seat's sound number and
        /// member entry are removed.
        /// </summary>
        public override void Func_OnSiteStandUp(int usite, bool isKicked = false)
        {
            DelegateBridge bridge = __Hotfix0_Func_OnSiteStandUp;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp42(this, usite, isKicked);
            }
            else
            {
                SendNotification("PlayerCareMediatorhide card by site", usite);
                if (!FriendTable.MyIsRoomOwner() && (usite == 0))
                {
                    XDataMessage.m_GameClient.LogoutGameRoom();
                    // The alert is built from text ids, with ConfirmKickedOut as its action, so
                    // the "back lobby" notification waits for the player to dismiss it.
                    if (isKicked)
                    {
                        SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("280015"), GATextManager.Instance.GetByID("260007"), new Action(this.ConfirmKickedOut), false));
                    }
                    else
                    {
                        this.ConfirmKickedOut();
                    }
                }
                else
                {
                    // This branch also runs for seat 0 when the local player owns the room. In
                    // that case the member is removed, but the role-info, friend-button and GPS
                    // updates below skip seat 0.
                    this._gproxy.Func_RemoveSoundNumber((GAPlayerSite) usite);
                    if (this._players != null)
                    {
                        if (this._players.ContainsKey((GAPlayerSite) usite))
                        {
                            this._players.Remove((GAPlayerSite) usite);
                        }
                        if (usite != 0)
                        {
                            SendNotification("DeskPlayerInfoMediatorupdate role info");
                            SendNotification("GameMenuMediatorupdate friend button");
                        }
                        if (((FriendTable.GetGameCount() == 0) && (usite != 0)) && !RenvoVio.BaseCom.GameClient.IsOnPlaying())
                        {
                            SendNotification("GPSMediatorset_site_down", usite, "0");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The isReady value is not read. Any ready change refreshes role info, seat 0 also
        /// switches the menu to friend mode, and the friend button updates only while the game
        /// count is 0.
        /// </summary>
        public override void Func_OnUserReady(int usite, int isReady)
        {
            DelegateBridge bridge = __Hotfix0_Func_OnUserReady;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp41(this, usite, isReady);
            }
            else
            {
                SendNotification("DeskPlayerInfoMediatorupdate role info");
                if (usite == 0)
                {
                    SendNotification("GameMenuMediatorfriend mode");
                }
                if (base._gameproxy.GetGameCount == 0)
                {
                    SendNotification("GameMenuMediatorupdate friend button");
                }
            }
        }

        public override void Func_PlayVoice(string id, int length)
        {
            DelegateBridge bridge = __Hotfix0_Func_PlayVoice;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp38(this, id, length);
            }
            else
            {
                // Joins the voice id and length with a comma. For example, id "v7" with length 12
                // becomes "v7,12" for the player-info mediator.
                string msg = id + "," + length;
                SendNotification("DeskPlayerInfoMediatorplay voice", msg);
            }
        }

        /// <summary>
        /// Forwards the recording level unchanged to the menu's volume display. The base handler is
        /// not called.
        /// </summary>
        public override void Func_RecordValume(int cur)
        {
            DelegateBridge bridge = __Hotfix0_Func_RecordValume;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp27(this, cur);
            }
            else
            {
                SendNotification("GameMenuMediatorupdate sound volume", cur);
            }
        }

        /// <summary>
        /// Refreshes player info first. If the friend series is already over, DealGameFinish ends
        /// it and nothing else runs. Otherwise the current-hand info is reset, unless a settlement
        /// is still playing, and the recovery loader and mask are raised until Func_CleatTable or
        /// Func_Restitution releases them.
        /// </summary>
        public override void Func_RecoveryGame()
        {
            DelegateBridge bridge = __Hotfix0_Func_RecoveryGame;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                this.Func_ReInitPlayerInfo();
                if (!this.DealGameFinish())
                {
                    if (!base._gproxy.SettlementPlaying)
                    {
                        base._gproxy.CurInfo.Func_Reset();
                    }
                    GAUILoading.InstanceVar.Func_Show("recoverygame", 0x33);
                    GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));
                    GAUIMask.InstanceVar.Func_Lock("recoverygame", 50);
                    SendNotification("GameMenuMediatorupdate time");
                }
            }
        }

        /// <summary>
        /// Used when recovery happens at a hand's end. It stops coroutines and background sound,
        /// clears the hand-card UI and timers, resets card data, hides the settlement and side
        /// panels, and shows a clickable desk. DealGameFinish runs last, so Func_End can open the
        /// final settlement over that clean desk.
        /// </summary>
        public override void Func_RecoveryGameAtEnd(ArrayList dataMessages)
        {
            DelegateBridge bridge = __Hotfix0_Func_RecoveryGameAtEnd;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, dataMessages);
            }
            else
            {
                CoroutineManager.Instance.Stop();
                MahjongSoundPlay.Instance.StopBackgroundSound();
                SendNotification("GameMenuMediatorhide pot");
                SendNotification("GameMenuMediatorautomatic play", false);
                SendNotification("GameMenuMediatorshow sihu alert", false);
                SendNotification("HandCardMediatorclear data");
                SendNotification("HandCardMediatorstop timer");
                SendNotification("HandCardMediatorstop store timer");
                SendNotification("HandCardMediatorhide button");
                SendNotification("HandCardMediatorhide");
                SendNotification("HandCardMediatordestory ting alert effect");
                SendNotification("SetBankerMediatorhide");
                base._gproxy.Func_ResetCardData();
                SendNotification("SettlementMediatorhide");
                SendNotification("GameMenuMediatorfriend mode");
                SendNotification("PlayerCareMediatorhide");
                SendNotification("FriendTableMediatorhide");
                SendNotification("HelpMediatorHide");
                SendNotification("DeskPlayerInfoMediatorcan click");
                SendNotification("DeskMediatorstop update position");
                SendNotification("DeskMediatorshow");
                SendNotification("DeskPlayerInfoMediatorhide info");
                this.DealGameFinish();
            }
        }

        /// <summary>
        /// A finished friend series short-circuits to Func_End. Otherwise hand-card and banker
        /// state is cleared, and the second character of cmd decides between a full base restore
        /// and simply dropping the recovery overlay.
        /// </summary>
        public override void Func_Restitution(string cmd)
        {
            DelegateBridge bridge = __Hotfix0_Func_Restitution;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, cmd);
            }
            else
            {
                if (!this.DealGameFinish())
                {
                    // Keeps the first two characters; a cmd shorter than two characters throws
                    // here. For example, "03..." gives "03", and '3' minus '0' is 3, which is at
                    // least 1, so the full restore runs. "00..." only hides the "recoverygame"
                    // loader and mask.
                    string str = cmd.Remove(2);
                    SendNotification("GameMenuMediatorhide pot");
                    SendNotification("GameMenuMediatorautomatic play", false);
                    SendNotification("GameMenuMediatorshow sihu alert", false);
                    SendNotification("HandCardMediatorclear data");
                    SendNotification("HandCardMediatorstop timer");
                    SendNotification("HandCardMediatorstop store timer");
                    SendNotification("HandCardMediatorhide button");
                    SendNotification("SetBankerMediatorhide");
                    base._gproxy.Func_ResetCardData();
                    SendNotification("SettlementMediatorhide");
                    if ((str[1] - '0') < 1)
                    {
                        GAUILoading.InstanceVar.Func_Hide("recoverygame");
                        GAUIMask.InstanceVar.Func_UnLock("recoverygame");
                    }
                    else
                    {
                        // The base restore runs before the friend-mode menu, chat and ready-icon
                        // notifications, so those notifications apply to the restored view.
                        base.Func_Restitution(cmd);
                        SendNotification("GameMenuMediatorhide");
                        SendNotification("GameMenuMediatorset friend info");
                        SendNotification("GameMenuMediatorfriend mode");
                        SendNotification("GameMenuMediatorhide friend button");
                        SendNotification("DeskPlayerInfoMediatorhide ready icon");
                        SendNotification("ChatMediatorshow");
                    }
                }
            }
        }

        /// <summary>
        /// Sends the same flag to both the settlement view and the game menu, so their give-up tips
        /// always match.
        /// </summary>
        public override void Func_SetGiveUpTip(bool state)
        {
            DelegateBridge bridge = __Hotfix0_Func_SetGiveUpTip;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp12(this, state);
            }
            else
            {
                SendNotification("SettlementMediatorset give up tip", state);
                SendNotification("GameMenuMediatorset give up tip", state);
            }
        }

        /// <summary>
        /// Closes the help, friend-table and menu panels before the base settlement handling runs.
        /// </summary>
        public override void Func_Settlement(string msg)
        {
            DelegateBridge bridge = __Hotfix0_Func_Settlement;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, msg);
            }
            else
            {
                SendNotification("HelpMediatorHide");
                SendNotification("FriendTableMediatorhide");
                SendNotification("GameMenuMediatorhide");
                SendNotification("GameMenuMediatorhide friend info");
                base.Func_Settlement(msg);
            }
        }

        /// <summary>
        /// The share result goes only to the friend-table mediator. The base handler is not called.
        /// </summary>
        public override void Func_ShareFinish()
        {
            DelegateBridge bridge = __Hotfix0_Func_ShareFinish;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                SendNotification("FriendTableMediatorshare finish");
            }
        }

        /// <summary>
        /// Without a bridge this does nothing, and the base callback is not called.
        /// </summary>
        public override void Func_TakeInCallBack(int tableid, int err_code, string err_msg)
        {
            DelegateBridge bridge = __Hotfix0_Func_TakeInCallBack;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp26(this, tableid, err_code, err_msg);
            }
        }

        /// <summary>
        /// After the base patch update, FriendTableMediator is registered as a
        /// TuiDaoHuFriendTableMediator with LoadFinish as its callback, and only then is told to
        /// load. The callback must be in place before the load notification is sent.
        /// </summary>
        public override void Func_UpDatePatchReouse()
        {
            DelegateBridge bridge = __Hotfix0_Func_UpDatePatchReouse;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                base.Func_UpDatePatchReouse();
                GAMediatorBase.Func_SetMediatorCallBack("FriendTableMediator", new TuiDaoHuFriendTableMediator(), new Action<GAMediatorBase>(this.LoadFinish));
                SendNotification("FriendTableMediatorload");
            }
        }

        /// <summary>
        /// Type 0 and type 1 each show a one-button public alert with their own text id. Any other
        /// type is ignored.
        /// </summary>
        public override void Func_VoiceError(int type)
        {
            DelegateBridge bridge = __Hotfix0_Func_VoiceError;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp27(this, type);
            }
            else
            {
                switch (type)
                {
                    case 0:
                        SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("280033")));
                        break;

                    case 1:
                        SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("280034")));
                        break;
                }
            }
        }

        /// <summary>
        /// After the base waiting step, the client sends a sit-down click and clears the
        /// game-finished flag, so the table counts as open for a new hand.
        /// </summary>
        public override void Func_WaitPeople()
        {
            DelegateBridge bridge = __Hotfix0_Func_WaitPeople;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                base.Func_WaitPeople();
                XDataMessage.click_site_down();
                base._gproxy.IsGameFinish = false;
            }
        }

        /// <summary>
        /// The base end view is extended so that the settlement view is shown in its non-default
        /// mode and the lucky box is hidden.
        /// </summary>
        public override void GameEndInitView()
        {
            DelegateBridge bridge = __Hotfix0_GameEndInitView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                base.GameEndInitView();
                SendNotification("SettlementMediatorshow", false);
                SendNotification("openluckybox", LuckyType.Hide);
            }
        }

        /// <summary>
        /// The base banker setup runs first, then the same command string is passed to the
        /// BankerProxy's banker list. Func_BackLoginUnLoad later clears that list.
        /// </summary>
        public override void InitBanker(string cmd)
        {
            DelegateBridge bridge = __Hotfix0_InitBanker;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, cmd);
            }
            else
            {
                base.InitBanker(cmd);
                GABankerProxy retrieveProxy = GameFacade.Instance.RetrieveProxy("BankerProxy") as GABankerProxy;
                retrieveProxy.Func_InitBanker(cmd);
            }
        }

        /// <summary>
        /// Without a bridge this just defers to the base.
        /// </summary>
        public override void InitGame(string msg)
        {
            DelegateBridge bridge = __Hotfix0_InitGame;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, msg);
            }
            else
            {
                base.InitGame(msg);
            }
        }

        /// <summary>
        /// After the base end-of-game setup, player info is made clickable again.
        /// </summary>
        public override void InitGameEnd(List<string> list)
        {
            DelegateBridge bridge = __Hotfix0_InitGameEnd;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, list);
            }
            else
            {
                base.InitGameEnd(list);
                SendNotification("DeskPlayerInfoMediatorcan click");
            }
        }

        /// <summary>
        /// Starts every asynchronous load this class owns. The scene and audio each report to their
        /// own finish handler. Bubble, Chat, PlayerCare, GPS and LuckBox report to LoadFinish, and
        /// Update reports to LoadUpdateMediatorFinish. Each callback is registered before its
        /// "load" notification is sent.
        /// </summary>
        public override void InitLoadCallBack()
        {
            DelegateBridge bridge = __Hotfix0_InitLoadCallBack;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                GASceneManager.InstanceVar.Func_LoadCurrentScene(new Action(this.LoadSceneFinish));
                GAAudioClipManager.Instance.StartLoadingCur(new Action<bool>(this.LoadAudioFinish));
                GAMediatorBase.Func_SetMediatorCallBack("BubbleMediator", new Action<GAMediatorBase>(this.LoadFinish));
                SendNotification("BubbleMediatorload");
                GAMediatorBase.Func_SetMediatorCallBack("ChatMediator", new Action<GAMediatorBase>(this.LoadFinish));
                SendNotification("ChatMediatorload");
                GAMediatorBase.Func_SetMediatorCallBack("PlayerCareMediator", new Action<GAMediatorBase>(this.LoadFinish));
                SendNotification("PlayerCareMediatorload");
                GAMediatorBase.Func_SetMediatorCallBack("UpdateMediator", new Action<GAMediatorBase>(this.LoadUpdateMediatorFinish));
                SendNotification("UpdateMediatorload");
                GAMediatorBase.Func_SetMediatorCallBack("GPSMediator", new Action<GAMediatorBase>(this.LoadFinish));
                SendNotification("GPSMediatorload");
                GAMediatorBase.Func_SetMediatorCallBack("LuckBoxMediator", new Action<GAMediatorBase>(this.LoadFinish));
                SendNotification("LuckBoxMediatorload");
            }
        }

        /// <summary>
        /// After the base UI setup, the PlayerCare card position is set from an empty transform
        /// list. A GameMenuMediator of type GAGameMenuMediator must already be registered, or
        /// reading the mic position throws. The chat view is then shown and the friend-table and
        /// help panels are hidden.
        /// </summary>
        public override void InitUI()
        {
            DelegateBridge bridge = __Hotfix0_InitUI;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                base.InitUI();
                List<Transform> cardposition = new List<Transform>();
                SendNotification("PlayerCareMediatorset card position", cardposition);
                GAGameMenuMediator retrieveMediator = Facade.RetrieveMediator("GameMenuMediator") as GAGameMenuMediator;
                SendNotification("ChatMediatorsetmictransform", retrieveMediator.Func_GetMicPosition());
                SendNotification("PlayerCareMediatorset render quene", 0xb81);
                SendNotification("FriendTableMediatorhide");
                SendNotification("HelpMediatorHide");
                SendNotification("DeskPlayerInfoMediatorcan click");
                SendNotification("ChatMediatorshow");
            }
        }

        /// <summary>
        /// Replaces the base readiness step with a single notification that starts dealing.
        /// </summary>
        public override void IsReady()
        {
            DelegateBridge bridge = __Hotfix0_IsReady;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                SendNotification("start give cards");
            }
        }

        /// <summary>
        /// Without a bridge this method has no effect.
        /// </summary>
        public virtual void ShowBankerInfo(string val)
        {
            DelegateBridge bridge = __Hotfix0_ShowBankerInfo;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, val);
            }
        }

        /// <summary>
        /// The base wait runs first, then the luck-box button is enabled.
        /// </summary>
        protected override void WaitForTime()
        {
            DelegateBridge bridge = __Hotfix0_WaitForTime;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                base.WaitForTime();
                SendNotification("LuckBoxMediatorsetbtnboxenable", true);
            }
        }

        /// <summary>
        /// Func_RecoveryGame runs this first; without a bridge it only calls the base
        /// RefreshPlayerInfo.
        /// </summary>
        public override void Func_ReInitPlayerInfo()
        {
            DelegateBridge bridge = __Hotfix0_Func_ReInitPlayerInfo;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                base.RefreshPlayerInfo();
            }
        }
    }
}
