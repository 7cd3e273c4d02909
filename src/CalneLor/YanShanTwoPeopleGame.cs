/*
 * Drives the client side of a two-player YanShan mahjong table: it turns server command strings
 * into state on the game, banker and YanShan proxies, and sends notifications that the UI
 * mediators handle. The server numbers the opponent as seat 1, while this client keeps the
 * opponent in the Opposite slot. So most handlers rewrite a leading '1' to '2', or map "1" to 2,
 * before calling the shared base logic. Reconnect (InitGame), hand shape (Func_CardShape) and
 * settlement (Func_Settlement, InitGameEnd) parse fixed semicolon-separated field positions.
 * HuAction then replays the hand stored by Func_CardShape, using losesite and _lastID set by the
 * earlier handlers.
 */
using System.Collections.Generic;
using System.Text;
using System;
using Common;
using System.Collections;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;
using RenvoVio.BaseCom;
using UnityEngine;
using PelleVex;

namespace CalneLor
{
    /// <summary>
    /// Two-seat specialisation of the YanShan game base; only the MySite and Opposite seats are
    /// filled, and Right/Left only appear as "0" placeholders in per-site tables.
    /// </summary>
    public class YanShanTwoPeopleGame : YanShanMajongGameBase
    {
        public YanShanTwoPeopleGame() : base()
        {
            Debug.Log("YanShanTwoPeopleGame~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
        }

        /// <summary>
        /// Extends the base load list with the lucky box and challenge task mediators so they are
        /// loaded along with the shared ones.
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
            // Each finish callback is registered before its load notification is sent, so
            // LoadFinish is already in place when that mediator reports back.
            GAMediatorBase.Func_SetMediatorCallBack("LuckBoxMediator", LoadFinish);
            SendNotification("LuckBoxMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("ChallengTaskMediator", LoadFinish);
            SendNotification("ChallengTaskMediatorload");
        }

        public override void Func_InitPlayerInfo()
        {
            base.Func_InitPlayerInfo();
            // Table seat 0 is the local player and seat 1 the opponent; these two are the only
            // entries added to the player map.
            this._players.Add(GAPlayerSite.MySite, this._curTalbe.GetTableSiteByDSite(0).m_player);
            this._players.Add(GAPlayerSite.Opposite, this._curTalbe.GetTableSiteByDSite(1).m_player);
            // Stores the opponent's sound number from their sex; Func_InterestingPlay later reads
            // it back through Func_GetSoundNumber to build the sound id.
            this._gproxy.Func_SetSoundNumber(GAPlayerSite.Opposite, this._curTalbe.GetTableSiteByDSite(1).m_player.userSex);
            this.PlayPlayerEffect();
        }

        public override void Func_WaitPeople()
        {
            base.Func_WaitPeople();
            // Re-seats the player when the previous game is marked finished or the pile state
            // reads zero; the finished flag is cleared first so later calls do not repeat the
            // sit-down.
            if (this._gproxy.IsGameFinish || XDataMessage.m_GameClient.GetCurPaiduiState() == 0)
            {
                this._gproxy.IsGameFinish = false;
			    XDataMessage.click_site_down();
                GAGameProxy _gaProxy = this.Facade.RetrieveProxy("GameProxy") as GAGameProxy;
                // The lobby-return button is only offered while the game proxy is still waiting
                // for an opponent.
                if (_gaProxy.IsWaiting)
                {
                    SendNotification("GameMenuMediatorshow back lobby");
                }
            }
        }

        /// <summary>
        /// 方位信息
        /// </summary>
        /// <param name="msg"></param>
        public override void InitPosition(string msg)
        {
            base.InitPosition(msg);
            this._gproxy.Func_InitPositionTwo(msg);
            // The leading command character is dropped and the rest split on commas; field 5 is
            // the banker value, so the message needs at least six fields when GetLpRenWu returns
            // null.
            string[] cmds = msg.Substring(1).Split(',');
            if (GameClient.GetLpRenWu() == null)
            {
                ShowBankerInfo(cmds[5]);
            }
        }

        /// <summary>
        /// 显示庄家筛子信息
        /// </summary>
        /// <param name="val"></param>
        public virtual void ShowBankerInfo(string val)
        {
            // The banker waiting panel is shown for every value except "8" and "9".
            if (val != "8" && val != "9")
            {
                SendNotification("SetBankerMediatorshow zuo la pao ti waiting");
            }
        }

        /// <summary>
        /// 庄家消息
        /// </summary>
        /// <param name="cmd"></param>
        public override void InitBanker(string cmd)
        {
            base.InitBanker(cmd);
            GABankerProxy bankerProxy = GameFacade.Instance.RetrieveProxy("BankerProxy") as GABankerProxy;
            // Two-player banker parsing is delegated to the banker proxy after the base handler
            // has run.
            bankerProxy.Func_InitBankerTwo(cmd);
        }

        /// <summary>
        /// 显示桌面
        /// </summary>
        public override void ShowDesk()
        {
            base.ShowDesk();
            SendNotification("DeskPlayerInfoMediatorshow two people");
        }

        public override void Func_Init()
        {
            base.Func_Init();
            SendNotification("GameMenuMediatorshow next exit");
        }


        public override void IsReady()
        {
            // Only starts dealing; the base IsReady is not called here.
            SendNotification("start give cards");	
        }

        /// <summary>
        /// Plays the voice clip for an interesting-play message and forwards the message to the
        /// desk info mediator.
        /// </summary>
        public override void Func_InterestingPlay(string msg)
        {
			string sCmd = msg.Substring(1);
			// A seat digit of '1' becomes '2' so it matches the Opposite site used for the player
			// lookup and the tip notification.
			if (msg[0] == '1')
			{
				msg = '2' + sCmd;
			}
            int msgVal = msg[0] - '0';

			int length = sCmd.Length;
            // sCmd must hold at least three characters, because both its first three and its last
            // three are taken.
            string cmdPart1 = sCmd.Substring(0,3);	//front 3 digits very important
			
            GAPlayerSite realMediaSitePos = (GAPlayerSite)msgVal;
			//当前玩家性别
            var playerSex = this._gproxy.Players[realMediaSitePos].userSex == 1 ? "0" : "1";
            //音效值
            string field2 = this._gproxy.Func_GetSoundNumber(realMediaSitePos).ToString();

            // The sound id is sCmd's first three characters, then the seat's sound number, then
            // sCmd's last three, parsed as uint; for example sCmd "1230456" with sound number 1
            // gives "123" + "1" + "456" = 1231456.
            string cmdPart3 = sCmd.Substring(length - 3);	
			
			string allSounds = cmdPart1 + field2 + cmdPart3;
			
			GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(allSounds), false);
            SendNotification("DeskPlayerInfoMediatorshow tip", msg);

        }

