/*
 * Drives a match-mode mahjong table on top of YanShanMajongGameBase. It overrides the base
 * lifecycle hooks and mostly reacts by sending named string notifications to mediators (ZLS,
 * GameMenu, Settlement, WheelToSignUp and others) and by calling GameClient and XDataMessage.
 * Func_Start records when the opening effect began, and IsReady uses that time to delay table
 * messages on the first game. Round ends go through the WaitforRank coroutine, which either closes
 * the match view or continues to the next game. The flags SettlementPlaying, IsWaiting and
 * IsGameFinish on _gproxy are shared state that gate most of the branches here, including whether
 * GameEndInitView sits the player back down.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using RenvoVio.GameHall;
using PelleVex;
using CalneLor;
using Common;

namespace CalneLor
{
    public class YanShanZlsGame : YanShanMajongGameBase
    {
        /// <summary>
        /// Fetched in Func_Constructor and null until then. Func_WaitPeople reads and clears its
        /// IsMatchSignUp flag.
        /// </summary>
        protected GAGameProxy _cProxy;
        /// <summary>
        /// Seconds the opening effect is allowed to run. It is set once in the constructor and used
        /// only by IsReady.
        /// </summary>
        float _effectTime;
        /// <summary>
        /// Realtime stamp taken at the end of Func_Start. It holds the default 0 until Func_Start
        /// has run.
        /// </summary>
        float _startTime;
        public YanShanZlsGame():base()
        {
            _effectTime = 8.4f;
        }
        public override void Func_Constructor()
        {
            base.Func_Constructor();
            // The `as` cast yields null if the registered "GameProxy" is not a GAGameProxy.
            _cProxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
        }
        public override void RegisterMediator()
        {
            base.RegisterMediator();
            Facade.RegisterMediator(new GAZLSMediator());			
        }

        public override void Func_InitLoadList()
        {
            base.Func_InitLoadList();
            // These names are the same keys used with Func_SetMediatorCallBack below, so both
            // mediators report to LoadFinish.
            _loadList.Add("WheelToSignUpMediator");
              _loadList.Add("ZLSMediator");
        }
        public override void InitLoadCallBack()
        {
            base.InitLoadCallBack();
            
            // IsWaiting is raised before the sign-up wheel is shown. While it is true,
            // Func_CleatTable does nothing and recovery state 0 skips GameEndInitView.
            _gproxy.IsWaiting = true;
            SendNotification("InitWheelData");
            // The callback is registered before the ShowUI notification, so LoadFinish is already
            // hooked when the mediator reports back.
            GAMediatorBase.Func_SetMediatorCallBack("WheelToSignUpMediator", LoadFinish);
            SendNotification("WheelToSignUpMediatorShowUI");

        }

        //加载图片资源
        public override void Func_UpDatePatchReouse()
        {
            base.Func_UpDatePatchReouse();
            // Same ordering as InitLoadCallBack: hook LoadFinish first, then trigger the ZLS load.
            GAMediatorBase.Func_SetMediatorCallBack("ZLSMediator", LoadFinish);
            SendNotification("ZLSMediatorload");
        }

        public override void Func_InitPlayerInfo()
        {
            base.Func_InitPlayerInfo();
            // Server seats map as 0 → me, 1 → right, 2 → opposite, 3 → left. Sound numbers are set
            // only for the three other players, from their userSex.
            _players.Add(GAPlayerSite.MySite, _curTalbe.GetTableSiteByDSite(0).m_player);
            _players.Add(GAPlayerSite.Left, _curTalbe.GetTableSiteByDSite(3).m_player);
            _players.Add(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(2).m_player);
            _players.Add(GAPlayerSite.Right, _curTalbe.GetTableSiteByDSite(1).m_player);
            _gproxy.Func_SetSoundNumber(GAPlayerSite.Left, _curTalbe.GetTableSiteByDSite(3).m_player.userSex);
            _gproxy.Func_SetSoundNumber(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(2).m_player.userSex);
            _gproxy.Func_SetSoundNumber(GAPlayerSite.Right, _curTalbe.GetTableSiteByDSite(1).m_player.userSex);
            PlayPlayerEffect();
        }
        public override void InitUI()
        {
            base.InitUI();
            SendNotification("PlayerCareMediatorset render quene", 2960);
        }
        /// <summary>
        /// Replaces the base behaviour without calling it, and only refreshes the menu's info
        /// display.
        /// </summary>
        public override void UpdateScore()
        {
            SendNotification("GameMenuMediatorupdate info");
        }

        public override void Func_Start()
        {
            // The play action is sent before the ZLS view and effect are shown. The start time is
            // taken last, so IsReady measures from after these notifications.
            GameClient.sendPlayAction("G0");
            SendNotification("ZLSMediatorshow");          
            SendNotification("GameMenuMediatorshow match info");
            SendNotification("ZLSMediatorplay effect");
            _startTime = Time.realtimeSinceStartup;

        }
        /// <summary>
        /// The flag is ignored. Continuation always goes through WaitforRank, which calls
        /// base.Func_Continue(true) only when the match is not over.
        /// </summary>
        public override void Func_Continue(bool flag)
        {
            Main.instance.StartCoroutine(WaitforRank());
        }
        /// <summary>
        /// Timeline: wait 1 s, hide settlement, show the rank for 2 s, then hide it. The branch on
        /// IsEnd therefore happens about 3 s after Func_Continue.
        /// </summary>
        IEnumerator WaitforRank()
        {
            yield return new WaitForSeconds(1.0f);
            SendNotification("SettlementMediatorhide");
            SendNotification("ZLSMediatorshow rank", true);
            yield return new WaitForSeconds(2.0f);
            SendNotification("ZLSMediatorshow rank", false);
            // A finished match shows player info and the continue panel and hides the menu and
            // wheel. Otherwise the menu returns and the base continues the next game.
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
            // After the base restores the table, the ZLS view and match info are reshown, and the
            // award and ZLS match-info panels are hidden.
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
            // On a finished game the sign-up flag is cleared before StartMatchPaidui, so queuing
            // is triggered once per flag. IsGameFinish is then reset and the waiting and
            // exit-match UI is shown. Otherwise the player simply sits down.
            if (_gproxy.IsGameFinish)
            {
                if (_cProxy.IsMatchSignUp)
                {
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
            // Menu info is refreshed only after the first game of the match, before the base
            // positions players.
            if (RenvoVio.BaseCom.GameClient.GetCurMatchInfo().cur_gamecount > 0)
            {
                SendNotification("GameMenuMediatorupdate info");
            }
            base.InitPosition(msg);
            _gproxy.Func_InitPosition(msg);
        }
        public override void InitBanker(string cmd)
        {
            base.InitBanker(cmd);
            GABankerProxy proxy = Facade.RetrieveProxy("BankerProxy") as GABankerProxy;
            // The banker command goes to the banker proxy after the base has handled it.
            proxy.Func_InitBanker(cmd);
        }
        public override void InitGameEnd(List<string> list)
        {
            base.InitGameEnd(list);
            SendNotification("SettlementMediatorupdate button state", false);
        }
        public override void Func_ReConnectCallBack(int state)
        {
            // State 1 leaves the UI alone. Any other state hides or disables the listed panels and
            // stops desk and player-info updates.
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
            // True when there is no match info or the match has ended. The player is then sat down
            // unless a settlement animation is still playing.
            if (GameClient.GetCurMatchInfo() == null || (GameClient.GetCurMatchInfo()!=null&& GameClient.GetCurMatchInfo().IsEnd))
            {
                if (!_gproxy.SettlementPlaying)
                {
                    XDataMessage.click_site_down();
                }
            }
           
        }

        public override void Func_TakeInCallBack(int tableid, int err_code, string err_msg)
        {
            // Only error codes 1 and 6 are handled; any other code does nothing. Code 1 re-enables
            // the settlement buttons and shows settlement.
            if (err_code == 1)
            {
                SendNotification("SettlementMediatorupdate button state", true);
                SendNotification("SettlementMediatorshow", false);
            }
            // Code 6 marks the player as stood up and clears the table. If the match has ended and
            // none of the ZLS, settlement or wheel sign-up views is active, settlement is shown so
            // the screen is not left empty.
            if (err_code == 6)
            {
                int paidui= XDataMessage.m_GameClient.GetCurPaiduiState();
                _gproxy.IsStandUp = true;
                SendNotification("GameMenuMediatorhide");
                Func_CleatTable();
                if (GameClient.GetCurMatchInfo().IsEnd)
                {
                    var zlsMediator = Facade.RetrieveMediator("ZLSMediator") as GAZLSMediator;
                    var settlementMediator = Facade.RetrieveMediator("SettlementMediator") as GASettlementMediator;
                    var wheelTosignMediator= Facade.RetrieveMediator("WheelToSignUpMediator") as GAWheelToSignUpMediator;
                    if (!zlsMediator.IsActive&&!settlementMediator.IsViewActive&& !wheelTosignMediator.ViewComponent.Func_GetMatchSignUpActive())
                    {
                        SendNotification("SettlementMediatorupdate button state", true);
                        SendNotification("SettlementMediatorshow", false);
                    }
                }
            }
        }

        public override void Func_CleatTable()
        {
            // Nothing is cleared while settlement plays or a wait is in progress. Otherwise card
            // data, pot and sound are reset and GameEndInitView runs, which may sit the player
            // down again.
            if (!_gproxy.SettlementPlaying&&!_gproxy.IsWaiting)
            {
                _gproxy.Func_ResetCardData();
                SendNotification("GameMenuMediatorhide pot");
                MahjongSoundPlay.Instance.StopBackgroundSound();
                SendNotification("DeskPlayerInfoMediatorshow");
                SendNotification("GameMenuMediatorshow waiting",false);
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
          RenvoVio.BaseCom.MatchInfo matchinfo= GameClient.GetCurMatchInfo();
            // After the first game the pot effect is shown at once. On the first game, table
            // messages are delayed until the opening effect ends. For example, Func_Start at 100.0
            // s and IsReady at 103.0 s give 8.4 + 100 − 103 = 5.4 s.
            if (matchinfo.cur_gamecount!=0)
            {
                SendNotification("GameMenuMediatorshow pot effect");
            }
            else
            {
                float interval = _effectTime + _startTime - Time.realtimeSinceStartup;
                // The interval is passed as computed. If IsReady arrives more than 8.4 s after
                // Func_Start, it is negative.
                TableMessageEvent.SetMessageDelayTime(interval);
            }
          
        }
        public override void Func_RecoveryGameAtEnd(ArrayList dataMessages)
        {
            // Recovery is skipped entirely while a settlement animation is playing, so the final
            // award-hide below is skipped too.
            if (_gproxy.SettlementPlaying)
            {
                return;
            }

            List<string> settlementMsg = GetSettlementMsg(dataMessages);
            // With one message, only an 'L' prefix is acted on: the prefix is stripped and the
            // rest goes to Func_Settlement. Other prefixes are ignored.
            if (settlementMsg.Count == 1)
            {
                char pre = settlementMsg[0][0];
                if (pre.Equals('L'))
                {
                    Func_Settlement(settlementMsg[0].Substring(1));
                }

            }
            else if (settlementMsg.Count == 2)
            {
                // With two messages in an ended match, the first is shown and the second is
                // settled, and hand and banker views are hidden. Otherwise both go to
                // Func_GameEnd.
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
                int pstate = XDataMessage.m_GameClient.GetCurPaiduiState();
                // With zero or more than two messages, the current paidui state decides. 0
                // re-inits only if the client can return to a table and no wait is active, 1 does
                // nothing, 2 re-inits, and any other value clears the table.
                switch (pstate)
                {
                    case 0:
                        if (GameClient.CanInitToBankTable() && !_gproxy.IsWaiting)
                        {
                            GameEndInitView();
                        }
                        break;
                    case 1:
                        break;
                    case 2:
                        GameEndInitView();
                        break;
                    default:
                        Func_CleatTable();
                        break;
                }
            }

            SendNotification("ZLSMediatorhide award");                       
        }

        public override void InitGame(string msg)
        {
            base.InitGame(msg);
            // Info and next-exit menus are hidden when the part has ended, there is no match info,
            // or the match has ended.
            if (GameClient.IsPartEnd()|| GameClient.GetCurMatchInfo() == null || GameClient.GetCurMatchInfo().IsEnd)
            {
                SendNotification("GameMenuMediatorhide info");
                SendNotification("GameMenuMediatorhide next exit");

            }
        }
        public override void Func_NetWorkDelayNotify(string state)
        {
            base.Func_NetWorkDelayNotify(state);
            // Only state "2" shows the waiting and exit-match UI and closes the pre-game result.
            // Other states get only the base handling.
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
            // Only the first character of the message is checked. The match UI updates run when it
            // is '2'.
            var pos = msg[0];
            if (pos.Equals('2'))
            {
                SendNotification("ZLSMediatorhide award");
                SendNotification("GameMenuMediatorshow match info", true);
                SendNotification("InterestingMediatorshow");
                SendNotification("GameMenuMediatorshow funny");
                  
            }
        }
        /// <summary>
        /// Repeats the seat and sound mapping of Func_InitPlayerInfo but does not play the player
        /// effect.
        /// </summary>
        public override void Func_ReInitPlayerInfo()
        {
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
            // Acts only in a match room while no settlement is playing. It resets the desk label,
            // reloads the wheel data, shows sign-up, and hides the menus and settlement.
            if (GameClient.GetCurGameRoom() != null)
            {
                if (GameClient.GetCurGameRoom().IsMatchRoom()&&!_gproxy.SettlementPlaying)
                {
                    GAZLSMediator zls = Facade.RetrieveMediator("ZLSMediator") as GAZLSMediator;
                    SendNotification("DeskMediatorset label state", 0);                    
                    SendNotification("InitWheelData");
                    SendNotification("WheelToSignUpMediatorShowUI");
                    SendNotification("GameMenuMediatorshow waiting", false);
                        SendNotification("GameMenuMediatorhide info");
                        SendNotification("GameMenuMediatorhide next exit");
                        SendNotification("SettlementMediatorhide");
                }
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
            SendNotification("GameMenuMediatorshow tuisai button");
        }
        public override void Func_SignUpInRoom()
        {
            base.Func_SignUpInRoom();
            GARoomProxy roomProxy = Facade.RetrieveProxy("RoomProxy") as GARoomProxy;
            // The room's sign-up value is converted to an int and sent with the sign-up click. The
            // mask and loading screen keyed to "RoomMediator" are then released.
            int signUp = Convert.ToInt32(roomProxy.match_signupVar);
            XDataMessage.m_GameClient.ClickMatchSignUp(signUp);
            GAUIMask.InstanceVar.Func_UnLock("RoomMediator");
            GAUILoading.InstanceVar.Func_Hide("RoomMediator");
            SendNotification("WheelToSignUpMediatorHide");
            // Card data is reset last, after the sign-up UI has been hidden.
            _gproxy.Func_ResetCardData();
        }

        public override void Func_BackGameException()
        {
            // Same rule as GameEndInitView: the player is not sat down while settlement is still
            // playing.
            if (!_gproxy.SettlementPlaying)
            {
                XDataMessage.click_site_down();
            }
        }
        /// <summary>
        /// Left empty, so the base handling for this hook does not run for this game.
        /// </summary>
        public override void Func_DealCommandsH(string cmd)
        {            
        }

        protected override IEnumerator WaitForPlay(int rightCount, int oppoCount, int leftCount)
        {
            // Forwards the three counts to the base coroutine unchanged.
            return base.WaitForPlay(rightCount, oppoCount, leftCount);
        }

        public override void Func_ShowEmptyDesk()
        {
            base.Func_ShowEmptyDesk();
            // After the base shows the empty desk, the liang info is hidden and the desk label is
            // reset to state 0, matching Func_ZLSMatchSignUp.
            SendNotification("DeskPlayerInfoMediatorhide liang info");
            SendNotification("DeskMediatorset label state", 0);
        }
    }
}
