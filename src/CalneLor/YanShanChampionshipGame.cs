/*
 * Runs the championship variant of the YanShan mahjong table on top of YanShanMajongGameBase. It
 * drives the UI almost entirely through string notifications to mediators, and it reads the
 * player's standing in the match through XDataMessage.m_GameClient.curMatchRoom and the MatchID
 * held by the "GameProxy" proxy. The expected order is Func_Constructor, then Func_InitLoadList
 * and InitLoadCallBack to load the two championship mediators, then Func_Init to open the table
 * and reach Func_WaitPeople. After each hand, Func_Continue waits briefly and then decides between
 * refreshing the match state, polling a knocked-out player once per late update, or showing the
 * championship settlement.
 */
using UnityEngine;
using System.Collections;
using PelleVex;
using System.Collections.Generic;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;
using RenvoVio.BaseCom;

namespace CalneLor
{
    /// <summary>
    /// Championship table that reuses the base mahjong flow and adds match-state checks and
    /// championship mediators around it.
    /// </summary>
    public class YanShanChampionshipGame : YanShanMajongGameBase
    {
        /// <summary>
        /// Proxy looked up under "GameProxy" in Func_Constructor; this class reads only MatchID
        /// from it, so any method that uses it needs the constructor to have run first.
        /// </summary>
        private Common.GAGameProxy _proxy;