        public override void Func_NetWorkDelayNotify(string state)
        {
            base.Func_NetWorkDelayNotify(state);

            // State "2" switches the menu to its waiting/back-to-lobby layout and closes any
            // leftover previous-round result.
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
            SendNotification("PlayerCareMediatorset render quene", 2945);
        }

        /// <summary>
        /// Rebuilds the two-seat player map like Func_InitPlayerInfo but calls
        /// base.Func_InitPlayerInfo and skips the player entry effect.
        /// </summary>
        public override void Func_ReInitPlayerInfo()
        {
            base.Func_InitPlayerInfo();
            this._players.Add(GAPlayerSite.MySite, this._curTalbe.GetTableSiteByDSite(0).m_player);
            this._players.Add(GAPlayerSite.Opposite, this._curTalbe.GetTableSiteByDSite(1).m_player);
            this._gproxy.Func_SetSoundNumber(GAPlayerSite.Opposite, this._curTalbe.GetTableSiteByDSite(1).m_player.userSex);
        }

        protected override IEnumerator WaitForPlay(int rightCount, int oppoCount, int leftCount)
        {
            // The auto messages are only shown once the base waiting coroutine has finished.
            yield return base.WaitForPlay(rightCount, oppoCount, leftCount);
            this.ShowDealAutoMessage();
        }

        protected virtual void ShowDealAutoMessage()
        {
            // The service-fee alert is shown once per hand: Taifei is cleared right after the
            // alert is sent.
            if (this._gproxy.Taifei)
            {
                int fei= GameClient.GetGameTaiFei();
                string talkFeiStr = fei.ToString();
                var info = new GAAlertTweenInfo("本局服务费  [D9D919]" + talkFeiStr + "[-]  快乐豆",
                    2f, MsgType.Nomal);
                SendNotification("deal auto tween alert", info);
                this._gproxy.Taifei = false;
            }

            // Warns that leaving is blocked only when the local player is banker, has at least one
            // consecutive banker round, and has asked to leave (WaitForOut).
            if (this._gproxy.BankerPositiion == GAPlayerSite.MySite && this._gproxy.BankerCount > 0 && this._gproxy.WaitForOut)
            {
                var info = new GAAlertTweenInfo("您已连庄，无法退出游戏。", 2f, MsgType.Nomal);
                SendNotification("deal auto tween alert", info);
            }
        }

        public override void Func_UsedProps(int siteFrom, int siteTo, int type, int count)
        {
            // The effect layer is positioned from the desk mediator's friend-card positions before
            // the prop effect is played.
            GADeskPlayerInfoMediator eitor = Facade.RetrieveMediator("DeskPlayerInfoMediator") as GADeskPlayerInfoMediator;
            var list = eitor.ViewComponent.FriendCardsPosition;
            SendNotification("PlayerCareMediatorset effect position", list);
            // Server seat 1 is remapped to 2 for both ends of the prop effect; seats 0 and others
            // pass through unchanged.
            int toValue = siteTo == 1 ? 2 : siteTo;
            int fromValue = siteFrom == 1 ? 2 : siteFrom;
            var vo = new GAPropVo(fromValue, toValue, type, count, true);
            SendNotification("PlayerCareMediatorshow prop effect", vo);
        }

        public override void Func_DealCards(string msg)
        {
            // The remaining-card counter is set to the two-player deck size and the label switched
            // to "remaining cards" ahead of the base dealing step.
            this._gproxy.Count = Constant.MAX_TWO_MJ_COUNT;
            SendNotification("DeskMediatorset label state", (int)DeskLeftLabelState.Sheng_Pai);
            base.Func_DealCards(msg);
            var funthing = msg[0];
            // A leading '1' in the deal message also opens the "funny" menu entry.
            if (funthing.Equals('1'))
            {
                SendNotification("GameMenuMediatorshow funny");
            }
            SendNotification("GameMenuMediatorshow info");
        }

