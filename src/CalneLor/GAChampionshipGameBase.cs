/*
 * Runs the championship-match version of the mahjong table by overriding GAMahjongGameBase
 * lifecycle hooks: each hook resets table data and sends mediator notifications. Most hooks look
 * up the current match room's match object by the GameProxy's MatchID and pick what to show from
 * its match and user states. Entry goes Func_Init, then the door-opening coroutine or ShowDesk,
 * then Func_WaitPeople. After a round, Func_Continue waits one second and calls WaitforRank, which
 * may subscribe CheckUserState to Main.lateUpdateEvent to poll until the user state changes.
 * _gproxy.SettlementPlaying gates most resets, and _proxy must be set in Func_Constructor before
 * any match lookup runs.
 */
namespace CalneLor
{
    using PelleVex;
    using Common;
    using RenvoVio.BaseCom;
    using RenvoVio.GameHall;
    using GameClient = RenvoVio.GameHall.GameClient;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class GAChampionshipGameBase : GAMahjongGameBase
    {
        /// <summary>
        /// Names for raw UserChMatch_State values used below: 1, 2 and 3 show desk player info in
        /// Func_MatchStateChange, 5 ends polling and releases the recovery lock, and 6 starts
        /// polling in WaitforRank. Any other value, such as 4, matches none of these checks.
        /// </summary>
        private const UserChMatch_State UserStateJoined = (UserChMatch_State) 1;
        private const UserChMatch_State UserStateWaiting = (UserChMatch_State) 2;
        private const UserChMatch_State UserStatePlaying = (UserChMatch_State) 3;
        private const UserChMatch_State UserStateQualified = (UserChMatch_State) 5;
        private const UserChMatch_State UserStateAwaitingRank = (UserChMatch_State) 6;

        /// <summary>
        /// Assigned in Func_Constructor and read for MatchID by every match lookup; a null here
        /// makes those lookups throw.
        /// </summary>
        private GAGameProxy _proxy;

        public override void Func_BackLobby()
        {
            // Stops the CoroutineManager that Func_Continue and IsReady use for their delayed
            // calls before the room is left.
            CoroutineManager.Instance.Stop();
            XDataMessage.m_GameClient.LogoutGameRoom();
            SendNotification("destorygamereresource");
            SendNotification("update role info");
            // These keys match the ones used when the loading screen and mask were shown, so the
            // Hide and UnLock calls release those same entries.
            GAUILoading.InstanceVar.Func_Hide("exitgametable");
            GAUIMask.InstanceVar.Func_UnLock("exitgametable");
        }

        public override void Func_BackLoginUnLoad()
        {
            base.Func_BackLoginUnLoad();
            SendNotification("ChampionshipMediatordestroy");
            SendNotification("ChampinShipRankingMediatordestroy");
            SendNotification("TopPriceMatchMediatordestroy");
        }

        public override void Func_CanInitToBankTable()
        {
            base.Func_CanInitToBankTable();
            // The championship state is not refreshed while a settlement is still playing.
            if (!this._gproxy.SettlementPlaying)
            {
                SendNotification("update championship state");
            }
        }

        public override void Func_CleatTable()
        {
            // The whole reset is skipped during a settlement; Func_ReInitPlayerInfo clears the
            // flag and does its own reset in that case.
            if (!this._gproxy.SettlementPlaying)
            {
                this._gproxy.Func_ResetCardData();
                this._gproxy.CurInfo.Func_Reset();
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

        public override void Func_Constructor()
        {
            base.Func_Constructor();
            this._proxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
        }

        public override void Func_Continue(bool flag)
        {
            // The flag is ignored; after one second WaitforRank runs and decides whether
            // base.Func_Continue(true) is reached.
            CoroutineManager.Instance.Play((float) 1f, new Action(this.WaitforRank));
        }

        public override void Func_DealCards(string msg)
        {
            base.Func_DealCards(msg);
        }

        /// <summary>
        /// An empty override, so these commands have no effect in championship mode.
        /// </summary>
        public override void Func_DealCommandsH(string cmd)
        {
        }

        public override void Func_Init()
        {
            this.InitUI();
            SendNotification("open funny view");
            SendNotification("ChampionshipMediatorhide");
            this._gproxy.CurInfo.Func_Reset();
            InputMng.instance.TouchStart();
            base.InitModelAndAnimation();
            GAUILoading.InstanceVar.Func_Hide("gamebase loadassets");
            GAUIMask.InstanceVar.Func_UnLock("gamebase loadassets");
            GAUILoading.InstanceVar.Func_Hide("toppricematch");
            GAUIMask.InstanceVar.Func_UnLock("toppricematch");
            SendNotification("HandCardMediatorhide");
            GameRoom curGameRoom = GameClient.GetCurGameRoom();
            SendNotification("DeskMediatorsetroominfo", curGameRoom);
            // Only the first entry outside a running game plays the door animation, and setting
            // _isOpenedDoor stops a later Func_Init from replaying it. Both paths end in
            // Func_WaitPeople; on the door path it runs one second later from the coroutine.
            if (!this._isOpenedDoor && !this._gproxy.IsGameing)
            {
                this._isOpenedDoor = true;
                SendNotification("GameLoadingMediatorshow");
                SendNotification("GameLoadingMediatorplay");
                GAGameCamera.InstanceVar.Func_PlayAnimation();
                Main.instance.StartCoroutine(this.WaitforOpenDoorEffect());
            }
            else
            {
                this.ShowDesk();
                this.Func_WaitPeople();
                GAGameCamera.InstanceVar.Func_RefreshPositionToEffectFinish();
            }
            // Cleared right after the branch, so on the door path this already holds before the
            // delayed Func_WaitPeople runs.
            this._gproxy.SettlementPlaying = false;
            SendNotification("GameMenuMediatorshow waiting", false);
            SendNotification("GameMenuMediatorshow");
        }

        public override void Func_InitLoadList()
        {
            base.Func_InitLoadList();
            this._loadList.Add("ChampionshipMediator");
            this._loadList.Add("ChampinShipRankingMediator");
        }

        public override void Func_InitPlayerInfo()
        {
            // Seat mapping by table site: 0 is self, 3 is left, 2 is opposite and 1 is right. Any
            // exception, such as a duplicate key from Dictionary.Add or a null seat, ends the
            // method quietly after whatever Adds already ran.
            try
            {
                base.Func_InitPlayerInfo();
                this._curTalbe = TableMessageEvent.m_gameTable;
                this._players.Add(GAPlayerSite.MySite, this._curTalbe.GetTableSiteByDSite(0).m_player);
                this._players.Add(GAPlayerSite.Left, this._curTalbe.GetTableSiteByDSite(3).m_player);
                this._players.Add(GAPlayerSite.Opposite, this._curTalbe.GetTableSiteByDSite(2).m_player);
                this._players.Add(GAPlayerSite.Right, this._curTalbe.GetTableSiteByDSite(1).m_player);
                // Only the three other seats get sound numbers here; the own seat is set through
                // Func_InitSoundNumber in Func_ReInitPlayerInfo.
                this._gproxy.Func_SetSoundNumber(GAPlayerSite.Left, this._curTalbe.GetTableSiteByDSite(3).m_player.userSex);
                this._gproxy.Func_SetSoundNumber(GAPlayerSite.Opposite, this._curTalbe.GetTableSiteByDSite(2).m_player.userSex);
                this._gproxy.Func_SetSoundNumber(GAPlayerSite.Right, this._curTalbe.GetTableSiteByDSite(1).m_player.userSex);
                base.PlayPlayerEffect();
                SendNotification("ChampionshipMediatorset table wait", false);
            }
            catch (Exception)
            {
            }
        }

        public override void Func_MatchStateChange()
        {
            base.Func_MatchStateChange();
            SendNotification("GameMenuMediatorupdate info");
            MatchRoom curMatchRoom = XDataMessage.m_GameClient.curMatchRoom;
            ChampMatchObj obj2 = curMatchRoom.GetMatchObj(this._proxy.MatchID);
            if (obj2 != null)
            {
                ChampMatch_State match_state = obj2.match_state;
                UserChMatch_State user_mstate = obj2.user_mstate;
                // Only match states 3 through 6 inclusive react; for example, state 7 with user
                // state 1 sends nothing beyond the update above.
                if (((int) match_state > 2) && ((int) match_state < 7))
                {
                    switch (user_mstate)
                    {
                        case UserStateJoined:
                        case UserStateWaiting:
                        case UserStatePlaying:
                            SendNotification("DeskPlayerInfoMediatorshow");
                            break;
                        case UserStateQualified:
                            SendNotification("GameMenuMediatorupdate info");
                            break;
                    }
                }
            }
        }

        public override void Func_ReInitPlayerInfo()
        {
            // When a reinit arrives during a settlement, delayed actions are cancelled and the
            // table is cleared directly, because Func_CleatTable would skip while the flag is set.
            if (this._gproxy.SettlementPlaying)
            {
                CoroutineManager.Instance.Stop();
                this._gproxy.SettlementPlaying = false;
                SendNotification("SettlementMediatorhide");
                SendNotification("HandCardMediatorhide");
                SendNotification("DeskPlayerInfoMediatorshow");
                this._gproxy.Func_ResetCardData();
            }
            (Facade.RetrieveProxy("GameProxy") as GAGameProxy).waitingState = false;
            // The proxy's own dictionary is reused, so Clear and Add here change _gproxy.Players
            // as well. A new dictionary is made only when it is null, and it is not stored back
            // into the proxy.
            this._players = this._gproxy.Players;
            if (this._players == null)
            {
                this._players = new Dictionary<GAPlayerSite, GameMember>();
            }
            else
            {
                this._players.Clear();
            }
            // The same seat mapping as Func_InitPlayerInfo, but without a try block, so a missing
            // seat throws to the caller.
            this._curTalbe = TableMessageEvent.m_gameTable;
            this._players.Add(GAPlayerSite.MySite, this._curTalbe.GetTableSiteByDSite(0).m_player);
            this._players.Add(GAPlayerSite.Left, this._curTalbe.GetTableSiteByDSite(3).m_player);
            this._players.Add(GAPlayerSite.Opposite, this._curTalbe.GetTableSiteByDSite(2).m_player);
            this._players.Add(GAPlayerSite.Right, this._curTalbe.GetTableSiteByDSite(1).m_player);
            this._gproxy.Func_InitSoundNumber(this._curTalbe.GetTableSiteByDSite(0).m_player.userSex);
            this._gproxy.Func_SetSoundNumber(GAPlayerSite.Left, this._curTalbe.GetTableSiteByDSite(3).m_player.userSex);
            this._gproxy.Func_SetSoundNumber(GAPlayerSite.Opposite, this._curTalbe.GetTableSiteByDSite(2).m_player.userSex);
            this._gproxy.Func_SetSoundNumber(GAPlayerSite.Right, this._curTalbe.GetTableSiteByDSite(1).m_player.userSex);
        }

        public override void Func_RecoveryGameAtEnd(ArrayList dataMessages)
        {
            // Nothing happens while a settlement is playing; otherwise the table is cleared and
            // the championship state refreshed.
            if (!this._gproxy.SettlementPlaying)
            {
                List<string> settlementMsg = base.GetSettlementMsg(dataMessages);
                if (settlementMsg.Count > 0)
                {
                    this.Func_CleatTable();
                    SendNotification("update championship state");
                }
                else
                {
                    this.Func_CleatTable();
                    SendNotification("update championship state");
                }
            }
        }

        public override void Func_Restitution(string cmd)
        {
            base.Func_Restitution(cmd);
            SendNotification("GameMenuMediatorshow championship info");
            SendNotification("GameMenuMediatorupdate info");
            SendNotification("ChampionshipMediatorset table wait", false);
        }

        public override void Func_Settlement(string msg)
        {
            base.Func_Settlement(msg);
            SendNotification("ChampinShipRankingMediatorcloseranking");
        }

        public override void Func_WaitPeople()
        {
            // Marks the table as initialised before the base waiting logic and the sit-down click
            // run.
            TableMessageEvent.InitTableComplete = true;
            ClientMessageEvent clientMessageEvent = XDataMessage.GetClientMessageEvent();
            SendNotification("update championship state");
            base.Func_WaitPeople();
            if (this._gproxy.IsGameFinish)
            {
                this._gproxy.IsGameFinish = false;
            }
            XDataMessage.click_site_down();
            // While a game is being recovered, a loading screen and input lock are shown under the
            // "recoverygame" key; the check below releases them when the user state is 5.
            if (this._gproxy.IsGameing)
            {
                UnityEngine.Debug.LogWarning("Init_gproxy.IsGameing-----------------" + this._gproxy.IsGameing);
                GAUILoading.InstanceVar.Func_Show("recoverygame", 0x33);
                GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));
                GAUIMask.InstanceVar.Func_Lock("recoverygame", 50);
            }
            MatchRoom curMatchRoom = XDataMessage.m_GameClient.curMatchRoom;
            // A null room, a null match object or any state other than 5 leaves the recovery lock
            // in place.
            if (curMatchRoom != null)
            {
                ChampMatchObj obj2 = curMatchRoom.GetMatchObj(this._proxy.MatchID);
                if ((obj2 != null) && (obj2.user_mstate == UserStateQualified))
                {
                    GAUILoading.InstanceVar.Func_Hide("recoverygame");
                    GAUIMask.InstanceVar.Func_UnLock("recoverygame");
                }
            }
        }

        public override void GameEndInitView()
        {
            base.GameEndInitView();
            SendNotification("SettlementMediatorhide");
        }

        public override void InitLoadCallBack()
        {
            base.InitLoadCallBack();
            this._gproxy.IsWaiting = true;
            // Each mediator's LoadFinish callback is registered before its load notification is
            // sent, so the callback is in place when that load completes.
            GAMediatorBase.Func_SetMediatorCallBack("ChampionshipMediator", new Action<GAMediatorBase>(this.LoadFinish));
            SendNotification("ChampionshipMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("ChampinShipRankingMediator", new Action<GAMediatorBase>(this.LoadFinish));
            SendNotification("ChampinShipRankingMediatorload");
        }

        /// <summary>
        /// The base positions run first, then the proxy stores the same position message.
        /// </summary>
        public override void InitPosition(string msg)
        {
            base.InitPosition(msg);
            this._gproxy.Func_InitPosition(msg);
        }

        public override void InitUI()
        {
            base.InitUI();
            SendNotification("InterestingMediatorset render queue", 0xbc2);
        }

        public override void IsReady()
        {
            MatchRoom curMatchRoom = XDataMessage.m_GameClient.curMatchRoom;
            if (curMatchRoom != null)
            {
                ChampMatchObj obj2 = curMatchRoom.GetMatchObj(this._proxy.MatchID);
                SendNotification("ChampionshipMediatorshow alert");
                // Shows the championship alert and deals cards three seconds later through the
                // CoroutineManager; with no match room, neither happens.
                CoroutineManager.Instance.Play((float) 3f, new Action(this.Func_GiveCards));
            }
        }

        public override void ReconnectUnLock()
        {
            base.ReconnectUnLock();
            GAUILoading.InstanceVar.Func_Hide("newwork");
            GAUIMask.InstanceVar.Func_UnLock("newwork");
            SendNotification("GameMenuMediatordisconnect", false);
        }

        public override void RegisterMediator()
        {
            base.RegisterMediator();
        }

        protected override IEnumerator WaitForPlay(int rightCount, int oppoCount, int leftCount)
        {
            return base.WaitForPlay(rightCount, oppoCount, leftCount);
        }

        /// <summary>
        /// Runs one second after Func_Continue. It hides the settlement, refreshes the menu, then
        /// branches on the match state; base.Func_Continue(true) is reached only when both the room
        /// and the match object exist.
        /// </summary>
        private void WaitforRank()
        {
            SendNotification("SettlementMediatorhide");
            SendNotification("GameMenuMediatorshow");
            SendNotification("GameMenuMediatorupdate info");
            MatchRoom curMatchRoom = XDataMessage.m_GameClient.curMatchRoom;
            if (curMatchRoom != null)
            {
                ChampMatchObj obj2 = curMatchRoom.GetMatchObj(this._proxy.MatchID);
                if (obj2 != null)
                {
                    // States up to 6 refresh the championship view, while 7 and above show the
                    // championship settlement instead.
                    if ((int) obj2.match_state <= 6)
                    {
                        SendNotification("update championship state");
                        if (obj2.user_mstate == UserStateAwaitingRank)
                        {
                            // Each call adds one more subscription, and each removal in
                            // CheckUserState takes away only one, so two calls in state 6 need two
                            // removals.
                            Main.lateUpdateEvent += new Action(this.CheckUserState);
                        }
                    }
                    else if ((int) obj2.match_state >= 7)
                    {
                        SendNotification("ChampionshipMediatorshow settlement");
                    }
                    base.Func_Continue(true);
                }
            }
        }

        /// <summary>
        /// Plays the door sound and shows the desk, waits one second, then plays the match sound
        /// and enters Func_WaitPeople. It runs on Main.instance through Unity's StartCoroutine.
        /// </summary>
        private IEnumerator WaitforOpenDoorEffect()
        {
            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.OpenDoor);
            this.ShowDesk();
            yield return new WaitForSeconds(1f);
            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.MatchPlayer);
            this.Func_WaitPeople();
        }

