/*
 * Drives the flow of a mahjong match mode with a sign-up wheel. It answers the base game's hooks
 * (loading, start, continue, reconnect, settlement recovery, sign-up) mostly by sending string
 * notifications to mediators. It also reads and sets shared flags on the game proxy (IsWaiting,
 * SettlementPlaying, IsGameFinish, IsStandUp) and the match sign-up flag on _cProxy. Whether the
 * current match info is missing or ended decides most branches: an ended match leads to the
 * continue or sign-up screens, and a running one hands control back to the base flow. Func_Start
 * must run before IsReady so that the opening-effect delay has a start time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using RenvoVio.GameHall;
using RenvoVio.BaseCom;
using PelleVex;

namespace CalneLor
{
    //震灵山游戏类
    public class GAZlsGameBase : GAMahjongGameBase
    {
        /// <summary>
        /// Game proxy looked up under the key "GameProxy" in Func_Constructor, and null until then;
        /// Func_WaitPeople reads and clears its match sign-up flag.
        /// </summary>
        protected Common.GAGameProxy _cProxy;
        /// <summary>
        /// Length in seconds of the opening effect; IsReady subtracts the time since Func_Start
        /// from it to get the remaining message delay.
        /// </summary>
        private float _effectTime = 8.4f;

        /// <summary>
        /// Unity real time captured in Func_Start; it is not scaled by Time.timeScale, so pausing
        /// or slow motion does not shorten the delay IsReady computes.
        /// </summary>
        private float _startTime;

        public override void Func_Constructor()
        {
            base.Func_Constructor();
            // The "as" cast yields null rather than throwing if the registered proxy is of another
            // type.
            _cProxy = Facade.RetrieveProxy("GameProxy") as Common.GAGameProxy;
        }

        public override void RegisterMediator()
        {
            base.RegisterMediator();
            // Registered after the base mediators, so the ZLSMediator name used in later
            // notifications resolves to this instance.
            Facade.RegisterMediator(new GAZLSMediator());
        }

        //Add UI object Here!
        public override void Func_InitLoadList()
        {
            base.Func_InitLoadList();
            // These names are the same keys later passed to Func_SetMediatorCallBack, so
            // LoadFinish is reported as each of these mediators finishes loading.
            _loadList.Add("ZLSMediator");
            _loadList.Add("WheelToSignUpMediator");
        }

        //初始化资源加载回调
        public override void InitLoadCallBack()
        {
            base.InitLoadCallBack();

            // While IsWaiting is true, Func_CleatTable does nothing and the empty-recovery branch
            // skips its state-0 reset, so the table is not torn down while the sign-up wheel is on
            // screen.
            _gproxy.IsWaiting = true;
            SendNotification("InitWheelData");
            // The callback is registered before the show notification, so it is already in place
            // when the wheel mediator reports that it has loaded.
            GAMediatorBase.Func_SetMediatorCallBack("WheelToSignUpMediator", LoadFinish);
            SendNotification("WheelToSignUpMediatorShowUI");
        }

        /// <summary>
        /// 加载场景资源完成
        /// </summary>
        protected override void LoadSceneFinish()
        {
            base.LoadSceneFinish();

            // Same pattern as the wheel: hook LoadFinish first, then ask ZLSMediator to load.
            GAMediatorBase.Func_SetMediatorCallBack("ZLSMediator", LoadFinish);
            SendNotification("ZLSMediatorload");
        }

        public override void Func_InitPlayerInfo()
        {
            try
            {
                base.Func_InitPlayerInfo();
                // Maps server seats to screen seats: seat 0 is the local player, 1 is Right, 2 is
                // Opposite and 3 is Left; for example a player at seat 3 is drawn at the Left
                // position.
                this._players.Add(GAPlayerSite.MySite, this._curTalbe.GetTableSiteByDSite(0).m_player);
                this._players.Add(GAPlayerSite.Left, this._curTalbe.GetTableSiteByDSite(3).m_player);
                this._players.Add(GAPlayerSite.Opposite, this._curTalbe.GetTableSiteByDSite(2).m_player);
                this._players.Add(GAPlayerSite.Right, this._curTalbe.GetTableSiteByDSite(1).m_player);

                // Voice selection is set only for the three other seats, taken from each player's
                // userSex.
                _gproxy.Func_SetSoundNumber(GAPlayerSite.Left, this._curTalbe.GetTableSiteByDSite(3).m_player.userSex);
                _gproxy.Func_SetSoundNumber(GAPlayerSite.Opposite, this._curTalbe.GetTableSiteByDSite(2).m_player.userSex);
                _gproxy.Func_SetSoundNumber(GAPlayerSite.Right, this._curTalbe.GetTableSiteByDSite(1).m_player.userSex);
                // Reached only if every earlier step succeeded; any exception skips the remaining
                // steps, including this effect, and the catch block discards it.
                PlayPlayerEffect();
            }
            catch (Exception)
            {
            }
        }

        public override void InitUI()
        {
            base.InitUI();
            // Passes the render queue value 2960 to the player-care mediator after the base UI is
            // set up.
            SendNotification("PlayerCareMediatorset render quene", 2960);

        }

        public override void UpdateScore()
        {
            // Replaces the base score update entirely; it only asks the game menu to refresh its
            // info.
            SendNotification("GameMenuMediatorupdate info");
        }

        public override void Func_Start()
        {
            // Sends the "G0" play action first, then shows the ZLS view, the match info and the
            // opening effect.
            RenvoVio.GameHall.GameClient.sendPlayAction("G0");
            SendNotification("ZLSMediatorshow");
            SendNotification("GameMenuMediatorshow match info");
            SendNotification("ZLSMediatorplay effect");

            // Taken after the effect notification is sent; IsReady measures the remaining effect
            // time from this moment.
            _startTime = Time.realtimeSinceStartup;
        }


        public override void Func_Continue(bool flag)
        {
            // The coroutine is hosted on Main.instance; the flag argument is not used, and the
            // base continue is later called with true.
            Main.instance.StartCoroutine(WaitforRank());
        }

        IEnumerator WaitforRank()
        {
            // Timeline: after 1 s the settlement is hidden and the rank is shown, and after 2 s
            // more the rank is hidden, so the branch below runs about 3 s after the call.
            yield return new WaitForSeconds(1f);
            SendNotification("SettlementMediatorhide");
            SendNotification("ZLSMediatorshow rank", true);
            yield return new WaitForSeconds(2f);
            SendNotification("ZLSMediatorshow rank", false);
            // When the match has ended, the continue panel and the desk player info are shown and
            // the menu entries and sign-up panel are hidden; otherwise the menu returns and the
            // base continue proceeds.
            if (RenvoVio.BaseCom.GameClient.GetCurMatchInfo().IsEnd)
            {
                SendNotification("DeskPlayerInfoMediatorshow");
                SendNotification("ZLSMediatorshow continue", true);
                SendNotification("GameMenuMediatorhide info");
                SendNotification("GameMenuMediatorhide next exit");
                SendNotification("WheelToSignUpMediatorHide");
            }
            else
            {
                SendNotification("GameMenuMediatorshow");
                base.Func_Continue(true);
            }
        }

        /// <summary>
        /// 断线重连
        /// </summary>
        /// <param name="cmd"></param>
        public override void Func_Restitution(string cmd)
        {
            base.Func_Restitution(cmd);
            // After the base rebuilds the table on reconnection, the ZLS view and the menu match
            // info are forced visible, and the award and the ZLS match info overlay are hidden.
            SendNotification("ZLSMediatorshow", true);
            SendNotification("GameMenuMediatorshow match info", true);
            SendNotification("ZLSMediatorhide award");
            SendNotification("ZLSMediatorhide match info");
        }

        public override void Func_CardShape(string cmd)
        {
            base.Func_CardShape(cmd);
            // The ZLS match info overlay is hidden once card shapes arrive.
            SendNotification("ZLSMediatorhide match info");
        }

        public override void Func_WaitPeople()
        {
            base.Func_WaitPeople();

            // After a finished game, a pending match sign-up is consumed once, cleared before the
            // queue starts, and the waiting state is shown; if no game has finished, the player
            // simply sits down.
            if (_gproxy.IsGameFinish)
            {
                if (_cProxy.IsMatchSignUp)
                {
                    _cProxy.IsMatchSignUp = false;
                    XDataMessage.m_GameClient.StartMatchPaidui();
                }
                _gproxy.IsGameFinish = false;
                SendNotification("GameMenuMediatorshow waiting",
                true);
                SendNotification("GameMenuMediatorshow exit match");

            }
            else
                XDataMessage.click_site_down();
        }

        public override void InitPosition(string msg)
        {
            // cur_gamecount above 0 means at least one game of the match has been played, so the
            // menu info is refreshed before positions are laid out.
            if (RenvoVio.BaseCom.GameClient.GetCurMatchInfo().cur_gamecount > 0)
                SendNotification("GameMenuMediatorupdate info");
            base.InitPosition(msg);
            _gproxy.Func_InitPosition(msg);
        }

        public override void InitBanker(string cmd)
        {
            base.InitBanker(cmd);
            GABankerProxy bproxy = Facade.RetrieveProxy("BankerProxy") as GABankerProxy;
            // Banker setup is forwarded to the banker proxy after the base handling.
            bproxy.Func_InitBanker(cmd);
        }

        public override void InitGameEnd(List<string> list)
        {
            base.InitGameEnd(list);
            // The settlement button is disabled at game end; Func_TakeInCallBack re-enables it on
            // error code 1, and on error code 6 when no ZLS, settlement or sign-up view is open.
            SendNotification("SettlementMediatorupdate button state", false);
        }

        public override void Func_ReConnectCallBack(int state)
        {
            // State 1 leaves the UI untouched; any other state hides or disables the listed
            // panels, buttons and update loops.
            if (state != 1)
            {
                SendNotification("InterestingMediatorBouncePage");
                SendNotification("HelpMediatorHide");
                SendNotification("GameMenuMediatorhide");
                SendNotification("LuckBoxMediatorhidepressbox");
                SendNotification("LuckBoxMediatorsetbtnboxenable", false);
                SendNotification("LuckBoxMediatorsetbtnduihuanhuafeialpha", false);
                SendNotification("ChallengTaskMediatorsettaskbarenable", false);
                SendNotification("openluckybox", PelleVex.LuckyType.Update);
                SendNotification("DeskMediatorstop update position");
                SendNotification("DeskPlayerInfoMediatorstop update");
                SendNotification("HandCardMediatorhide");
            }
        }

        public override void GameEndInitView()
        {
            base.GameEndInitView();
            // The condition amounts to "no match info, or the match has ended"; the player then
            // sits down again unless the settlement animation is still playing.
            if (RenvoVio.BaseCom.GameClient.GetCurMatchInfo() == null ||
                (RenvoVio.BaseCom.GameClient.GetCurMatchInfo() != null && RenvoVio.BaseCom.GameClient.GetCurMatchInfo().IsEnd))
            {
                if (!_gproxy.SettlementPlaying)
                {
                    XDataMessage.click_site_down();
                }
            }
        }

        public override void Func_TakeInCallBack(int tableid, int err_code, string err_msg)
        {
            // Error code 1 re-enables the settlement button and sends the settlement show
            // notification with false.
            if (err_code == 1)
            {
                SendNotification("SettlementMediatorupdate button state", true);
                SendNotification("SettlementMediatorshow", false);
            }

            if (err_code == 6)
            {
                int state = XDataMessage.m_GameClient.GetCurPaiduiState();
                // Error code 6 marks the player as stood up, hides the menu and clears the table
                // before deciding whether to restore the settlement button.
                _gproxy.IsStandUp = true;
                SendNotification("GameMenuMediatorhide");
                Func_CleatTable();

                if (RenvoVio.BaseCom.GameClient.GetCurMatchInfo() == null || RenvoVio.BaseCom.GameClient.GetCurMatchInfo().IsEnd)
                {
                    var zlsMed = Facade.RetrieveMediator("ZLSMediator") as GAZLSMediator;
                    var settleMed = Facade.RetrieveMediator("SettlementMediator") as GASettlementMediator;
                    var toSignMed = Facade.RetrieveMediator("WheelToSignUpMediator") as GAWheelToSignUpMediator;
                    // The settlement button is restored only when the ZLS view, the settlement
                    // view and the sign-up panel are all inactive.
                    if (!zlsMed.IsActive && !settleMed.IsViewActive && !toSignMed.ViewComponent.Func_GetMatchSignUpActive())
                    {
                        SendNotification("SettlementMediatorupdate button state", true);
                        SendNotification("SettlementMediatorshow", false);
                    }
                }
            }
        }

        public override void Func_CleatTable()
        {
            // Skipped while the settlement animation plays or while waiting on the sign-up wheel;
            // otherwise it resets the cards, stops the music and ends in GameEndInitView, which
            // may sit the player down again.
            if (!_gproxy.SettlementPlaying && !_gproxy.IsWaiting)
            {
                _gproxy.Func_ResetCardData();
                SendNotification("GameMenuMediatorhide pot");
                MahjongSoundPlay.Instance.StopBackgroundSound();
                SendNotification("DeskPlayerInfoMediatorshow");
                SendNotification("GameMenuMediatorshow waiting", false);
                GameEndInitView();
            }
        }

        public override void Func_Init()
        {
            base.Func_Init();
            SendNotification("ZLSMediatorhide award");
        }

        public override void IsReady()
        {
            MatchInfo curMatchInfo = RenvoVio.BaseCom.GameClient.GetCurMatchInfo();
            // In later games of a match only the pot effect is shown; in the first game, table
            // messages are held back until the opening effect ends.
            if (curMatchInfo.cur_gamecount != 0)
            {
                SendNotification("GameMenuMediatorshow pot effect");
            }
            else
            {
                // Example: with an effect of 8.4 s started at 100.0 and ready at 103.0, the delay
                // is 8.4 + 100.0 - 103.0 = 5.4 s; once the effect is over, the value goes negative
                // and is passed on unchanged.
                float leftTime = _effectTime + _startTime - Time.realtimeSinceStartup;
                TableMessageEvent.SetMessageDelayTime(leftTime);
            }
        }

        public override void Func_RecoveryGameAtEnd(ArrayList dataMessages)
        {
            // Returning here also skips the final hiding of the award.
            if (_gproxy.SettlementPlaying)
            {
                return;
            }

            List<string> list = GetSettlementMsg(dataMessages);
            if (list.Count == 1)
            {
                // A single message is applied only if it starts with 'L', and the text after that
                // letter is passed on; for example "Lxyz" becomes "xyz".
                char compare = list[0][0];
                if (compare.Equals('L'))
                {
                    Func_Settlement(list[0].Substring(1));
                }
            }
            else if (list.Count == 2)
            {
                // With two messages, only an ended match in a match room shows the settlement
                // directly and hides the hand and banker views; every other case goes through
                // Func_GameEnd.
                if (RenvoVio.BaseCom.GameClient.GetCurGameRoom().IsMatchRoom())
                {
                    if (RenvoVio.BaseCom.GameClient.GetCurMatchInfo().IsEnd)
                    {
                        ShowSettlement(list[0]);
                        Func_Settlement(list[1]);
                        SendNotification("SettlementMediatorshow");
                        SendNotification("HandCardMediatorhide");
                        SendNotification("SetBankerMediatorhide");
                    }
                    else
                        Func_GameEnd(list);
                }
                else
                    Func_GameEnd(list);
            }
            else
            {
                // No settlement messages, or more than two: the queue state decides. State 0
                // resets the view only if the table can be initialised and no sign-up wait is
                // active, state 1 does nothing, state 2 resets the view, and any other state
                // clears the table.
                int state = XDataMessage.m_GameClient.GetCurPaiduiState();
                if (state == 0)
                {
                    if (RenvoVio.BaseCom.GameClient.CanInitToBankTable() && !_gproxy.IsWaiting)
                    {
                        GameEndInitView();
                    }
                }
                else if (state == 1)
                {

                }
                else if (state == 2)
                {
                    GameEndInitView();
                }
                else
                {
                    Func_CleatTable();
                }
            }
            SendNotification("ZLSMediatorhide award");
        }

        public override void InitGame(string msg)
        {
            base.InitGame(msg);
            // When the part has ended, or the match is missing or ended, the info and next/exit
            // menu entries are hidden after the base initialisation.
            if (RenvoVio.BaseCom.GameClient.IsPartEnd() ||
                RenvoVio.BaseCom.GameClient.GetCurMatchInfo() == null ||
                RenvoVio.BaseCom.GameClient.GetCurMatchInfo().IsEnd)
            {
                SendNotification("GameMenuMediatorhide info");
                SendNotification("GameMenuMediatorhide next exit");
            }
        }

        public override void Func_NetWorkDelayNotify(string state)
        {
            base.Func_NetWorkDelayNotify(state);
            // Only the delay state "2" switches the menu to waiting with the exit-match option and
            // closes the pre-game result.
            if (state.Equals("2"))
            {
                SendNotification("GameMenuMediatorshow waiting", true);
                SendNotification("GameMenuMediatorshow exit match");
                SendNotification("closepregameresult");
            }
        }

        public override void Func_DealCards(string msg)
        {
            base.Func_DealCards(msg);
            // The first character of the deal message selects the play type; '2' brings up the
            // match info, the interesting panel and the funny menu entry.
            char playType = msg[0];
            if (playType.Equals('2'))
            {
                SendNotification("ZLSMediatorhide award");
                SendNotification("GameMenuMediatorshow match info", true);
                SendNotification("InterestingMediatorshow");
                SendNotification("GameMenuMediatorshow funny");
            }
        }

        public override void Func_ReInitPlayerInfo()
        {
            // Builds the same seat and voice mapping as Func_InitPlayerInfo, but without the try
            // block and without the player effect.
            base.Func_InitPlayerInfo();
            this._players.Add(GAPlayerSite.MySite, this._curTalbe.GetTableSiteByDSite(0).m_player);
            this._players.Add(GAPlayerSite.Left, this._curTalbe.GetTableSiteByDSite(3).m_player);
            this._players.Add(GAPlayerSite.Opposite, this._curTalbe.GetTableSiteByDSite(2).m_player);
            this._players.Add(GAPlayerSite.Right, this._curTalbe.GetTableSiteByDSite(1).m_player);

            _gproxy.Func_SetSoundNumber(GAPlayerSite.Left, this._curTalbe.GetTableSiteByDSite(3).m_player.userSex);
            _gproxy.Func_SetSoundNumber(GAPlayerSite.Opposite, this._curTalbe.GetTableSiteByDSite(2).m_player.userSex);
            _gproxy.Func_SetSoundNumber(GAPlayerSite.Right, this._curTalbe.GetTableSiteByDSite(1).m_player.userSex);
        }

        public override void Func_ZLSMatchSignUp()
        {
            base.Func_ZLSMatchSignUp();
            // Acts only in a match room and not while the settlement plays: it reloads the wheel
            // data, shows the sign-up panel and hides the waiting, info, next/exit and settlement
            // views.
            if (RenvoVio.BaseCom.GameClient.GetCurGameRoom() != null &&
                RenvoVio.BaseCom.GameClient.GetCurGameRoom().IsMatchRoom() &&
                !_gproxy.SettlementPlaying)
            {
                var zlsMed = Facade.RetrieveMediator("ZLSMediator") as GAZLSMediator;
                SendNotification("InitWheelData");
                SendNotification("WheelToSignUpMediatorShowUI");
                SendNotification("GameMenuMediatorshow waiting",
                false);
                SendNotification("GameMenuMediatorhide info");
                SendNotification("GameMenuMediatorhide next exit");
                SendNotification("SettlementMediatorhide");
            }
        }

        public override void Func_MatchWaitPeople()
        {
            base.Func_MatchWaitPeople();
            SendNotification("GameMenuMediatorshow waiting", true);
            SendNotification("GameMenuMediatorshow exit match");
        }

        public override void Func_ExitButtonEnable()
        {
            base.Func_ExitButtonEnable();
            // Adds the withdraw-from-match button on top of the base exit-button handling.
            SendNotification("GameMenuMediatorshow tuisai button");
        }

        public override void Func_SignUpInRoom()
        {
            base.Func_SignUpInRoom();
            PelleVex.GARoomProxy roomPro = Facade.RetrieveProxy("RoomProxy") as PelleVex.GARoomProxy;
            // The room proxy's sign-up value is converted to an int and sent with the sign-up
            // click; the mask and loading screen tied to RoomMediator are then released.
            int roomCount = System.Convert.ToInt32(roomPro.match_signupVar);

            RenvoVio.GameHall.XDataMessage.m_GameClient.ClickMatchSignUp(roomCount);
            PelleVex.GAUIMask.InstanceVar.Func_UnLock("RoomMediator");
            PelleVex.GAUILoading.InstanceVar.Func_Hide("RoomMediator");
            this.SendNotification("WheelToSignUpMediatorHide");
            // Card data is reset last, after the sign-up panel is hidden.
            _gproxy.Func_ResetCardData();
        }

        public override void Func_BackGameException()
        {
            // The player sits down again after a back-to-game exception unless the settlement
            // animation is playing.
            if (!_gproxy.SettlementPlaying)
            {
                XDataMessage.click_site_down();
            }
        }

        /// <summary>
        /// Empty override, so the base handling of this command does not run in this mode.
        /// </summary>
        public override void Func_DealCommandsH(string cmd)
        {
        }

        protected override IEnumerator WaitForPlay(int rightCount, int oppoCount, int leftCount)
        {
            // Forwards the three seat counts to the base coroutine unchanged.
            return base.WaitForPlay(rightCount, oppoCount, leftCount);
        }
    }
}