        protected override void DealCardF1(string msg)
        {
            // Expects at least seven semicolon-separated fields after the leading character:
            // fields 0–3 feed the banker, field 5 is the local hand, and field 6 is the last deal
            // position.
            string[] cards = msg.Substring(1).Split(';');
            string sendCard = string.Empty;
            // Joins the first four fields with commas and prefixes "1", so "a;b;c;d;..." becomes
            // "1a,b,c,d", the shape InitBanker hands to Func_InitBankerTwo.
            for (int i = 0; i < 4; i++)
            {
                sendCard += cards[i];
                if (i < 3)
                {
                    sendCard += ",";
                }
            }
            sendCard = "1" + sendCard;
            // IsReady starts the deal and the old settlement panel is hidden before the banker and
            // hand data are applied.
            IsReady();
            SendNotification("SettlementMediatorhide");
            this.InitBanker(sendCard);
            this._gproxy.PlayerModels[GAPlayerSite.MySite].RandomHandCards = _ysproxy.Get_cards_array(cards[5]);
            int field1 = 0;
            int field2 = Convert.ToInt32(cards[6]);//上次发牌位置
            int field3 = 0;
            this.GetF1CardEffect(field1, field2, field3);
        }

        protected override void DealCardF2(string msg)
        {
            // Fields from index 2 onward are per-seat entries; only entries containing a comma are
            // split into a hu part and a played part, stored at index i - 2, so there can be at
            // most SeatCount such fields.
            string[] cards = msg.Substring(1).Split(';');
            string[] huPai = new string[_gameproxy.SeatCount];
            string[] clPai = new string[_gameproxy.SeatCount];
            string sendCard = string.Empty;
            //int i = 2牌指针
            for (int i = 2; i < cards.Length; ++i)
            {
                if (cards[i].Contains(","))
                {
                    string[] tCards = cards[i].Split(',');
                    huPai[i - 2] = tCards[0]; //胡牌
                    clPai[i - 2] = tCards[1]; //出牌
                }
            }
            // Slot 0 belongs to the local player and slot 1 to the opponent; a seat whose entry
            // had no comma leaves a null here.
            this._gproxy.PlayerModels[GAPlayerSite.MySite].HandKouCards = _ysproxy.Get_cards_array(huPai[0]);
            this._gproxy.PlayerModels[GAPlayerSite.Opposite].HandKouCards = _ysproxy.Get_cards_array(huPai[1]);
            string pais = _ysproxy.GetSendCardString(clPai[0]);
            // Rebuilds a six-field deal string for SendCard: the two leading fields, the local
            // played cards converted by GetSendCardString, "0", the opponent's raw played cards,
            // and "0".
            sendCard = cards[0] + ";" + cards[1] + ";" + pais + ";" + "0" + ";" + clPai[1] +";"+"0";
            SendCard(sendCard);
            SendNotification("DeskPlayerInfoMediatorshow liang info");
        }

        /// <summary>
        /// Rewrites a leading seat '1' to '2' (e.g. "1xyz" becomes "2xyz") so the base command
        /// handler sees the Opposite site; other messages pass unchanged.
        /// </summary>
        public override void Func_DealCommandsU(string cmd)
        {
            string msg = cmd;
            if (msg[0] - '0' == 1)
            {
				msg = cmd.Substring(1);
				msg = '2' + msg;
			}
            base.Func_DealCommandsU(msg);
        }

        /// <summary>
        /// Same '1' to '2' seat rewrite as Func_DealCommandsU, applied before the base card-event
        /// handler.
        /// </summary>
        public override void Func_CardEvent(string cmd)
        {
            string msg = cmd;
            if (msg[0] - '0' == 1)
            {
				msg = cmd.Substring(1);
				msg = '2' + msg;
			}
            base.Func_CardEvent(msg);
        }

        /// <summary>
        /// Same seat rewrite before the base play-card handler.
        /// </summary>
        public override void Func_PlayCard(string cmd)
        {
            string msg = cmd;
            if (msg[0] - '0' == 1)
            {
				msg = cmd.Substring(1);
				msg = '2' + msg;
			}
            base.Func_PlayCard(msg);
        }

        /// <summary>
        /// Same seat rewrite before the base update-cards handler.
        /// </summary>
        public override void Func_UpdateCards(string cmd)
        {
            string msg = cmd;
            if (msg[0] - '0' == 1)
            {
				msg = cmd.Substring(1);
				msg = '2' + msg;
			}
            base.Func_UpdateCards(msg);
        }

