/*
 * Builds and drives the settlement screen for a four-seat table, on top of
 * GAJzdSettlementBaseView. Func_InitUI must run before anything else. It looks up the scene
 * objects under fourPeopleVar, fills the per-seat score arrays, hides the effects and registers
 * the view with GAJzdSettmentScript. Func_ShowSettleMent then takes the per-seat score strings. If
 * all of the first five are "0" it treats the round as a draw and calls Func_ShowPingju. Otherwise
 * it calls Func_ShowScore, which shows a gain or loss label per seat and passes the scores on to
 * the settlement script.
 */
using System;
using VelneRel;
using PelleVex;
using RenvoVio.BaseCom;
using UnityEngine;
namespace VeltaVia {
    /// <summary>
    /// Seat index i maps to anchors in a fixed order: 0 center, 1 rb, 2 rt, 3 lt.
    /// </summary>
    public class JzdFourSettlementView : GAJzdSettlementBaseView {
        public JzdFourSettlementView(UIAsset asset) : base(asset) {
            // Both arrays hold exactly four seats, so any seat index passed to the effect methods
            // must be 0 to 3.
            _failInfoVar = new GameObject[4];
            _sucessInfoVar = new GameObject[4];
        }
        protected override void Func_InitView() {
            base.Func_InitView();
        }
        /// <summary>
        /// Looks up every object it needs by hierarchy path, so a renamed child makes Find return
        /// null and the following .gameObject throws. Effects start hidden and the settlement panel
        /// is switched off, leaving the root visible.
        /// </summary>
        public override void Func_InitUI() {
            baseParentVar = fourPeopleVar;
            _settlementVar = baseParentVar.transform.Find("settlement").gameObject;
            settlementfTableVar = baseParentVar.transform.Find("settlemen_fTable").gameObject;
            settlementParentVar = _settlementVar;
            _anchorcenterVar = _settlementVar.transform.Find("anchorcenter");
            _anchorrbVar = _settlementVar.transform.Find("anchorrb");
            _anchorrtVar = _settlementVar.transform.Find("anchorrt");
            _anchorltVar = _settlementVar.transform.Find("anchorlt");
            _failInfoVar[0] = _anchorcenterVar.Find("scorefail").gameObject;
            _failInfoVar[1] = _anchorrbVar.Find("scorefail").gameObject;
            _failInfoVar[2] = _anchorrtVar.Find("scorefail").gameObject;
            _failInfoVar[3] = _anchorltVar.Find("scorefail").gameObject;
            _sucessInfoVar[0] = _anchorcenterVar.Find("scoresucess").gameObject;
            _sucessInfoVar[1] = _anchorrbVar.Find("scoresucess").gameObject;
            _sucessInfoVar[2] = _anchorrtVar.Find("scoresucess").gameObject;
            _sucessInfoVar[3] = _anchorltVar.Find("scoresucess").gameObject;
            _youwinParVar = _anchorcenterVar.Find("effect/youwin").gameObject;
            _youwinParVar.SetActive(false);
            _youWinanmitionVar = _anchorcenterVar.Find("effect/youwin/niyingle").gameObject;
            _youWinanmitionVar.SetActive(false);
            _pingjuAnmitationVar = _anchorcenterVar.Find("effect/pingpai/pingju").gameObject;
            _pingjuAnmitationVar.SetActive(false);
            _bgVar = _settlementVar.transform.Find("background/deskbg").gameObject;
            _bgVar.SetActive(false);
            pingjuParVar = _anchorcenterVar.Find("effect/pingpai").gameObject;
            pingjuParVar.SetActive(false);
            _pingjuBgVar = _anchorcenterVar.Find("effect/pingpai/deskbg_pinju").gameObject;
            _pingjuBgVar.SetActive(false);
            _chuntianAnmitionVar = _settlementVar.transform.Find("chuntiananmition/chuntian").gameObject;
            _chuntianVar = _chuntianAnmitionVar.transform.Find("chuantian").gameObject;
            _fanchuntianVar = _chuntianAnmitionVar.transform.Find("fanchuntian").gameObject;
            _deskBgsVar = commonVar.Find("deskbgpanel").gameObject;
            _deskBgsVar.SetActive(true);
            _deskBgVar[0] = _deskBgsVar.transform.Find("xinshoubg").gameObject;
            _deskBgVar[1] = _deskBgsVar.transform.Find("chujibg").gameObject;
            _deskBgVar[2] = _deskBgsVar.transform.Find("zhongjibg").gameObject;
            _deskBgVar[3] = _deskBgsVar.transform.Find("gaojibg").gameObject;
            _deskBgVar[4] = _deskBgsVar.transform.Find("champinshigamebg").gameObject;
            _deskBgVar[5] = _deskBgsVar.transform.Find("fivepeople").gameObject;
            // The handler is removed before it is added so a repeated Func_InitUI call leaves
            // exactly one subscription per background.
            foreach (var item in _deskBgVar) {
                item.SetActive(false);
                UIEventListener.Get(item).onClick -= Func_OnClick;
                UIEventListener.Get(item).onClick += Func_OnClick;
            }
            settlementBtnsVar = baseParentVar.transform.Find("fTablebuttons");
            btnCancerRoomVar = settlementBtnsVar.Find("btnCancerRoom");
            btnContinueVar = settlementBtnsVar.Find("btnContinue");
            settlementBtnsVar.gameObject.SetActive(false);
            // Runs after every background was hidden in the loop above, so the selection starts
            // from a clean state.
            Func_SeltDeskBg();
            roomidVar = commonVar.transform.Find("Tips/Roomid").gameObject;
            roomidVar.GetComponent<UILabel>().text = string.Empty;
            roomidVar.transform.Find("specialLabel").GetComponent<UILabel>().text = string.Empty;
            _settlementVar.SetActive(false);
            settlementfTableVar.SetActive(false);
            baseParentVar.gameObject.SetActive(true);
            settlmentEffectVar = _anchorcenterVar.Find("effect").gameObject;
            // The settlement script only receives this view if its singleton already exists;
            // otherwise no registration happens here.
            if (GAJzdSettmentScript.Instance != null) {
                GAJzdSettmentScript.Instance.SetPrarm(this);
            }
        }
        /// <summary>
        /// Activates only the last entry of _deskBgVar and hides the rest. With the six entries
        /// filled in Func_InitUI, only "fivepeople" at index 5 stays on. It then notifies the desk
        /// mediator with argument 0.
        /// </summary>
        public override void Func_SeltDeskBg() {
            for (int i = 0; i < _deskBgVar.Length; i++) {
                if (i < _deskBgVar.Length - 1) {
                    _deskBgVar[i].SetActive(false);
                }
                else {
                    _deskBgVar[i].SetActive(true);
                }
            }
            GameFacade.Instance.SendNotification("JzdDeskMediatorshowbghuabian", 0);
            GameFacade.Instance.SendNotification("JzdDeskMediatorupdatezuodian", 0);
        }
        /// <summary>
        /// score needs at least five entries because PingJu reads indices 0 to 4 unconditionally.
        /// </summary>
        public override void Func_ShowSettleMent(string[] score) {
            // The casts make the comparison use UnityEngine.Object equality, so a destroyed view
            // also counts as null and nothing is shown.
            if ((UnityEngine.Object)_view == (UnityEngine.Object)null) {
                return;
            }
            settlementParentVar.SetActive(true);
            _bgVar.SetActive(false);
            _pingjuBgVar.SetActive(false);
            // The effect container is hidden here. Only Func_ShowPingju turns it back on.
            settlmentEffectVar.SetActive(false);
            var onesendcount = GAPokerManager.instance.lpokerp1sendVar.Count;
            var twosendcount = GAPokerManager.instance.lpokerp3sendVar.Count;
            // The effect sits higher (y 25) only when both sent lists are under 7 cards. For
            // example, counts 3 and 6 give 25, while 3 and 8 give -53. The x position is kept.
            if (onesendcount < 7 && twosendcount < 7) {
                settlmentEffectVar.transform.localPosition = new Vector3(settlmentEffectVar.transform.localPosition.x, 25f, 0f);
            }
            else {
                settlmentEffectVar.transform.localPosition = new Vector3(settlmentEffectVar.transform.localPosition.x, -53f, 0f);
            }
            if (PingJu(score)) {
                Func_ShowPingju();
            }
            else {
                Func_ShowScore(score);
            }
        }
        /// <summary>
        /// Fades the background in from the start, then walks proxy.SiteCountVar seats. That count
        /// must not exceed 4, the size of the info arrays.
        /// </summary>
        public override void Func_ShowScore(string[] score) {
            _bgVar.SetActive(true);
            _bgVar.GetComponent<TweenAlpha>().enabled = true;
            _bgVar.GetComponent<TweenAlpha>().tweenFactor = 0;
            _bgVar.GetComponent<TweenAlpha>().PlayForward();
            var proxy = GameFacade.Instance.RetrieveProxy("JzdDeskProxy") as GAJzdDeskProxy;
            var room = GameClient.GetCurGameRoom();
            if (room != null) {
                _bgVar.transform.Find("fengdingLabel").GetComponent<UILabel>().text = "本房封顶：" + room.max_lose_win;
                // The cap label is shown only when max_lose_win is nonzero.
                _bgVar.transform.Find("fengdingLabel").gameObject.SetActive(room.max_lose_win != 0);
            }
            for (int i = 0; i < proxy.SiteCountVar; i++) {
                // int.Parse throws on any entry that is not a plain integer.
                var scoretemp = int.Parse(score[i]);
                _sucessInfoVar[i].SetActive(false);
                _failInfoVar[i].SetActive(false);
                // Only seat 0 picks the sound: "04" for a positive score, "05" for zero or
                // negative.
                if (i == 0) {
                    if (scoretemp > 0) {
                        GAJzdSoundHelper.instance.Func_PlayEffectSound("04");
                    }
                    else {
                        GAJzdSoundHelper.instance.Func_PlayEffectSound("05");
                    }
                }
                // A score of exactly zero shows neither label, since both were hidden just above.
                if (scoretemp > 0) {
                    Func_SucessEffect(i, scoretemp);
                }
                else if (scoretemp < 0) {
                    Func_FailEffect(i, scoretemp);
                }
            }
            if (GAJzdSettmentScript.Instance != null) {
                GAJzdSettmentScript.Instance.Func_PlayJzdFourSettleMentEffect(score);
                GAJzdSettmentScript.Instance.Func_StartCheckLuckyBox();
            }
        }
        /// <summary>
        /// Compares strings exactly, so "00" or " 0" counts as a nonzero score. It always checks
        /// five entries, whatever the seat count.
        /// </summary>
        private bool PingJu(string[] data) {
            for (int i = 0; i < 5; i++) {
                if (!data[i].Equals("0")) {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Writes the same text to Label and Labelbg. It rewinds all six tweens to factor 0 before
        /// playing, so each call restarts the animation from the beginning.
        /// </summary>
        public override void Func_FailEffect(int i, int nscore) {
            _failInfoVar[i].SetActive(true);
            // A negative int already prints its own minus sign, so the prefix is dropped for any
            // nonzero value. For example, -30 gives "-30", while 0 gives "-0".
            var result = "-";
            if (nscore != 0) {
                result = string.Empty;
            }
            _failInfoVar[i].transform.Find("Label").GetComponent<UILabel>().text = result + nscore;
            _failInfoVar[i].transform.Find("Labelbg").GetComponent<UILabel>().text = result + nscore;
            _failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenAlpha>().tweenFactor = 0;
            _failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenPosition>().tweenFactor = 0;
            _failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenScale>().tweenFactor = 0;
            _failInfoVar[i].transform.Find("Label").GetComponent<TweenAlpha>().tweenFactor = 0;
            _failInfoVar[i].transform.Find("Label").GetComponent<TweenPosition>().tweenFactor = 0;
            _failInfoVar[i].transform.Find("Label").GetComponent<TweenScale>().tweenFactor = 0;
            _failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenAlpha>().PlayForward();
            _failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenPosition>().PlayForward();
            _failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenScale>().PlayForward();
            _failInfoVar[i].transform.Find("Label").GetComponent<TweenAlpha>().PlayForward();
            _failInfoVar[i].transform.Find("Label").GetComponent<TweenPosition>().PlayForward();
            _failInfoVar[i].transform.Find("Label").GetComponent<TweenScale>().PlayForward();
        }
        /// <summary>
        /// Mirrors Func_FailEffect but always prefixes "+", so 30 shows as "+30".
        /// </summary>
        public override void Func_SucessEffect(int i, int nscore) {
            _sucessInfoVar[i].SetActive(true);
            _sucessInfoVar[i].transform.Find("Label").GetComponent<UILabel>().text = ("+" + nscore);
            _sucessInfoVar[i].transform.Find("Labelbg").GetComponent<UILabel>().text = ("+" + nscore);
            _sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenAlpha>().tweenFactor = 0;
            _sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenPosition>().tweenFactor = 0;
            _sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenScale>().tweenFactor = 0;
            _sucessInfoVar[i].transform.Find("Label").GetComponent<TweenAlpha>().tweenFactor = 0;
            _sucessInfoVar[i].transform.Find("Label").GetComponent<TweenPosition>().tweenFactor = 0;
            _sucessInfoVar[i].transform.Find("Label").GetComponent<TweenScale>().tweenFactor = 0;
            _sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenAlpha>().PlayForward();
            _sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenPosition>().PlayForward();
            _sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenScale>().PlayForward();
            _sucessInfoVar[i].transform.Find("Label").GetComponent<TweenAlpha>().PlayForward();
            _sucessInfoVar[i].transform.Find("Label").GetComponent<TweenPosition>().PlayForward();
            _sucessInfoVar[i].transform.Find("Label").GetComponent<TweenScale>().PlayForward();
        }
        /// <summary>
        /// Turns the effect container back on after Func_ShowSettleMent hid it, fades the
        /// background in from 0, and hides the score labels of all four seats before the settlement
        /// script starts the draw animation.
        /// </summary>
        public override void Func_ShowPingju() {
            _anchorcenterVar.Find("effect").gameObject.SetActive(true);
            _pingjuBgVar.SetActive(false);
            _bgVar.SetActive(true);
            _bgVar.GetComponent<TweenAlpha>().enabled = true;
            _bgVar.GetComponent<TweenAlpha>().tweenFactor = 0;
            _bgVar.GetComponent<TweenAlpha>().PlayForward();
            pingjuParVar.SetActive(true);
            for (int i = 0; i < _sucessInfoVar.Length; i++) {
                _sucessInfoVar[i].SetActive(false);
                _failInfoVar[i].SetActive(false);
            }
            if (GAJzdSettmentScript.Instance != null) {
                GAJzdSettmentScript.Instance.Func_StartPlayPingjuAnmition();
            }
        }
        /// <summary>
        /// Toggles the effect under background index 5. Passing true also starts the background
        /// music, while false only hides the effect and leaves the music as it is.
        /// </summary>
        public override void Func_ShowSpecialBgEffect(bool flag) {
            _deskBgVar[5].transform.Find("effect").gameObject.SetActive(flag);
            if (flag) {
                GAJzdSoundHelper.instance.Func_PlayBgMusic(true);
            }
        }
    }
}
