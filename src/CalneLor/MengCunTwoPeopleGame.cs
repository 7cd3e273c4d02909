/*
 * Runs the two-seat variant of the mahjong table on top of MengCunMahjongGameBase. It turns the
 * server's comma- and semicolon-separated command strings into updates on the shared game proxy
 * _gproxy, then sends mediator notifications so the views redraw. Server seat 0 is the local
 * player. Server seat 1 is almost always turned into site value 2, which this class treats as
 * GAPlayerSite.Opposite, so base-class code that expects four sites only ever sees sites 0 and 2.
 * Some handlers depend on state left by earlier ones. Func_CardShape stores the win/lose seats and
 * the final hands that HuAction and Func_Settlement read later. InitGame counts pending card
 * restorations in _initCardCount and sets the _lastID that later hu and lightning checks compare
 * against.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using PelleVex;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;

using UnityEngine;
using Common;

namespace CalneLor
{
    /// <summary>
    /// Seat handling throughout follows one rule: a server seat field equal to "1" becomes site 2,
    /// and "0" stays 0. Settlement arrays keep four slots, and the two unused ones are filled with
    /// "0".
    /// </summary>
    public class MengCunTwoPeopleGame : MengCunMahjongGameBase
    {



        /// <summary>
        /// The base list is built first, then the lucky-box and challenge-task mediators are
        /// appended, so the loader also waits for these two.
        /// </summary>
        public override void Func_InitLoadList()
        {
            base.Func_InitLoadList();

            _loadList.Add("LuckBoxMediator");
            _loadList.Add("ChallengTaskMediator");
        }

        
        /// <summary>
        /// Each callback is registered before its load notification is sent, so LoadFinish is
        /// already in place when that mediator reports it has finished loading.
        /// </summary>
        public override void InitLoadCallBack()
        {
            base.InitLoadCallBack();

            GAMediatorBase.Func_SetMediatorCallBack("LuckBoxMediator", LoadFinish);
            SendNotification("LuckBoxMediatorload");

            GAMediatorBase.Func_SetMediatorCallBack("ChallengTaskMediator", LoadFinish);
            SendNotification("ChallengTaskMediatorload");


        }

        /// <summary>
        /// Table seat 0 is stored as MySite and seat 1 as Opposite. Only the opponent gets a sound
        /// number, taken from its userSex, which Func_InterestingPlay later folds into voice clip
        /// ids.
        /// </summary>
        public override void Func_InitPlayerInfo()
        {
            base.Func_InitPlayerInfo();
            _players.Add(GAPlayerSite.MySite, _curTalbe.GetTableSiteByDSite(0).m_player);
            _players.Add(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(1).m_player);

            _gproxy.Func_SetSoundNumber(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(1).m_player.userSex);
            PlayPlayerEffect();
        }

        /// <summary>
        /// Runs only when the previous game has finished or the pile state reads 0. It resets the
        /// finish flag and sits down again. If the game proxy is still waiting, it also offers the
        /// back-to-lobby menu.
        /// </summary>
        public override void Func_WaitPeople()
        {
            base.Func_WaitPeople();

            if (_gproxy.IsGameFinish || XDataMessage.m_GameClient.GetCurPaiduiState() == 0)
            {
                _gproxy.IsGameFinish = false;

                XDataMessage.click_site_down();

                GAGameProxy proxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
                if (proxy.IsWaiting)
                {
                    SendNotification("GameMenuMediatorshow back lobby");
                }

            }
        }

        /// <summary>
        /// The first character of msg is skipped before splitting on commas, so msg needs at least
        /// six fields after it. Field 5 is passed to ShowBankerInfo only when GetLpRenWu returns
        /// null.
        /// </summary>
        public override void InitPosition(string msg)
        {
            base.InitPosition(msg);
            _gproxy.Func_InitPositionTwo(msg);

            string[] players = msg.Substring(1).Split(new char[] { ',' });
            //只处理两人斗地主庄家信息
            if ((GameClient.GetLpRenWu() == null))
            {
                ShowBankerInfo(players[5]);
            }
        }

        /// <summary>
        /// Empty hook that subclasses override to show banker details. This class only calls it
        /// from InitPosition.
        /// </summary>
        public virtual void ShowBankerInfo(string val)
        {

        }

        /// <summary>
        /// The base banker setup runs first, then the banker proxy parses the same command in its
        /// two-player form.
        /// </summary>
        public override void InitBanker(string cmd)
        {
            base.InitBanker(cmd);

            GABankerProxy proxy = (GameFacade.Instance.RetrieveProxy("BankerProxy")) as GABankerProxy;
            proxy.Func_InitBankerTwo(cmd);
        }

        #region Update

        /// <summary>
        /// msg uses ';' fields. If field 0 is "0", field 1 is the local hand as comma-separated
        /// ids. Otherwise field 1 is the opponent's card count. In both cases fields 2 and later
        /// each describe one meld of shown cards.
        /// </summary>
        public override void Func_UpdateCards(string msg)
        {
            string[] strSplit = msg.Split(new char[] { ';' });
            if (strSplit[0].Equals("0"))
            {
                string[] handCards = strSplit[1].Split(new char[] { ',' });
                _gproxy.PlayerModels[GAPlayerSite.MySite].HandCards = handCards;

                // A hand count that leaves remainder 2 when divided by 3 (for example 14 = 4*3+2)
                // holds an extra drawn card. While restoring a ting state, the last id is replayed
                // as the freshly drawn card.
                if (_isRestitutionTing && (handCards.Length % 3 == 2))
                {
                    _gproxy.PlayerModels[GAPlayerSite.MySite].Func_GetCard(handCards[handCards.Length - 1]);
                }

                // Melds are cleared and rebuilt from scratch on every update, so repeating a
                // message does not duplicate them.
                _gproxy.PlayerModels[GAPlayerSite.MySite].Func_ClearDownCards();
                for (int i = 2; i < strSplit.Length; i++)
                {
                    if (strSplit[i] != null)
                    {
                        GAShowCardInfo downcards = GAShowCardInfo.GetShowCardInfo(strSplit[i], GAPlayerSite.MySite);
                        _gproxy.PlayerModels[GAPlayerSite.MySite].DownCards.Add(downcards);
                    }
                }
                // _canUpdateCards becomes true in Func_CardEvent. Before the first card event, the
                // model is updated but the hand view is not told to redraw.
                if (_canUpdateCards)
                {
                    SendNotification("HandCardMediatorupdate card");
                }

            }
            else
            {
                // The opponent's hand is hidden. For example, "1;5" produces five "bg" placeholder
                // cards, and then the opponent model redraws itself.
                GAPlayerSite playSite = GAPlayerSite.Opposite;
                int count = Convert.ToInt32(strSplit[1]);
                string[] cards = new string[count];
                for (int j = 0; j < count; j++)
                {
                    cards[j] = "bg";
                }
                _gproxy.PlayerModels[playSite].HandCards = cards;
                _gproxy.PlayerModels[playSite].Func_ClearDownCards();
                for (int i = 2; i < strSplit.Length; i++)
                {
                    if (strSplit[i] != null)
                    {
                        GAShowCardInfo downcards = GAShowCardInfo.GetShowCardInfo(strSplit[i], playSite);
                        _gproxy.PlayerModels[playSite].DownCards.Add(downcards);
                    }
                }
                _gproxy.PlayerModels[playSite].Func_UpdateCards();
            }
        }

        /// <summary>
        /// Rewrites only the first character into a site number before calling the base handler.
        /// For example, "1,abc" becomes "2,abc". This assumes the seat is a single character.
        /// </summary>
        public override void Func_PlayCard(string msg)
        {
            string[] strSplit = msg.Split(new char[] { ',' });
            GAPlayerSite site = (GAPlayerSite)((strSplit[0].Equals("0") ? 0 : 2));
            msg = ((int)site).ToString() + msg.Remove(0, 1);
            base.Func_PlayCard(msg);
        }

        /// <summary>
        /// Fields: [1] is the seat, [2] is the number of cards left in the wall, and [3] is the
        /// drawn card id, which is read only for the local player.
        /// </summary>
        public override void Func_GetCard(string msg)
        {
            //摸牌播声音
            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.DrawAcard);

            string[] strSplit = msg.Split(new char[] { ',' });
            int pos = ((strSplit[1].Equals("0") ? 0 : 2));
            SendNotification("HandCardMediatorhide button");
            _gproxy.Func_HideRedEffect();
            if (pos == 0)
            {
                GAPlayerSite site = (GAPlayerSite)pos;
                SendNotification("DeskMediatorupdate index", site);
                SendNotification("DeskPlayerInfoMediatorupdate index", site);

                SendNotification("HandCardMediatorshow di effect", true);
                _gproxy.Func_GetCard(strSplit[3]);
            }
            else
            {
                // The opponent draws a hidden card, and the lucky-box and task buttons are enabled
                // again while it is not the local player's turn. Func_CardEvent disables them on
                // the local turn.
                _gproxy.PlayerModels[(GAPlayerSite)pos].Func_GetCard();
                SendNotification("HandCardMediatorshow di effect", false);

                SendNotification("LuckBoxMediatorsetbtnboxenable", true);
                SendNotification("LuckBoxMediatorsetbtnduihuanhuafeialpha", true);
                SendNotification("ChallengTaskMediatorsettaskbarenable", true);
            }
            // The wall count shown on the desk comes from the server on every draw, not from
            // counting locally.
            _gproxy.Count = Convert.ToInt32(strSplit[2]);
            SendNotification("DeskMediatorupdate num");
        }

        /// <summary>
        /// Fields: [0] is the seat, [2] is the action index, and [3] is "1" when the acting player
        /// may discard. From [4] on come action flags, and [13] holds the related card ids. The
        /// field count chooses which branch builds the action list.
        /// </summary>
        public override void Func_CardEvent(string msg)
        {
            _canUpdateCards = true;
            SendNotification("SetBankerMediatorhide");
            _gproxy.Func_Timer(msg);

            string[] strSplit = msg.Split(new char[] { ',' });
            // The same 0 or 2 seat mapping as Func_PlayCard. Only site 0 is treated as the local
            // turn.
            GAPlayerSite playerSite = (GAPlayerSite)((strSplit[0].Equals("0") ? 0 : 2));

            SendNotification("DeskPlayerInfoMediatorshow ting");

            if (playerSite == GAPlayerSite.MySite)
            {
                if (strSplit.Length > 3 && strSplit[3] == "1")
                {
                    _gproxy.IsCanPlayCard = true;
                }
                else
                {
                    _gproxy.IsCanPlayCard = false;
                }

                _gproxy.IsMyTurn = true;
                SendNotification("LuckBoxMediatorsetbtnboxenable", false);
                SendNotification("LuckBoxMediatorsetbtnduihuanhuafeialpha", false);
                SendNotification("ChallengTaskMediatorsettaskbarenable", false);
				SendNotification("HelpMediatorHide");



                // In auto-play, flags 4, 5, 7 and 8 are forced to "0" in the array itself. The
                // later ActionList and DealAutoPlay calls therefore never see those actions as
                // offered.
                if (_gproxy.AutoPlayState)
                {
                    if (strSplit.Length > 8 && (strSplit[4].Equals("1") || strSplit[5].Equals("1") || strSplit[7].Equals("1") || strSplit[8].Equals("1")))
                    {
                        strSplit[4] = "0";
                        strSplit[5] = "0";
                        strSplit[7] = "0";
                        strSplit[8] = "0";
                    }
                }
            }
            else
            {
                _gproxy.IsCanPlayCard = false;
                _gproxy.IsMyTurn = false;
            }

            _gproxy.ActionIndex = strSplit[2];
            // The action list is reused across events and emptied first, so a short message with
            // no action fields leaves it empty and no stale actions survive.
            if (actions == null)
            {
                actions = new List<GASendPlayActionType>();
            }
            else
            {
                actions.Clear();
            }

            // Short-circuit order matters here: with exactly three fields, strSplit[3] is never
            // read. The turn indicator moves to the acting seat only when there are no extra
            // fields or the discard flag is set.
            if (strSplit.Length == 3 || strSplit[3].Equals("1"))
            {
                SendNotification("DeskMediatorupdate index", playerSite);
                SendNotification("DeskPlayerInfoMediatorupdate index", playerSite);
            }

            // With 13 fields there is no card field, so actions are built without touching
            // OtherCurCard.
            if (strSplit.Length == 13)
            {
                string cardID = _gproxy.PlayerModels[GAPlayerSite.MySite].CurCardID;
                actions = ActionList(strSplit);
                SendNotification("HandCardMediatorupdate my action", actions);
                SendPlayGetCardEffect(strSplit[3], strSplit);
            }
            else if (strSplit.Length > 3)
            {
                // Every other message longer than three fields must have at least 14 fields. Both
                // inner branches read field 13 the same way.
                if (strSplit.Length == 15)
                {
                    if (strSplit[13].Length > 2)
                    {
                        _gproxy.OtherCurCard.Clear();
                        // Field 13 is read as a run of two-character card ids. For example, "abcd"
                        // adds "ab" and then "cd". A trailing odd character is dropped.
                        for (int i = 0; i < strSplit[13].Length / 2; i++)
                        {
                            string str = strSplit[13].Substring(i * 2, 2);
                            _gproxy.OtherCurCard.Add(str);
                        }
                        actions = ActionList(strSplit);
                        SendNotification("HandCardMediatorupdate my action", actions);
                        SendPlayGetCardEffect(strSplit[3], strSplit);
                    }
                    else
                    {
                        _gproxy.OtherCurCard.Clear();
                        _gproxy.OtherCurCard.Add(strSplit[13]);
                        actions = ActionList(strSplit);
                        SendNotification("HandCardMediatorupdate my action", actions);
                        SendPlayGetCardEffect(strSplit[3], strSplit);
                    }
                }
                else
                {
                    if (strSplit[13].Length > 2)
                    {
                        _gproxy.OtherCurCard.Clear();
                        for (int i = 0; i < strSplit[13].Length / 2; i++)
                        {
                            string str = strSplit[13].Substring(i * 2, 2);
                            _gproxy.OtherCurCard.Add(str);
                        }
                        actions = ActionList(strSplit);
                        SendNotification("HandCardMediatorupdate my action", actions);
                        SendPlayGetCardEffect(strSplit[3], strSplit);
                    }
                    else
                    {
                        _gproxy.OtherCurCard.Clear();
                        _gproxy.OtherCurCard.Add(strSplit[13]);
                        actions = ActionList(strSplit);
                        SendNotification("HandCardMediatorupdate my action", actions);
                        SendPlayGetCardEffect(strSplit[3], strSplit);
                    }
                }
            }

            // When hu is offered, the raw message is kept in JCMD. The hu effect shows only when
            // this is not a discard turn and the first candidate card equals _lastID, the last
            // card played.
            if (actions.Contains(GASendPlayActionType.Hu))
            {
                _gproxy.JCMD = msg;
                if (!strSplit[3].Equals("1"))
                {
                    if (_gproxy.OtherCurCard[0].Equals(_lastID))
                    {
                        _gproxy.Func_ShowHuEffect();
                    }
                }

                SendNotification("GameMenuMediatorshow sihu alert", false);
            }

            // Receives the array after the auto-play flag changes above.
            DealAutoPlay(strSplit);
        }

        /// <summary>
        /// Fields: [0] is the winner seat, [1] is the loser seat, [2] is the game info text, [3] is
        /// the local hand, and [4] is the opponent hand. The whole array is kept in _huHandcards
        /// for HuAction, so this handler has to run first.
        /// </summary>
        public override void Func_CardShape(string msg)
        {

            string[] card = msg.Split(new char[] { ';' });

            string[] selfHand = card[3].Split(new char[] { ',' });
            _gproxy.PlayerModels[GAPlayerSite.MySite].HandCards = selfHand;
            if (selfHand.Length % 3 == 2)
            {
                _gproxy.PlayerModels[GAPlayerSite.MySite].Func_GetCard();
            }

            SendNotification("HandCardMediatorupdate card");
            string[] oppoHand = card[4].Split(new char[] { ',' });
            int winsite;
            // "1" becomes 2. Any other value is parsed as it is, so "0" stays 0 and "-1" stays -1.
            if (card[0].Equals("1"))
            {
                winsite = 2;
            }
            else
            {
                winsite = Convert.ToInt32(card[0]);
            }
            // losesite is a field rather than a local. HuAction and Func_Settlement later read it,
            // where -1 means no losing seat.
            if (card[1].Equals("1"))
            {
                losesite = 2;
            }
            else
            {
                losesite = Convert.ToInt32(card[1]);
            }
            
            GAGameInfo info = new GAGameInfo(winsite, losesite, card[2]);
            _gproxy.CurInfo = info;
            _huHandcards = card;
            SendNotification("DeskPlayerInfoMediatorhide info");
			SendNotification("HandCardMediatorhidecancleting");
        }

        /// <summary>
        /// Reveals both final hands from the arrays saved by Func_CardShape. winsite 4 plays the
        /// shared hu animation on both sites, clears their finish callbacks, and calls WaitForTime
        /// after 6 seconds. Any other winner except -1 goes to DoMyself.
        /// </summary>
        public override void HuAction(int winsite)
        {
            //显示我胡牌的所有特效
            SendNotification("HandCardMediatorhide");


            string[] mycards = _huHandcards[3].Split(new char[] { ',' });
            string[] oppocards = _huHandcards[4].Split(new char[] { ',' });

            _gproxy.PlayerModels[GAPlayerSite.MySite].Func_UpdateCards();

            _gproxy.PlayerModels[GAPlayerSite.Opposite].ShowCards(oppocards);

            _gproxy.PlayerModels[GAPlayerSite.MySite].ShowCards(mycards);

            if (winsite == 4)
            {

                _gproxy.PlayerModels[GAPlayerSite.MySite].actionFinish = null;
                _gproxy.PlayerModels[GAPlayerSite.MySite].HuPai(4);

                _gproxy.PlayerModels[GAPlayerSite.Opposite].actionFinish = null;
                _gproxy.PlayerModels[GAPlayerSite.Opposite].HuPai(4);

                CoroutineManager.Instance.Play(6f,WaitForTime);
            }
            else if (winsite != -1)
            {
                //杠上炮和抢杠胡，只显示胡                       
                if (losesite == -1)
                {
                    SendNotification("HandCardMediatorshow zimo effect");
                    CoroutineManager.Instance.Play(1f,DoMyself);
                }
                else
                {
                    DoMyself();
                }
            }
        }

        /// <summary>
        /// Fields: [0] is the winner or "-1", [2] and [3] are the two scores, [4] is the cards
        /// text, [5] is the last card id, [8] is the optional fan list, and [9] and [10] are
        /// bankruptcy values. CurInfo must already exist from Func_CardShape.
        /// </summary>
        public override void Func_Settlement(string msg)
        {
            string[] strSplit = msg.Split(new char[] { ';' });

            // Scores keep a four-site layout. The real scores go to slots 0 and 2, matching sites
            // 0 and 2, and slots 1 and 3 get "0".
            _gproxy.Scores.Clear();
            _gproxy.Scores.Add(strSplit[2]);
            _gproxy.Scores.Add("0");
            _gproxy.Scores.Add(strSplit[3]);
            _gproxy.Scores.Add("0");

            _gproxy.CurInfo.Cards = strSplit[4];
            //处理番数----------------------------
            if (strSplit.Length > 8)
            {
                // Fan entries have the form name_value. For example, "a_2,b_1" adds a→2 and b→1.
                // An entry without '_' would fail at str[1].
                string[] fanStrs = strSplit[8].Split(new char[] { ',' });
                _gproxy.Fans.Clear();
                for (int i = 0; i < fanStrs.Length; i++)
                {
                    string[] str = fanStrs[i].Split(new char[] { '_' });
                    _gproxy.Fans.Add(str[0], str[1]);
                }
            }
            
            if (_gproxy.CurInfo.WinSite != -1)
            {
                _gproxy.CurInfo.Func_InitBankruptcyInfo(strSplit[9], "0", strSplit[10], "0");
            }

            SendNotification("InterestingMediatorBouncePage");
			SendNotification("HelpMediatorHide");
            SendNotification("HandCardMediatorhide button");
            SendNotification("HandCardMediatorshow auto cancel", false);
            SendNotification("GameMenuMediatorhide left button");
            SendNotification("GameMenuMediatorhide info");
            SendNotification("DeskPlayerInfoMediatorhide info");
            SendNotification("DeskPlayerInfoMediatorcan click", false);
            SendNotification("GameMenuMediatorautomatic play", false);
            SendNotification("GameMenuMediatorshow sihu alert", false);
            SendNotification("HandCardMediatorset ting star effect", false);
            SendNotification("PlayerCareMediatorhide card");
            // "-1" is a drawn game with no winner. Red and hu effects are hidden, and LiuJu runs
            // after 2 seconds.
            if (strSplit[0].Equals("-1"))
            {
                //流局
                SendNotification("SettlementMediatorshow liu ju");
                _gproxy.Func_HideRedEffect();
                _gproxy.Func_HideHuEffect();
                CoroutineManager.Instance.Play(2.0f, LiuJu);
            }
            else
            {
                // Assigns the winsite field as a GAPlayerSite, not the int parameter used in
                // HuAction.
                winsite = ((strSplit[0].Equals("1")) ? GAPlayerSite.Opposite : ((GAPlayerSite)System.Convert.ToInt32(strSplit[0])));
                bool isLast = _lastID.Equals(strSplit[5]);
                // When a loser exists and the winning card is the one last played, a lightning
                // effect is aimed by winner side, and the loser's current discard animation is
                // stopped before lightning starts. Self-drawn wins wait 1 second, the same delay
                // as HuAction's zimo path.
                if (losesite != -1 && isLast)
                {
                    _gproxy.Func_ShowLightningEffect(winsite == GAPlayerSite.MySite ? true : false);
                    Main.instance.StartCoroutine(_gproxy.PlayerModels[(GAPlayerSite)losesite].Func_StopCurPlayCard());

                    CoroutineManager.Instance.Play(0.0f,StartLightning);
                }
                else if (losesite == -1)
                {
                    CoroutineManager.Instance.Play(1.0f, StartLightning);
                }
                else
                {
                    CoroutineManager.Instance.Play(0.0f,StartLightning);
                }

            }
            // These flags are cleared on every path, including drawn games, so no input is
            // accepted during settlement.
            _gproxy.IsCanPlayCard = false;
            _gproxy.SettlementPlaying = true;

            _gproxy.TingAutoPlay = false;
            _gproxy.IsMyTurn = false;
        }

        /// <summary>
        /// list[0] has the Func_CardShape layout and list[1] has the Func_Settlement layout. It
        /// rebuilds CurInfo, scores, fans and bankruptcy data without any animations, then opens
        /// the settlement view directly.
        /// </summary>
        public override void InitGameEnd(List<string> list)
        {
            string[] giveUp = list[0].Split(new char[] { ';' });

            string[] mycards = giveUp[3].Split(new char[] { ',' });
            string[] oppocards = giveUp[4].Split(new char[] { ',' });

            int winsite;
            if (giveUp[0].Equals("1"))
            {
                winsite = Convert.ToInt32("2");
            }
            else
            {
                winsite = Convert.ToInt32(giveUp[0]);
            }
            if (giveUp[1].Equals("1"))
            {
                losesite = Convert.ToInt32("2");
            }
            else
            {
                losesite = Convert.ToInt32(giveUp[1]);
            }
            
            GAGameInfo info = new GAGameInfo(winsite, losesite, giveUp[2]);
            _gproxy.CurInfo = info;

            string[] strSplit = list[1].Split(new char[] { ';' });
            _gproxy.Scores.Clear();
            _gproxy.Scores.Add(strSplit[2]);
            _gproxy.Scores.Add("0");
            _gproxy.Scores.Add(strSplit[3]);
            _gproxy.Scores.Add("0");
            _gproxy.CurInfo.Cards = strSplit[4];
            //处理番数----------------------------
            if (strSplit.Length > 8)
            {
                string[] fanStrs = strSplit[8].Split(new char[] { ',' });
                _gproxy.Fans.Clear();
                for (int i = 0; i < fanStrs.Length; i++)
                {
                    string[] str = fanStrs[i].Split(new char[] { '_' });
                    _gproxy.Fans.Add(str[0], str[1]);
                }
            }
            if (_gproxy.CurInfo.WinSite != -1)
            {
                _gproxy.CurInfo.Func_InitBankruptcyInfo(strSplit[9], "0", strSplit[10], "0");
            }
            SendNotification("SettlementMediatorshow", false);
        }

        #endregion Update

        #region Show

        public override void ShowDesk()
        {
            base.ShowDesk();
            SendNotification("DeskPlayerInfoMediatorshow two people");

        }
        #endregion




        public override void Func_DealCards(string msg)
        {
            // The wall count is reset to the two-player maximum before the base deal runs. A first
            // character of '1' also shows the funny menu.
            _gproxy.Count = Constant.MAX_TWO_MJ_COUNT;
            base.Func_DealCards(msg);

            char firstChar = msg[0];
            if (firstChar.Equals('1'))
            {
                SendNotification("GameMenuMediatorshow funny");
            }
            SendNotification("GameMenuMediatorshow info");
        }


        
        /// <summary>
        /// 初始化进行报听
        /// </summary>
        public override void InitGame(string msg)
        {
            // msg fields: [2] to [8] are position data, [6] is the two select states, [7] and [8]
            // are banker data, [9] and [10] are card data, [11] is the wall count, [12] is the
            // last seat, and [13] and [14] are per-player card data. _initCardCount starts at 0
            // and counts restorations that have not yet reported to InitCardComplete.
            _initCardCount = 0;
            string[] strSplit = msg.Split(new char[] { ';' });
            StringBuilder sb = new StringBuilder();
            // Rebuilds the string InitPosition would receive. A leading "0" is skipped by the
            // parser, then fields 2 to 8 each get a trailing comma, for example "0a,b,c,d,e,f,g,".
            sb.Append("0");

            for (int i = 2; i < 9; i++)
            {
                sb.Append(strSplit[i]);
                sb.Append(",");
            }
            _gproxy.Func_InitPositionTwo(sb.ToString());

            StringBuilder sb1 = new StringBuilder();
            sb1.Append("1");

            sb1.Append(strSplit[7] + ",");
            sb1.Append(strSplit[8] + ",");

            GABankerProxy bankerProxy = Facade.RetrieveProxy("BankerProxy") as GABankerProxy;
            bankerProxy.Func_InitBankerTwo(sb1.ToString());

            bankerProxy.SelectState.Clear();
            //改叫信息
            string[] selectStates = strSplit[6].Split(new char[] { ',' });
            bankerProxy.Func_AddSelectState(GAPlayerSite.MySite, selectStates[0]);
            bankerProxy.Func_AddSelectState(GAPlayerSite.Opposite, selectStates[1]);

            StringBuilder sb2 = new StringBuilder();
            sb2.Append(strSplit[9] + ";");
            sb2.Append(strSplit[10] + ";");


            // Seat 0 becomes MySite and seats 1 to 3 become site 2. A value outside 0 to 3 leaves
            // _lastSite unchanged.
            int residueCardCount = Convert.ToInt32(strSplit[11]);
            int last = Convert.ToInt32(strSplit[12]);
            _lastCardPosition = last;//最后出牌玩家位置
            if (last >= 0 && last <= 3)
            {
                _lastSite = (GAPlayerSite)((last == 0 ? 0 : 2));
            }

            // The turn indicator starts at the banker. It is later moved to whichever player holds
            // a count with remainder 2 when divided by 3. The opponent is checked last, so the
            // opponent wins if both match.
            GAPlayerSite site = _gproxy.BankerPositiion;
            // When fields 9 and 10 are both "0", no card state is restored and only the menus and
            // indicator below update.
            if (strSplit[9].Equals("0") && strSplit[10].Equals("0"))
            {

            }
            else
            {
                _gproxy.Count = residueCardCount;
                //显示剩余牌数
                SendNotification("DeskMediatorupdate num");

                // The local field has the form hand_melds_discards. Melds are separated by '-',
                // and "0" means none. The hand goes into sb2 for InitCardDate.
                string[] myflowers = strSplit[13].Split(new char[] { '_' });
                sb2.Append(myflowers[0] + ";");
                int myCount = myflowers[0].Split(',').Length;
                if ((myCount % 3) == 2)
                {
                    site = GAPlayerSite.MySite;
                }

                if (!myflowers[1].Equals("0"))
                {
                    string[] myDowns = myflowers[1].Split(new char[] { '-' });
                    _gproxy.PlayerModels[GAPlayerSite.MySite].DownCards.Clear();
                    for (int i = 0; i < myDowns.Length; i++)
                    {
                        GAShowCardInfo downcards = GAShowCardInfo.GetShowCardInfo(myDowns[i], GAPlayerSite.MySite);
                        _gproxy.PlayerModels[GAPlayerSite.MySite].DownCards.Add(downcards);
                    }
                }

                // Each discard restoration adds one to _initCardCount. When the last player is
                // this seat, its final discard becomes _lastID for later hu checks.
                if (!myflowers[2].Equals("0"))
                {
                    _initCardCount += 1;
                    if (_lastSite == GAPlayerSite.MySite)
                    {
                        List<string> temp = new List<string>(myflowers[2].Split(new char[] { ',' }));
                        _lastID = temp[temp.Count - 1];
                    }
                    
                    _gproxy.PlayerModels[GAPlayerSite.MySite].Func_Restitution(myflowers[2], InitCardComplete);
                }

                // The opponent's field 0 is a plain card count, not a list of ids, so it is parsed
                // as a number.
                string[] oppoflowers = strSplit[14].Split(new char[] { '_' });
                myCount = Convert.ToInt32(oppoflowers[0]);
                if ((myCount % 3) == 2)
                {
                    site = GAPlayerSite.Opposite;
                }
                sb2.Append(oppoflowers[0]);

                if (!oppoflowers[1].Equals("0"))
                {
                    string[] myDowns = oppoflowers[1].Split(new char[] { '-' });
                    _gproxy.PlayerModels[GAPlayerSite.Opposite].DownCards.Clear();

                    for (int i = 0; i < myDowns.Length; i++)
                    {
                        GAShowCardInfo downcards = GAShowCardInfo.GetShowCardInfo(myDowns[i], GAPlayerSite.Opposite);
                        _gproxy.PlayerModels[GAPlayerSite.Opposite].DownCards.Add(downcards);
                    }
                    _gproxy.PlayerModels[GAPlayerSite.Opposite].Func_UpdateCards();
                }

                if (!oppoflowers[2].Equals("0"))
                {
                    _initCardCount += 1;
                    if (_lastSite == GAPlayerSite.Opposite)
                    {
                        List<string> temp = new List<string>(oppoflowers[2].Split(new char[] { ',' }));
                        _lastID = temp[temp.Count - 1];
                    }

                    _gproxy.PlayerModels[GAPlayerSite.Opposite].Func_Restitution(oppoflowers[2], InitCardComplete);
                }
                // sb2 now reads "field9;field10;localHand;opponentCount".
                InitCardDate(sb2.ToString(), true);
            }

            //单人玩法需要注释掉
            SendNotification("DeskMediatorupdate index", site);
            SendNotification("DeskPlayerInfoMediatorupdate index", site);
            SendNotification("GameMenuMediatorshow");
            SendNotification("GameMenuMediatorshow info");



            // With nothing to restore, no InitCardComplete callback will arrive, so the recovery
            // lock is released here right away.
            if (_initCardCount == 0)
            {
                Main.instance.StartCoroutine(UnLockRecoverGame());
            }

            SendNotification("openluckybox", LuckyType.Open);
            SendNotification("LuckBoxMediatorsetduihuafeipopactive", true);

        }

        /// <summary>
        /// Does not call the base method. Readiness here only asks for cards to be dealt.
        /// </summary>
        public override void IsReady()
        {
            SendNotification("start give cards");
        }

        public override void GameEndInitView()
        {
            base.GameEndInitView();
        }

        public override void Func_Init()
        {
            // Runs the base setup, then shows the menu's next and exit options.
            base.Func_Init();
            SendNotification("GameMenuMediatorshow next exit");

        }

        /// <summary>
        /// The seat is the first character, with '1' rewritten to '2'. The clip id is the first 3
        /// characters of cmd, then the site's sound number, then the last 3 characters. For
        /// example, cmd "123xx456" with sound number 7 plays 1237456. cmd must have at least three
        /// characters, and uint.Parse throws on non-digits.
        /// </summary>
        public override void Func_InterestingPlay(string msg)
        {
            string cmd = msg.Substring(1);
            if (msg[0]=='1')
            {
                msg = '2'+cmd;
            }
            int si = msg[0] - '0';

            int length = cmd.Length;
            string str1 = cmd.Substring(0, 3);
            GAPlayerSite site = (GAPlayerSite)si;
            string str2 = _gproxy.Players[site].userSex == 1 ? "0" : "1";
            string str3 = _gproxy.Func_GetSoundNumber(site).ToString();
            string str4 = cmd.Substring(length - 3);
            string res = str1 + str3 + str4;
            
            GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(res), false);

            SendNotification("DeskPlayerInfoMediatorshow tip", msg);
        }

        /// <summary>
        /// State "2" is the exit case. It shows the waiting notice, player info and back-to-lobby
        /// option, and closes any previous game result.
        /// </summary>
        public override void Func_NetWorkDelayNotify(string state)
        {
            base.Func_NetWorkDelayNotify(state);

            //退出游戏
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
            SendNotification("ChallengTaskMediatorsettaskbaranchoroffset", 0F);

            // These two mediators get separate render queue values so their effects layer in a
            // fixed order.
            SendNotification("InterestingMediatorset render queue", 3010);
            SendNotification("PlayerCareMediatorset render quene", 2945);
        }

        /// <summary>
        /// Does the same seat registration as Func_InitPlayerInfo, including the base call, but
        /// skips PlayPlayerEffect.
        /// </summary>
        public override void Func_ReInitPlayerInfo()
        {
            base.Func_InitPlayerInfo();
            _players.Add(GAPlayerSite.MySite, _curTalbe.GetTableSiteByDSite(0).m_player);
            _players.Add(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(1).m_player);

            _gproxy.Func_SetSoundNumber(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(1).m_player.userSex);
        }

        

        protected override IEnumerator WaitForPlay(int rightCount, int oppoCount, int leftCount)
        {
            // Waits for the whole base coroutine to finish before showing the post-deal alerts.
            yield return base.WaitForPlay(rightCount, oppoCount, leftCount);

            ShowDealAutoMessage();
        }

        /// <summary>
        /// The table-fee notice is shown once per Taifei flag, which is cleared after use. A second
        /// alert appears when the banker is site 0 with BankerCount above 0 and WaitForOut set.
        /// </summary>
        protected virtual void ShowDealAutoMessage()
        {
            
            if (_gproxy.Taifei)
            {
                int taifei = GameClient.GetGameTaiFei();
                string str = taifei.ToString();
                string msg = "本局服务费  [D9D919]" + str + "[-]  快乐豆";
                SendNotification("deal auto tween alert", new GAAlertTweenInfo(msg, 2.0F, MsgType.Nomal));
                _gproxy.Taifei = false;
            }

            if ((int)_gproxy.BankerPositiion == 0 && _gproxy.BankerCount > 0 && _gproxy.WaitForOut)
            {
                SendNotification("deal auto tween alert", new GAAlertTweenInfo("您已连庄，无法退出游戏。", 2.0F, MsgType.Nomal));
            }
            
        }

        /// <summary>
        /// Seat 1 becomes 2 at both ends to match the four-site layout. The friend card positions
        /// are sent before the prop effect so the effect has them when it plays.
        /// </summary>
        public override void Func_UsedProps(int siteFrom, int siteTo, int type, int count)
        {
            GADeskPlayerInfoMediator deskPlayerInfoMediator = Facade.RetrieveMediator("DeskPlayerInfoMediator") as GADeskPlayerInfoMediator;
            List<Transform> friendPosition = deskPlayerInfoMediator.ViewComponent.FriendCardsPosition;
            SendNotification("PlayerCareMediatorset effect position", friendPosition);

            int site4To = siteTo == 1 ? 2 : siteTo;
            int site4From = siteFrom == 1 ? 2 : siteFrom;
            GAPropVo prop = new GAPropVo(site4From, site4To, type, count, true);
            SendNotification("PlayerCareMediatorshow prop effect",prop);
        }



    }
}
