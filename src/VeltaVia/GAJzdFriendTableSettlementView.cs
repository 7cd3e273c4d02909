/*
 * Builds and drives the end-of-round settlement panel for a friend-table game with three seats, on
 * top of a shared settlement base view. Func_InitView binds fields inherited from the base to
 * child objects found by path under the table root, and it must run before any show method,
 * because those methods use the fields. Func_ShowScore and Func_ShowPingju set up the win/loss or
 * draw display and then hand control to GAJzdSettmentScript for the animations. Button visibility
 * and a per-frame countdown on the cancel-room label follow friend-table state read from
 * BaseCom.FriendTable. The ...Nonvirt methods call the base implementations directly and skip
 * these overrides.
 */
using PelleVex;
using BaseCom = RenvoVio.BaseCom;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VeltaVia
{
    public class GAJzdFriendTableSettlementView : GAJzdSettlementBaseView
    {
        /// <summary>
        /// Cached in Func_InitView and rewritten every frame while the cancel-room countdown is
        /// subscribed.
        /// </summary>
        private UILabel cancerRoomLableTextVar;

        public GameObject setttmentBtnTipsVar;

        /// <summary>
        /// Base caption of the cancel-room button, loaded from a text ID in Func_InitView; the
        /// countdown appends the remaining wait time to it.
        /// </summary>
        private string cancerRoomTextVar;

        /// <summary>
        /// Starts as an empty string so the caption is non-null until Func_InitView loads the real
        /// text.
        /// </summary>
        public GAJzdFriendTableSettlementView(UIAsset asset) : base(asset)
        {
            this.cancerRoomTextVar = string.Empty;
        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
            // The parent points at the friend-table root, so Func_ShowSettleMent and
            // Func_CloseFTableSettlement show or hide the whole table panel through it.
            this.settlementParentVar = this.settlementfTableVar;
            this.settlementBtnsVar.gameObject.SetActive(true);
            this._anchorltVar = this.settlementfTableVar.transform.Find("anchorlt");
            this._anchorrtVar = this.settlementfTableVar.transform.Find("anchorrt");
            this._anchorcenterVar = this.settlementfTableVar.transform.Find("anchorcenter");
            this._anchorbtmVar = this.settlementfTableVar.transform.Find("anchorbtm");
            // Index 0 is the bottom anchor, 1 the right-top anchor and 2 the left-top anchor.
            // Func_ShowScore uses the same index as the score position, so score[0] drives the
            // bottom display.
            this._failInfoVar[0] = this._anchorbtmVar.Find("scorefail").gameObject;
            this._failInfoVar[1] = this._anchorrtVar.Find("scorefail").gameObject;
            this._failInfoVar[2] = this._anchorltVar.Find("scorefail").gameObject;
            this._sucessInfoVar[0] = this._anchorbtmVar.Find("scoresucess").gameObject;
            this._sucessInfoVar[1] = this._anchorrtVar.Find("scoresucess").gameObject;
            this._sucessInfoVar[2] = this._anchorltVar.Find("scoresucess").gameObject;
            this._youwinParVar = this._anchorcenterVar.Find("youwin").gameObject;
            this._youwinParVar.SetActive(false);
            this._youWinanmitionVar = this._anchorcenterVar.Find("youwin/niyingle").gameObject;
            this._youWinanmitionVar.SetActive(false);
            this._pingjuAnmitationVar = this.settlementfTableVar.transform.Find("anchorcenter/pingpai/pingju").gameObject;
            this._pingjuAnmitationVar.SetActive(false);
            this._bgVar = this.settlementfTableVar.transform.Find("background/deskbg").gameObject;
            this._bgVar.SetActive(false);
            this.pingjuParVar = this.settlementfTableVar.transform.Find("anchorcenter/pingpai").gameObject;
            this.pingjuParVar.SetActive(false);
            this._pingjuBgVar = this.settlementfTableVar.transform.Find("anchorcenter/pingpai/deskbg_pinju").gameObject;
            this._pingjuBgVar.SetActive(false);
            // The spring animation is looked up under _settlementVar, not under the friend-table
            // root like the other objects.
            this._chuntianAnmitionVar = this._settlementVar.transform.Find("chuntiananmition/chuntian").gameObject;
            this._chuntianVar = this._chuntianAnmitionVar.transform.Find("chuantian").gameObject;
            this._fanchuntianVar = this._chuntianAnmitionVar.transform.Find("fanchuntian").gameObject;
            this.setttmentBtnTipsVar = this.btnCancerRoomVar.transform.Find("tips").gameObject;
            this.setttmentBtnTipsVar.transform.Find("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("330008");
            this.setttmentBtnTipsVar.SetActive(false);
            // Both buttons target themselves and share one finish callback, which passes the
            // pressed GameObject's name on. The receiver can tell the buttons apart only by that
            // name.
            EffectButtonEvent.Get(this.btnCancerRoomVar.gameObject).SetTarget(this.btnCancerRoomVar.gameObject, this.btnCancerRoomVar.gameObject);
            EffectButtonEvent.Get(this.btnCancerRoomVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_OnPressfTableSettleMentButtons));
            EffectButtonEvent.Get(this.btnContinueVar.gameObject).SetTarget(this.btnContinueVar.gameObject, this.btnContinueVar.gameObject);
            EffectButtonEvent.Get(this.btnContinueVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_OnPressfTableSettleMentButtons));
            // The script registers this view only when its instance already exists; later calls
            // into it are null-checked in the same way.
            if (GAJzdSettmentScript.Instance != null)
            {
                GAJzdSettmentScript.Instance.SetPrarm(this);
            }
            this.commonVar.transform.Find("Tips").transform.localPosition = new Vector3(0f, 160f, 0f);
            this.roomidVar.transform.Find("specialLabel").GetComponent<UILabel>().text = string.Empty;
            this.roomidVar.GetComponent<UILabel>().text = string.Empty;
            this.cancerRoomLableTextVar = this.btnCancerRoomVar.transform.Find("Label").GetComponent<UILabel>();
            this._bgVar.transform.Find("fengdingLabel").gameObject.SetActive(false);
            this.cancerRoomTextVar = GATextManager.Instance.GetByID("330009");
            // Sets the button state once at init so the buttons match the current table state
            // before any settlement is shown.
            this.Func_UpdateFTableContinueGameButton();
            this.Func_SetGameName(true);
        }

        public void Func_SetGameName(bool flag)
        {
            this.commonVar.Find("gametype/Label_gametype").GetComponent<UILabel>().text = "3人尖子顶";
            this.commonVar.Find("gametype").gameObject.SetActive(flag);
        }

        private void Func_OnPressfTableSettleMentButtons(GameObject go)
        {
            this.onPressfTableSettleMentButtonsVar(go.name);
        }

        public override void Func_ShowSpecialTips()
        {
            this.Func_SetGameName(true);
            // Each play-way value is used as an index into the text-ID table below; values of 6 or
            // more add no tag.
            List<int> spePlayWays = BaseCom.FriendTable.GetSpePlayWays();
            string[] array = new string[]
            {
                "310012",
                "310013",
                "310034",
                "310042",
                "310043",
                "310044"
            };
            string[] array2 = new string[]
            {
                "340009",
                "340010",
                "340011"
            };
            string text = string.Empty;
            for (int i = 0; i < spePlayWays.Count; i++)
            {
                int num = spePlayWays[i];
                if (num < array.Length)
                {
                    // A line break goes before every even index after the first, counted over all
                    // entries, skipped ones included. Example: ways [0,2,3] give "[A][B]" and then
                    // "\n[C]" at i=2.
                    if (spePlayWays.Count > 1 && i > 0 && i % 2 == 0)
                    {
                        text += "\n";
                    }
                    text = text + "[" + GATextManager.Instance.GetByID(array[num]) + "]";
                }
            }
            int curCostWay = BaseCom.FriendTable.GetCurCostWay();
            // The cost way indexes the second table, and values of 3 or more add no cost tag. The
            // room cost is passed as the format argument of the chosen text.
            if (BaseCom.FriendTable.GetCurCostWay() < array2.Length)
            {
                string str = text;
                string str2 = "  [";
                GATextManager instance = GATextManager.Instance;
                string key = array2[BaseCom.FriendTable.GetCurCostWay()];
                int num = BaseCom.FriendTable.GetCurRoomCost();
                text = str + str2 + instance.GetByID(key, num.ToString()) + "]";
            }
            if (!BaseCom.FriendTable.CanUseDaoJu())
            {
                // Whether a line break comes before the no-props tag depends only on the number of
                // play ways (1 or 3), not on how many tags were actually written.
                if (spePlayWays.Count == 1 || spePlayWays.Count == 3)
                {
                    text += "\n";
                }
                text = text + "  [" + GATextManager.Instance.GetByID("332008") + "]";
            }
            this.roomidVar.transform.Find("specialLabel").GetComponent<UILabel>().text = text;
            this.roomidVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("310005", BaseCom.FriendTable.GetCurFriendTableId());

            this.commonVar.transform.Find("Tips").gameObject.SetActive(true);
            // The club ID is zero-padded to four digits, e.g. 42 becomes "0042". The club panel is
            // shown only when the ID is positive, as the next statement enforces.
            if (BaseCom.FriendTable.GetClubId() > 0)
            {
                UILabel component = this.commonVar.Find("RoomClubInfo/Label").GetComponent<UILabel>();
                GATextManager instance2 = GATextManager.Instance;
                string key2 = "130222";
                int num = BaseCom.FriendTable.GetClubId();
                component.text = instance2.GetByID(key2, num.ToString().PadLeft(4, '0'));
            }
            this.commonVar.Find("RoomClubInfo").gameObject.SetActive(BaseCom.FriendTable.GetClubId() > 0);
        }

        public override void Func_HideRoomInfo()
        {
            // Nothing is hidden until the base view object exists.
            if (this._view != null)
            {
                this.commonVar.transform.Find("Tips").gameObject.SetActive(false);
                this.commonVar.Find("RoomClubInfo").gameObject.SetActive(false);
            }
        }

        public override void Func_SeltDeskBg()
        {
            // Only the first desk background is switched on, and both desk notifications are sent
            // with 0.
            this._deskBgVar[0].SetActive(true);
            GameFacade.Instance.SendNotification("JzdDeskMediatorshowbghuabian", 0);
            GameFacade.Instance.SendNotification("JzdDeskMediatorupdatezuodian", 0);
        }

        public override void Func_ShowSettleMent(string[] score)
        {
            base.Func_ShowSettleMent(score);
            this.settlementParentVar.SetActive(true);
            // Buttons stay visible when no final score exists yet or the game state is below 2.
            // Example: with a final score present and state 2, the buttons are hidden.
            this.Func_SetFTableButtonsActive(BaseCom.FriendTable.GetFriendEndScore() == null || BaseCom.FriendTable.GetFriendGameState() < 2);
        }

        public override void Func_ShowScore(string[] score)
        {
            // Resetting tweenFactor to 0 before PlayForward makes the fade replay from the start
            // on every settlement, not only the first.
            this._bgVar.SetActive(true);
            this._bgVar.GetComponent<TweenAlpha>().enabled = true;
            this._bgVar.GetComponent<TweenAlpha>().tweenFactor = 0f;
            this._bgVar.GetComponent<TweenAlpha>().PlayForward();
            GAJzdDeskProxy gajzdDeskProxy = GameFacade.Instance.RetrieveProxy("JzdDeskProxy") as GAJzdDeskProxy;
            this._bgVar.transform.Find("fengdingLabel").gameObject.SetActive(false);
            bool isWin = false;
            // The array is expected to hold four entries: three seat scores and a flag at index 3,
            // which the loop excludes through Length - 1. A non-numeric seat score makes int.Parse
            // throw a FormatException.
            int num = Convert.ToInt32(score[3]);
            for (int i = 0; i < score.Length - 1; i++)
            {
                int num2 = int.Parse(score[i]);
                this._sucessInfoVar[i].SetActive(false);
                this._failInfoVar[i].SetActive(false);
                // Only seat 0 picks the sound and the win result passed to the settlement script.
                if (i == 0)
                {
                    if (num2 > 0)
                    {
                        GAJzdSoundHelper.instance.Func_PlayEffectSound("04");
                        isWin = true;
                    }
                    else
                    {
                        GAJzdSoundHelper.instance.Func_PlayEffectSound("05");
                        isWin = false;
                    }
                }
                if (num2 > 0)
                {
                    this.Func_SucessEffect(i, num2);
                }
                else if (num2 < 0)
                {
                    this.Func_FailEffect(i, num2);
                }
                else if (num2 == 0)
                {
                    if (i != gajzdDeskProxy.NChuaiSiteVar)
                    {
                        if (num == 1)
                        {
                            this.Func_FailEffect(i, num2);
                        }
                        else
                        {
                            this.Func_SucessEffect(i, num2);
                        }
                    }
                    else if (num == 1)
                    {
                        this.Func_SucessEffect(i, num2);
                    }
                    else
                    {
                        this.Func_FailEffect(i, num2);
                    }
                }
            }
            // Sent after all seat effects are set up, and before the script starts its win check.
            GameFacade.Instance.SendNotification("JzdDeskMediatorupdatemybean");
            if (GAJzdSettmentScript.Instance != null)
            {
                GAJzdSettmentScript.Instance.Func_StartCheckIswin(isWin);
            }
        }

        public override void Func_ShowPingju()
        {
            this._pingjuBgVar.SetActive(true);
            this._pingjuBgVar.GetComponent<TweenAlpha>().enabled = true;
            this._pingjuBgVar.GetComponent<TweenAlpha>().tweenFactor = 0f;
            this._pingjuBgVar.GetComponent<TweenAlpha>().PlayForward();
            this.pingjuParVar.SetActive(true);
            // The fixed 3 matches the three seat entries bound in Func_InitView.
            for (int i = 0; i < 3; i++)
            {
                this._sucessInfoVar[i].SetActive(false);
                this._failInfoVar[i].SetActive(false);
            }
            if (GAJzdSettmentScript.Instance != null)
            {
                GAJzdSettmentScript.Instance.Func_StartPlayPingjuAnmition();
            }
        }

        public override void Func_CloseFTableSettlement()
        {
            // The base close runs first, then the table root and every win and draw animation
            // object are hidden, so the next settlement starts hidden.
            base.Func_CloseFTableSettlement();
            this.settlementParentVar.gameObject.SetActive(false);
            this._youwinParVar.SetActive(false);
            this._youWinanmitionVar.SetActive(false);
            this._pingjuAnmitationVar.SetActive(false);
        }

        public override void Func_SetFTableButtonsActive(bool flag)
        {
            base.Func_SetFTableButtonsActive(flag);
            // settlementBtnsVar is set again inside Func_UpdateCancerRoomBtn with the same flag,
            // so both calls agree.
            this.settlementBtnsVar.gameObject.SetActive(flag);
            this.Func_UpdateCancerRoomBtn(flag);
            this.btnContinueVar.gameObject.SetActive(flag);
        }

        private void Func_UpdateCancerRoomBtn(bool flag)
        {
            this.settlementBtnsVar.gameObject.SetActive(flag);
            this.btnCancerRoomVar.gameObject.SetActive(flag);
            this.cancerRoomLableTextVar.text = this.cancerRoomTextVar;
            // Unsubscribing before subscribing keeps exactly one handler when this method is
            // called repeatedly. A false flag or a negative wait time only unsubscribes, which
            // stops the countdown.
            if (flag && BaseCom.FriendTable.GetPartEndWaitTime() >= 0)
            {
                Main.updateEvent -= this.Func_UpdateCancerRoomTime;
                Main.updateEvent += this.Func_UpdateCancerRoomTime;
                return;
            }
            Main.updateEvent -= this.Func_UpdateCancerRoomTime;
        }

        private void Func_UpdateCancerRoomTime()
        {
            // Runs each frame through Main.updateEvent. Once the wait time reaches 0 or less, the
            // caption is held at " 0" and the handler removes itself.
            this.cancerRoomLableTextVar.text = this.cancerRoomTextVar + " " + BaseCom.FriendTable.GetPartEndWaitTime();
            if (BaseCom.FriendTable.GetPartEndWaitTime() <= 0)
            {
                this.cancerRoomLableTextVar.text = this.cancerRoomTextVar + " 0";
                Main.updateEvent -= this.Func_UpdateCancerRoomTime;
            }
        }

        public override void Func_UpdateFTableContinueGameButton()
        {
            // Reads the table site at display seat 0; when there is none, the buttons are left as
            // they are.
            BaseCom.TableSite tableSiteByDSite = BaseCom.FriendTable.GetTableSiteByDSite(0);
            if (tableSiteByDSite != null)
            {
                // Before any game has been played, the whole button bar is hidden and the method
                // returns without touching the cancel button or the countdown.
                if (BaseCom.FriendTable.GetGameCount() == 0)
                {
                    this.settlementBtnsVar.gameObject.SetActive(false);
                    return;
                }
                // Site state 6 hides the continue button; any other state shows it.
                if (tableSiteByDSite.g_site_state == 6)
                {
                    this.btnContinueVar.gameObject.SetActive(false);
                }
                else
                {
                    this.btnContinueVar.gameObject.SetActive(true);
                }
                // Shows the cancel-room button and restarts its countdown if the table reports a
                // wait time of 0 or more.
                this.Func_UpdateCancerRoomBtn(true);
            }
        }

        public override void Func_SetSettmentBtnTipsActive(bool flag)
        {
            this.setttmentBtnTipsVar.SetActive(flag);
        }

        /// <summary>
        /// Calls the base Func_InitView alone, without the friend-table object binding above.
        /// </summary>
        public void Func_InitViewNonvirt()
        {
            base.Func_InitView();
        }

        public void Func_ShowSpecialTipsNonvirt()
        {
            base.Func_ShowSpecialTips();
        }

        public void Func_HideRoomInfoNonvirt()
        {
            base.Func_HideRoomInfo();
        }

        public void Func_SeltDeskBgNonvirt()
        {
            base.Func_SeltDeskBg();
        }

        public void Func_ShowSettleMentNonvirt(string[] P0)
        {
            base.Func_ShowSettleMent(P0);
        }

        public void Func_ShowScoreNonvirt(string[] P0)
        {
            base.Func_ShowScore(P0);
        }

        public void Func_ShowPingjuNonvirt()
        {
            base.Func_ShowPingju();
        }

        public void Func_CloseFTableSettlementNonvirt()
        {
            base.Func_CloseFTableSettlement();
        }

        public void Func_SetFTableButtonsActiveNonvirt(bool P0)
        {
            base.Func_SetFTableButtonsActive(P0);
        }

        public void Func_UpdateFTableContinueGameButtonNonvirt()
        {
            base.Func_UpdateFTableContinueGameButton();
        }

        public void Func_SetSettmentBtnTipsActiveNonvirt(bool P0)
        {
            base.Func_SetSettmentBtnTipsActive(P0);
        }
    }
}
