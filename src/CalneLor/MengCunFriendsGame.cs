/*
 * Runs the friend-room version of the Mahjong game on top of MengCunMahjongGameBase. It turns
 * server callbacks into PureMVC notifications that show, hide or reset the desk, hand-card, menu,
 * chat, GPS, luck-box and settlement views. Loading starts when Func_InitLoadList names the steps
 * to load; InitLoadCallBack and Func_UpDatePatchReouse then register a finish callback for each
 * mediator before asking it to load. Seat changes keep the inherited _players map and the per-site
 * sound numbers in step with TableMessageEvent.m_gameTable. Func_Init, Func_Restitution,
 * Func_RecoveryGame and Func_RecoveryGameAtEnd all call DealGameFinish, which goes to Func_End
 * once the friend room has an end score. Each method first hands off to an XLua hotfix bridge when
 * one is set, and the Base_ wrappers expose the inherited implementations.
 */
using Common;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using PureMVC.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
namespace CalneLor
{
    using UnityEngine;
    
    
    public class MengCunFriendsGame : MengCunMahjongGameBase
    {
        /// <summary>
        /// Chat proxy fetched in Func_Constructor. Func_BackLobby reads its Connected flag to
        /// decide whether to leave the chat room, so it must be assigned before any return to the
        /// lobby.
        /// </summary>
        private PelleVex.GAChatproxy chatproxy;
        /// <summary>
        /// XLua hotfix slots, one for each overridden or added method. When a slot holds a bridge,
        /// the matching method passes this and its arguments to it and returns at once, so none of
        /// the C# body runs, including any base call. A null slot lets the C# body run as written.
        /// </summary>
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_Func_Constructor;
        private static XLua.DelegateBridge __Hotfix0_Func_InitLoadList;
        private static XLua.DelegateBridge __Hotfix0_InitLoadCallBack;
        private static XLua.DelegateBridge __Hotfix0_Func_UpDatePatchReouse;
        private static XLua.DelegateBridge __Hotfix0_Func_InitPlayerInfo;
        private static XLua.DelegateBridge __Hotfix0_Func_WaitPeople;
        private static XLua.DelegateBridge __Hotfix0_InitPosition;
        private static XLua.DelegateBridge __Hotfix0_ShowBankerInfo;
        private static XLua.DelegateBridge __Hotfix0_InitBanker;
        private static XLua.DelegateBridge __Hotfix0_Func_DealCards;
        private static XLua.DelegateBridge __Hotfix0_InitGame;
        private static XLua.DelegateBridge __Hotfix0_IsReady;
        private static XLua.DelegateBridge __Hotfix0_GameEndInitView;
        private static XLua.DelegateBridge __Hotfix0_Func_Init;
        private static XLua.DelegateBridge __Hotfix0_InitUI;
        private static XLua.DelegateBridge __Hotfix0_Func_Restitution;
        private static XLua.DelegateBridge __Hotfix0_Func_OnSiteDown;
        private static XLua.DelegateBridge __Hotfix0_Func_OnSiteStandUp;
        private static XLua.DelegateBridge __Hotfix0_ConfirmKickedOut;
        private static XLua.DelegateBridge __Hotfix0_Func_OnUserReady;
        private static XLua.DelegateBridge __Hotfix0_Func_End;
        private static XLua.DelegateBridge __Hotfix0_Func_Continue;
        private static XLua.DelegateBridge __Hotfix0_Func_BackLobby;
        private static XLua.DelegateBridge __Hotfix0_Func_BackLoginUnLoad;
        private static XLua.DelegateBridge __Hotfix0_Func_RecordValume;
        private static XLua.DelegateBridge __Hotfix0_Func_PlayVoice;
        private static XLua.DelegateBridge __Hotfix0_Func_VoiceError;
        private static XLua.DelegateBridge __Hotfix0_Func_RecoveryGameAtEnd;
        private static XLua.DelegateBridge __Hotfix0_DealGameFinish;
        private static XLua.DelegateBridge __Hotfix0_Func_CleatTable;
        private static XLua.DelegateBridge __Hotfix0_Func_Settlement;
        private static XLua.DelegateBridge __Hotfix0_Func_AutoPlayState;
        private static XLua.DelegateBridge __Hotfix0_Func_DealCommandsH;
        private static XLua.DelegateBridge __Hotfix0_Func_DealCommandsI;
        private static XLua.DelegateBridge __Hotfix0_Func_CardEvent;
        private static XLua.DelegateBridge __Hotfix0_WaitForTime;
        private static XLua.DelegateBridge __Hotfix0_Func_ShareFinish;
        private static XLua.DelegateBridge __Hotfix0_Func_TakeInCallBack;
        private static XLua.DelegateBridge __Hotfix0_InitGameEnd;
        private static XLua.DelegateBridge __Hotfix0_Func_ReInitPlayerInfo;
        private static XLua.DelegateBridge __Hotfix0_Func_RecoveryGame;
        private static XLua.DelegateBridge __Hotfix0_Func_SetGiveUpTip;
        private static XLua.DelegateBridge __Hotfix0_Func_NetWork;
        
        /// <summary>
        /// Has no body beyond the hotfix check. When the constructor bridge is set, it receives the
        /// new instance.
        /// </summary>
        public MengCunFriendsGame()
        {
            XLua.DelegateBridge __gen_cmd = _c__Hotfix0_ctor;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp6(this);
                return;
            }
        }
        