        /// <summary>
        /// Restores a game in progress after reconnecting, from one semicolon-separated snapshot
        /// whose fields are read by fixed index up to 16.
        /// </summary>
        public override void InitGame(string cmdMsg)
        {
            string msg = cmdMsg.Substring(1);
            _ysproxy.IsKouPaiSection = false;
            // The first character after the dropped prefix is a state digit: below 3 starts the
            // recovery unlock right away, and 3 means the kou-card selection phase.
            if (msg[0] - '0' < 3)//小于3代表处于游戏中正常恢复
            {
                Main.instance.StartCoroutine(UnLockRecoverGame());
            }
            // _initCardCount counts pending card restitutions; each one increments it, and when it
            // is still zero at the end the recovery is unlocked directly.
            _initCardCount = 0;//标记初始化卡牌成功
            string[] cmds = msg.Split(';');
            //当只有一个玩家时，进行弃牌和抠牌分析
            bool isSelectStatus = msg[0] == '3' ? true : false;
            SendNotification("HandCardMediatorshow di effect", false);
            //强制隐藏oldsitePlayer抠牌不能出，root游戏中途退出回来操作抠牌默认界面管理
            SendNotification("HandCardMediatorhidekoucardtips");
            //强制隐藏抠牌等待结束倒计时烦人弹框
            SendNotification("HandCardMediatorshowwaitotherkoucardtips", false);

            SendNotification("HandCardMediatorhideseltcardxuarrow");
            SendNotification("HandCardMediatorsetmyseltxutips", false);

            #region 位置信息 + unity代表:site,userid,nickname,snum,money,score,sex
            // Builds "0" followed by fields 2–8, each with a trailing comma, the position format
            // Func_InitPositionTwo expects.
            StringBuilder cmdMes = new StringBuilder();
            cmdMes.Append("0");
            for (int q = 2; q < 9; q++)
            {
                cmdMes.Append(cmds[q]);
                cmdMes.Append(",");
            }
            this._gproxy.Func_InitPositionTwo(cmdMes.ToString());
            #endregion
            #region 庄家
            // Banker string is "1" + field 7 + "," + field 8 + ","; field 6 holds the two seats'
            // select states separated by a comma, local first.
            StringBuilder isBanker = new StringBuilder();
            isBanker.Append("1");
            isBanker.Append(cmds[7] + ",");
            isBanker.Append(cmds[8] + ",");
            GABankerProxy _bankerProxy = this.Facade.RetrieveProxy("BankerProxy") as GABankerProxy;
            _bankerProxy.Func_InitBankerTwo(isBanker.ToString());
            _bankerProxy.SelectState.Clear();
            string[] started = cmds[6].Split(',');
            _bankerProxy.Func_AddSelectState(GAPlayerSite.MySite, started[0]);
            _bankerProxy.Func_AddSelectState(GAPlayerSite.Opposite, started[1]);
            #endregion
            #region 胡部分与剩牌
            // clength collects the hu data for InitCardDate: fields 11 and 12 now, the two
            // players' hand fields later in the panel branch.
            StringBuilder clength = new StringBuilder();
            clength.Append(cmds[11] + ";");
            clength.Append(cmds[12] + ";");
            int countOfLack = Convert.ToInt32(cmds[13]);//剩余牌数
            int shangzhangPai = Convert.ToInt32(cmds[14]);//上一位置
            this._lastCardPosition = shangzhangPai;
            // Last-card position 0 means the local player and 1–3 the opponent; any value outside
            // 0–3 leaves _lastSite unchanged.
            if (shangzhangPai >= 0 && shangzhangPai <= 3)
            {
                _lastSite = shangzhangPai == 0 ? GAPlayerSite.MySite : GAPlayerSite.Opposite;//对方
            }
            #endregion

            GAPlayerSite bPosition = _gproxy.BankerPositiion;
            #region 放炮(流局)
            // When fields 11 and 12 are both "0" no hand or kou data is restored, and only the
            // shared notifications below run.
            if (cmds[11].Equals("0") && cmds[12].Equals("0")) //放炮
            {
			}
            #endregion
            #region 抠牌面版数据大于胡面板
            else if (isSelectStatus)
            {
                InitSendIndex();
                SendNotification("DeskMediatorset label state", (int)DeskLeftLabelState.Sheng_Pai);
                SendNotification("DeskMediatorupdate num");

                string[] myselfInfo = cmds[15].Split('_');
                // Field 15 is split on '_'; its first part is the local comma-separated card list,
                // treated as empty when blank or "0".
                string[] curKouCards = myselfInfo[0] == string.Empty || myselfInfo[0] == "0" ? new string[0] : myselfInfo[0].Split(',');//剩牌
                string downCards = cmds[9];
                this._gproxy.PlayerModels[GAPlayerSite.MySite].KouCards.Clear();
                this._gproxy.Func_GetKouCards(GAPlayerSite.MySite, cmds[9]);//剩下的牌面
                // Down cards are encoded in two characters each, so the total is list length plus
                // half the string length; for example 5 listed cards and "0102030405" give 5 + 5 =
                // 10.
                int cardCount1 = curKouCards.Length + (downCards.Length / 2);
                SendNotification("HandCardMediatorupdatedowncards");
                // Under 13 cards the player can still kou; the kou tips appear only once at least
                // four down cards are on the table.
                if (cardCount1 < 13)//小于13可以抠牌
                {
                    _ysproxy.IsKouPaiSection = true;
                    if ((downCards.Length / 2) >= 4)
                    {
                        SendNotification("HandCardMediatorshowkoucardtips");
                    }
                }
                else//不少于13张随机牌
                {
                    _ysproxy.IsKouPaiSection = false;
                    // With 13 or more cards the hand is fixed: it is shown shuffled, the action
                    // button and kou tips hidden, and the wait-for-opponent tip shown.
                    this._gproxy.PlayerModels[GAPlayerSite.MySite].RandomHandCards = RandomCard(curKouCards);//随机剩牌
                    this._gproxy.PlayerModels[GAPlayerSite.MySite].HandCards = curKouCards;//剩牌
                    TableMessageEvent.SetMessageDelayTime(1f);
                    SendNotification("HandCardMediatorshow");
                    SendNotification("HandCardMediatorshowwaitotherkoucardtips", true);
                    SendNotification("HandCardMediatorhide button");
                    SendNotification("HandCardMediatorhidekoucardtips");
                }

                string[] rightInfo = cmds[16].Split('_');
                int rightKouCount = Convert.ToInt32(rightInfo[0]);
                this._gproxy.PlayerModels[GAPlayerSite.Opposite].KouCards.Clear();
                this._gproxy.Func_GetKouCards(GAPlayerSite.Opposite, (cmds[10]));
                int rightDownCount = (cmds[10]).Length / 2;
                // The opponent's total is the kou count from field 16 plus field 10 at two
                // characters per card; under 13 plays the kou effect, otherwise the discard
                // effect.
                int cardCount2 = rightKouCount + rightDownCount;
                _ysproxy.PlayerModels[GAPlayerSite.Opposite].Func_UpdateOtherPlayerKouCard();
                // 抠牌大于13显示不能抠牌
                if (cardCount2 < 13)
                {
                    _ysproxy.PlayerModels[GAPlayerSite.Opposite].Func_SinglePlayerEffectCard(4, rightDownCount);// 抠牌
                }
                else
                {
                    _ysproxy.PlayerModels[GAPlayerSite.Opposite].Func_EffectCard(GAPlayerSite.Opposite, rightKouCount); //	弃牌
                }
            }
            #endregion
            #region 面板
            else
            {
                // Normal play: the remaining-card counter is restored from field 13 and the label
                // switched to the managed-play state.
                this._gproxy.Count = countOfLack;
                SendNotification("DeskMediatorset label state", (int)DeskLeftLabelState.Tuo_Guan);
                SendNotification("DeskMediatorupdate num");
                // Field 15 parts: [0] hand cards, [1] down-card groups separated by '-' each
                // "type,a,b", [2] cards to restitute; "0" marks an empty part.
                string[] myselfInfo = cmds[15].Split('_');
                clength.Append(myselfInfo[0] + ";");
                this._gproxy.PlayerModels[GAPlayerSite.MySite].DownCards.Clear();
                this._gproxy.Func_GetKouCards(GAPlayerSite.MySite, cmds[9]);

                #region 看牌
                //进行看牌操作
                if (!myselfInfo[1].Equals("0"))
                {
                    string[] tempDown = myselfInfo[1].Split('-');
                    for (int i = 0; i < tempDown.Length; i++)
                    {
                        string[] tarr = tempDown[i].Split(',');
                        _gproxy.Func_ShowDownCardInfo(GAPlayerSite.MySite, _gproxy.Func_ConvertType(tarr[0]), tarr[1], tarr[2]);
                    }
                }
                #endregion

                // ？ 哪个玩家操作牌
                int cardcount4 = this._gproxy.Func_GetHandCardKouCount(GAPlayerSite.MySite) + (myselfInfo[0] == string.Empty || myselfInfo[0] == "0" ? 0 : myselfInfo[0].Split(',').Length);
                // A count of 2 mod 3 means this player holds the extra card and must act, e.g. 13
                // + 1 = 14 and 14 % 3 = 2, so the turn marker moves to them.
                if (cardcount4 % 3 == 2)
                {
                    bPosition = GAPlayerSite.MySite;
                }

                #region 是否补牌或者摸牌
                if (!myselfInfo[2].Equals("0"))
                {

                    // Each restitution raises _initCardCount; InitCardComplete is passed as the
                    // callback for when the restitution is done.
                    _initCardCount++;

                    if (_lastSite == GAPlayerSite.MySite)
                    {

                        // When the last card came from this seat, its final restituted card id is
                        // kept in _lastID; Func_Settlement compares it with the winning card.
                        List<string> tlist = new List<string>(myselfInfo[2].Split(','));
                        _lastID = tlist[tlist.Count - 1];
                    }

                    this._gproxy.PlayerModels[GAPlayerSite.MySite].Func_Restitution(myselfInfo[2], InitCardComplete);

                }
                #endregion

                // The opponent's field 16 uses the same '_' layout as field 15, and its first part
                // completes clength.
                string[] rightInfo = cmds[16].Split('_');
                clength.Append(rightInfo[0]);
                this._gproxy.PlayerModels[GAPlayerSite.Opposite].DownCards.Clear();
                this._gproxy.Func_GetKouCards(GAPlayerSite.Opposite, (cmds[10]));
                if (!rightInfo[1].Equals("0"))
                {
                    string[] tempDown = rightInfo[1].Split('-');
                    for (int i = 0; i < tempDown.Length; i++)
                    {
                        string[] tarr = tempDown[i].Split(',');
                        this._gproxy.Func_ShowDownCardInfo(GAPlayerSite.Opposite, _gproxy.Func_ConvertType(tarr[0]), tarr[1], tarr[2]); //显示落牌信息				
                    }
                }

                this._gproxy.PlayerModels[GAPlayerSite.Opposite].Func_UpdateCards();
                int cardCount5 = this._gproxy.Func_GetHandCardKouCount(GAPlayerSite.Opposite) + Convert.ToInt32(rightInfo[0]);
                // Same 2 mod 3 check for the opponent; since it runs after the local check, it
                // takes the turn marker if both match.
                if (cardCount5 % 3 == 2)
                {
                    bPosition = GAPlayerSite.Opposite;
                }
                if (!rightInfo[2].Equals("0"))//计算摸牌
                {
                    _initCardCount++;
                    if (_lastSite == GAPlayerSite.Opposite)
                    {

                        List<string> tlist = new List<string>(rightInfo[2].Split(','));
                        _lastID = tlist[tlist.Count - 1];
                    }

                    this._gproxy.PlayerModels[GAPlayerSite.Opposite].Func_Restitution(rightInfo[2], InitCardComplete);
                }
                // clength is now "field11;field12;localHand;opponentHand", which InitCardDate
                // consumes together with the true flag.
                this.InitCardDate(clength.ToString(), true);
                SendNotification("DeskPlayerInfoMediatorshow liang info");
            }
            #endregion

            // bPosition starts as the proxy's banker seat and is only replaced when a hand count
            // showed a pending action.
            SendNotification("DeskMediatorupdate index", bPosition);
            SendNotification("DeskPlayerInfoMediatorupdate index", bPosition);
            SendNotification("GameMenuMediatorshow");
            SendNotification("GameMenuMediatorshow info");
            // No restitution was started, so nothing else will unlock the recovery and it is
            // unlocked here.
            if (_initCardCount == 0)
            {
                Main.instance.StartCoroutine(UnLockRecoverGame());
            }
            SendNotification("openluckybox", LuckyType.Open);
            SendNotification("LuckBoxMediatorsetduihuafeipopactive",true);
        }

