/*
 * Drives the five-seat result screen on top of GAJzdSettlementBaseView. Func_InitUI runs first: it
 * resolves and caches the scene objects, hides the effects and selects the table background.
 * Func_ShowSettleMent then reads one score string per seat. An all-"0" result goes to
 * Func_ShowPingju; anything else goes to Func_ShowScore, which fades in the background and calls
 * Func_SucessEffect or Func_FailEffect for each seat. Each overridable method first checks its
 * static XLua DelegateBridge field: when a bridge is set, the call goes through it instead of the
 * C# body, and the bs* methods give that code access to the base-class implementations.
 */
namespace VeltaVia
{
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using XLua;


    public class GAJzdFiveSettlementView : GAJzdSettlementBaseView
    {
        /// <summary>
        /// One bridge per overridable member; each method reads its own field on every call, so
        /// setting or clearing a field changes that method's behaviour from the next call on.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_Func_InitView;
        private static DelegateBridge __Hotfix0_Func_InitUI;
        private static DelegateBridge __Hotfix0_Func_SeltDeskBg;
        private static DelegateBridge __Hotfix0_Func_ShowSettleMent;
        private static DelegateBridge __Hotfix0_Func_ShowScore;
        private static DelegateBridge __Hotfix0_Func_PingJu;
        private static DelegateBridge __Hotfix0_Func_FailEffect;
        private static DelegateBridge __Hotfix0_Func_SucessEffect;
        private static DelegateBridge __Hotfix0_Func_ShowPingju;
        private static DelegateBridge __Hotfix0_Func_ShowSpecialBgEffect;

