/*
 * Drives the five-seat friend-table settlement screen. Func_InitUI finds the child objects under
 * fivePeopleVar and commonVar, hides the effects and buttons, and wires the button and
 * desk-background clicks. When a round ends, Func_ShowScore plays seat 0's sound and each seat's
 * success or fail effect, and Func_ShowSettleMent reveals the panel and uses FriendTable state to
 * decide whether the table buttons show. UpdateCancerRoomBtn and Func_UpdateCancerRoomTime share
 * the cancel-room label and a Main.updateEvent subscription that shows
 * FriendTable.GetPartEndWaitTime. Func_InitUI has to run before the other methods, because they
 * read the fields it fills.
 */
using System.Collections.Generic;

using UnityEngine;

using PelleVex;
using RenvoVio.BaseCom;
using BaseCom = RenvoVio.BaseCom;

namespace VeltaVia
{
    public class GAJzdFiveFriendTableSettlementView : GAJzdFiveSettlementView
    {
        public GameObject setttmentBtnTipsVar;
        UILabel cancerRoomLableTextVar;
        /// <summary>
        /// Base text for the cancel-room label, loaded in Func_InitUI; the countdown appends the
        /// remaining wait time to it.
        /// </summary>
        string cancerRoomTextVar;

        public GAJzdFiveFriendTableSettlementView(UIAsset asset) : base (asset)
        {
            cancerRoomTextVar = string.Empty;
        }
        protected override void Func_InitView()
        {
            base.Func_InitView();
        }
        public override void Func_InitUI()
        {
            // The five-seat root is used, and settlementParentVar points at the friend-table
            // panel, so the later show and close calls toggle that panel.
            baseParentVar = fivePeopleVar;
            baseParentVar.gameObject.SetActive(true);
            _settlementVar = baseParentVar.transform.Find("settlement").gameObject;
            settlementfTableVar = baseParentVar.transform.Find("settlemen_fTable").gameObject;
            settlementParentVar = settlementfTableVar;

            _anchorcenterVar = settlementParentVar.transform.Find("anchorcenter");
            _anchorrbVar = settlementParentVar.transform.Find("anchorrb");
            _anchorrtVar = settlementParentVar.transform.Find("anchorrt");
            _anchorltVar = settlementParentVar.transform.Find("anchorlt");
            _anchorlbVar = settlementParentVar.transform.Find("anchorlb");

            // Indices 0–4 follow the anchors center, rb, rt, lt, lb. Func_ShowScore indexes these
            // arrays by seat, so seat i's effects sit under the i-th anchor.
            _failInfoVar[0] = _anchorcenterVar.Find("scorefail").gameObject;
            _failInfoVar[1] = _anchorrbVar.Find("scorefail").gameObject;
            _failInfoVar[2] = _anchorrtVar.Find("scorefail").gameObject;
            _failInfoVar[3] = _anchorltVar.Find("scorefail").gameObject;
            _failInfoVar[4] = _anchorlbVar.Find("scorefail").gameObject;

            _sucessInfoVar[0] = _anchorcenterVar.Find("scoresucess").gameObject;
            _sucessInfoVar[1] = _anchorrbVar.Find("scoresucess").gameObject;
            _sucessInfoVar[2] = _anchorrtVar.Find("scoresucess").gameObject;
            _sucessInfoVar[3] = _anchorltVar.Find("scoresucess").gameObject;
            _sucessInfoVar[4] = _anchorlbVar.Find("scoresucess").gameObject;

            // Every effect object starts hidden and is only shown by the settlement and pingju
            // flows.
            _youwinParVar = _anchorcenterVar.Find("effect/youwin").gameObject;
            _youwinParVar.SetActive(false);
            _youWinanmitionVar = _anchorcenterVar.Find("effect/youwin/niyingle").gameObject;
            _youWinanmitionVar.SetActive(false);
            _pingjuAnmitationVar = _anchorcenterVar.Find("effect/pingpai/pingju").gameObject;
            _pingjuAnmitationVar.SetActive(false);

            _bgVar = settlementParentVar.transform.Find("background/deskbg").gameObject;
            _bgVar.SetActive(false);
            pingjuParVar = _anchorcenterVar.Find("effect/pingpai").gameObject;
            pingjuParVar.SetActive(false);
            _pingjuBgVar = _anchorcenterVar.Find("effect/pingpai/deskbg_pinju").gameObject;
            _pingjuBgVar.SetActive(false);

            _deskBgsVar = commonVar.Find("deskbgpanel").gameObject;
            _deskBgsVar.SetActive(true);
            _deskBgVar[0] = _deskBgsVar.transform.Find("xinshoubg").gameObject;
            _deskBgVar[1] = _deskBgsVar.transform.Find("chujibg").gameObject;
            _deskBgVar[2] = _deskBgsVar.transform.Find("zhongjibg").gameObject;
            _deskBgVar[3] = _deskBgsVar.transform.Find("gaojibg").gameObject;
            _deskBgVar[4] = _deskBgsVar.transform.Find("champinshigamebg").gameObject;
            _deskBgVar[5] = _deskBgsVar.transform.Find("fivepeople").gameObject;
            foreach (var temp in _deskBgVar)
            {
                temp.SetActive(false);
                // Removing the handler before adding it keeps exactly one Func_OnClick per
                // background, even if Func_InitUI runs more than once.
                UIEventListener.Get(temp).onClick -= new UIEventListener.VoidDelegate(Func_OnClick);
                UIEventListener.Get(temp).onClick += new UIEventListener.VoidDelegate(Func_OnClick);
            }

            settlementBtnsVar = baseParentVar.transform.Find("fTablebuttons");
            btnCancerRoomVar = settlementBtnsVar.Find("btnCancerRoom");
            btnContinueVar = settlementBtnsVar.Find("btnContinue");
            settlementBtnsVar.gameObject.SetActive(false);
            Func_SeltDeskBg();

            roomidVar = commonVar.transform.Find("Tips/Roomid").gameObject;
            commonVar.transform.Find("Tips").transform.localPosition = new Vector3(0, 194, 0);
            roomidVar.GetComponent<UILabel>().text = string.Empty;
            roomidVar.transform.Find("specialLabel").GetComponent<UILabel>().text = string.Empty;
            roomidVar.GetComponent<UILabel>().text = string.Empty;
            _settlementVar.SetActive(false);

            settlementfTableVar.SetActive(false);
            baseParentVar.gameObject.SetActive(true);
            settlmentEffectVar = _anchorcenterVar.Find("effect").gameObject;
            setttmentBtnTipsVar = btnCancerRoomVar.transform.Find("tips").gameObject;
            setttmentBtnTipsVar.transform.Find("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("330008");
            setttmentBtnTipsVar.SetActive(false);
            // Both buttons report through Func_OnPressfTableSettleMentButtons. The continue button
            // also gets Func_OnpressFinish, which hides the pressed button once its effect
            // finishes.
            EffectButtonEvent.Get(btnCancerRoomVar.gameObject).SetTarget(btnCancerRoomVar.gameObject, btnCancerRoomVar.gameObject);
            EffectButtonEvent.Get(btnCancerRoomVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_OnPressfTableSettleMentButtons);
            EffectButtonEvent.Get(btnContinueVar.gameObject).SetTarget(btnContinueVar.gameObject, btnContinueVar.gameObject);
            EffectButtonEvent.Get(btnContinueVar.gameObject).SetCallBackfinishWithObj(Func_OnPressfTableSettleMentButtons, Func_OnpressFinish);
            // The view registers with GAJzdSettmentScript only when an instance exists;
            // Func_ShowScore makes the same check before playing effects.
            if (GAJzdSettmentScript.Instance != null)
            {
                GAJzdSettmentScript.Instance.SetPrarm(this);
            }
            cancerRoomLableTextVar = btnCancerRoomVar.transform.Find("Label").GetComponent<UILabel>();
            _bgVar.transform.Find("fengdingLabel").gameObject.SetActive(false);
            cancerRoomTextVar = GATextManager.Instance.GetByID("330009");
            // Sets the buttons from the current FriendTable state as soon as the objects are
            // wired.
            Func_UpdateFTableContinueGameButton();
            Func_SetGameName(true);
        }
        public void Func_SetGameName(bool flag)
        {
            // The label text is fixed; flag only controls whether the game-type block is visible.
            commonVar.Find("gametype/Label_gametype").GetComponent<UILabel>().text = "5人尖子顶";
            commonVar.Find("gametype").gameObject.SetActive(flag);
        }
        private void Func_OnpressFinish(GameObject go)
        {
            go.SetActive(false);
        }
        /// <summary>
        /// Builds the room rules line from bracketed play-way names, then the room cost, then a
        /// no-props note, and places the line break by how many play ways there are.
        /// </summary>
        public override void Func_ShowSpecialTips()
        {
            Func_SetGameName(true);
            List<int> spePlayWays = FriendTable.GetSpePlayWays();
            string[] plays = new string[] { "310012", "310013", "310014" };
            string[] prices = new string[] { "340009", "340010", "340011" };
            string strSpecial = string.Empty;
            for (int i = 0; i < spePlayWays.Count; i++)
            {
                int way = spePlayWays[i];
                // Play-way values beyond the three known text IDs are skipped.
                if (way < plays.Length)
                {
                    strSpecial = strSpecial + "[" + GATextManager.Instance.GetByID(plays[way]) + "]  ";
                }
            }
            // With two or more ways the break comes before the cost. For example, ways {0,2} give
            // "[a]  [c]  \n[cost]", while a single way {1} gives "[b]  [cost]\n" through the check
            // below. An empty list gives just "[cost]" with no break.
            if (spePlayWays.Count > 1)
            {
                strSpecial += "\n";
            }

            if (FriendTable.GetCurCostWay() < prices.Length)
            {
                int fee = FriendTable.GetCurRoomCost();
                strSpecial = strSpecial + "[" + GATextManager.Instance.GetByID(prices[FriendTable.GetCurCostWay()], fee.ToString()) + "]";
            }
            if (spePlayWays.Count == 1)
            {
                strSpecial += "\n";
            }
            if (!FriendTable.CanUseDaoJu())
            {
                strSpecial = strSpecial + "  [" + GATextManager.Instance.GetByID("332008") + "]";
            }
            roomidVar.transform.Find("specialLabel").GetComponent<UILabel>().text = strSpecial;
            roomidVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("310005", BaseCom.FriendTable.GetCurFriendTableId());
            commonVar.transform.Find("Tips").gameObject.SetActive(true);
            if (FriendTable.GetClubId() > 0)
            {
                // The club id is padded to four digits, so 7 shows as "0007"; the block itself is
                // shown only for ids above zero.
                commonVar.Find("RoomClubInfo/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130222", FriendTable.GetClubId().ToString().PadLeft(4, '0'));
            }
            commonVar.Find("RoomClubInfo").gameObject.SetActive(FriendTable.GetClubId() > 0);
        }
        public override void Func_HideRoomInfo()
        {
            // Guarded on _view, so calling this before the view exists does nothing.
            if (_view != null)
            {
                commonVar.transform.Find("Tips").gameObject.SetActive(false);
                commonVar.Find("RoomClubInfo").gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Reads the local seat (display site 0) and does nothing if it is missing. With zero games
        /// played, the whole button bar is hidden. Otherwise, continue is hidden only when the seat
        /// state is 6, and the cancel-room button is shown with its countdown.
        /// </summary>
        public override void Func_UpdateFTableContinueGameButton()
        {
            TableSite site = FriendTable.GetTableSiteByDSite(0);
            if (site != null)
            {
                if (FriendTable.GetGameCount() == 0)
                {
                    settlementBtnsVar.gameObject.SetActive(false);
                }
                else
                {
                    if (site.g_site_state == 6)
                    {
                        btnContinueVar.gameObject.SetActive(false);
                    }
                    else
                    {
                        btnContinueVar.gameObject.SetActive(true);
                    }
                    UpdateCancerRoomBtn(true);
                }
            }
        }
        /// <summary>
        /// The handler receives the GameObject name ("btnCancerRoom" or "btnContinue"), which is
        /// how the two buttons are told apart.
        /// </summary>
        private void Func_OnPressfTableSettleMentButtons(GameObject go)
        {
            onPressfTableSettleMentButtonsVar(go.name);
        }
        /// <summary>
        /// The table buttons show while there is no end score or the game state is below 2;
        /// otherwise they stay hidden.
        /// </summary>
        public override void Func_ShowSettleMent(string[] score)
        {
            base.Func_ShowSettleMent(score);
            settlementParentVar.SetActive(true);
            if (FriendTable.GetFriendEndScore() == null || FriendTable.GetFriendGameState() < 2)
            {
                Func_SetFTableButtonsActive(true);
            }
            else
            {
                Func_SetFTableButtonsActive(false);
            }
        }

        public override void Func_ShowPingju()
        {
            // The friend-table panel is closed first so it does not stay over the pingju display.
            Func_CloseFTableSettlement();
            base.Func_ShowPingju();
        }
        public override void Func_ShowScore(string[] score)
        {
            // The background fade is reset to factor 0 before playing, so it restarts from
            // transparent on every round.
            _bgVar.SetActive(true);
            _bgVar.GetComponent<TweenAlpha>().enabled = true;
            _bgVar.GetComponent<TweenAlpha>().tweenFactor = 0.0f;
            _bgVar.GetComponent<TweenAlpha>().PlayForward();
            Func_CloseFTableSettlement();
            GAJzdDeskProxy desk = GameFacade.Instance.RetrieveProxy("JzdDeskProxy") as GAJzdDeskProxy;
            _bgVar.transform.Find("fengdingLabel").gameObject.SetActive(false);

            // Each score string is parsed per seat, up to desk.SiteCountVar. Both effects are
            // hidden first, then positive scores get the success effect, negative scores the fail
            // effect, and zero gets neither. Seat 0 plays sound "04" only for a positive score, so
            // a zero also plays "05". For example, {"10","-5","0",...} gives success on seat 0,
            // fail on seat 1, and nothing on seat 2.
            for (int i = 0; i < desk.SiteCountVar; i++)
            {
                int curscore = int.Parse(score[i]);
                _sucessInfoVar[i].SetActive(false);
                _failInfoVar[i].SetActive(false);
                if (i == 0)
                {
                    if (curscore > 0)
                    {
                        GAJzdSoundHelper.instance.Func_PlayEffectSound("04");
                    }
                    else
                    {
                        GAJzdSoundHelper.instance.Func_PlayEffectSound("05");
                    }
                }

                if (curscore > 0)
                {
                    Func_SucessEffect(i, curscore);
                }
                else if (curscore < 0)
                {
                    Func_FailEffect(i, curscore);
                }
            }

            if (GAJzdSettmentScript.Instance != null)
            {
                GAJzdSettmentScript.Instance.Func_PlayJzdFiveSettleMentEffect(score);
            }
        }
        /// <summary>
        /// One flag drives the bar, the continue button and the cancel-room button together.
        /// </summary>
        public override void Func_SetFTableButtonsActive(bool flag)
        {
            settlementBtnsVar.gameObject.SetActive(flag);
            btnContinueVar.gameObject.SetActive(flag);
            UpdateCancerRoomBtn(flag);
        }
        /// <summary>
        /// Resets the label to its base text. The countdown is subscribed only when the button is
        /// shown and the wait time is not negative; the remove-then-add keeps a single
        /// subscription. In every other case it is unsubscribed, so a hidden button stops updating.
        /// </summary>
        void UpdateCancerRoomBtn(bool flag)
        {
            settlementBtnsVar.gameObject.SetActive(flag);
            btnCancerRoomVar.gameObject.SetActive(flag);
            cancerRoomLableTextVar.text = cancerRoomTextVar;
            if (flag && FriendTable.GetPartEndWaitTime() >= 0)
            {
                Main.updateEvent -= Func_UpdateCancerRoomTime;
                Main.updateEvent += Func_UpdateCancerRoomTime;
            }
            else
            {
                Main.updateEvent -= Func_UpdateCancerRoomTime;
            }
        }
        /// <summary>
        /// Runs on each Main.updateEvent and appends the wait time, for example base text + " 12".
        /// Once the time reaches 0 or below, it shows " 0" and unsubscribes itself.
        /// </summary>
        void Func_UpdateCancerRoomTime()
        {
            cancerRoomLableTextVar.text = cancerRoomTextVar + " " + FriendTable.GetPartEndWaitTime();
            if (FriendTable.GetPartEndWaitTime() <= 0)
            {
                cancerRoomLableTextVar.text = cancerRoomTextVar + " 0";
                Main.updateEvent -= Func_UpdateCancerRoomTime;
            }
        }
        /// <summary>
        /// Hides the panel, then each effect child, then the effect root, so a later show of the
        /// root starts with every child off.
        /// </summary>
        public override void Func_CloseFTableSettlement()
        {
            base.Func_CloseFTableSettlement();
            settlementParentVar.gameObject.SetActive(false);
            Func_SetEffectChildHide();
            settlmentEffectVar.SetActive(false);
        }
        private void Func_SetEffectChildHide()
        {
            for (int i = 0; i < settlmentEffectVar.transform.childCount; i++)
            {
                settlmentEffectVar.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        public override void Func_SetSettmentBtnTipsActive(bool flag)
        {
            setttmentBtnTipsVar.SetActive(flag);
        }
    }
}