        public override void Func_Continue(bool flag)
        {
            base.Func_Continue(flag);
            SendNotification("DeskMediatorset label state", (int)DeskLeftLabelState.Sheng_Pai);
        }

        /// <summary>
        /// Stores the end-of-hand card layout: field 3 is the local hand, fields 5 and 6 the two
        /// players' kou data, field 0 the winner seat, field 1 the loser seat.
        /// </summary>
        public override void Func_CardShape(string msg)
        {
            string[] cards = msg.Split(';');
            string[] hPai = cards[3] == "0" ? new string[0] : cards[3].Split(',');//当前胡的牌
            this._gproxy.PlayerModels[GAPlayerSite.MySite].HandCards = hPai;
            // A hand count of 2 mod 3 means one drawn card is still in hand, so it is taken as the
            // got card before the hand is redrawn.
            if (this._gproxy.PlayerModels[GAPlayerSite.MySite].HandCardsCount % 3 == 2)
                this._gproxy.PlayerModels[GAPlayerSite.MySite].Func_GetCard();
            //+牌
            int ckouIndex = 5;
            for (int c = 0; c < 2; ++c)
            {
                // c = 0 maps to site 0 (local) and c = 1 to site 2 (opponent), reading fields 5
                // and 6 in turn.
                GAPlayerSite csite = (GAPlayerSite)(c == 1 ? 2 : c);
                YanShanGamePlayer kPlayer = (YanShanGamePlayer)this._gproxy.PlayerModels[csite];
                kPlayer.kouCardData = _ysproxy.Get_cards_array(cards[ckouIndex]);
                ckouIndex++;
            }
			SendNotification("HandCardMediatorupdate card");

            // temp is the winner with server seat 1 mapped to 2; siteid keeps the raw seat so
            // siteid + 5 selects that winner's kou field (5 or 6).
            int temp = cards[0].Equals("1") ? 2 : Convert.ToInt32(cards[0]);
            int siteid = Convert.ToInt32(cards[0]);//所放位置
            if (siteid >= 0 && siteid + 5 < cards.Length)
            {
                _ysproxy.HuKouCards = cards[siteid + 5];
            }
            // losesite is -1 when there is no loser; HuAction and Func_Settlement use that value
            // for the self-draw path.
            losesite = (cards[1].Equals("1") ? 2 : Convert.ToInt32(cards[1]));//放炮位置

            GAGameInfo curInfo = new GAGameInfo(temp, losesite, cards[2]);
            this._gproxy.CurInfo = curInfo;
            // The split fields are kept so HuAction can show both final hands after the shape
            // message.
            this._huHandcards = cards;

            SendNotification("DeskPlayerInfoMediatorhide info");
            SendNotification("HandCardMediatorhidecancleting");
            GALastCardEffectManager.Instance.Func_HideEffect();
        }