        public override void Func_Constructor()
        {
            base.Func_Constructor();
            _proxy = Facade.RetrieveProxy("GameProxy") as Common.GAGameProxy;
        }
        /// <summary>
        /// The two names added here are the same names that InitLoadCallBack registers callbacks
        /// for and that Func_BackLoginUnLoad destroys.
        /// </summary>
        public override void Func_InitLoadList()
        {
            base.Func_InitLoadList();
            _loadList.Add("ChampionshipMediator");
            _loadList.Add("ChampinShipRankingMediator");
        }
        public override void InitLoadCallBack()
        {
            base.InitLoadCallBack();

            // IsWaiting is raised before the loads are requested; LoadFinish is the callback each
            // mediator reports to when its load completes.
            _gproxy.IsWaiting = true;

            // Each callback is registered before its load notification is sent, so a load that
            // finishes inside SendNotification still finds its callback.
            GAMediatorBase.Func_SetMediatorCallBack("ChampionshipMediator", LoadFinish);
            SendNotification("ChampionshipMediatorload");

            GAMediatorBase.Func_SetMediatorCallBack("ChampinShipRankingMediator", LoadFinish);
            SendNotification("ChampinShipRankingMediatorload");
        }
        public override void Func_InitPlayerInfo()
        {
            base.Func_InitPlayerInfo();
            // Seats are mapped from table positions: 0 is this player, 1 is Right, 2 is Opposite
            // and 3 is Left. Sound numbers are set here only for the three other seats.
            _curTalbe = TableMessageEvent.m_gameTable;
            _players.Add(GAPlayerSite.MySite, _curTalbe.GetTableSiteByDSite(0).m_player);
            _players.Add(GAPlayerSite.Left, _curTalbe.GetTableSiteByDSite(3).m_player);
            _players.Add(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(2).m_player);
            _players.Add(GAPlayerSite.Right, _curTalbe.GetTableSiteByDSite(1).m_player);

            _gproxy.Func_SetSoundNumber(GAPlayerSite.Left, _curTalbe.GetTableSiteByDSite(3).m_player.userSex);
            _gproxy.Func_SetSoundNumber(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(2).m_player.userSex);
            _gproxy.Func_SetSoundNumber(GAPlayerSite.Right, _curTalbe.GetTableSiteByDSite(1).m_player.userSex);

            PlayPlayerEffect();

            // Passing false clears the championship "table wait" display once the players are
            // known.
            SendNotification("ChampionshipMediatorset table wait", false);
        }
        public override void InitUI()
        {
            base.InitUI();
            // The render-queue value 3010 goes to InterestingMediator after the base UI is built.
            SendNotification("InterestingMediatorset render queue", 3010);
        }
        public override void Func_Init()
        {
            InitUI();
            SendNotification("open funny view");
            SendNotification("ChampionshipMediatorhide");

            // Per-hand info is reset before any desk or door logic runs, so a reopened table
            // starts from cleared hand data.
            _gproxy.CurInfo.Func_Reset();

            InputMng.instance.TouchStart();

            InitModelAndAnimation();

            // Each loading panel and mask is released with the same key it was shown or locked
            // under; "gamebase loadassets" and "toppricematch" are both cleared here.
            GAUILoading.InstanceVar.Func_Hide("gamebase loadassets");
            GAUIMask.InstanceVar.Func_UnLock("gamebase loadassets");
            GAUILoading.InstanceVar.Func_Hide("toppricematch");
            GAUIMask.InstanceVar.Func_UnLock("toppricematch");

            SendNotification("HandCardMediatorhide");

            GameRoom room = GameClient.GetCurGameRoom();
            SendNotification("DeskMediatorsetroominfo", room);

            // The door animation plays only on the first open of this instance and only when no
            // game is in progress. A resumed game, or a second call, takes the else branch: the
            // desk is shown, the table waits for players and the camera snaps to its final
            // position.
            if (!_isOpenedDoor && !_gproxy.IsGameing)
            {
                _isOpenedDoor = true;
                SendNotification("GameLoadingMediatorshow");
                SendNotification("GameLoadingMediatorplay");
                GAGameCamera.InstanceVar.Func_PlayAnimation();
                // Func_WaitPeople is not called directly on this path; the coroutine runs it after
                // the door effect.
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

        /// <summary>
        /// Plays the door sound and shows the desk, waits one second of scaled game time, then
        /// plays the match-player sound and enters Func_WaitPeople.
        /// </summary>
        IEnumerator WaitforOpenDoorEffect()
        {
            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.OpenDoor);
            ShowDesk();
            yield return new WaitForSeconds(1f);
            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.MatchPlayer);
            Func_WaitPeople();
        }
        /// <summary>
        /// Marks the table as initialised, asks for the championship state to be refreshed, runs
        /// the base wait, clears a leftover finish flag and sits the player down.
        /// </summary>
        public override void Func_WaitPeople()
        {
            TableMessageEvent.InitTableComplete = true;
            RenvoVio.GameHall.ClientMessageEvent clientMessageEvent = XDataMessage.GetClientMessageEvent();
            SendNotification("update championship state");
            base.Func_WaitPeople();
            if (_gproxy.IsGameFinish)
            {
                _gproxy.IsGameFinish = false;
            }
            XDataMessage.click_site_down();

            // While a game is being recovered, a loading panel and mask are shown under
            // "recoverygame". The match check below removes them again when the player is already
            // Ready in the match.
            if (_gproxy.IsGameing)
            {
                Debug.LogWarning("Init_gproxy.IsGameing-----------------" + _gproxy.IsGameing);
                GAUILoading.InstanceVar.Func_Show("recoverygame", 51);
                GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));
                GAUIMask.InstanceVar.Func_Lock("recoverygame", 50);
            }