        /// <summary>
        /// Polled on every late update while subscribed. It unsubscribes once the player is in the
        /// Game state or there is no scene, the room is missing or MatchID is -1, the match object
        /// is gone, or the user state reaches 5 (after a refresh). In any other case, such as user
        /// state still 6, it stays subscribed and checks again next frame.
        /// </summary>
        private void CheckUserState()
        {
            UnityEngine.Debug.Log("CheckUserState    !!!!!!!!!!!!!");
            if ((this._pProxy.MyInfo.StateVar != GAPlayerState.Game) && (Main.instance.scene != null))
            {
                MatchRoom curMatchRoom = XDataMessage.m_GameClient.curMatchRoom;
                if ((curMatchRoom != null) && (this._proxy.MatchID != -1))
                {
                    ChampMatchObj obj2 = curMatchRoom.GetMatchObj(this._proxy.MatchID);
                    if (obj2 != null)
                    {
                        if (obj2.user_mstate == UserStateQualified)
                        {
                            SendNotification("update championship state");
                            Main.lateUpdateEvent -= new Action(this.CheckUserState);
                        }
                    }
                    else
                    {
                        Main.lateUpdateEvent -= new Action(this.CheckUserState);
                    }
                }
                else
                {
                    Main.lateUpdateEvent -= new Action(this.CheckUserState);
                }
            }
            else
            {
                Main.lateUpdateEvent -= new Action(this.CheckUserState);
            }
        }

        /// <summary>
        /// A score change only refreshes the game menu info and does not call the base
        /// implementation.
        /// </summary>
        public override void UpdateScore()
        {
            SendNotification("GameMenuMediatorupdate info");
        }
    }
}