        public override void HuAction(int winsite)
        {  //显示剩余的牌
			SendNotification("HandCardMediatorhide");
            // Fields 3 and 4 saved by Func_CardShape are the local and opponent final hands; blank
            // or "0" means no cards.
            string[] sCards = this._huHandcards[3] == string.Empty || this._huHandcards[3] == "0" ?
                new string[0] :
                this._huHandcards[3].Split(',');
            string[] lCards = this._huHandcards[4] == string.Empty || this._huHandcards[4] == "0" ?
                new string[0] :
                this._huHandcards[4].Split(',');
            
            this._gproxy.PlayerModels[GAPlayerSite.MySite].Func_UpdateCards();//确保更新最终的胡牌
            this._gproxy.PlayerModels[GAPlayerSite.Opposite].ShowCards(lCards);
            this._gproxy.PlayerModels[GAPlayerSite.MySite].ShowCards(sCards);

            // For winsite 4, each player with cards left in hand plays a HuPai(4) with its finish
            // callback cleared; one with an empty hand plays the flop effect, and WaitForTime runs
            // after 5 seconds.
            if (winsite == 4)//四路胡牌 那自己还剩手牌就直接胡否则按客户端做翻牌效果
            {
                YanShanGamePlayer player = (YanShanGamePlayer)(this._gproxy.PlayerModels[GAPlayerSite.MySite]);
                if( player.HandCards!=null&& player.HandCards.Length > 0 )
                {
                    this._gproxy.PlayerModels[GAPlayerSite.MySite].actionFinish = null;
                    this._gproxy.PlayerModels[GAPlayerSite.MySite].HuPai( 4 );
                }
                else
                {
                    this._gproxy.PlayerModels[GAPlayerSite.MySite].Func_PlayFlopEffect();
                }
                YanShanGamePlayer rightplayer = (YanShanGamePlayer)(this._gproxy.PlayerModels[GAPlayerSite.Opposite]);
                if( rightplayer.HandCards!=null&& rightplayer.HandCards.Length > 0)
                {
                    this._gproxy.PlayerModels[GAPlayerSite.Opposite].actionFinish = null;
                    this._gproxy.PlayerModels[GAPlayerSite.Opposite].HuPai(4);
                }
                else
                {
                    this._gproxy.PlayerModels[GAPlayerSite.Opposite].Func_PlayFlopEffect();
                }

                CoroutineManager.Instance.Play(5f, WaitForTime);
            }
            else
            {
                // A winsite of -1 shows nothing more; otherwise a self-draw (no loser) shows the
                // zimo effect and delays DoMyself by 1 second, while a discard win calls it at
                // once.
                if (winsite != -1)
                {
                    if (losesite == -1)
                    {
                        SendNotification("HandCardMediatorshow zimo effect");
                        CoroutineManager.Instance.Play(1f, DoMyself);
                    }
                    else
                        this.DoMyself();
                }
            }

        }

