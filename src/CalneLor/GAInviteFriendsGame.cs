/*
 * Runs the invite-friends mahjong table on top of the shared mahjong game flow, mostly by sending
 * named notifications that show, hide or update the ZLS, game menu, settlement and other
 * mediators. The base class calls these overrides: loading registers and loads the ZLSMediator,
 * player info maps table sites to screen seats, and the round, reconnect and game-end hooks adjust
 * the UI using the current match info. The game proxy cached in the constructor holds the sign-up
 * flags that Func_WaitPeople reads and clears, so each flag acts once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common;
using PelleVex;

namespace CalneLor
{
    public class GAInviteFriendsGame : GAMahjongGameBase
    {
        /// <summary>
        /// Fetched once in the constructor; it holds the IsMatchSignUp and NeedShowSignUp flags
        /// read in Func_WaitPeople.
        /// </summary>
        private GAGameProxy _cProxy;

        public GAInviteFriendsGame()
        {
            _cProxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
        }

        public override void Func_InitLoadList()
        {
            base.Func_InitLoadList();
            _loadList.Add("ZLSMediator");
        }

        public override void InitLoadCallBack()
        {
            base.InitLoadCallBack();
            // The callback is registered before the load notification is sent, so LoadFinish is
            // already in place when ZLSMediator reports that it has loaded.
            GAMediatorBase.Func_SetMediatorCallBack("ZLSMediator", LoadFinish);

            SendNotification("ZLSMediatorload");
        }

        public override void Func_InitPlayerInfo()
        {
            base.Func_InitPlayerInfo();

            // Screen seats are filled from table sites in order from our own: site 0 is MySite, 1
            // is Right, 2 is Opposite and 3 is Left.
            _players.Add(GAPlayerSite.MySite, _curTalbe.GetTableSiteByDSite(0).m_player);
            _players.Add(GAPlayerSite.Left, _curTalbe.GetTableSiteByDSite(3).m_player);
            _players.Add(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(2).m_player);
            _players.Add(GAPlayerSite.Right, _curTalbe.GetTableSiteByDSite(1).m_player);

            PlayPlayerEffect();
        }

        /// <summary>
        /// 显示金币/積分/排位分
        /// </summary>
        public override void UpdateScore()
        {
            SendNotification("GameMenuMediatorupdate info");
        }

        public override void Func_Start()
        {
            SendNotification("ZLSMediatorshow");
            SendNotification("GameMenuMediatorshow match info");

            SendNotification("start give cards");
        }

        public override void Func_Continue(bool flag)
        {
            // The wait runs as a coroutine on Main.instance, so the base continue step is delayed
            // instead of running at once.
            Main.instance.StartCoroutine(WaitforRank(flag));
        }

        /// <summary>
        /// Shows the rank view 1 second after the call and hides it 2 seconds later, then brings up
        /// the continue button if the match has ended; base.Func_Continue runs about 3 seconds
        /// after the call either way.
        /// </summary>
        IEnumerator WaitforRank(bool flag)
        {
            yield return new WaitForSeconds(1f);

            SendNotification("SettlementMediatorhide");
            SendNotification("ZLSMediatorshow rank", true);

            yield return new WaitForSeconds(2f);
            SendNotification("ZLSMediatorshow rank", false);

            //显示继续按钮
            if (RenvoVio.BaseCom.GameClient.GetCurMatchInfo().IsEnd)
            {
                SendNotification("DeskPlayerInfoMediatorshow");
                SendNotification("ZLSMediatorshow continue", true);

                SendNotification("GameMenuMediatorhide info");
            }

            base.Func_Continue(flag);
        }

        /// <summary>
        /// 重连设置界面
        /// </summary>
        /// <param name="cmd"></param>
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

            // A finished game restarts matching only if the player signed up; both flags are
            // cleared, so this happens once per finish.
            if (_gproxy.IsGameFinish)
            {
                if(_cProxy.IsMatchSignUp)
                {
                    _cProxy.IsMatchSignUp = false;
                    RenvoVio.GameHall.XDataMessage.m_GameClient.StartMatchPaidui();
                }

                _gproxy.IsGameFinish = false;
                SendNotification("GameMenuMediatorshow exit match");
            }

            // One-shot flag: it is cleared before the wheel sign-up view is shown, so later waits
            // skip this block.
            if (_cProxy.NeedShowSignUp)
            {
                _cProxy.NeedShowSignUp = false;

                SendNotification("InitWheelData");
                SendNotification("WheelToSignUpMediatorShowUI");
                SendNotification("GameMenuMediatorshow waiting", false);
            }
        }

        public override void InitPosition(string msg)
        {
            // The info refresh is skipped before the first game of the match, while cur_gamecount
            // is still 0.
            if(RenvoVio.BaseCom.GameClient.GetCurMatchInfo().cur_gamecount > 0) 
                SendNotification("GameMenuMediatorupdate info");
            base.InitPosition(msg);
            _gproxy.Func_InitPosition(msg);
        }

        public override void InitBanker(string cmd)
        {
            base.InitBanker(cmd);

            var bpro = Facade.RetrieveProxy("BankerProxy") as GABankerProxy;
            bpro.Func_InitBanker(cmd);
        }

        public override void InitGameEnd(List<string> list)
        {
            base.InitGameEnd(list);
            SendNotification("SettlementMediatorupdate button state", false);
        }

        public override void Func_ReConnectCallBack(int state)
        {
            // State 1 leaves the view as it is; any other state closes popups, the menu and hand
            // cards and stops desk updates.
            if (state != 1)
            {
                SendNotification("InterestingMediatorBouncePage");

                SendNotification("HelpMediatorHide");
                SendNotification("GameMenuMediatorhide");

                SendNotification("LuckBoxMediatorhidepressbox");
                SendNotification("LuckBoxMediatorupdate button", false);
                SendNotification("openluckybox", LuckyType.Update);

                SendNotification("DeskMediatorstop update position");
                SendNotification("DeskPlayerInfoMediatorstop update");
                SendNotification("HandCardMediatorhide");
            }
        }

        public override void GameEndInitView()
        {
            base.GameEndInitView();

            // Passes when there is no current match or the match has ended; the sign-up wheel is
            // then shown unless a settlement is still playing.
            if (RenvoVio.BaseCom.GameClient.GetCurMatchInfo() == null || (RenvoVio.BaseCom.GameClient.GetCurMatchInfo() != null && RenvoVio.BaseCom.GameClient.GetCurMatchInfo().IsEnd))
            {
                if (!_gproxy.SettlementPlaying)
                {
                    SendNotification("WheelToSignUpMediatorShowUI");
                }
            }
        }

        public override void Func_TakeInCallBack(int tableid, int err_code, string err_msg)
        {
            // Error code 1 sends the settlement button-state update with true and the settlement
            // show notification with false.
            if (err_code == 1)
            {
                SendNotification("SettlementMediatorupdate button state", true);
                SendNotification("SettlementMediatorshow", false);
            }

            // Error code 6 stands the player up and clears the table, unless the paidui state is
            // 1.
            if (err_code == 6)
            {
                var state = RenvoVio.GameHall.XDataMessage.m_GameClient.GetCurPaiduiState();
                if(state != 1)//第一局正常结束后直接退出
                {
                    var proxy = GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
                    proxy.IsStandUp = true;
                    Func_CleatTable();
                }
            }
        }
    }
}