            // This check is skipped when there is no current match room or no match for MatchID;
            // in that case the "recoverygame" lock stays until something else unlocks it.
            MatchRoom room = XDataMessage.m_GameClient.curMatchRoom;
            if (room != null)
            {
                ChampMatchObj match = room.GetMatchObj(_proxy.MatchID);
                if (match != null)
                {
                    if (match.user_mstate == UserChMatch_State.UserChMatch_Ready)
                    {
                        GAUILoading.InstanceVar.Func_Hide("recoverygame");
                        GAUIMask.InstanceVar.Func_UnLock("recoverygame");
                    }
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
        /// <summary>
        /// The flag argument is not used. WaitforRank is scheduled through CoroutineManager with 1
        /// as its first argument and later calls the base continue with true.
        /// </summary>
        public override void Func_Continue(bool flag)
        {
            CoroutineManager.Instance.Play(1, WaitforRank);
        }
        /// <summary>
        /// Hides the settlement view and refreshes the menu, then branches on match_state. For
        /// example, a match_state of 5 with the user knocked out refreshes the state and subscribes
        /// CheckUserState to late updates; a match_state of 8 shows the championship settlement
        /// instead.
        /// </summary>
        void WaitforRank()
        {
            SendNotification("SettlementMediatorhide");
            SendNotification("GameMenuMediatorshow");
            SendNotification("GameMenuMediatorupdate info");
            MatchRoom room = XDataMessage.m_GameClient.curMatchRoom;
            if (room != null)
            {
                ChampMatchObj match = room.GetMatchObj(_proxy.MatchID);
                if (match != null)
                {
                    if ((int)match.match_state <= 6)
                    {
                        SendNotification("update championship state");
                        if (match.user_mstate == UserChMatch_State.UserChMatch_BeKnockOut)
                        {
                            Main.lateUpdateEvent += CheckUserState;
                        }
                    }
                    else if ((int)match.match_state >= 7)
                    {
                        SendNotification("ChampionshipMediatorshow settlement");
                    }

                    // The base continue is reached only when both the room and the match exist.
                    base.Func_Continue(true);
                }
            }
        }
        /// <summary>
        /// Runs on every late update until it unsubscribes. It keeps polling only while the player
        /// is outside a game, a scene exists, MatchID is not -1 and the match is found but the user
        /// is not yet Ready. Reaching Ready refreshes the championship state; every other outcome
        /// simply unsubscribes.
        /// </summary>
        void CheckUserState()
        {
            Debug.Log("CheckUserState    !!!!!!!!!!!!!");
            if (_pProxy.MyInfo.StateVar != GAPlayerState.Game && Main.instance.scene != null)
            {
                MatchRoom room = XDataMessage.m_GameClient.curMatchRoom;
                if (room != null && _proxy.MatchID != -1)
                {
                    ChampMatchObj match = room.GetMatchObj(_proxy.MatchID);
                    if (match != null)
                    {
                        if (match.user_mstate == UserChMatch_State.UserChMatch_Ready)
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
        /// <summary>
        /// Only when a match room exists: the championship alert is shown and Func_GiveCards is
        /// scheduled through CoroutineManager with 3 as its first argument.
        /// </summary>
        public override void IsReady()
        {
            MatchRoom room = XDataMessage.m_GameClient.curMatchRoom;
            if (room != null)
            {
                ChampMatchObj match = room.GetMatchObj(_proxy.MatchID);
                SendNotification("ChampionshipMediatorshow alert");
                CoroutineManager.Instance.Play(3, Func_GiveCards);
            }
        }
        public override void GameEndInitView()
        {
            base.GameEndInitView();
            SendNotification("SettlementMediatorhide");
        }
        public override void Func_BackLobby()
        {
            // Scheduled coroutines are stopped first, so a pending WaitforRank or Func_GiveCards
            // does not fire after leaving the table.
            CoroutineManager.Instance.Stop();
            XDataMessage.m_GameClient.LogoutGameRoom();
            SendNotification("destorygamereresource");
            SendNotification("update role info");
            GAUILoading.InstanceVar.Func_Hide("exitgametable");
            GAUIMask.InstanceVar.Func_UnLock("exitgametable");
        }
        public override void Func_CleatTable()
        {
            // While a settlement is playing, the table is left untouched so that the settlement
            // display is not torn down mid-animation.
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
            // The proxy parses the same position message after the base has handled it.
            _gproxy.Func_InitPosition(msg);
        }
        public override void Func_RecoveryGameAtEnd(ArrayList dataMessages)
        {
            // Recovery is ignored while a settlement is playing. Otherwise the table is cleared
            // and the championship state refreshed, whether or not settlement messages were found.
            if (_gproxy.SettlementPlaying)
            {
                return;
            }
            List<string> list = GetSettlementMsg(dataMessages);
            if (list.Count > 0)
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

            MatchRoom mRoom = XDataMessage.m_GameClient.curMatchRoom;
            // Only match states strictly between 2 and 7, that is 3 to 6, react to the user's
            // match state. Free, Rank and ComWaiting show the desk player info, Ready refreshes
            // the menu, and BeKnockOut and any other value do nothing.
            ChampMatchObj match = mRoom.GetMatchObj(_proxy.MatchID);
            if (match != null)
            {
                ChampMatch_State state = match.match_state;
                UserChMatch_State user_mstate = match.user_mstate;
                if ((int)state > 2 && (int)state < 7)
                {
                    switch (user_mstate)
                    {
                        case UserChMatch_State.UserChMatch_Free:
                        case UserChMatch_State.UserChMatch_Rank:
                        case UserChMatch_State.UserChMatch_ComWaiting:
                            SendNotification("DeskPlayerInfoMediatorshow");
                            break;
                        case UserChMatch_State.UserChMatch_BeKnockOut:
                            break;
                        case UserChMatch_State.UserChMatch_Ready:
                            SendNotification("GameMenuMediatorupdate info");
                            break;
                    }
                }
            }
        }
        public override void Func_Settlement(string msg)
        {
            base.Func_Settlement(msg);
            // The ranking panel is closed after the base settlement runs so that it does not cover
            // the settlement.
            SendNotification("ChampinShipRankingMediatorcloseranking");
        }
        public override void Func_ReInitPlayerInfo()
        {
            // An interrupted settlement is cut short: its coroutines are stopped, the flag is
            // cleared and its views are hidden before the seats are rebuilt.
            if (_gproxy.SettlementPlaying)
            {
                CoroutineManager.Instance.Stop();
                _gproxy.SettlementPlaying = false;
                SendNotification("SettlementMediatorhide");
                SendNotification("HandCardMediatorhide");
                SendNotification("DeskPlayerInfoMediatorshow");
                _gproxy.Func_ResetCardData();
            }

            Common.GAGameProxy gProxy = Facade.RetrieveProxy("GameProxy") as Common.GAGameProxy;
            gProxy.waitingState = false;
            // The proxy's player dictionary is reused and cleared before refilling, because
            // Dictionary.Add throws on a duplicate seat key. A new dictionary is made only when
            // the proxy has none.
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

            // Unlike Func_InitPlayerInfo, this path also sets this player's own sound number,
            // using seat 0's sex.
            _gproxy.Func_InitSoundNumber(_curTalbe.GetTableSiteByDSite(0).m_player.userSex);
            _gproxy.Func_SetSoundNumber(GAPlayerSite.Left, _curTalbe.GetTableSiteByDSite(3).m_player.userSex);
            _gproxy.Func_SetSoundNumber(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(2).m_player.userSex);
            _gproxy.Func_SetSoundNumber(GAPlayerSite.Right, _curTalbe.GetTableSiteByDSite(1).m_player.userSex);
        }
        public override void Func_BackLoginUnLoad()
        {
            base.Func_BackLoginUnLoad();
            // The teardown covers both championship mediators loaded by this class and also the
            // TopPriceMatch mediator.
            SendNotification("ChampionshipMediatordestroy");
            SendNotification("ChampinShipRankingMediatordestroy");
            SendNotification("TopPriceMatchMediatordestroy");
        }
        public override void ReconnectUnLock()
        {
            base.ReconnectUnLock();

            // Releases the reconnect loading panel and mask under the "newwork" key and clears the
            // menu's disconnect state.
            GAUILoading.InstanceVar.Func_Hide("newwork");
            GAUIMask.InstanceVar.Func_UnLock("newwork");
            SendNotification("GameMenuMediatordisconnect", false);
        }
        public override void Func_CanInitToBankTable()
        {
            base.Func_CanInitToBankTable();
            // The championship state is refreshed only when no settlement is on screen.
            if (!_gproxy.SettlementPlaying)
            {
                SendNotification("update championship state");
            }
        }
        public override void Func_DealCommandsH(string cmd)
        {
        }
        protected override IEnumerator WaitForPlay(int rightCount, int oppoCount, int leftCount)
        {
            return base.WaitForPlay(rightCount, oppoCount, leftCount);
        }
    }
}