        /// <summary>
        /// Rebuilds the end-of-game settlement from two entries: list[0] in Func_CardShape's layout
        /// and list[1] in Func_Settlement's layout, then shows the settlement panel.
        /// </summary>
        public override void InitGameEnd(List<string> list)
        {
            string[] info = list[0].Split(';');
            string[] sCards = info[3].Split(',');
            string[] lCards = info[4].Split(',');

            // Server seat 1 becomes 2 for both winner and loser; losesite is stored on the
            // instance as in Func_CardShape.
            int temp = info[0].Equals("1") ? Convert.ToInt32("2") : Convert.ToInt32(info[0]);
            losesite = info[1].Equals("1") ? Convert.ToInt32("2") : Convert.ToInt32(info[1]);
            GAGameInfo curInfo = new GAGameInfo(temp, losesite, info[2]);
            this._gproxy.CurInfo = curInfo;

            string[] infos = list[1].Split(';');
            // Scores hold four slots in seat order: fields 2 and 3 fill slots 0 and 2, and slots 1
            // and 3 are "0".
            this._gproxy.Scores.Clear();//算分！！
            this._gproxy.Scores.Add(infos[2]);
            this._gproxy.Scores.Add("0");
            this._gproxy.Scores.Add(infos[3]);
            this._gproxy.Scores.Add("0");
            this._gproxy.CurInfo.Cards = infos[4];
            //加入杠牌，暗杠，明杠      
            string[] fans = infos[8].Split(',');
            this._gproxy.Fans.Clear();
            // Field 8 is a comma list of "key_value" pairs; each is split on '_' and added to
            // Fans.
            for (int i = 0; i < fans.Length; ++i)
            {
                string[] tempInfo = fans[i].Split('_');
                this._gproxy.Fans.Add(tempInfo[0], tempInfo[1]);
            }
            this._gproxy.MingGang.Clear();
            this._gproxy.AnGang.Clear();
            _ysproxy.sifuLaoData.Clear();
            // Four-way data is keyed by site: field 9 for the local player, field 10 for the
            // opponent, "0" for Right and Left.
            _ysproxy.sifuLaoData.Add(GAPlayerSite.MySite, infos[9]);
            _ysproxy.sifuLaoData.Add(GAPlayerSite.Right, "0");
            _ysproxy.sifuLaoData.Add(GAPlayerSite.Opposite, infos[10]);
            _ysproxy.sifuLaoData.Add(GAPlayerSite.Left,"0");

            if (this._gproxy.CurInfo.WinSite != -1)
            {
                // Bankruptcy values (fields 11 and 12) are used only when the message has more
                // than 12 fields; otherwise all four are "0".
                if (infos.Length > 12)
                {
                    this._gproxy.CurInfo.Func_InitBankruptcyInfo(infos[11], "0",infos[12], "0");
                }
                else
                {
                    this._gproxy.CurInfo.Func_InitBankruptcyInfo( "0", "0", "0", "0" );
                }
            }
            SendNotification("SettlementMediatorshow", false);
        }