        public GAJzdFiveSettlementView(PelleVex.UIAsset asset) : base(asset)
        {
            // Both five-slot arrays are created before the bridge runs, so a replacement
            // constructor already sees them allocated. Slot order is fixed later in Func_InitUI: 0
            // center, 1 rb, 2 rt, 3 lt, 4 lb.
            this._failInfoVar = new GameObject[5];
            this._sucessInfoVar = new GameObject[5];
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, asset);
            }
        }

        protected override void Func_InitView()
        {
            DelegateBridge bridge = __Hotfix0_Func_InitView;
            if (bridge == null)
            {
                // With no bridge set, this override adds nothing and only runs the base
                // implementation.
                base.Func_InitView();
            }
            else
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
        }

        public override void Func_InitUI()
        {
            DelegateBridge bridge = __Hotfix0_Func_InitUI;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                // The five-seat root becomes baseParentVar, and every Find below is relative to
                // it, to _settlementVar or to commonVar. Each lookup calls .gameObject straight
                // away, so a missing child stops initialisation with an exception.
                this.baseParentVar = this.fivePeopleVar;
                this._settlementVar = this.baseParentVar.transform.Find("settlement").gameObject;
                this.settlementfTableVar = this.baseParentVar.transform.Find("settlemen_fTable").gameObject;
                this.settlementParentVar = _settlementVar;
                this._anchorcenterVar = this._settlementVar.transform.Find("anchorcenter");
                this._anchorrbVar = this._settlementVar.transform.Find("anchorrb");
                this._anchorrtVar = this._settlementVar.transform.Find("anchorrt");
                this._anchorltVar = this._settlementVar.transform.Find("anchorlt");
                this._anchorlbVar = this._settlementVar.transform.Find("anchorlb");
                // Index i of _failInfoVar and _sucessInfoVar is the same seat, and Func_ShowScore
                // uses i as the seat index into the score array.
                this._failInfoVar[0] = _anchorcenterVar.Find("scorefail").gameObject;
                this._failInfoVar[1] = _anchorrbVar.Find("scorefail").gameObject;
                this._failInfoVar[2] = _anchorrtVar.Find("scorefail").gameObject;
                this._failInfoVar[3] = _anchorltVar.Find("scorefail").gameObject;
                this._failInfoVar[4] = _anchorlbVar.Find("scorefail").gameObject;
                this._sucessInfoVar[0] = _anchorcenterVar.Find("scoresucess").gameObject;
                this._sucessInfoVar[1] = _anchorrbVar.Find("scoresucess").gameObject;
                this._sucessInfoVar[2] = _anchorrtVar.Find("scoresucess").gameObject;
                this._sucessInfoVar[3] = _anchorltVar.Find("scoresucess").gameObject;
                this._sucessInfoVar[4] = _anchorlbVar.Find("scoresucess").gameObject;

                this._youwinParVar = _anchorcenterVar.Find("effect/youwin").gameObject;
                this._youwinParVar.SetActive(false);
                this._youWinanmitionVar = _anchorcenterVar.Find("effect/youwin/niyingle").gameObject;
                this._youWinanmitionVar.SetActive(false);

                this._pingjuAnmitationVar = _anchorcenterVar.Find("effect/pingpai/pingju").gameObject;
                this._pingjuAnmitationVar.SetActive(false);
                this._bgVar = _settlementVar.transform.Find("background/deskbg").gameObject;
                this._bgVar.SetActive(false);
                this.pingjuParVar = _anchorcenterVar.Find("effect/pingpai").gameObject;
                this.pingjuParVar.SetActive(false);
                this._pingjuBgVar = _anchorcenterVar.Find("effect/pingpai/deskbg_pinju").gameObject;
                this._pingjuBgVar.SetActive(false);
                //chuntiananmition
                this._chuntianAnmitionVar = this._settlementVar.transform.Find("chuntiananmition/chuntian").gameObject;
                this._chuntianVar = _chuntianAnmitionVar.transform.Find("chuantian").gameObject;
                this._fanchuntianVar = _chuntianAnmitionVar.transform.Find("fanchuntian").gameObject;
                //desk bg
                _deskBgsVar = commonVar.Find("deskbgpanel").gameObject;
                _deskBgsVar.SetActive(true);
                // Entries 0 to 5 are filled in this order. Func_SeltDeskBg turns on only the
                // array's last entry, and Func_ShowSpecialBgEffect reads index 5 directly, so both
                // depend on fivepeople being at index 5.
                _deskBgVar[0] = this._deskBgsVar.transform.Find("xinshoubg").gameObject;
                _deskBgVar[1] = this._deskBgsVar.transform.Find("chujibg").gameObject;
                _deskBgVar[2] = this._deskBgsVar.transform.Find("zhongjibg").gameObject;
                _deskBgVar[3] = this._deskBgsVar.transform.Find("gaojibg").gameObject;
                _deskBgVar[4] = this._deskBgsVar.transform.Find("champinshigamebg").gameObject;
                _deskBgVar[5] = this._deskBgsVar.transform.Find("fivepeople").gameObject;
                foreach (var item in _deskBgVar)
                {
                    item.SetActive(false);
                    // Removing the handler before adding it keeps a single subscription per
                    // background, even if Func_InitUI runs again on the same objects.
                    UIEventListener.Get(item).onClick -= this.Func_OnClick;
                    UIEventListener.Get(item).onClick += this.Func_OnClick;
                }
                this.settlementBtnsVar = this.baseParentVar.transform.Find("fTablebuttons");
                this.btnCancerRoomVar = settlementBtnsVar.Find("btnCancerRoom");
                this.btnContinueVar = settlementBtnsVar.Find("btnContinue");
                this.settlementBtnsVar.gameObject.SetActive(false);

                // This has to come after _deskBgVar is filled, because Func_SeltDeskBg loops over
                // that array.
                Func_SeltDeskBg();

                this.roomidVar = this.commonVar.transform.Find("Tips/Roomid").gameObject;
                // Both room-id labels are cleared so no text from an earlier use of the panel is
                // left showing.
                this.roomidVar.GetComponent<UILabel>().text = string.Empty;
                this.roomidVar.transform.Find("specialLabel").GetComponent<UILabel>().text = string.Empty;

                // The settlement panels start hidden while the five-seat root is switched on.
                // Func_ShowSettleMent shows the panel again later through settlementParentVar,
                // which points to the same object as _settlementVar.
                this._settlementVar.SetActive(false);
                this.settlementfTableVar.SetActive(false);
                this.baseParentVar.gameObject.SetActive(true);

                this.settlmentEffectVar = _anchorcenterVar.Find("effect").gameObject;
                // Registration comes last so that GAJzdSettmentScript receives this view with
                // every cached field already set.
                if (PelleVex.GAJzdSettmentScript.Instance != null)
                {
                    PelleVex.GAJzdSettmentScript.Instance.SetPrarm(this);
                }
            }
        }

        /// <summary>
        /// 选择桌子背景
        /// </summary>
        public override void Func_SeltDeskBg()
        {
            DelegateBridge bridge = __Hotfix0_Func_SeltDeskBg;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                // Every entry except the last is switched off and the last is switched on. With
                // six entries, indices 0 to 4 go off and 5 (fivepeople) goes on, whatever table
                // background was showing before.
                for (int i = 0; i < this._deskBgVar.Length; i++)
                {
                    if (i < this._deskBgVar.Length - 1)
                    {
                        this._deskBgVar[i].SetActive(false);
                    }
                    else
                    {
                        this._deskBgVar[i].SetActive(true);
                    }
                }

                // Both notifications carry 0 as their body and are sent after the backgrounds are
                // switched, on every call.
                PelleVex.GameFacade.Instance.SendNotification("JzdDeskMediatorshowbghuabian", 0);
                PelleVex.GameFacade.Instance.SendNotification("JzdDeskMediatorupdatezuodian", 0);
            }
        }


        /// <summary>
        /// 结算
        /// </summary>
        /// <param name="score"></param>
        public override void Func_ShowSettleMent(string[] score)
        {
            DelegateBridge bridge = __Hotfix0_Func_ShowSettleMent;
            if (bridge != null)
            {
               
                bridge.__Gen_Delegate_Imp17(this, score);
            }
            else
            {
                // If _view is null, the method returns without changing anything on screen.
                if (this._view == null)
                {
                    return;
                }
                this.settlementParentVar.SetActive(true);
                // The faded background, the alternate background and the effect root are reset
                // before choosing a branch, so nothing from the previous result stays visible.
                this._bgVar.SetActive(false);
                this._pingjuBgVar.SetActive(false);
                this.settlmentEffectVar.SetActive(false);

                // The branch depends only on whether all five strings are exactly "0". For
                // example, {"0","0","0","0","0"} goes to Func_ShowPingju, while
                // {"0","5","-5","0","0"} goes to Func_ShowScore.
                if (Func_PingJu(score))
                {
                    this.Func_ShowPingju();
                }
                else
                {
                    this.Func_ShowScore(score);
                }
            }
        }



        /// <param name="score"></param>
        public override void Func_ShowScore(string[] score)
        {
            DelegateBridge bridge = __Hotfix0_Func_ShowScore;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, score);

            }
            else
            {

                this._bgVar.SetActive(true);
                // The TweenAlpha is enabled and its factor reset to 0 before PlayForward, so the
                // fade-in restarts from the beginning each time and does not continue from where
                // the last round stopped.
                this._bgVar.GetComponent<TweenAlpha>().enabled = true;
                this._bgVar.GetComponent<TweenAlpha>().tweenFactor = 0;
                this._bgVar.GetComponent<TweenAlpha>().PlayForward();

                GAJzdDeskProxy dataProxy = PelleVex.GameFacade.Instance.RetrieveProxy("JzdDeskProxy") as GAJzdDeskProxy;

                var gameRoom = RenvoVio.BaseCom.GameClient.GetCurGameRoom();

                // With no current room, the cap label keeps whatever text and visibility it had.
                // With a room, a cap of 0 hides the label.
                if (gameRoom != null)
                {
                    _bgVar.transform.Find("fengdingLabel").GetComponent<UILabel>().text = "本房封顶：" + gameRoom.max_lose_win;
                    _bgVar.transform.Find("fengdingLabel").gameObject.SetActive(gameRoom.max_lose_win != 0);
                }
                // The loop runs over the proxy's seat count rather than the array length, so score
                // needs at least SiteCountVar entries and SiteCountVar can be at most 5 to fit the
                // seat arrays. int.Parse throws on text that is not an integer.
                for (int i = 0; i < dataProxy.SiteCountVar; i++)
                {
                    var x = int.Parse(score[i]);
                    this._sucessInfoVar[i].SetActive(false);
                    this._failInfoVar[i].SetActive(false);
                    // Only seat 0 triggers a sound: "04" when its score is positive and "05"
                    // otherwise, zero included.
                    if (i == 0)
                    {
                        if (x > 0)
                        {
                            GAJzdSoundHelper.instance.Func_PlayEffectSound("04");
                        }
                        else
                        {
                            GAJzdSoundHelper.instance.Func_PlayEffectSound("05");
                        }
                    }

                    // A score of 0 leaves both objects for that seat hidden and plays no
                    // animation. For example, scores "8","-3","-5","0","0" give a success effect
                    // on seat 0, failure effects on seats 1 and 2, and nothing on seats 3 and 4.
                    if (x > 0)
                    {
                        Func_SucessEffect(i, x);
                    }
                    else if (x < 0)
                    {
                        Func_FailEffect(i, x);
                    }
                }

                if (PelleVex.GAJzdSettmentScript.Instance != null)
                {
                    // The script receives the raw string array, after the per-seat labels have
                    // been set up.
                    PelleVex.GAJzdSettmentScript.Instance.Func_PlayJzdFiveSettleMentEffect(score);
                    PelleVex.GAJzdSettmentScript.Instance.Func_StartCheckLuckyBox();
                }
            }
        }

        /// <summary>
        /// 平局
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool Func_PingJu(string[] data)
        {
            DelegateBridge bridge = __Hotfix0_Func_PingJu;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp46(this, data);
            }
            else
            {
                // Exactly indices 0 to 4 are checked with ordinal string equality, so "00" or "-0"
                // do not count as zero. An array shorter than five throws, and the loop returns
                // false at the first non-"0" entry.
                for (int i = 0; i < 5; i++)
                {
                    if (!data[i].Equals("0"))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// 输的动画
        /// </summary>
        /// <param name="i"></param>
        /// <param name="nscore"></param>
        public override void Func_FailEffect(int i, int nscore)
        {
            DelegateBridge bridge = __Hotfix0_Func_FailEffect;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp41(this, i, nscore);
            }
            else
            {
                this._failInfoVar[i].SetActive(true);
                // The "-" prefix is used only when nscore is 0. A negative score already prints
                // its own sign, so -12 becomes "-12". Func_ShowScore only calls this with negative
                // values.
                var symbol = "-";
                if (nscore != 0)
                {
                    symbol = string.Empty;
                }
                // Label and Labelbg are given the same text and are animated together.
                this._failInfoVar[i].transform.Find("Label").GetComponent<UILabel>().text = symbol + nscore.ToString();
                this._failInfoVar[i].transform.Find("Labelbg").GetComponent<UILabel>().text = symbol + nscore.ToString();

                // All six tween factors go back to 0 before any of them plays, so the label
                // animations start again from the beginning on every result.
                this._failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenAlpha>().tweenFactor = 0;
                this._failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenPosition>().tweenFactor = 0;
                this._failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenScale>().tweenFactor = 0;
                this._failInfoVar[i].transform.Find("Label").GetComponent<TweenAlpha>().tweenFactor = 0;
                this._failInfoVar[i].transform.Find("Label").GetComponent<TweenPosition>().tweenFactor = 0;
                this._failInfoVar[i].transform.Find("Label").GetComponent<TweenScale>().tweenFactor = 0;

                this._failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenAlpha>().PlayForward();
                this._failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenPosition>().PlayForward();
                this._failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenScale>().PlayForward();
                this._failInfoVar[i].transform.Find("Label").GetComponent<TweenAlpha>().PlayForward();
                this._failInfoVar[i].transform.Find("Label").GetComponent<TweenPosition>().PlayForward();
                this._failInfoVar[i].transform.Find("Label").GetComponent<TweenScale>().PlayForward();
            }
        }

        /// <summary>
        /// 赢的动画
        /// </summary>
        /// <param name="i"></param>
        /// <param name="nscore"></param>
        public override void Func_SucessEffect(int i, int nscore)
        {
            DelegateBridge bridge = __Hotfix0_Func_SucessEffect;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp41(this, i, nscore);
            }
            else
            {
                this._sucessInfoVar[i].SetActive(true);
                // The score is shown with a "+" in front: 7 becomes "+7". Func_ShowScore calls
                // this only when the score is above 0.
                this._sucessInfoVar[i].transform.Find("Label").GetComponent<UILabel>().text = "+" + nscore.ToString();
                this._sucessInfoVar[i].transform.Find("Labelbg").GetComponent<UILabel>().text = "+" + nscore.ToString();

                // Each tween is reset before it plays, as in Func_FailEffect, so the animation
                // runs again from the start when a seat wins repeatedly.
                this._sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenAlpha>().tweenFactor = 0;
                this._sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenPosition>().tweenFactor = 0;
                this._sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenScale>().tweenFactor = 0;
                this._sucessInfoVar[i].transform.Find("Label").GetComponent<TweenAlpha>().tweenFactor = 0;
                this._sucessInfoVar[i].transform.Find("Label").GetComponent<TweenPosition>().tweenFactor = 0;
                this._sucessInfoVar[i].transform.Find("Label").GetComponent<TweenScale>().tweenFactor = 0;

                this._sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenAlpha>().PlayForward();
                this._sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenPosition>().PlayForward();
                this._sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenScale>().PlayForward();
                this._sucessInfoVar[i].transform.Find("Label").GetComponent<TweenAlpha>().PlayForward();
                this._sucessInfoVar[i].transform.Find("Label").GetComponent<TweenPosition>().PlayForward();
                this._sucessInfoVar[i].transform.Find("Label").GetComponent<TweenScale>().PlayForward();

            }
        }

        public override void Func_ShowPingju()
        {
            DelegateBridge bridge = __Hotfix0_Func_ShowPingju;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                // This turns the effect root back on after Func_ShowSettleMent hid it just before.
                // It is the same node cached as settlmentEffectVar, and pingjuParVar sits under
                // it.
                this._anchorcenterVar.Find("effect").gameObject.SetActive(true);
                this._pingjuBgVar.SetActive(false);
                this._bgVar.SetActive(true);
                this._bgVar.GetComponent<TweenAlpha>().enabled = true;
                this._bgVar.GetComponent<TweenAlpha>().tweenFactor = 0;
                this._bgVar.GetComponent<TweenAlpha>().PlayForward();
                this.pingjuParVar.SetActive(true);
                // All five seats are hidden no matter what the proxy's seat count is, so no score
                // labels from an earlier round stay on screen.
                for (int i = 0; i < 5; i++)
                {
                    this._sucessInfoVar[i].SetActive(false);
                    this._failInfoVar[i].SetActive(false);
                }
                if (PelleVex.GAJzdSettmentScript.Instance != null)
                {
                    PelleVex.GAJzdSettmentScript.Instance.Func_StartPlayPingjuAnmition();
                }
            }
        }

        /// <summary>
        /// 展示春天背景
        /// </summary>
        /// <param name="flag"></param>
        public override void Func_ShowSpecialBgEffect(bool flag)
        {
            DelegateBridge bridge = __Hotfix0_Func_ShowSpecialBgEffect;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp12(this, flag);
            }
            else
            {
                // The effect child of _deskBgVar[5] is shown or hidden to match flag.
                this._deskBgVar[5].transform.Find("effect").gameObject.SetActive(flag);
                // Music is started only when flag is true. Passing false hides the effect but does
                // not stop the music.
                if (flag)
                {
                    GAJzdSoundHelper.instance.Func_PlayBgMusic(true);
                }
            }
        }

        /// <summary>
        /// Each of these methods calls only the base-class version of the matching override,
        /// skipping both the bridge and this class's body. This lets code routed through a bridge
        /// still run the inherited behaviour.
        /// </summary>
        public void bsp()
        {
            base.Func_InitView();
        }

        public void bsq()
        {
            base.Func_InitUI();
        }

        public void bsr()
        {
            base.Func_SeltDeskBg();
        }

        /// <summary>
        /// P0 is passed on unchanged as the score array.
        /// </summary>
        public void bss(string[] P0)
        {
            base.Func_ShowSettleMent(P0);
        }

        public void bst(string[] P0)
        {
            base.Func_ShowScore(P0);
        }

        /// <summary>
        /// P0 is the seat index and P1 the score, in the same order as Func_FailEffect and
        /// Func_SucessEffect.
        /// </summary>
        public void bsu(int P0, int P1)
        {
            base.Func_FailEffect(P0, P1);
        }

        public void bsv(int P0, int P1)
        {
            base.Func_SucessEffect(P0, P1);
        }

        public void bsw()
        {
            base.Func_ShowPingju();
        }

        /// <summary>
        /// P0 is the flag passed to the base Func_ShowSpecialBgEffect.
        /// </summary>
        public void bsx(bool P0)
        {
            base.Func_ShowSpecialBgEffect(P0);
        }
    }
}
