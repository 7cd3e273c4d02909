/*
 * Adapts the shared mahjong game flow to a four-seat table. Most overrides run the base behaviour
 * first, then push the server message into the game or banker proxy and send named UI
 * notifications to mediators. Loading adds two more mediators, each given the LoadFinish callback
 * before its load notification goes out. Player setup fills _players from the table's display
 * seats and sets a sound number for each opponent from their sex, so base setup has to run before
 * these entries are added.
 */
namespace CalneLor
{
    using PelleVex;
    using Common;
    using RenvoVio.BaseCom;
    using RenvoVio.GameHall;
    using GameClient = RenvoVio.GameHall.GameClient;
    using PureMVC.Patterns;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class MengCunFourPeopleGame : MengCunMahjongGameBase
    {
        /// <summary>
        /// The base entries are added first and the two extra mediator names are appended after
        /// them.
        /// </summary>
        public override void Func_InitLoadList()
        {
            base.Func_InitLoadList();
            this._loadList.Add("LuckBoxMediator");
            this._loadList.Add("ChallengTaskMediator");
        }

        public override void InitLoadCallBack()
        {
            base.InitLoadCallBack();
            // Each mediator's callback is registered before its own load notification is sent.
            GAMediatorBase.Func_SetMediatorCallBack("LuckBoxMediator", new Action<GAMediatorBase>(this.LoadFinish));
            this.SendNotification("LuckBoxMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("ChallengTaskMediator", new Action<GAMediatorBase>(this.LoadFinish));
            this.SendNotification("ChallengTaskMediatorload");
        }

        public override void Func_InitPlayerInfo()
        {
            base.Func_InitPlayerInfo();
            // Display seat 0 is the local player, and seats 1, 2 and 3 map to right, opposite and
            // left. The sound number is set only for the three opponents.
            this._players.Add(GAPlayerSite.MySite, this._curTalbe.GetTableSiteByDSite(0).m_player);
            this._players.Add(GAPlayerSite.Left, this._curTalbe.GetTableSiteByDSite(3).m_player);
            this._players.Add(GAPlayerSite.Opposite, this._curTalbe.GetTableSiteByDSite(2).m_player);
            this._players.Add(GAPlayerSite.Right, this._curTalbe.GetTableSiteByDSite(1).m_player);
            this._gproxy.Func_SetSoundNumber(GAPlayerSite.Left, this._curTalbe.GetTableSiteByDSite(3).m_player.userSex);
            this._gproxy.Func_SetSoundNumber(GAPlayerSite.Opposite, this._curTalbe.GetTableSiteByDSite(2).m_player.userSex);
            this._gproxy.Func_SetSoundNumber(GAPlayerSite.Right, this._curTalbe.GetTableSiteByDSite(1).m_player.userSex);
            base.PlayPlayerEffect();
        }

        public override void Func_WaitPeople()
        {
            base.Func_WaitPeople();
            // The player is seated again only when the last game has finished or the pile state
            // reads 0. The finish flag is cleared before the seat request is made.
            if (this._gproxy.IsGameFinish || XDataMessage.m_GameClient.GetCurPaiduiState() == 0)
            {
                this._gproxy.IsGameFinish = false;
                XDataMessage.click_site_down();
                GAGameProxy proxy = this.Facade.RetrieveProxy("GameProxy") as GAGameProxy;
                // The lobby button is shown only while the proxy retrieved here reports that it is
                // waiting.
                if (proxy.IsWaiting)
                {
                    base.SendNotification("GameMenuMediatorshow back lobby");
                }
            }
        }

        public override void InitPosition(string msg)
        {
            base.InitPosition(msg);
            this._gproxy.Func_InitPosition(msg);
            // The leading character of msg is dropped and the rest is split on commas. The banker
            // field is at index 7, so msg needs at least eight fields or the indexing throws. That
            // field is read only when GetLpRenWu returns null.
            string[] strArray = msg.Substring(1).Split(new char[] { ',' });
            if (GameClient.GetLpRenWu() == null)
            {
                this.ShowBankerInfo(strArray[7]);
            }
        }

        /// <summary>
        /// Empty hook that subclasses can override to display the banker field from the position
        /// message.
        /// </summary>
        public virtual void ShowBankerInfo(string val)
        {
        }

        public override void InitBanker(string cmd)
        {
            base.InitBanker(cmd);
            GABankerProxy proxy = GameFacade.Instance.RetrieveProxy("BankerProxy") as GABankerProxy;
            proxy.Func_InitBanker(cmd);
        }

        public override void Func_DealCards(string msg)
        {
            // The count is set before the base deal runs, so the base sees this value. A message
            // starting with '1' also shows the funny menu, and the info menu is shown in every
            // case.
            this._gproxy.Count = 0x63;
            base.Func_DealCards(msg);
            if (msg[0].Equals('1'))
            {
                base.SendNotification("GameMenuMediatorshow funny");
            }
            base.SendNotification("GameMenuMediatorshow info");
        }

        public override void InitGame(string msg)
        {
            base.InitGame(msg);
            base.SendNotification("GameMenuMediatorshow info");
            base.SendNotification("openluckybox", LuckyType.Open);
            base.SendNotification("LuckBoxMediatorsetduihuafeipopactive", true);
        }

        /// <summary>
        /// The base method is not called. Readiness only triggers the card-dealing notification.
        /// </summary>
        public override void IsReady()
        {
            base.SendNotification("start give cards");
        }

        public override void Func_Init()
        {
            base.Func_Init();
            base.SendNotification("GameMenuMediatorshow next exit");
        }

        public override void Func_NetWorkDelayNotify(string state)
        {
            base.Func_NetWorkDelayNotify(state);
            // Only network state "2" switches the UI to waiting, shows player info and the lobby
            // button, and closes the pre-game result.
            if (state.Equals("2"))
            {
                base.SendNotification("GameMenuMediatorshow waiting", true);
                base.SendNotification("DeskPlayerInfoMediatorshow");
                base.SendNotification("GameMenuMediatorshow back lobby");
                base.SendNotification("closepregameresult");
            }
        }

        public override void InitUI()
        {
            base.InitUI();
            base.SendNotification("ChallengTaskMediatorshow");
            base.SendNotification("ChallengTaskMediatorsettaskbaranchoroffset", 0f);
            base.SendNotification("InterestingMediatorset render queue", 0xbc2);
        }

        public override void Func_ReInitPlayerInfo()
        {
            // Repeats Func_InitPlayerInfo's seat mapping and sound setup, but it does not play the
            // player effect.
            base.Func_InitPlayerInfo();
            this._players.Add(GAPlayerSite.MySite, this._curTalbe.GetTableSiteByDSite(0).m_player);
            this._players.Add(GAPlayerSite.Left, this._curTalbe.GetTableSiteByDSite(3).m_player);
            this._players.Add(GAPlayerSite.Opposite, this._curTalbe.GetTableSiteByDSite(2).m_player);
            this._players.Add(GAPlayerSite.Right, this._curTalbe.GetTableSiteByDSite(1).m_player);
            this._gproxy.Func_SetSoundNumber(GAPlayerSite.Left, this._curTalbe.GetTableSiteByDSite(3).m_player.userSex);
            this._gproxy.Func_SetSoundNumber(GAPlayerSite.Opposite, this._curTalbe.GetTableSiteByDSite(2).m_player.userSex);
            this._gproxy.Func_SetSoundNumber(GAPlayerSite.Right, this._curTalbe.GetTableSiteByDSite(1).m_player.userSex);
        }

        protected override IEnumerator WaitForPlay(int rightCount, int oppoCount, int leftCount)
        {
            // Runs only after the base wait routine has finished.
            yield return base.WaitForPlay(rightCount, oppoCount, leftCount);
            if (this._gproxy.Taifei)
            {
                string str = GameClient.GetGameTaiFei().ToString();
                string message = "本局服务费  [D9D919]" + str + "[-]  快乐豆";
                this.SendNotification("deal auto tween alert", new GAAlertTweenInfo(message, 2f, MsgType.Nomal));
                // The flag is cleared after the alert so the service-fee message appears once per
                // set.
                this._gproxy.Taifei = false;
            }
            // Warns that the player cannot leave when the local seat is banker, has a banker count
            // above zero and is waiting to leave. No flag is cleared here.
            if ((this._gproxy.BankerPositiion == GAPlayerSite.MySite) && ((this._gproxy.BankerCount > 0) && this._gproxy.WaitForOut))
            {
                this.SendNotification("deal auto tween alert", new GAAlertTweenInfo("您已连庄，无法退出游戏。", 2f, MsgType.Nomal));
            }
        }
    }
}
