/*
 * Builds and drives the settlement panel for a three-seat friend-table game. Func_InitView finds
 * the panel's children under the three-player parent, hides the result effects, sends both button
 * presses to one string callback, and hands this view to the settlement script instance.
 * Func_ShowSettleMent reads a score array and either shows scores at once or passes them to the
 * script's chuntian animation. Func_ShowScore marks each seat as a win or a fail and passes seat
 * 0's result to the script's win check. While the cancel-room button shows, a per-frame handler on
 * Main.updateEvent appends a countdown to its label.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelleVex;

namespace VelneRel
{
    public class GADdzFriendTableSettlementView : GADdzSettlementView
    {
        /// <summary>
        /// Label of the cancel-room button; Func_UpdateCancerRoomTime appends the countdown to it.
        /// </summary>
        private UILabel cancerRoomLableTextVar;

        public GameObject setttmentBtnTipsVar;

        /// <summary>
        /// Receives the pressed button's object name, so "btnCancerRoom" or "btnContinue". It is
        /// invoked directly, so it has to be assigned before either button can be pressed.
        /// </summary>
        public Action<string> onPressfTableSettleMentButtonsVar;

        /// <summary>
        /// Base caption of the cancel-room button, loaded in Func_InitView; every countdown update
        /// rebuilds the label from it.
        /// </summary>
        private string cancerRoomTextVar;

        public GADdzFriendTableSettlementView(PelleVex.UIAsset asset)
          : base(asset)
        {
            this.cancerRoomTextVar = string.Empty;
        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
            // Every Find below resolves under the three-player parent, so this assignment has to
            // come first. Pointing settlementParentVar at the friend-table panel makes the members
            // that use settlementParentVar act on this panel.
            this.baseParentVar = threePeopleVar;
            this.settlementfTableVar = ((Component)((Component)this.baseParentVar).transform.Find("settlemen_fTable")).gameObject;
            this.settlementParentVar = this.settlementfTableVar;
            this.settlementBtnsVar = ((Component)this.baseParentVar).transform.Find("fTablebuttons");
            this.btnCancerRoomVar = this.settlementBtnsVar.Find("btnCancerRoom");
            this.btnContinueVar = this.settlementBtnsVar.Find("btnContinue");
            ((Component)this.settlementBtnsVar).gameObject.SetActive(true);
            this._anchorltVar = this.settlementfTableVar.transform.Find("anchorlt");
            this._anchorrtVar = this.settlementfTableVar.transform.Find("anchorrt");
            this._anchorcenterVar = this.settlementfTableVar.transform.Find("anchorcenter");
            this._anchorbtmVar = this.settlementfTableVar.transform.Find("anchorbtm");
            // Seat index 0 is the bottom anchor, 1 the right and 2 the left; Func_ShowScore uses
            // the same order for score[1] to score[3].
            this._failInfoVar[0] = ((Component)this._anchorbtmVar.Find("scorefail")).gameObject;
            this._failInfoVar[1] = ((Component)this._anchorrtVar.Find("scorefail")).gameObject;
            this._failInfoVar[2] = ((Component)this._anchorltVar.Find("scorefail")).gameObject;
            this._sucessInfoVar[0] = ((Component)this._anchorbtmVar.Find("scoresucess")).gameObject;
            this._sucessInfoVar[1] = ((Component)this._anchorrtVar.Find("scoresucess")).gameObject;
            this._sucessInfoVar[2] = ((Component)this._anchorltVar.Find("scoresucess")).gameObject;
            this._youwinParVar = ((Component)this._anchorcenterVar.Find("youwin")).gameObject;
            this._youwinParVar.SetActive(false);
            this._youWinanmitionVar = ((Component)this._anchorcenterVar.Find("youwin/niyingle")).gameObject;
            this._youWinanmitionVar.SetActive(false);
            this._bgVar = ((Component)this.settlementfTableVar.transform.Find("background/deskbg")).gameObject;
            this._bgVar.SetActive(false);
            this._chuntianAnmitionVar = ((Component)this.settlementParentVar.transform.Find("chuntiananmition/chuntian")).gameObject;
            this._chuntianVar = ((Component)this._chuntianAnmitionVar.transform.Find("chuantian")).gameObject;
            this._fanchuntianVar = ((Component)this._chuntianAnmitionVar.transform.Find("fanchuntian")).gameObject;
            this.setttmentBtnTipsVar = ((Component)((Component)this.btnCancerRoomVar).transform.Find("tips")).gameObject;
            ((Component)this.setttmentBtnTipsVar.transform.Find("Label")).GetComponent<UILabel>().text = PelleVex.GATextManager.Instance.GetByID("330008");
            this.setttmentBtnTipsVar.SetActive(false);
            // Both buttons fire the same handler when their press tween finishes, and that handler
            // tells them apart only by object name.
            EffectButtonEvent.Get(((Component)this.btnCancerRoomVar).gameObject).SetTarget(((Component)this.btnCancerRoomVar).gameObject, ((Component)this.btnCancerRoomVar).gameObject);
            EffectButtonEvent.Get(((Component)this.btnCancerRoomVar).gameObject).SetPlayTweenFinishCallBackWithObj(Func_OnPressfTableSettleMentButtons);
            EffectButtonEvent.Get(((Component)this.btnContinueVar).gameObject).SetTarget(((Component)this.btnContinueVar).gameObject, ((Component)this.btnContinueVar).gameObject);
            EffectButtonEvent.Get(((Component)this.btnContinueVar).gameObject).SetPlayTweenFinishCallBackWithObj(Func_OnPressfTableSettleMentButtons);
            // The view is registered only when a settlement script instance exists; otherwise this
            // step is skipped.
            if ((UnityEngine.Object)PelleVex.GADdzSettmentScript.Instance != (UnityEngine.Object)null)
                PelleVex.GADdzSettmentScript.Instance.Func_SetPrarm(this);
            ((Component)((Component)this.commonVar).transform.Find("Tips")).transform.localPosition = new Vector3(0.0f, 160f, 0.0f);
            ((Component)this.roomidVar.transform.Find("specialLabel")).GetComponent<UILabel>().text = string.Empty;
            this.roomidVar.GetComponent<UILabel>().text = string.Empty;
            // The label and caption must be cached before Func_UpdateFTableContinueGameButton runs
            // on the next lines, because that method can call Func_UpdateCancerRoomBtn, which
            // writes to both.
            this.cancerRoomLableTextVar = ((Component)((Component)this.btnCancerRoomVar).transform.Find("Label")).GetComponent<UILabel>();
            this.cancerRoomTextVar = PelleVex.GATextManager.Instance.GetByID("330009");
            Func_UpdateFTableContinueGameButton();
            Func_GASetGameName(true);
        }

        public void Func_GASetGameName(bool flag)
        {
            ((Component)this.commonVar.Find("gametype/Label_gametype")).GetComponent<UILabel>().text = "斗地主";
            ((Component)this.commonVar.Find("gametype")).gameObject.SetActive(flag);
        }

        private void Func_OnPressfTableSettleMentButtons(GameObject go)
        {
            this.onPressfTableSettleMentButtonsVar(((UnityEngine.Object)go).name);
        }

        public override void Func_SetFTableButtonsActive(bool flag)
        {
            base.Func_SetFTableButtonsActive(flag);
            ((Component)this.settlementBtnsVar).gameObject.SetActive(flag);
            // The cancel button and its countdown follow the same flag as the button row.
            this.Func_UpdateCancerRoomBtn(flag);
            ((Component)this.btnContinueVar).gameObject.SetActive(flag);
        }

        private void Func_UpdateCancerRoomBtn(bool flag)
        {
            ((Component)this.settlementBtnsVar).gameObject.SetActive(flag);
            ((Component)this.btnCancerRoomVar).gameObject.SetActive(flag);
            // Resetting to the base caption removes any countdown left from an earlier round.
            this.cancerRoomLableTextVar.text = this.cancerRoomTextVar;
            if (flag && RenvoVio.BaseCom.FriendTable.GetPartEndWaitTime() >= 0)
            {
                // Removing the handler before adding it keeps a single subscription, even when
                // this method runs several times.
                Main.updateEvent -= Func_UpdateCancerRoomTime;
                Main.updateEvent += Func_UpdateCancerRoomTime;
            }
            else
                Main.updateEvent -= this.Func_UpdateCancerRoomTime;
        }

        private void Func_UpdateCancerRoomTime()
        {
            // For example, a wait time of 12 produces the caption followed by " 12".
            this.cancerRoomLableTextVar.text = this.cancerRoomTextVar + " " + RenvoVio.BaseCom.FriendTable.GetPartEndWaitTime();
            // Once the wait time reaches zero or below, the label settles on " 0" and the handler
            // unsubscribes itself.
            if (RenvoVio.BaseCom.FriendTable.GetPartEndWaitTime() > 0)
                return;
            this.cancerRoomLableTextVar.text = this.cancerRoomTextVar + " 0";
            Main.updateEvent -= this.Func_UpdateCancerRoomTime;
        }

        public override void Func_UpdateFTableContinueGameButton()
        {
            RenvoVio.BaseCom.TableSite tableSiteByDsite = RenvoVio.BaseCom.FriendTable.GetTableSiteByDSite(0);
            // There is no seat at display site 0, so the buttons are left unchanged.
            if (tableSiteByDsite == null)
                return;
            // With a game count of 0 the whole button row is hidden and the cancel-room countdown
            // is not started.
            if (RenvoVio.BaseCom.FriendTable.GetGameCount() == 0)
                ((Component)this.settlementBtnsVar).gameObject.SetActive(false);
            else
            {
                // Seat state 6 hides only the continue button. The cancel-room button is shown
                // with its countdown in both cases.
                if (tableSiteByDsite.g_site_state == 6)
                    ((Component)this.btnContinueVar).gameObject.SetActive(false);
                else
                    ((Component)this.btnContinueVar).gameObject.SetActive(true);
                this.Func_UpdateCancerRoomBtn(true);
            }
        }

        public override void Func_ShowSpecialTips()
        {
            this.Func_GASetGameName(true);
            List<int> spePlayWays = RenvoVio.BaseCom.FriendTable.GetSpePlayWays();
            // Each entry of spePlayWays indexes into strArray1, and values of 6 or more are
            // skipped. For example, [1, 3] appends two bracketed texts.
            string[] strArray1 = new string[6] { "340006", "340007", "340008", "340029", "340022", "340023" };
            string[] strArray2 = new string[3] { "340009", "340010", "340011" };
            string text = string.Empty;
            for (int index = 0; index < spePlayWays.Count; ++index)
            {
                int num = spePlayWays[index];
                if (num < strArray1.Length)
                    text = text + "[" + PelleVex.GATextManager.Instance.GetByID(strArray1[num]) + "]";
            }
            // The cost way selects one of three texts, formatted with the current room cost and
            // placed on a new line.
            if (RenvoVio.BaseCom.FriendTable.GetCurCostWay() < strArray2.Length)
                text = text + "\n[" + PelleVex.GATextManager.Instance.GetByID(strArray2[RenvoVio.BaseCom.FriendTable.GetCurCostWay()], RenvoVio.BaseCom.FriendTable.GetCurRoomCost().ToString()) + "]";
            if (!RenvoVio.BaseCom.FriendTable.CanUseDaoJu())
                text = text + "  [" + PelleVex.GATextManager.Instance.GetByID("332008") + "]";
            ((Component)this.roomidVar.transform.Find("specialLabel")).GetComponent<UILabel>().text = text;
            this.roomidVar.GetComponent<UILabel>().text = PelleVex.GATextManager.Instance.GetByID("310005", RenvoVio.BaseCom.FriendTable.GetCurFriendTableId());
            ((Component)((Component)this.commonVar).transform.Find("Tips")).gameObject.SetActive(true);
            // The club id is padded to four digits, so 42 shows as "0042". The club row is visible
            // only when the id is positive.
            if (RenvoVio.BaseCom.FriendTable.GetClubId() > 0)
                ((Component)this.commonVar.Find("RoomClubInfo/Label")).GetComponent<UILabel>().text = PelleVex.GATextManager.Instance.GetByID("130222", RenvoVio.BaseCom.FriendTable.GetClubId().ToString().PadLeft(4, '0'));
            ((Component)this.commonVar.Find("RoomClubInfo")).gameObject.SetActive(RenvoVio.BaseCom.FriendTable.GetClubId() > 0);
        }

        public override void Func_SeltDeskBg()
        {
            // Only the first desk background is enabled. The two notifications pass 0 as their
            // argument.
            this._deskBgVar[0].SetActive(true);
            PelleVex.GameFacade.Instance.SendNotification("DdzDeskMediatorshowbghuabian", 0);
            PelleVex.GameFacade.Instance.SendNotification("DdzDeskMediatorupdatezuodian", 0);
        }

        public override void Func_CloseFTableSettlement()
        {
            base.Func_CloseFTableSettlement();
            this.settlementParentVar.gameObject.SetActive(false);
            // Three seats; this clears every result marker so the next round starts hidden.
            for (int index = 0; index < 3; ++index)
            {
                this._sucessInfoVar[index].SetActive(false);
                this._failInfoVar[index].SetActive(false);
            }
            this._youwinParVar.SetActive(false);
            this._youWinanmitionVar.SetActive(false);
        }

        public override void Func_SetSettmentBtnTipsActive(bool flag)
        {
            this.setttmentBtnTipsVar.SetActive(flag);
        }

        public void Func_HideRoomInfo()
        {
            // Nothing is hidden when _view is null.
            if ((UnityEngine.Object)this._view == (UnityEngine.Object)null)
                return;
            ((Component)((Component)this.commonVar).transform.Find("Tips")).gameObject.SetActive(false);
            ((Component)this.commonVar.Find("RoomClubInfo")).gameObject.SetActive(false);
        }

        public override void Func_ShowSettleMent(string[] score)
        {
            if ((UnityEngine.Object)this._view == (UnityEngine.Object)null)
                return;
            this._bgVar.SetActive(false);
            // score[0] is the result flag, score[1] to score[3] are the seat scores, and score[4]
            // is the chuntian value. "0" shows scores now. Any other value is parsed and sent,
            // with the whole array, to the script's animation. Without a script instance, nonzero
            // values show no scores, but the panel is still activated.
            if (score[4].Equals("0"))
                this.Func_ShowScore(score);
            else
            {
                int info = int.Parse(score[4]);
                if ((UnityEngine.Object)PelleVex.GADdzSettmentScript.Instance != (UnityEngine.Object)null)
                    PelleVex.GADdzSettmentScript.Instance.Func_StartPlayChuntianAnmition(new PelleVex.GADdzSettmentInfo(info, score));
            }
            this.settlementParentVar.SetActive(true);
        }

        public override void Func_ShowScore(string[] score)
        {
            this.settlementParentVar.SetActive(true);
            this._bgVar.SetActive(true);
            // The tween factor is reset to 0 so the background fade replays from the start every
            // time.
            this._bgVar.GetComponent<TweenAlpha>().tweenFactor = 0.0f;
            this._bgVar.GetComponent<TweenAlpha>().PlayForward();
            int num1 = Convert.ToInt32(score[0]);
            GADdzDeskProxy gaddzDeskProxy = PelleVex.GameFacade.Instance.RetrieveProxy("DdzDeskProxy") as GADdzDeskProxy;
            RenvoVio.BaseCom.GameRoom curGameRoom = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
            if (curGameRoom != null)
            {
                ((Component)this._bgVar.transform.Find("fengdingLabel")).GetComponent<UILabel>().text = "本房封顶：" + (object)curGameRoom.max_lose_win;
                ((Component)this._bgVar.transform.Find("fengdingLabel")).gameObject.SetActive(curGameRoom.max_lose_win != 0);
            }
            bool flag = false;
            string[] strArray = new string[3]
            {
        score[1],
        score[2],
        score[3]
            };
            for (int index = 0; index < strArray.Length; ++index)
            {
                this._sucessInfoVar[index].SetActive(false);
                this._failInfoVar[index].SetActive(false);
                // A positive score marks success and a negative one marks failure. For a score of
                // 0 the outcome depends on the NDizhuSite seat and num1: with num1 == 1, that seat
                // succeeds and the other seats fail, and otherwise it is the reverse. Example:
                // num1 = 1, NDizhuSite = 2, score 0 at index 2 gives success.
                int num2 = int.Parse(strArray[index]);
                if (num2 > 0)
                    this.Func_SucessEffect(index, num2);
                else
                {
                    if (num2 == 0)
                    {
                        if (index != gaddzDeskProxy.NDizhuSite)
                        {
                            if (num1 == 1)
                                this.Func_FailEffect(index, num2);
                            else
                                this.Func_SucessEffect(index, num2);
                        }
                        else if (num1 == 1)
                            this.Func_SucessEffect(index, num2);
                        else
                            this.Func_FailEffect(index, num2);
                    }
                    else
                        this.Func_FailEffect(index, num2);
                }
                // Only seat 0 picks the sound and the win flag. The flag is true only for a
                // positive score, even when a zero score was drawn as a success.
                if (index == 0)
                {
                    if (num2 > 0)
                    {
                        GADdzSoundHelper.instance.Func_PlayEffectSound("04");
                        flag = true;
                    }
                    else
                    {
                        GADdzSoundHelper.instance.Func_PlayEffectSound("05");
                        flag = false;
                    }
                }
            }
            // The lucky-box effect is skipped once the friend table has ended.
            if (!Common.GAGameProxy.IsFriendTableEnd)
                PelleVex.GameFacade.Instance.SendNotification("openluckybox", PelleVex.LuckyType.ToPlayEffect);
            PelleVex.GameFacade.Instance.SendNotification("DdzDeskMediatorupdatemybean");
            // The flag goes to the script's win check, which shows the win effect for true and
            // then schedules the delayed end.
            if ((UnityEngine.Object)PelleVex.GADdzSettmentScript.Instance != (UnityEngine.Object)null)
                PelleVex.GADdzSettmentScript.Instance.Func_StartCheckIsWin(flag);
            // The buttons are hidden exactly when an end score exists and the game state is at
            // least 2. This is the same condition StartEnd uses to end the game.
            this.Func_SetFTableButtonsActive(RenvoVio.BaseCom.FriendTable.GetFriendEndScore() == null || RenvoVio.BaseCom.FriendTable.GetFriendGameState() < 2);
        }
    }
}
