/*
 * Drives one mahjong match mode by overriding lifecycle hooks of the base game and turning each
 * into PureMVC notifications for the match, menu, settlement, desk and sign-up mediators. Most
 * branches depend on two things: whether the current match info reports the match as ended, and
 * the game proxy flags (SettlementPlaying, IsWaiting, IsGameFinish). Func_Start stores a start
 * time that IsReady later uses to delay table messages on the first game. Func_Continue plays the
 * rank screen in a coroutine and then either shows the end-of-match UI or continues into the next
 * game. Func_RecoveryGameAtEnd rebuilds the view after a reconnect from the number of settlement
 * messages it finds and the queue state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PelleVex;
using RenvoVio;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using PureMVC.Interfaces;
using UnityEngine;
using GameClient = RenvoVio.BaseCom.GameClient;

namespace CalneLor
{
    /// <summary>
    /// Match-mode game controller. Many overrides call the base first and then add notifications,
    /// but UpdateScore, Func_Start, Func_Continue, Func_ReConnectCallBack and the empty
    /// Func_DealCommandsH replace base behaviour without calling it.
    /// </summary>
    public class MengCunZlsGame : MengCunMahjongGameBase
    {
        /// <summary>
        /// Fetched in Func_Constructor and read only by Func_WaitPeople, for its match sign-up
        /// flag.
        /// </summary>
        protected Common.GAGameProxy _cProxy;

        /// <summary>
        /// Seconds added to _startTime in IsReady to get the moment before which table messages are
        /// held back.
        /// </summary>
        private float _effectTime = 8.4f;

        /// <summary>
        /// Realtime clock reading taken in Func_Start. Until Func_Start runs it stays 0, and
        /// IsReady's delay would be computed from that 0.
        /// </summary>
        private float _startTime;

        public override void Func_Constructor()
        {
            base.Func_Constructor();
            _cProxy = Facade.RetrieveProxy("GameProxy") as Common.GAGameProxy;
        }

        public override void RegisterMediator()
        {
            base.RegisterMediator();
            Facade.RegisterMediator(new GAZLSMediator());
        }

        public override void Func_InitLoadList()
        {
            base.Func_InitLoadList();
            _loadList.Add("ZLSMediator");
            _loadList.Add("WheelToSignUpMediator");
        }

        public override void InitLoadCallBack()
        {
            base.InitLoadCallBack();
            // While IsWaiting is true, Func_CleatTable does nothing and the idle-queue branch of
            // Func_RecoveryGameAtEnd is skipped.
            _gproxy.IsWaiting = true;
            SendNotification("InitWheelData");
            // The callback is set before the show notification, so LoadFinish is already in place
            // when the mediator finishes loading.
            GAMediatorBase.Func_SetMediatorCallBack("WheelToSignUpMediator", LoadFinish);
            SendNotification("WheelToSignUpMediatorShowUI");
        }

        public override void Func_UpDatePatchReouse()
        {
            base.Func_UpDatePatchReouse();
            SendNotification("UpdateMediatorcover");
            // Each mediator gets its LoadFinish callback just before the notification that starts
            // its load, the same order as in InitLoadCallBack.
            GAModelManager.Instance.Func_GetModelByID(1, LoadModelFinish);
            GAMediatorBase.Func_SetMediatorCallBack("DeskMediator", new MengCunDeskMediator(), LoadFinish);
            SendNotification("DeskMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("ZLSMediator", new GAZLSMediator(), LoadFinish);
            SendNotification("ZLSMediatorload");
        }

        public override void Func_InitPlayerInfo()
        {
            base.Func_InitPlayerInfo();
            // Desk sites map to screen seats: 0 is the local player, 1 right, 2 opposite, 3 left.
            _players.Add(GAPlayerSite.MySite, _curTalbe.GetTableSiteByDSite(0).m_player);
            _players.Add(GAPlayerSite.Left, _curTalbe.GetTableSiteByDSite(3).m_player);
            _players.Add(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(2).m_player);
            _players.Add(GAPlayerSite.Right, _curTalbe.GetTableSiteByDSite(1).m_player);
            // Sound numbers come from each player's userSex and are set only for the three other
            // seats, not for MySite.
            _gproxy.Func_SetSoundNumber(GAPlayerSite.Left, _curTalbe.GetTableSiteByDSite(3).m_player.userSex);
            _gproxy.Func_SetSoundNumber(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(2).m_player.userSex);
            _gproxy.Func_SetSoundNumber(GAPlayerSite.Right, _curTalbe.GetTableSiteByDSite(1).m_player.userSex);
            // The player effect plays only on first initialization; Func_ReInitPlayerInfo repeats
            // the seat mapping without it.
            PlayPlayerEffect();
        }

        public override void InitUI()
        {
            base.InitUI();
            SendNotification("PlayerCareMediatorset render quene", 2960);
        }

        /// <summary>
        /// Replaces the base score update entirely. Only the menu's info panel is refreshed.
        /// </summary>
        public override void UpdateScore()
        {
            SendNotification("GameMenuMediatorupdate info");
        }

        public override void Func_Start()
        {
            RenvoVio.GameHall.GameClient.sendPlayAction("G0");
            SendNotification("ZLSMediatorshow");
            SendNotification("GameMenuMediatorshow match info");
            SendNotification("ZLSMediatorplay effect");
            // Recorded after the match UI and its effect are triggered. IsReady measures the
            // remaining effect time from this value.
            _startTime = UnityEngine.Time.realtimeSinceStartup;
        }

        public override void Func_Continue(bool flag)
        {
            // The flag is ignored. The coroutine runs on Main.instance because this class starts
            // no coroutines itself, and it calls base.Func_Continue(true) itself when the match
            // goes on.
            Main.instance.StartCoroutine(WaitforRank());
        }

        /// <summary>
        /// Timeline: after 1 s the settlement hides and the rank shows; 2 s later the rank hides.
        /// The code then branches on whether the match has ended.
        /// </summary>
        private IEnumerator WaitforRank()
        {
            yield return new WaitForSeconds(1f);
            SendNotification("SettlementMediatorhide");
            SendNotification("ZLSMediatorshow rank", true);
            yield return new WaitForSeconds(2f);
            SendNotification("ZLSMediatorshow rank", false);
            // An ended match shows the desk info and the continue prompt and hides menu info,
            // next/exit and the sign-up wheel. Otherwise the menu returns and the base continues
            // to the next game.
            if (GameClient.GetCurMatchInfo().IsEnd)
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

        public override void Func_Restitution(string cmd)
        {
            base.Func_Restitution(cmd);
            SendNotification("ZLSMediatorshow", true);
            SendNotification("GameMenuMediatorshow match info", true);
            SendNotification("ZLSMediatorhide award");
            SendNotification("ZLSMediatorhide match info");
        }

        public override void Func_CardShape(string cmd)
        {
            base.Func_CardShape(cmd);
            SendNotification("ZLSMediatorhide match info");
        }

        public override void Func_WaitPeople()
        {
            base.Func_WaitPeople();
            // IsGameFinish is reset here, so this branch runs once per finished game. Otherwise
            // the player is sat down again.
            if (_gproxy.IsGameFinish)
            {
                if (_cProxy.IsMatchSignUp)
                {
                    // The flag is cleared before queuing starts, so a pending sign-up starts the
                    // match queue only once.
                    _cProxy.IsMatchSignUp = false;
                    XDataMessage.m_GameClient.StartMatchPaidui();
                }
                _gproxy.IsGameFinish = false;
                SendNotification("GameMenuMediatorshow waiting", true);
                SendNotification("GameMenuMediatorshow exit match");
            }
            else
            {
                XDataMessage.click_site_down();
            }
        }

        public override void InitPosition(string msg)
        {
            // Menu info is refreshed before the base positions the seats, but only after the first
            // game of the match (cur_gamecount above 0).
            if (GameClient.GetCurMatchInfo().cur_gamecount > 0) SendNotification("GameMenuMediatorupdate info");
            base.InitPosition(msg);
            _gproxy.Func_InitPosition(msg);
        }

        public override void InitBanker(string cmd)
        {
            base.InitBanker(cmd);
            GABankerProxy gABankerProxy = Facade.RetrieveProxy("BankerProxy") as GABankerProxy;
            gABankerProxy.Func_InitBanker(cmd);
        }

        public override void InitGameEnd(List<string> list)
        {
            base.InitGameEnd(list);
            // The settlement button is disabled at game end. Func_TakeInCallBack re-enables it for
            // error code 1, and for code 6 when no other match view is open.
            SendNotification("SettlementMediatorupdate button state", false);
        }

        public override void Func_ReConnectCallBack(int state)
        {
            // State 1 leaves everything as is. Any other state closes pages, hides menus and hand
            // cards, disables the luck-box and task controls, and stops desk updates.
            if (state != 1)
            {
                SendNotification("InterestingMediatorBouncePage");
                SendNotification("HelpMediatorHide");
                SendNotification("GameMenuMediatorhide");
                SendNotification("LuckBoxMediatorhidepressbox");
                SendNotification("LuckBoxMediatorsetbtnboxenable", false);
                SendNotification("LuckBoxMediatorsetbtnduihuanhuafeialpha", false);
                SendNotification("ChallengTaskMediatorsettaskbarenable", false);
                SendNotification("openluckybox", LuckyType.Update);
                SendNotification("DeskMediatorstop update position");
                SendNotification("DeskPlayerInfoMediatorstop update");
                SendNotification("HandCardMediatorhide");
            }
        }

        public override void GameEndInitView()
        {
            base.GameEndInitView();
            // True when there is no match info or the match has ended. The player is sat down only
            // if no settlement animation is playing.
            if (GameClient.GetCurMatchInfo() == null || GameClient.GetCurMatchInfo() != null && GameClient.GetCurMatchInfo().IsEnd)
            {
                if (!_gproxy.SettlementPlaying)
                {
                    XDataMessage.click_site_down();
                }
            }
        }

        public override void Func_TakeInCallBack(int tableid, int err_code, string err_msg)
        {
            // Code 1 shows the settlement with its button enabled. After that, only code 6
            // continues to the stand-up handling.
            if (err_code == 1)
            {
                SendNotification("SettlementMediatorupdate button state", true);
                SendNotification("SettlementMediatorshow", false);
            }
            if (err_code != 6)
            {
                return;
            }
            int curPaiduiState = XDataMessage.m_GameClient.GetCurPaiduiState();
            // Code 6 marks the player as standing and clears the table. The remaining steps apply
            // only when the match has ended.
            _gproxy.IsStandUp = true;
            SendNotification("GameMenuMediatorhide");
            Func_CleatTable();
            if (!GameClient.GetCurMatchInfo().IsEnd) return;
            GAZLSMediator gAZLSMediator = Facade.RetrieveMediator("ZLSMediator") as GAZLSMediator;
            GASettlementMediator gASettlementMediator = Facade.RetrieveMediator("SettlementMediator") as GASettlementMediator;
            GAWheelToSignUpMediator gAWheelToSignUpMediator = Facade.RetrieveMediator("WheelToSignUpMediator") as GAWheelToSignUpMediator;
            // The settlement is shown only if none of the match panel, the settlement view or the
            // sign-up wheel is active, so the player still has a screen to act on.
            if (!gAZLSMediator.IsActive && !gASettlementMediator.IsViewActive && !gAWheelToSignUpMediator.ViewComponent.Func_GetMatchSignUpActive())
            {
                SendNotification("SettlementMediatorupdate button state", true);
                SendNotification("SettlementMediatorshow", false);
            }
        }

        public override void Func_CleatTable()
        {
            // Clearing waits while a settlement plays or the game is waiting. GameEndInitView may
            // then sit the player down.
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
            MatchInfo curMatchInfo = GameClient.GetCurMatchInfo();
            // After the first game, the pot effect is shown and no delay is set.
            if (curMatchInfo.cur_gamecount != 0)
            {
                SendNotification("GameMenuMediatorshow pot effect");
                return;
            }
            // Example: a start time of 100 and a current time of 103 give 8.4 + 100 − 103 = 5.4 s
            // of delay, so messages wait for the start effect to finish.
            float messageDelayTime = _effectTime + _startTime - UnityEngine.Time.realtimeSinceStartup;
            TableMessageEvent.SetMessageDelayTime(messageDelayTime);
        }

        public override void Func_RecoveryGameAtEnd(ArrayList dataMessages)
        {
            // Recovery does nothing while a settlement is playing; even the final award hide is
            // skipped.
            if (_gproxy.SettlementPlaying)
            {
                return;
            }
            List<string> settlementMsg = GetSettlementMsg(dataMessages);
            // One message is applied as a settlement only if it begins with 'L', and the rest of
            // the string is passed on. For example, "Lxyz" passes "xyz".
            if (settlementMsg.Count == 1)
            {
                char c = settlementMsg[0][0];
                if (Equals(c, 'L'))
                {
                    Func_Settlement(settlementMsg[0].Substring(1));
                }
            }
            else if (settlementMsg.Count == 2)
            {
                // Two messages in a match room whose match has ended redraw the settlement
                // directly and hide hand cards and banker. In every other two-message case, the
                // normal game-end path runs.
                if (GameClient.GetCurGameRoom().IsMatchRoom())
                {
                    if (GameClient.GetCurMatchInfo().IsEnd)
                    {
                        ShowSettlement(settlementMsg[0]);
                        Func_Settlement(settlementMsg[1]);
                        SendNotification("SettlementMediatorshow");
                        SendNotification("HandCardMediatorhide");
                        SendNotification("SetBankerMediatorhide");
                    }
                    else
                    {
                        Func_GameEnd(settlementMsg);
                    }
                }
                else
                {
                    Func_GameEnd(settlementMsg);
                }
            }
            else
            {
                // With no usable settlement messages, the queue state decides: 0 initializes the
                // end view if a bank table can be used and the game isn't waiting, 1 does nothing,
                // 2 initializes the end view, and any other value clears the table.
                int curPaiduiState = XDataMessage.m_GameClient.GetCurPaiduiState();
                if (curPaiduiState != 0)
                {
                    if (curPaiduiState != 1)
                    {
                        if (curPaiduiState == 2)
                        {
                            GameEndInitView();
                        }
                        else
                        {
                            Func_CleatTable();
                        }
                    }
                }
                else if (GameClient.CanInitToBankTable() && !_gproxy.IsWaiting)
                {
                    GameEndInitView();
                }
            }
            // Reached after every branch unless the method returned early above.
            SendNotification("ZLSMediatorhide award");
        }

        public override void InitGame(string msg)
        {
            base.InitGame(msg);
            // Menu info and next/exit are hidden once part of the match is over, the match info is
            // missing, or the match has ended.
            if (GameClient.IsPartEnd() || GameClient.GetCurMatchInfo() == null || GameClient.GetCurMatchInfo().IsEnd)
            {
                SendNotification("GameMenuMediatorhide info");
                SendNotification("GameMenuMediatorhide next exit");
            }
        }

        public override void Func_NetWorkDelayNotify(string state)
        {
            base.Func_NetWorkDelayNotify(state);
            // Only state "2" shows the waiting panel with the exit-match option and closes the
            // pre-game result.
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
            // Only messages whose first character is '2' reset the match panels and show the
            // interesting page and the funny menu.
            char c = msg[0];
            if (Equals(c, '2'))
            {
                SendNotification("ZLSMediatorhide award");
                SendNotification("GameMenuMediatorshow match info", true);
                SendNotification("InterestingMediatorshow");
                SendNotification("GameMenuMediatorshow funny");
            }
        }

        public override void Func_ReInitPlayerInfo()
        {
            // Calls the base initial player setup, then repeats the seat and sound mapping of
            // Func_InitPlayerInfo without playing the player effect.
            base.Func_InitPlayerInfo();
            _players.Add(GAPlayerSite.MySite, _curTalbe.GetTableSiteByDSite(0).m_player);
            _players.Add(GAPlayerSite.Left, _curTalbe.GetTableSiteByDSite(3).m_player);
            _players.Add(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(2).m_player);
            _players.Add(GAPlayerSite.Right, _curTalbe.GetTableSiteByDSite(1).m_player);
            _gproxy.Func_SetSoundNumber(GAPlayerSite.Left, _curTalbe.GetTableSiteByDSite(3).m_player.userSex);
            _gproxy.Func_SetSoundNumber(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(2).m_player.userSex);
            _gproxy.Func_SetSoundNumber(GAPlayerSite.Right, _curTalbe.GetTableSiteByDSite(1).m_player.userSex);
        }

        public override void Func_ZLSMatchSignUp()
        {
            base.Func_ZLSMatchSignUp();
            // Runs only in a match room, when a room exists and no settlement is playing. The
            // sign-up wheel is rebuilt, and the waiting, info, next/exit and settlement panels are
            // hidden.
            if (GameClient.GetCurGameRoom() != null && GameClient.GetCurGameRoom().IsMatchRoom() && !_gproxy.SettlementPlaying)
            {
                GAZLSMediator gAZLSMediator = Facade.RetrieveMediator("ZLSMediator") as GAZLSMediator;
                SendNotification("InitWheelData");
                SendNotification("WheelToSignUpMediatorShowUI");
                SendNotification("GameMenuMediatorshow waiting", false);
                SendNotification("GameMenuMediatorhide info");
                SendNotification("GameMenuMediatorhide next exit");
                SendNotification("SettlementMediatorhide");
            }
        }

        public override void Func_MatchWaitPeople()
        {
            base.Func_MatchWaitPeople();
            // Same waiting panel and exit-match option as the finished-game branch of
            // Func_WaitPeople and the "2" state of Func_NetWorkDelayNotify.
            SendNotification("GameMenuMediatorshow waiting", true);
            SendNotification("GameMenuMediatorshow exit match");
        }

        public override void Func_ExitButtonEnable()
        {
            base.Func_ExitButtonEnable();
            SendNotification("GameMenuMediatorshow tuisai button");
        }

        public override void Func_SignUpInRoom()
        {
            base.Func_SignUpInRoom();
            GARoomProxy gARoomProxy = Facade.RetrieveProxy("RoomProxy") as GARoomProxy;
            // The room proxy stores the sign-up id, and it is converted to an int before the
            // sign-up click is sent.
            int sign_id = Convert.ToInt32(gARoomProxy.match_signupVar);
            XDataMessage.m_GameClient.ClickMatchSignUp(sign_id);
            // The mask unlock and loading hide are keyed by "RoomMediator", the key they were
            // presumably set under. Card data is reset after the wheel hides.
            GAUIMask.InstanceVar.Func_UnLock("RoomMediator");
            GAUILoading.InstanceVar.Func_Hide("RoomMediator");
            SendNotification("WheelToSignUpMediatorHide");
            _gproxy.Func_ResetCardData();
        }

        public override void Func_BackGameException()
        {
            // Returns the player to a seat only when no settlement animation is running, the same
            // guard used in GameEndInitView.
            if (!_gproxy.SettlementPlaying)
            {
                XDataMessage.click_site_down();
            }
        }

        /// <summary>
        /// Left empty, so "H" commands get no handling from this class and the base version is not
        /// run.
        /// </summary>
        public override void Func_DealCommandsH(string cmd)
        {
        }

        protected override IEnumerator WaitForPlay(int rightCount, int oppoCount, int leftCount)
        {
            // Forwards the three seat counts to the base unchanged.
            return base.WaitForPlay(rightCount, oppoCount, leftCount);
        }
    }
}