        public override void Func_Constructor()
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_Constructor;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp6(this);
                return;
            }
            // Base setup runs before the chat proxy lookup. The "as" cast leaves chatproxy null if
            // "Chatproxy" is not registered or has another type.
            base.Func_Constructor();
            this.chatproxy = PelleVex.GameFacade.Instance.RetrieveProxy("Chatproxy") as PelleVex.GAChatproxy;
        }
        
        public override void Func_InitLoadList()
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_InitLoadList;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp6(this);
                return;
            }
            // The list is cleared first, so a repeated call rebuilds the same eleven entries
            // instead of adding duplicates. The mediator names here match the callbacks registered
            // in InitLoadCallBack and Func_UpDatePatchReouse.
            base._loadList.Clear();
            base._loadList.Add("loadscene");
            base._loadList.Add("loadaudio");
            base._loadList.Add("GPSMediator");
            base._loadList.Add("BubbleMediator");
            base._loadList.Add("DeskMediator");
            base._loadList.Add("FriendTableMediator");
            base._loadList.Add("ChatMediator");
            base._loadList.Add("PlayerCareMediator");
            base._loadList.Add("UpdateMediator");
            base._loadList.Add("LoadGameScene");
            base._loadList.Add("LuckBoxMediator");
        }
        
        public override void InitLoadCallBack()
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_InitLoadCallBack;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp6(this);
                return;
            }
            // Scene and audio loads report to LoadSceneFinish and LoadAudioFinish. Each mediator
            // then has its finish callback registered before its "<name>load" notification goes
            // out, so the callback is in place when loading completes. UpdateMediator reports to
            // LoadUpdateMediatorFinish, not LoadFinish.
            PelleVex.GASceneManager.InstanceVar.Func_LoadCurrentScene(new System.Action(this.LoadSceneFinish));
            PelleVex.GAAudioClipManager.Instance.StartLoadingCur(new System.Action<bool>(this.LoadAudioFinish));
            PelleVex.GAMediatorBase.Func_SetMediatorCallBack("BubbleMediator", new System.Action<PelleVex.GAMediatorBase>(this.LoadFinish));
            this.SendNotification("BubbleMediatorload");
            PelleVex.GAMediatorBase.Func_SetMediatorCallBack("ChatMediator", new System.Action<PelleVex.GAMediatorBase>(this.LoadFinish));
            this.SendNotification("ChatMediatorload");
            PelleVex.GAMediatorBase.Func_SetMediatorCallBack("PlayerCareMediator", new System.Action<PelleVex.GAMediatorBase>(this.LoadFinish));
            this.SendNotification("PlayerCareMediatorload");
            PelleVex.GAMediatorBase.Func_SetMediatorCallBack("UpdateMediator", new System.Action<PelleVex.GAMediatorBase>(this.LoadUpdateMediatorFinish));
            this.SendNotification("UpdateMediatorload");
            PelleVex.GAMediatorBase.Func_SetMediatorCallBack("GPSMediator", new System.Action<PelleVex.GAMediatorBase>(this.LoadFinish));
            this.SendNotification("GPSMediatorload");
            PelleVex.GAMediatorBase.Func_SetMediatorCallBack("LuckBoxMediator", new System.Action<PelleVex.GAMediatorBase>(this.LoadFinish));
            this.SendNotification("LuckBoxMediatorload");
        }
        
        public override void Func_UpDatePatchReouse()
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_UpDatePatchReouse;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp6(this);
                return;
            }
            // The base patch update runs first. Then a newly built GAFriendTableMediator is
            // registered under "FriendTableMediator" with LoadFinish and its load is requested. In
            // this class, this is the only place that loads the friend-table entry named in
            // Func_InitLoadList.
            base.Func_UpDatePatchReouse();
            PelleVex.GAMediatorBase.Func_SetMediatorCallBack("FriendTableMediator", new GAFriendTableMediator(), new System.Action<PelleVex.GAMediatorBase>(this.LoadFinish));
            this.SendNotification("FriendTableMediatorload");
        }
        
        public override void Func_InitPlayerInfo()
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_InitPlayerInfo;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp6(this);
                return;
            }
            // Requests the continue-table state and caches the current table. The sound setup
            // reads the player at display site 0, so that site must be filled in the table or this
            // line throws.
            RenvoVio.GameHall.GameClient.start_get_continueTable();
            this._curTalbe = RenvoVio.GameHall.TableMessageEvent.m_gameTable;
            this._gproxy.Func_InitSoundNumber(this._curTalbe.GetTableSiteByDSite(0).m_player.userSex);
            this._gproxy.EmptyTableMessage = false;
            this.SendNotification("SettlementMediatorhide");
            // If a settlement is still playing, its coroutines are stopped and the settlement,
            // hand cards and card data are reset, so the new table starts from the desk view.
            if (this._gproxy.SettlementPlaying)
            {
                PelleVex.CoroutineManager.Instance.Stop();
                this._gproxy.SettlementPlaying = false;
                this.SendNotification("SettlementMediatorhide");
                this.SendNotification("HandCardMediatorhide");
                this.SendNotification("DeskPlayerInfoMediatorshow");
                this._gproxy.Func_ResetCardData();
            }
            // Clears the waiting flag on the shared GameProxy. Because of the "as" cast, a missing
            // proxy makes this line throw.
            Common.GAGameProxy _gameproxy = this.Facade.RetrieveProxy("GameProxy") as Common.GAGameProxy;
            _gameproxy.waitingState = false;
            // Reuses the proxy's Players dictionary and empties it, or creates a new one if there
            // is none, so entries from an earlier table do not remain.
            this._players = this._gproxy.Players;
            if ((this._players == null))
            {
                this._players = new System.Collections.Generic.Dictionary<PelleVex.GAPlayerSite, RenvoVio.BaseCom.GameMember>();
            }
            else
            {
                this._players.Clear();
            }
            this.SendNotification("closepregameresult");
            // Visits every GAPlayerSite value and maps it through GetTableSiteByDSite. Occupied
            // sites are added or overwritten and empty ones are skipped. Friend sound numbers are
            // set for every occupied site except MySite, whose sound came from display site 0
            // above.
            foreach (PelleVex.GAPlayerSite site in System.Enum.GetValues(typeof(PelleVex.GAPlayerSite)))
            {
                RenvoVio.BaseCom.TableSite tableSite = RenvoVio.GameHall.TableMessageEvent.m_gameTable.GetTableSiteByDSite(((int)(site)));
                if ((tableSite != null))
                {
                    UnityEngine.Debug.Log(((((("site : " + tableSite) 
                                + ("   ========= user=" + tableSite.m_player.username)) 
                                + ",") 
                                + tableSite.m_player.wx_userimg)));
                    if (this._players.ContainsKey(site))
                    {
                        this._players[site] = tableSite.m_player;
                    }
                    else
                    {
                        this._players.Add(site, tableSite.m_player);
                    }
                    if ((site != PelleVex.GAPlayerSite.MySite))
                    {
                        this._gproxy.Func_SetFriendSoundNumber(site, tableSite.m_player.userSex);
                    }
                }
            }
            // With the player map rebuilt, role info is refreshed, the menu is switched to friend
            // mode and SetLuckBox runs last.
            this.SendNotification("DeskPlayerInfoMediatorupdate role info");
            this.SendNotification("GameMenuMediatorshow waiting", false);
            this.SendNotification("SettlementMediatorhide");
            this.SendNotification("GameMenuMediatorfriend mode");
            this.SendNotification("GameMenuMediatorset friend info");
            this.SetLuckBox();
        }
        
        public override void Func_WaitPeople()
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_WaitPeople;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp6(this);
                return;
            }
            // The base wait step runs first. Then the client sends its sit-down click and the
            // proxy's finished flag is cleared, so end-of-game checks start fresh.
            base.Func_WaitPeople();
            RenvoVio.GameHall.XDataMessage.click_site_down();
            this._gproxy.IsGameFinish = false;
        }
        
        public override void InitPosition(string msg)
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_InitPosition;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp17(this, msg);
                return;
            }
            // The base and the proxy parse the whole msg. For the banker check, the first
            // character is dropped, the rest is split on commas and the eighth field is taken:
            // "Xa,b,c,d,e,f,g,h" gives "h". A msg with fewer than eight fields throws
            // IndexOutOfRangeException.
            base.InitPosition(msg);
            this._gproxy.Func_InitPosition(msg);
            string[] gamestrs = msg.Substring(1).Split(',');
            this.ShowBankerInfo(gamestrs[7]);
        }
        
        public virtual void ShowBankerInfo(string val)
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_ShowBankerInfo;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp17(this, val);
                return;
            }
            // Returns with no banker prompt when the special play-way list has at least two
            // entries and the second is 3. A null or shorter list falls through to the value
            // check.
            System.Collections.Generic.List<int> spePlayWay = RenvoVio.BaseCom.FriendTable.GetSpePlayWays();
            if (((spePlayWay != null) 
                        && ((spePlayWay.Count > 1) 
                        && (spePlayWay[1] == 3))))
            {
                return;
            }
            // Any value other than "8" or "9" shows the banker waiting prompt. For example, "7"
            // shows it and "9" does not.
            if (((val != "8") 
                        && (val != "9")))
            {
                this.SendNotification("SetBankerMediatorshow zuo la pao ti waiting");
            }
        }
        
        public override void InitBanker(string cmd)
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_InitBanker;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp17(this, cmd);
                return;
            }
            // The base handling runs first, then BankerProxy stores the same command. If
            // BankerProxy is missing, the cast gives null and the next call throws.
            base.InitBanker(cmd);
            GABankerProxy _bankerproxy = PelleVex.GameFacade.Instance.RetrieveProxy("BankerProxy") as GABankerProxy;
            _bankerproxy.Func_InitBanker(cmd);
        }
        
        public override void Func_DealCards(string msg)
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_DealCards;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp17(this, msg);
                return;
            }
            // After the base deal, the friend-room menu extras are hidden and the desk, player
            // info and chat are shown. The ready icons are hidden because the round has started.
            base.Func_DealCards(msg);
            this.SendNotification("GameMenuMediatorhide friend info");
            this.SendNotification("GameMenuMediatorfriend mode");
            this.SendNotification("GameMenuMediatorhide friend button");
            this.SendNotification("DeskPlayerInfoMediatorshow");
            this.SendNotification("DeskPlayerInfoMediatorhide ready icon");
            this.SendNotification("ChatMediatorshow");
            this.SendNotification("AlertMediatorexitallalert");
            // The first character of msg sets click behaviour: '0' turns player-info clicks off
            // and hides the card panel, '2' turns clicks on, and any other character leaves both
            // as they were. An empty msg throws here, after the base deal has already run.
            char flag = msg[0];
            if (flag.Equals('0'))
            {
                this.SendNotification("DeskPlayerInfoMediatorcan click", false);
                this.SendNotification("PlayerCareMediatorhide card");
            }
            if (flag.Equals('2'))
            {
                this.SendNotification("DeskPlayerInfoMediatorcan click");
            }
        }
        
        public override void InitGame(string msg)
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_InitGame;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp17(this, msg);
                return;
            }
            // Only forwards to the base. It exists as an override so a hotfix bridge can replace
            // it.
            base.InitGame(msg);
        }
        
        public override void IsReady()
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_IsReady;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp6(this);
                return;
            }
            // Does not call the base. Being ready here only sends "start give cards".
            this.SendNotification("start give cards");
        }
        
        public override void GameEndInitView()
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_GameEndInitView;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp6(this);
                return;
            }
            // The base end-of-game view runs first. Then the settlement panel is notified with
            // false and the lucky box is hidden.
            base.GameEndInitView();
            this.SendNotification("SettlementMediatorshow", false);
            this.SendNotification("openluckybox", PelleVex.LuckyType.Hide);
        }
        
        public override void Func_Init()
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_Init;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp6(this);
                return;
            }
            // The order matters. The player map and load list are cleared and the UI, input,
            // models and round info are reset before the room check, so these resets happen even
            // when there is no current room and the method returns early.
            this._gproxy.Players.Clear();
            this.InitUI();
            base._loadList.Clear();
            PelleVex.InputMng.instance.TouchStart();
            base.InitModelAndAnimation();
            this._gproxy.CurInfo.Func_Reset();
            RenvoVio.BaseCom.GameRoom curRoom = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
            if ((curRoom == null))
            {
                return;
            }
            this.SendNotification("DeskMediatorsetroominfo", curRoom);
            // The door-opening effect plays only on the first init of this instance while no game
            // is running. _isOpenedDoor is then set, so later inits, or an init during a game,
            // show the desk, hide the loader, start waiting for players and move the camera
            // straight to its final position.
            if (((this._isOpenedDoor == false) 
                        && (this._gproxy.IsGameing == false)))
            {
                this._isOpenedDoor = true;
                PelleVex.GAUILoading.InstanceVar.Func_Hide("gamebase loadassets");
                PelleVex.GAUIMask.InstanceVar.Func_UnLock("gamebase loadassets");
                this.SendNotification("GameLoadingMediatorshow");
                // open effect
                this.SendNotification("GameLoadingMediatorplay");
                
                PelleVex.GAGameCamera.InstanceVar.Func_PlayAnimation();
                PelleVex.Main.instance.StartCoroutine(this.WaitforOpenDoorEffect());
            }
            else
            {
                this.ShowDesk();
                PelleVex.GAUILoading.InstanceVar.Func_Hide("gamebase loadassets");
                PelleVex.GAUIMask.InstanceVar.Func_UnLock("gamebase loadassets");
                this.Func_WaitPeople();
                PelleVex.GAGameCamera.InstanceVar.Func_RefreshPositionToEffectFinish();
            }
            // The recovery loader is always hidden first, then shown again with its mask if a game
            // is in progress. This way an overlay left from an earlier recovery never stays up by
            // mistake.
            PelleVex.GAUILoading.InstanceVar.Func_Hide("recoverygame");
            PelleVex.GAUIMask.InstanceVar.Func_UnLock("recoverygame");
            if ((this._gproxy.IsGameing == true))
            {
                PelleVex.GAUILoading.InstanceVar.Func_Show("recoverygame", 51);
                PelleVex.GAUILoading.InstanceVar.Func_ShowLodingLable(PelleVex.GATextManager.Instance.GetByID("230005"));
                PelleVex.GAUIMask.InstanceVar.Func_Lock("recoverygame", 50);
                UnityEngine.Debug.LogWarning(("Init_gproxy.IsGameing-----------------" + this._gproxy.IsGameing));
            }
            // The settlement flag is cleared and the friend menu is set up. Then DealGameFinish
            // may go straight to Func_End if the room has already ended.
            this._gproxy.SettlementPlaying = false;
            this.SendNotification("ZLSMediatorshow continue", false);
            this.SendNotification("GameMenuMediatorset friend info");
            this.SendNotification("GameMenuMediatorfriend mode");
            this.SendNotification("DeskPlayerInfoMediatorhide info");
            this.DealGameFinish();
        }
        
        public override void InitUI()
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_InitUI;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp6(this);
                return;
            }
            base.InitUI();
            // An empty transform list is sent for card positions. The mic position comes from
            // GameMenuMediator, which must be registered or the cast gives null and this throws.
            System.Collections.Generic.List<UnityEngine.Transform> cardTrans = new System.Collections.Generic.List<UnityEngine.Transform>();
            this.SendNotification("PlayerCareMediatorset card position", cardTrans);
            GAGameMenuMediator _gamemenumediator = this.Facade.RetrieveMediator("GameMenuMediator") as GAGameMenuMediator;
            this.SendNotification("ChatMediatorsetmictransform", _gamemenumediator.Func_GetMicPosition());
            this.SendNotification("PlayerCareMediatorset render quene", 2945);
            this.SendNotification("FriendTableMediatorhide");
            this.SendNotification("HelpMediatorHide");
            this.SendNotification("DeskPlayerInfoMediatorcan click");
            this.SendNotification("ChatMediatorshow");
        }
        
        public override void Func_Restitution(string cmd)
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_Restitution;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp17(this, cmd);
                return;
            }
            // check game finish
            if (this.DealGameFinish())
            {
                return;
            }
            // Remove(2) keeps the first two characters of cmd. The second one is read as a digit
            // by subtracting 48, the character code of '0'. For example, "10…" gives 0, which is
            // below 1, so the loader is hidden and the method returns without restoring; "11…"
            // gives 1 and continues. A cmd shorter than two characters throws.
            string isFinish = cmd.Remove(2);
            // These resets run whether or not the round is restored. They clear hand cards,
            // timers, the banker view, card data and the settlement panel.
            this.SendNotification("GameMenuMediatorhide pot");
            this.SendNotification("GameMenuMediatorautomatic play", false);
            this.SendNotification("GameMenuMediatorshow sihu alert", false);
            this.SendNotification("HandCardMediatorclear data");
            this.SendNotification("HandCardMediatorstop timer");
            this.SendNotification("HandCardMediatorstop store timer");
            this.SendNotification("HandCardMediatorhide button");
            this.SendNotification("SetBankerMediatorhide");
            this._gproxy.Func_ResetCardData();
            this.SendNotification("SettlementMediatorhide");
            if (((isFinish[1] - 48) < 1))
            {
                PelleVex.GAUILoading.InstanceVar.Func_Hide("recoverygame");
                PelleVex.GAUIMask.InstanceVar.Func_UnLock("recoverygame");
                return;
            }
            // Only a restorable round reaches the base restitution. After it, the menu is put in
            // friend mode, the ready icons are hidden and chat is shown.
            base.Func_Restitution(cmd);
            this.SendNotification("GameMenuMediatorhide");
            this.SendNotification("GameMenuMediatorset friend info");
            this.SendNotification("GameMenuMediatorfriend mode");
            this.SendNotification("GameMenuMediatorhide friend button");
            this.SendNotification("DeskPlayerInfoMediatorhide ready icon");
            this.SendNotification("ChatMediatorshow");
        }
        
        public override void Func_OnSiteDown(int usite)
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_OnSiteDown;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp27(this, usite);
                return;
            }
            // emptySeats collects empty seats, while otherPlayers collects
            // occupied seats other than 0. Example: seats 1 and 3 occupied and seat 2 empty give
            // otherPlayers "1,3" and emptySeats "2".
            string otherPlayers = string.Empty;
            string emptySeats = string.Empty;
            // Occupied seats always refresh _players and their friend sound number, including
            // MySite, which Func_InitPlayerInfo skips. The two strings only grow when no games
            // have been played and no round is running, because every append checks that
            // condition.
            foreach (PelleVex.GAPlayerSite site in System.Enum.GetValues(typeof(PelleVex.GAPlayerSite)))
            {
                int tableId = ((int)(site));
                RenvoVio.BaseCom.TableSite tableSite = RenvoVio.GameHall.TableMessageEvent.m_gameTable.GetTableSiteByDSite(((int)(site)));
                if ((tableSite != null))
                {
                    UnityEngine.Debug.Log(((("OnSiteDown : " 
                                    + (tableSite + "   ========= user=")) 
                                    + (tableSite.m_player.username + ",")) 
                                    + tableSite.m_player.wx_userimg));
                    if (this._players.ContainsKey(site))
                    {
                        this._players[site] = tableSite.m_player;
                    }
                    else
                    {
                        this._players.Add(site, tableSite.m_player);
                    }
                    this._gproxy.Func_SetFriendSoundNumber(site, tableSite.m_player.userSex);
                    // The occupied-seat list leaves out MySite by enum value, while the empty-seat
                    // list below leaves out seat number 0.
                    if (((RenvoVio.BaseCom.FriendTable.GetGameCount() == 0) 
                                && ((site != PelleVex.GAPlayerSite.MySite) 
                                && (RenvoVio.BaseCom.GameClient.IsOnPlaying() == false))))
                    {
                        if (string.IsNullOrEmpty(otherPlayers))
                        {
                            otherPlayers = tableId.ToString();
                        }
                        else
                        {
                            otherPlayers = ((otherPlayers + ",") 
                                        + tableId.ToString());
                        }
                    }
                }
                else
                {
                    if (((RenvoVio.BaseCom.FriendTable.GetGameCount() == 0) 
                                && ((tableId != 0) 
                                && (RenvoVio.BaseCom.GameClient.IsOnPlaying() == false))))
                    {
                        if (string.IsNullOrEmpty(emptySeats))
                        {
                            emptySeats = tableId.ToString();
                        }
                        else
                        {
                            emptySeats = ((emptySeats + ",") 
                                        + tableId.ToString());
                        }
                    }
                }
            }
            this.SendNotification("DeskPlayerInfoMediatorupdate role info");
            // The GPS view gets the empty-seat list tagged "0" and the occupied list tagged "1",
            // under the same no-games, not-playing condition. Either string may be empty if no
            // seat matched.
            if (((RenvoVio.BaseCom.FriendTable.GetGameCount() == 0) 
                        && (RenvoVio.BaseCom.GameClient.IsOnPlaying() == false)))
            {
                this.SendNotification("GPSMediatorFlushPlayer", emptySeats, "0");
                this.SendNotification("GPSMediatorFlushPlayer", otherPlayers, "1");
            }
        }
        
        public override void Func_OnSiteStandUp(int usite, bool isKicked = false)
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_OnSiteStandUp;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp42(this, usite, isKicked);
                return;
            }
            // close card panel
            this.SendNotification("PlayerCareMediatorhide card by site", usite);
            // When usite is 0 and MyIsRoomOwner is false, the client logs out of the room and goes
            // back to the lobby. It does this either through a kicked-out alert whose confirm
            // button calls ConfirmKickedOut, or by calling it directly. The rest of the method is
            // skipped.
            if (((RenvoVio.BaseCom.FriendTable.MyIsRoomOwner() == false) 
                        && (usite == 0)))
            {
                RenvoVio.GameHall.XDataMessage.m_GameClient.LogoutGameRoom();
                if (isKicked)
                {
                    this.SendNotification("AlertMediatorshow_message_public", new PelleVex.AlertInfo(PelleVex.GATextManager.Instance.GetByID("260008"), PelleVex.GATextManager.Instance.GetByID("280015"), PelleVex.GATextManager.Instance.GetByID("260007"), new System.Action(this.ConfirmKickedOut), false));
                }
                else
                {
                    this.ConfirmKickedOut();
                }
                return;
            }
            // For every other case, the site's sound number is removed first. This happens even
            // when _players is null and the method returns early.
            this._gproxy.Func_RemoveSoundNumber(((PelleVex.GAPlayerSite)(usite)));
            if ((this._players == null))
            {
                return;
            }
            if (this._players.ContainsKey(((PelleVex.GAPlayerSite)(usite))))
            {
                this._players.Remove(((PelleVex.GAPlayerSite)(usite)));
            }
            // usite 0 only reaches this point when MyIsRoomOwner is true. In that case it skips
            // the role-info refresh, the friend-button refresh and the GPS update.
            if ((usite != 0))
            {
                this.SendNotification("DeskPlayerInfoMediatorupdate role info");
                this.SendNotification("GameMenuMediatorupdate friend button");
            }
            if (((RenvoVio.BaseCom.FriendTable.GetGameCount() == 0) 
                        && ((usite != 0) 
                        && (RenvoVio.BaseCom.GameClient.IsOnPlaying() == false))))
            {
                // Before the first game, the GPS view marks the vacated seat with "0", the same
                // tag Func_OnSiteDown uses for empty seats.
                this.SendNotification("GPSMediatorset_site_down", usite, "0");
            }
        }
        
        private void ConfirmKickedOut()
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_ConfirmKickedOut;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp6(this);
                return;
            }
            // Sends "back lobby". It is used both as the alert's confirm action and as the direct
            // path in Func_OnSiteStandUp.
            this.SendNotification("back lobby");
        }
        
        public override void Func_OnUserReady(int usite, int isReady)
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_OnUserReady;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp41(this, usite, isReady);
                return;
            }
            // Role info always refreshes. Friend mode is reapplied only for site 0, and the friend
            // button is updated only while _gameproxy.GetGameCount is 0.
            this.SendNotification("DeskPlayerInfoMediatorupdate role info");
            if ((usite == 0))
            {
                this.SendNotification("GameMenuMediatorfriend mode");
            }
            if ((this._gameproxy.GetGameCount == 0))
            {
                this.SendNotification("GameMenuMediatorupdate friend button");
            }
        }
        
        public override void Func_End()
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_End;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp6(this);
                return;
            }
            this.SendNotification("DeskPlayerInfoMediatorupdate role info");
            RenvoVio.BaseCom.FriendEndScore endScore = RenvoVio.BaseCom.FriendTable.GetFriendEndScore();
            // With no end score, the table is cleared if the player stood up, the previous-result
            // panel is closed and the next part continues. With an end score, the help,
            // friend-table and settlement panels are hidden instead. DealGameFinish only calls
            // this after seeing a non-null end score, so that path takes the second branch.
            if ((endScore == null))
            {
                if ((this._gproxy.IsStandUp == true))
                {
                    this.Func_CleatTable();
                }
                this.SendNotification("closepregameresult");
                this.Func_Continue(true);
            }
            else
            {
                this.SendNotification("HelpMediatorHide");
                this.SendNotification("FriendTableMediatorhide");
                this.SendNotification("SettlementMediatorhide");
            }
            // Both branches then set up and show the friend-table settlement, so it appears after
            // every end, including ones followed by Func_Continue.
            this.SendNotification("FriendTableMediatorinit settlement");
            this.SendNotification("FriendTableMediatorshow settlement");
        }
        
        public override void Func_Continue(bool flag)
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_Continue;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp12(this, flag);
                return;
            }
            // Hides the banker view and hand cards, shows the desk, and resets card data, round
            // info and the last-card effect so the next part starts clean. _autoContinue is set to
            // true.
            this.SendNotification("SetBankerMediatorhide");
            this.SendNotification("HandCardMediatorclear data");
            this.SendNotification("HandCardMediatorhide");
            this.SendNotification("HandCardMediatorhide button");
            this.SendNotification("GameLoadingMediatorhide");
            this.SendNotification("DeskMediatorshow");
            this._gproxy.Count = 99;
            this._gproxy.EmptyTableMessage = false;
            this.SendNotification("GameMenuMediatorshow next exit");
            this._gproxy.Func_ResetCardData();
            this.SendNotification("GameMenuMediatorautomatic play", false);
            this.SendNotification("GameMenuMediatorshow sihu alert", false);
            this.SendNotification("HandCardMediatorset ting star effect", false);
            this._gproxy.CurInfo.Func_Reset();
            this._autoContinue = true;
            GALastCardEffectManager.Instance.Func_HideEffect();
            try
            {
                // The exit-part state is taken from WaitForOut before the next part is allowed to
                // start. Any exception from these two calls is caught and dropped, so
                // Func_Continue still returns normally.
                RenvoVio.BaseCom.GameClient.SetExitPartState(this._gproxy.WaitForOut);
                RenvoVio.GameHall.GameClient.SetCanStartNextPart();
            }
            catch
            {
            }
        }
        
        public override void Func_BackLobby()
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_BackLobby;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp6(this);
                return;
            }
            // The leave-chat-room packet, built from the user id and the current friend table id,
            // is sent only while the chat proxy is connected. The disconnect request goes out
            // every time, and the base return to the lobby runs last. Convert.ToInt32 throws if
            // either id is not numeric.
            if (this.chatproxy.Connected)
            {
                int fromuid = Convert.ToInt32(this._pProxy.MyInfo.UserIDVar);
                int curfriendTableId = Convert.ToInt32(RenvoVio.BaseCom.FriendTable.GetCurFriendTableId());
                PelleVex.GAChatPack pack = new PelleVex.GAChatPack(fromuid, curfriendTableId);
                this.SendNotification("leavechatroom", pack);
            }
            this.SendNotification("disconnectchatservercmd");
            base.Func_BackLobby();
        }
        
        public override void Func_BackLoginUnLoad()
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_BackLoginUnLoad;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp6(this);
                return;
            }
            // The friend-room mediators are destroyed and the banker records cleared before the
            // base unload runs.
            this.SendNotification("PlayerCareMediatordestroy");
            this.SendNotification("FriendTableMediatordestroy");
            this.SendNotification("ChatMediatordestroy");
            this.SendNotification("GPSMediatordestroy");
            GABankerProxy _bankerproxy = Facade.RetrieveProxy("BankerProxy") as GABankerProxy;
            _bankerproxy.BankerInfos.Clear();
            base.Func_BackLoginUnLoad();
        }
        
        public override void Func_RecordValume(int cur)
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_RecordValume;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp27(this, cur);
                return;
            }
            // Passes the recorded volume level to the game menu unchanged.
            this.SendNotification("GameMenuMediatorupdate sound volume", cur);
        }
        
        public override void Func_PlayVoice(string id, int length)
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_PlayVoice;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp38(this, id, length);
                return;
            }
            // Joins id and length with a comma: id "v1" and length 5 give "v1,5", which the
            // player-info view receives.
            string param = ((id + ",") 
                        + length);
            this.SendNotification("DeskPlayerInfoMediatorplay voice", param);
        }
        
        public override void Func_VoiceError(int type)
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_VoiceError;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp27(this, type);
                return;
            }
            // Types 0 and 1 each show an alert with their own text id. Any other type shows
            // nothing.
            switch (type)
            {
                case 0:
                    this.SendNotification("AlertMediatorshow_message_public", new PelleVex.AlertInfo(PelleVex.GATextManager.Instance.GetByID("260008"), PelleVex.GATextManager.Instance.GetByID("280033")));
                    break;
                case 1:
                    this.SendNotification("AlertMediatorshow_message_public", new PelleVex.AlertInfo(PelleVex.GATextManager.Instance.GetByID("260008"), PelleVex.GATextManager.Instance.GetByID("280034")));
                    break;
                default:
                    break;
            }
        }
        
        public override void Func_RecoveryGameAtEnd(System.Collections.ArrayList dataMessages)
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_RecoveryGameAtEnd;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp17(this, dataMessages);
                return;
            }
            // Stops running coroutines and the background sound, then hides and resets every
            // in-round view and the card data so the desk is shown bare. DealGameFinish then
            // decides whether to go to the end screen.
            PelleVex.CoroutineManager.Instance.Stop();
            PelleVex.MahjongSoundPlay.Instance.StopBackgroundSound();
            this.SendNotification("GameMenuMediatorhide pot");
            this.SendNotification("GameMenuMediatorautomatic play", false);
            this.SendNotification("GameMenuMediatorshow sihu alert", false);
            this.SendNotification("HandCardMediatorclear data");
            this.SendNotification("HandCardMediatorstop timer");
            this.SendNotification("HandCardMediatorstop store timer");
            this.SendNotification("HandCardMediatorhide button");
            this.SendNotification("HandCardMediatorhide");
            this.SendNotification("HandCardMediatordestory ting alert effect");
            this.SendNotification("SetBankerMediatorhide");
            this._gproxy.Func_ResetCardData();
            this.SendNotification("SettlementMediatorhide");
            this.SendNotification("GameMenuMediatorfriend mode");
            this.SendNotification("PlayerCareMediatorhide");
            this.SendNotification("FriendTableMediatorhide");
            this.SendNotification("HelpMediatorHide");
            this.SendNotification("DeskPlayerInfoMediatorcan click");
            this.SendNotification("DeskMediatorstop update position");
            this.SendNotification("DeskMediatorshow");
            this.SendNotification("DeskPlayerInfoMediatorhide info");
            this.DealGameFinish();
        }
        
        private bool DealGameFinish()
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_DealGameFinish;
            if ((__gen_cmd != null))
            {
                return __gen_cmd.__Gen_Delegate_Imp11(this);
            }
            // Returns true only when the friend game state is 2 or higher and an end score exists,
            // and in that case Func_End has already run. A state of 1 or a null score returns
            // false and does nothing. Callers return early on true so they do not keep restoring a
            // round that has ended.
            bool isFinish = false;
            RenvoVio.BaseCom.FriendEndScore endScore = RenvoVio.BaseCom.FriendTable.GetFriendEndScore();
            int friendGameState = RenvoVio.BaseCom.FriendTable.GetFriendGameState();
            if (((friendGameState >= 2) 
                        && (endScore != null)))
            {
                this.Func_End();
                isFinish = true;
            }
            return isFinish;
        }
        
        public override void Func_CleatTable()
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_CleatTable;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp6(this);
                return;
            }
            // The empty desk is shown only when no settlement is playing, so a running settlement
            // is not covered. The last-card effect and the recovery overlay are cleared either
            // way.
            if ((this._gproxy.SettlementPlaying == false))
            {
                this.Func_ShowEmptyDesk();
            }
            GALastCardEffectManager.Instance.Func_HideEffect();
            PelleVex.GAUILoading.InstanceVar.Func_Hide("recoverygame");
            PelleVex.GAUIMask.InstanceVar.Func_UnLock("recoverygame");
        }

        public override void Func_Settlement(string msg)
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_Settlement;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp17(this, msg);
                return;
            }
            // The friend-room panels and the menu are hidden before the base settlement runs, so
            // the settlement is drawn over a clear view.
            this.SendNotification("HelpMediatorHide");
            this.SendNotification("FriendTableMediatorhide");
            this.SendNotification("GameMenuMediatorhide");
            this.SendNotification("GameMenuMediatorhide friend info");
            base.Func_Settlement(msg);
        }
        
        public override void Func_AutoPlayState(string msg)
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_AutoPlayState;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp17(this, msg);
                return;
            }
            // The base handler runs first, then the card panel is hidden.
            base.Func_AutoPlayState(msg);
            this.SendNotification("PlayerCareMediatorhide card");
        }
        
        public override void Func_DealCommandsH(string cmd)
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_DealCommandsH;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp17(this, cmd);
                return;
            }
            // As in Func_AutoPlayState, the base handler runs before the card panel is hidden.
            base.Func_DealCommandsH(cmd);
            this.SendNotification("PlayerCareMediatorhide card");
        }
        
        public override void Func_DealCommandsI(string cmd)
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_DealCommandsI;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp17(this, cmd);
                return;
            }
            // Same order as Func_DealCommandsH: base handling first, then the card panel is
            // hidden.
            base.Func_DealCommandsI(cmd);
            this.SendNotification("PlayerCareMediatorhide card");
        }
        
        public override void Func_CardEvent(string msg)
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_CardEvent;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp17(this, msg);
                return;
            }
            base.Func_CardEvent(msg);
            // The first comma-separated field of msg is read as a site number. If it converts to
            // MySite, the friend info, card, friend-table and help panels close; any other site
            // leaves them as they are. A non-numeric first field throws FormatException after the
            // base handler has run.
            string[] msgStr = msg.Split(',');
            PelleVex.GAPlayerSite site = ((PelleVex.GAPlayerSite)(Convert.ToInt32(msgStr[0])));
            if ((site == PelleVex.GAPlayerSite.MySite))
            {
                this.SendNotification("GameMenuMediatorhide friend info");
                this.SendNotification("PlayerCareMediatorhide card");
                this.SendNotification("FriendTableMediatorhide");
                this.SendNotification("HelpMediatorHide");
            }
        }
        
        protected override void WaitForTime()
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_WaitForTime;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp6(this);
                return;
            }
            // After the base wait, the luck box button is enabled.
            base.WaitForTime();
            this.SendNotification("LuckBoxMediatorsetbtnboxenable", true);
        }
        
        public override void Func_ShareFinish()
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_ShareFinish;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp6(this);
                return;
            }
            // Tells the friend-table view that sharing has finished.
            this.SendNotification("FriendTableMediatorshare finish");
        }
        
        public override void Func_TakeInCallBack(int tableid, int err_code, string err_msg)
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_TakeInCallBack;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp26(this, tableid, err_code, err_msg);
                return;
            }
        }
        
        public override void InitGameEnd(System.Collections.Generic.List<string> list)
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_InitGameEnd;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp17(this, list);
                return;
            }
            // The base end state is restored first, then player-info clicks are turned on.
            base.InitGameEnd(list);
            this.SendNotification("DeskPlayerInfoMediatorcan click");
        }
        
        public override void Func_ReInitPlayerInfo()
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_ReInitPlayerInfo;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp6(this);
                return;
            }
            // Hands off to RefreshPlayerInfo. Func_RecoveryGame calls this before its end check.
            this.RefreshPlayerInfo();
        }
        
        public override void Func_RecoveryGame()
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_RecoveryGame;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp6(this);
                return;
            }
            // Player info is refreshed before the end check, so the end screen sees current
            // players. If the room has ended, Func_End has already run and no loader is shown.
            this.Func_ReInitPlayerInfo();
            if (this.DealGameFinish())
            {
                return;
            }
            // Round info is reset unless a settlement is playing. Then the recovery loader and
            // mask are locked; Func_Restitution, Func_CleatTable and Func_Init hide them again.
            if ((this._gproxy.SettlementPlaying == false))
            {
                this._gproxy.CurInfo.Func_Reset();
            }
            PelleVex.GAUILoading.InstanceVar.Func_Show("recoverygame", 51);
            PelleVex.GAUILoading.InstanceVar.Func_ShowLodingLable(PelleVex.GATextManager.Instance.GetByID("230005"));
            PelleVex.GAUIMask.InstanceVar.Func_Lock("recoverygame", 50);
            this.SendNotification("GameMenuMediatorupdate time");
        }
        
        public override void Func_SetGiveUpTip(bool state)
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_SetGiveUpTip;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp12(this, state);
                return;
            }
            // The same give-up state goes to both the settlement view and the game menu.
            this.SendNotification("SettlementMediatorset give up tip", state);
            this.SendNotification("GameMenuMediatorset give up tip", state);
        }
        
        public override void Func_NetWork(string msg)
        {
            XLua.DelegateBridge __gen_cmd = __Hotfix0_Func_NetWork;
            if ((__gen_cmd != null))
            {
                __gen_cmd.__Gen_Delegate_Imp17(this, msg);
                return;
            }
            // msg needs at least three characters: the first is a state digit, the second a signal
            // digit and the rest a device id. For example, "1012" gives state 1, signal 0 and
            // device id 12, which starts the store timer with 12 and "1". Any signal other than 0
            // does nothing, and non-digit characters make Convert.ToInt32 throw FormatException.
            if (((msg == null) 
                        || (msg.Length < 3)))
            {
                return;
            }
            char clr = msg[0];
            int state = Convert.ToInt32(clr.ToString());
            char mst = msg[1];
            int signal_intensity = Convert.ToInt32(mst.ToString());
            string deviceId = msg.Substring(2);
            int deviceid = Convert.ToInt32(deviceId);
            if ((signal_intensity == 0))
            {
                this.SendNotification("HandCardMediatorstart store timer", deviceid, state.ToString());
            }
        }
        /// <summary>
        /// The Base_ wrappers call the inherited implementations directly, bypassing the overrides
        /// above and their hotfix checks. A hotfix replacement can use them to run the base
        /// behaviour.
        /// </summary>
        public void Base_Func_Constructor()
        {
                        base.Func_Constructor();

        }
        
        public void Base_Func_InitLoadList()
        {
                        base.Func_InitLoadList();

        }
        
        public void Base_InitLoadCallBack()
        {
                        base.InitLoadCallBack();

        }
        
        public void Base_Func_UpDatePatchReouse()
        {
                        base.Func_UpDatePatchReouse();

        }
        
        public void Base_Func_InitPlayerInfo()
        {
                        base.Func_InitPlayerInfo();

        }
        
        public void Base_Func_WaitPeople()
        {
                        base.Func_WaitPeople();

        }
        
        public void Base_InitPosition(string P0)
        {
                        base.InitPosition(P0);

        }
        
        public void Base_InitBanker(string P0)
        {
                        base.InitBanker(P0);

        }
        
        public void Base_Func_DealCards(string P0)
        {
                        base.Func_DealCards(P0);

        }
        
        public void Base_InitGame(string P0)
        {
                        base.InitGame(P0);

        }
        
        public void Base_IsReady()
        {
                        base.IsReady();

        }
        
        public void Base_GameEndInitView()
        {
                        base.GameEndInitView();

        }
        
        public void Base_Func_Init()
        {
                        base.Func_Init();

        }
        
        public void Base_InitUI()
        {
                        base.InitUI();

        }
        
        public void Base_Func_Restitution(string P0)
        {
                        base.Func_Restitution(P0);

        }
        
        public void Base_Func_OnSiteDown(int P0)
        {
                        base.Func_OnSiteDown(P0);

        }
        
        /// <summary>
        /// Passes isKicked explicitly, because this wrapper has no default for it.
        /// </summary>
        public void Base_Func_OnSiteStandUp(int P0, bool P1)
        {
                        base.Func_OnSiteStandUp(P0, P1);

        }
        
        public void Base_Func_OnUserReady(int P0, int P1)
        {
                        base.Func_OnUserReady(P0, P1);

        }
        
        public void Base_Func_End()
        {
                        base.Func_End();

        }
        
        public void Base_Func_Continue(bool P0)
        {
                        base.Func_Continue(P0);

        }
        
        public void Base_Func_BackLobby()
        {
                        base.Func_BackLobby();

        }
        
        public void Base_Func_BackLoginUnLoad()
        {
                        base.Func_BackLoginUnLoad();

        }
        
        public void Base_Func_RecordValume(int P0)
        {
                        base.Func_RecordValume(P0);

        }
        
        public void Base_Func_PlayVoice(string P0, int P1)
        {
                        base.Func_PlayVoice(P0, P1);

        }
        
        public void Base_Func_VoiceError(int P0)
        {
                        base.Func_VoiceError(P0);

        }
        
        /// <summary>
        /// Passes the message list to the base recovery-at-end handler without the view resets done
        /// in Func_RecoveryGameAtEnd.
        /// </summary>
        public void Base_Func_RecoveryGameAtEnd(System.Collections.ArrayList P0)
        {
                        base.Func_RecoveryGameAtEnd(P0);

        }
        
        public void Base_Func_CleatTable()
        {
                        base.Func_CleatTable();

        }

        public void Base_Func_Settlement(string P0)
        {
                        base.Func_Settlement(P0);

        }
        
        public void Base_Func_AutoPlayState(string P0)
        {
                        base.Func_AutoPlayState(P0);

        }
        
        public void Base_Func_DealCommandsH(string P0)
        {
                        base.Func_DealCommandsH(P0);

        }
        
        public void Base_Func_DealCommandsI(string P0)
        {
                        base.Func_DealCommandsI(P0);

        }
        
        public void Base_Func_CardEvent(string P0)
        {
                        base.Func_CardEvent(P0);

        }
        
        public void Base_WaitForTime()
        {
                        base.WaitForTime();

        }
        
        public void Base_Func_ShareFinish()
        {
                        base.Func_ShareFinish();

        }
        
        public void Base_Func_TakeInCallBack(int P0, int P1, string P2)
        {
                        base.Func_TakeInCallBack(P0, P1, P2);

        }
        
        public void Base_InitGameEnd(System.Collections.Generic.List<string> P0)
        {
                        base.InitGameEnd(P0);

        }
        
        public void Base_Func_ReInitPlayerInfo()
        {
                        base.Func_ReInitPlayerInfo();

        }
        
        public void Base_Func_RecoveryGame()
        {
                        base.Func_RecoveryGame();

        }
        
        public void Base_Func_SetGiveUpTip(bool P0)
        {
                        base.Func_SetGiveUpTip(P0);

        }
        
        /// <summary>
        /// Reaches the inherited network handler without the message parsing done in Func_NetWork.
        /// </summary>
        public void Base_Func_NetWork(string P0)
        {
                        base.Func_NetWork(P0);

        }
    }
}
