/*
 * Adapts a base mahjong game flow to a four-seat table. It adds two mediators to the load list and
 * reacts to server messages mostly by sending UI notifications. Players are keyed by screen
 * position from table seats 0 to 3, and each opponent's sex is passed to the game proxy as a sound
 * setting. Server strings are read by position: InitPosition takes the eighth comma field after
 * the first character, and Func_DealCards reads only the first character. The mediator names added
 * in Func_InitLoadList are the same names whose callbacks InitLoadCallBack registers.
 */
using System;
using System.Collections;
using UnityEngine;
using RenvoVio.GameHall;
using RenvoVio.BaseCom;
using PelleVex;
using Common;

namespace CalneLor
{
    public class YanShanFourPeopleGame : YanShanMajongGameBase
    {
        #region init
        public override void Func_InitLoadList()
        {
            base.Func_InitLoadList();
            // These names must match the ones InitLoadCallBack passes to Func_SetMediatorCallBack,
            // so each added mediator reports to LoadFinish.
            _loadList.Add("LuckBoxMediator");
            _loadList.Add("ChallengTaskMediator");
        }

        public override void InitLoadCallBack()
        {
            base.InitLoadCallBack();
            // For each mediator, the callback is set before its load notification is sent, so
            // LoadFinish is already registered when the load is requested.
            GAMediatorBase.Func_SetMediatorCallBack("LuckBoxMediator", LoadFinish);
            SendNotification("LuckBoxMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("ChallengTaskMediator", LoadFinish);
            SendNotification("ChallengTaskMediatorload");
        }
        #endregion

        #region post
        public override void Func_InitPlayerInfo()
        {
            base.Func_InitPlayerInfo();
            // Seat mapping: table seat 0 is the local player, 1 is right, 2 is opposite and 3 is
            // left.
            _players.Add(GAPlayerSite.MySite, _curTalbe.GetTableSiteByDSite(0).m_player);
            _players.Add(GAPlayerSite.Left, _curTalbe.GetTableSiteByDSite(3).m_player);
            _players.Add(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(2).m_player);
            _players.Add(GAPlayerSite.Right, _curTalbe.GetTableSiteByDSite(1).m_player);
            // A sound number is set only for the three other seats. The local player's sex is not
            // passed to the proxy here.
            _gproxy.Func_SetSoundNumber(GAPlayerSite.Left, _curTalbe.GetTableSiteByDSite(3).m_player.userSex);
            _gproxy.Func_SetSoundNumber(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(2).m_player.userSex);
            _gproxy.Func_SetSoundNumber(GAPlayerSite.Right, _curTalbe.GetTableSiteByDSite(1).m_player.userSex);
            PlayPlayerEffect();
        }

        public override void Func_WaitPeople()
        {
            base.Func_WaitPeople();
            
            // The local player is re-seated after a finished game or when the paidui state is 0.
            // The finish flag is cleared first, so a later call re-seats again only on a new
            // finish or a zero state.
            if (_gproxy.IsGameFinish || XDataMessage.m_GameClient.GetCurPaiduiState() == 0)
            {
                _gproxy.IsGameFinish = false;
                XDataMessage.click_site_down();
                GAGameProxy gameProxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
                if (gameProxy.IsWaiting)
                {
                    SendNotification("GameMenuMediatorshow back lobby");
                }
            }
        }

        public override void InitPosition(string msg)
        {
            base.InitPosition(msg);
            _gproxy.Func_InitPosition(msg);
            // The first character is dropped before splitting. The message needs at least eight
            // comma fields after it, or retStrs[7] throws.
            string[] retStrs = msg.Substring(1).Split(new char[] { ',' });
            if (RenvoVio.BaseCom.GameClient.GetLpRenWu() == null)
            {
                // Banker info is shown only when GetLpRenWu returns null.
                ShowBankerInfo(retStrs[7]);
            }
        }

        public virtual void ShowBankerInfo(string val)
        {
            // "8" and "9" suppress the waiting notice. Any other value, including an empty string,
            // sends it.
            if(val != "8" && val != "9")
            {
                SendNotification("SetBankerMediatorshow zuo la pao ti waiting");
            }
        }

        public override void InitBanker(string cmd)
        {
            base.InitBanker(cmd);
            GABankerProxy bProxy = GameFacade.Instance.RetrieveProxy("BankerProxy") as GABankerProxy;
            bProxy.Func_InitBanker(cmd);
        }

        #region p

        /// <summary>
        /// Does not call the base method; it only sends the notification that starts dealing.
        /// </summary>
        public override void IsReady()
        {
            SendNotification("start give cards");
        }

        #endregion

        #endregion

        #region receive

        public override void Func_Init()
        {
            base.Func_Init();
            SendNotification("GameMenuMediatorshow next exit");
            SendNotification("DeskMediatorset label state", 0);
        }

        public override void Func_NetWorkDelayNotify(string state)
        {
            base.Func_NetWorkDelayNotify(state);
            // Only state "2" switches the menus to waiting and back-to-lobby and closes the
            // previous result. Other states get only the base handling.
            if (state.Equals("2"))
            {
                SendNotification("GameMenuMediatorshow waiting", true);
                SendNotification("DeskPlayerInfoMediatorshow");
                SendNotification("GameMenuMediatorshow back lobby");
                SendNotification("closepregameresult");
            }
        }

        public override void InitUI()
        {
            base.InitUI();
            SendNotification("ChallengTaskMediatorshow");
            SendNotification("ChallengTaskMediatorsettaskbaranchoroffset", 0f);
            SendNotification("InterestingMediatorset render queue", 3010);
        }

        public override void Func_ReInitPlayerInfo()
        {
            // Applies the same seat and sound mapping as Func_InitPlayerInfo but skips
            // PlayPlayerEffect.
            base.Func_InitPlayerInfo();
            _players.Add(GAPlayerSite.MySite, _curTalbe.GetTableSiteByDSite(0).m_player);
            _players.Add(GAPlayerSite.Left, _curTalbe.GetTableSiteByDSite(3).m_player);
            _players.Add(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(2).m_player);
            _players.Add(GAPlayerSite.Right, _curTalbe.GetTableSiteByDSite(1).m_player);
            _gproxy.Func_SetSoundNumber(GAPlayerSite.Left, _curTalbe.GetTableSiteByDSite(3).m_player.userSex);
            _gproxy.Func_SetSoundNumber(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(2).m_player.userSex);
            _gproxy.Func_SetSoundNumber(GAPlayerSite.Right, _curTalbe.GetTableSiteByDSite(1).m_player.userSex);
        }
        #endregion


        #region op
        protected override IEnumerator WaitForPlay(int rightCount, int oppoCount, int leftCount)
        { 
            // The base coroutine runs to completion before the fee and banker alerts are
            // considered.
            yield return base.WaitForPlay(rightCount, oppoCount, leftCount);
            // Taifei is cleared after the fee alert is shown, so each set of the flag produces one
            // alert.
            if(_gproxy.Taifei)
            {
                string score = RenvoVio.BaseCom.GameClient.GetGameTaiFei().ToString();
                string str = "本局服务费  [D9D919]" + score + "[-]  快乐豆";
                SendNotification("deal auto tween alert", new GAAlertTweenInfo(str, 2, MsgType.Nomal));
                _gproxy.Taifei = false;
            }
            // The warning appears only when the local player is banker, BankerCount is positive
            // and WaitForOut is set.
            if(_gproxy.BankerPositiion == GABankerPos.Mine && _gproxy.BankerCount > 0 && _gproxy.WaitForOut)
            {
                SendNotification("deal auto tween alert", new GAAlertTweenInfo("您已连庄，无法退出游戏。", 2, MsgType.Nomal));
            }
        }

        public override void Func_DealCards(string msg)
        {
            _gproxy.Count = 99;
            SendNotification("DeskMediatorset label state", 0);
            base.Func_DealCards(msg);
            // The first character of msg is a flag. '1' shows the funny menu and then info; any
            // other character shows only info. An empty msg throws here.
            char isHaveFunny = msg[0];
            if (isHaveFunny.Equals('1'))
            {
                SendNotification("GameMenuMediatorshow funny");
                SendNotification("GameMenuMediatorshow info");
            }
            else
            {
                SendNotification("GameMenuMediatorshow info");
            }
        }

        public override void InitGame(string msg)
        {
            base.InitGame(msg);
            SendNotification("GameMenuMediatorshow info");
            // Each new game opens the lucky box and activates its popup after the base setup.
            SendNotification("openluckybox", LuckyType.Open);
            SendNotification("LuckBoxMediatorsetduihuafeipopactive", true);

        }

        protected override void DealCardF0(string msg)
        {
            // After the base F0 deal, the info menu is shown again.
            base.DealCardF0(msg);
            SendNotification("GameMenuMediatorshow info");
        }
        #endregion


    } 
}