        /// <summary>
        /// Settles a finished hand: it stores scores, locks the table UI, and plays either the
        /// drawn-game or the win sequence, clearing the play flags in both cases.
        /// </summary>
        public override void Func_Settlement(string msg)
        {
            string[] infos = msg.Split(';');
            this._gproxy.Scores.Clear();//算分
            this._gproxy.Scores.Add(infos[2]);
            this._gproxy.Scores.Add("0");
            this._gproxy.Scores.Add(infos[3]);
            this._gproxy.Scores.Add("0");
            this._gproxy.CurInfo.Cards = infos[4];

            //邀请好友		
            SendNotification("InterestingMediatorBouncePage");
            SendNotification("HelpMediatorHide");
            //禁止点击自由选牌,恢复手牌状态
            SendNotification("HandCardMediatorhide button");
            SendNotification("HandCardMediatorshow auto cancel", false);
            SendNotification("HandCardMediatorstop timer");
            //禁用托管
            SendNotification("GameMenuMediatorhide left button");
            SendNotification("DeskPlayerInfoMediatorhide info");
            //禁用放大玩家信息点击
            SendNotification("DeskPlayerInfoMediatorcan click", false);
            SendNotification("GameMenuMediatorautomatic play", false);

            SendNotification("GameMenuMediatorshow sihu alert", false);
            SendNotification("HandCardMediatorset ting star effect", false);
            SendNotification("PlayerCareMediatorhide card");
            // Winner "-1" is a drawn game: the red and hu effects are hidden and LiuJu runs after
            // 2 seconds, without parsing fans or seat data.
            if (infos[0].Equals("-1"))//流局
            {
                SendNotification("SettlementMediatorshow liu ju");
                this._gproxy.Func_HideRedEffect();
                this._gproxy.Func_HideHuEffect();
                CoroutineManager.Instance.Play(2, LiuJu);
            }
            else
            {
                //杠信息涉及分数封装于杠信息之后
                string[] fans = infos[8].Split(',');//杠的信息
                this._gproxy.Fans.Clear();
                for (int i = 0; i < fans.Length; i++)
                {
                    string[] tempInfo = fans[i].Split('_');
                    this._gproxy.Fans.Add(tempInfo[0], tempInfo[1]);
                }
                this._gproxy.MingGang.Clear();
                this._gproxy.AnGang.Clear();
                //四路老的表情
                _ysproxy.sifuLaoData.Clear();
                _ysproxy.sifuLaoData.Add(GAPlayerSite.MySite, infos[9]);
                _ysproxy.sifuLaoData.Add(GAPlayerSite.Right, "0");
                _ysproxy.sifuLaoData.Add(GAPlayerSite.Opposite, infos[10]);
                _ysproxy.sifuLaoData.Add(GAPlayerSite.Left, "0");
                if (this._gproxy.CurInfo.WinSite != -1)//破产信息
                {
                    if (infos.Length > 12)
                    {
                        this._gproxy.CurInfo.Func_InitBankruptcyInfo(infos[11], "0", infos[12], "0");//仅支持二人游戏
                    }
                    else
                    {
                        this._gproxy.CurInfo.Func_InitBankruptcyInfo("0", "0", "0", "0");//仅支持二人游戏
                    }
                }
                // Server winner "1" maps to Opposite; any other value is cast straight to a site.
                winsite = infos[0].Equals("1") ? GAPlayerSite.Opposite : (GAPlayerSite)Convert.ToInt32(infos[0]);
                // The win counts as a rebound when the winning card in field 5 equals _lastID, the
                // last card restored or tracked for the previous position.
                bool isBoomback = _lastID.Equals(infos[5]);
                // A rebound from a loser, or a robbed-kong win, plays the lightning effect and
                // stops the loser's current card animation; a self-draw waits 1 second before
                // StartLightning, and other wins start it at once.
                if ((this.losesite != -1 && isBoomback)||isQiangGangHu)
                {
                    this._gproxy.Func_ShowLightningEffect(winsite == GAPlayerSite.MySite);//崩牌效果
                    Main.instance.StartCoroutine(_gproxy.PlayerModels[(GAPlayerSite)losesite].Func_StopCurPlayCard());
                    CoroutineManager.Instance.Play(0f, StartLightning);
                }
                else if (losesite == -1)
                {
                    CoroutineManager.Instance.Play(1f, StartLightning);
                }
                else
                { CoroutineManager.Instance.Play( 0f, StartLightning ); }
            }
            // These flags are cleared on both paths, so no card can be played and auto-play stays
            // off while the settlement runs.
            this._gproxy.IsCanPlayCard = false;
            this._gproxy.SettlementPlaying = true;
            this._gproxy.TingAutoPlay = false;
            this._gproxy.IsMyTurn = false;
        }

        //发牌
        protected override void DealCardF0(string msg)
        {
            base.DealCardF0(msg);
            SendNotification("GameMenuMediatorshow info");
        }

        /** 显示空位置界面 */
        public override void Func_ShowEmptyDesk()
        {
            // The empty desk hides the reveal info and resets the left label to the
            // remaining-cards state.
            base.Func_ShowEmptyDesk();
            SendNotification("DeskPlayerInfoMediatorhide liang info");
            SendNotification("DeskMediatorset label state", (int)DeskLeftLabelState.Sheng_Pai);
        }


    }
}
