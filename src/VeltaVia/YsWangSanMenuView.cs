/*
 * A four-seat table view that looks up its child UI objects and wires their button callbacks once
 * in Func_InitUI, then shows, hides and relabels them as the base view calls its overrides. Every
 * other method depends on the references Func_InitUI stores, so it must run first.
 * Func_ShowJzdFiveCallButtons parses a comma-separated command, records the round and active seat
 * in dproxyVar, moves the single shared timer to that seat, and shows one of five round button
 * groups only when the active seat is 0. Button presses are forwarded to delegates held by the
 * base class. FinishPress then hides the pressed button's group and stops the timer, so each group
 * disappears once it has been answered.
 */
using VelneRel;
using PelleVex;
using System;
using UnityEngine;

namespace VeltaVia
{
    /// <summary>
    /// Seats are indexed 0 to 3 throughout, and every per-seat array and UI path ("0/…" to "3/…")
    /// uses the same index. Only seat 0 owns the control buttons, the waiting tip and the loading
    /// indicator.
    /// </summary>
    public class YsWangSanMenuView : GAJzdMenubaseView
    {
        /// <summary>
        /// Allocates one slot per seat in each of the four arrays. The slots stay null until
        /// Func_InitUI fills them from the UI hierarchy.
        /// </summary>
        public YsWangSanMenuView(UIAsset asset) : base(asset)
        {
            this._usertalkLabelVar = new GameObject[4];
            this.timeParentVar = new Transform[4];
            this._talkVar = new GameObject[4];
            this.speakEffect = new Transform[4];
        }

        /// <summary>
        /// Activating baseParentVar requires that Func_InitUI has already assigned it to the
        /// four-seat root.
        /// </summary>
        protected override void Func_InitView()
        {
            base.Func_InitView();
            base.baseParentVar.gameObject.SetActive(true);
        }

        public override void Func_InitUI()
        {
            // Every later Find call is relative either to this root or to commonVar, so the two
            // roots must hold the paths used below.
            this.baseParentVar = this.fourPeople_WSVar;
            this._tuoguanParVar = this.baseParentVar.Find("anchorbtm/tuoguan").gameObject;
            // Both fields refer to the same object. Func_ShowOrHideTuoGuan tweens _tuoguanVar,
            // which moves this panel and its cancel button together.
            this._tuoguanVar = this._tuoguanParVar;
            this._btnCancerTuoguanVar = this._tuoguanVar.transform.Find("btnCanerTuoguan").gameObject;
            // The cancel button calls Func_OnfinishPressTuoguan only after its press tween
            // finishes, and its press sound is turned off.
            ButtonEvent buttonEvent = ButtonEvent.Get(this._btnCancerTuoguanVar);
            buttonEvent.SetPlayTweenFinishCallBack(new ButtonEvent.VoidDelegate(Func_OnfinishPressTuoguan));
            buttonEvent.IsPressTruePlaySound = false;
            this._emptyTablemenusVar = this.commonVar.Find("emptytablemenu").gameObject;
            this._emptyTablemenusVar.SetActive(false);
            // The control container starts hidden. Func_ShowJzdFiveCallButtons,
            // Func_ShowChupaiButton and Func_ShowYaobuqiBtn are the calls that show it again.
            this.controlBtns = this.baseParentVar.Find("0/controlbtns").gameObject;
            this.controlBtns.SetActive(false);
            // The five round groups map to round numbers 0 to 4 in that order. Both
            // Func_ShowJzdFiveCallButtons and Func_HideJiaoFenButtonsByRound switch on this
            // mapping.
            this.fstrdBtns = this.controlBtns.transform.Find("firstround").gameObject;
            this.secrdBtns = this.controlBtns.transform.Find("secondround").gameObject;
            this.thdrdBtns = this.controlBtns.transform.Find("thirdround").gameObject;
            this.fourdBtns = this.controlBtns.transform.Find("fouthround").gameObject;
            this.fifrdBtns = this.controlBtns.transform.Find("fifthround").gameObject;
            this.firbTianYao = this.fstrdBtns.transform.Find("btntianyao").gameObject;
            this.firbtnmeishi = this.fstrdBtns.transform.Find("btnmeishi").gameObject;
            this.secbtnmeishi = this.secrdBtns.transform.Find("btnmeishi").gameObject;
            this.secbtnTianChuai = this.secrdBtns.transform.Find("btntianchuai").gameObject;
            this.thrbtnbujiao = this.thdrdBtns.transform.Find("btnnocall").gameObject;
            this.thrbtnone = this.thdrdBtns.transform.Find("btnone").gameObject;
            this.thrbtntwo = this.thdrdBtns.transform.Find("btntwo").gameObject;
            this.thrbtnthree = this.thdrdBtns.transform.Find("btnthree").gameObject;
            this.foubtnchuai = this.fourdBtns.transform.Find("btnchuai").gameObject;
            this.foubtncmeishi = this.fourdBtns.transform.Find("btncmeishi").gameObject;
            this.fifbtnfanchuai = this.fifrdBtns.transform.Find("btnfanchuai").gameObject;
            this.fifbtnfmeishi = this.fifrdBtns.transform.Find("btnfmeishi").gameObject;
            // Each round button is set up the same way: it is its own effect target, it uses one
            // press handler per round (the handler receives the pressed object, so one handler
            // serves all buttons of a round), and FinishPress runs on completion to hide the group
            // and stop the timer.
            EffectButtonEvent.Get(this.firbTianYao).SetTarget(this.firbTianYao, this.firbTianYao);
            EffectButtonEvent.Get(this.firbTianYao).SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnpressYsFstrdBtn), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
            EffectButtonEvent.Get(this.firbTianYao).IsPressTruePlaySound = false;
            EffectButtonEvent.Get(this.firbtnmeishi).SetTarget(this.firbtnmeishi, this.firbtnmeishi);
            EffectButtonEvent.Get(this.firbtnmeishi).SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnpressYsFstrdBtn), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
            EffectButtonEvent.Get(this.firbtnmeishi).IsPressTruePlaySound = false;
            EffectButtonEvent.Get(this.secbtnTianChuai).SetTarget(this.secbtnTianChuai, this.secbtnTianChuai);
            EffectButtonEvent.Get(this.secbtnTianChuai).SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnpressYsSecrdBtn), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
            EffectButtonEvent.Get(this.secbtnTianChuai).IsPressTruePlaySound = false;
            EffectButtonEvent.Get(this.secbtnmeishi).SetTarget(this.secbtnmeishi, this.secbtnmeishi);
            EffectButtonEvent.Get(this.secbtnmeishi).SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnpressYsSecrdBtn), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
            EffectButtonEvent.Get(this.secbtnmeishi).IsPressTruePlaySound = false;
            EffectButtonEvent.Get(this.thrbtnbujiao).SetTarget(this.thrbtnbujiao, this.thrbtnbujiao);
            EffectButtonEvent.Get(this.thrbtnbujiao).SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnpressYsThdrdBtn), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
            EffectButtonEvent.Get(this.thrbtnbujiao).IsPressTruePlaySound = false;
            EffectButtonEvent.Get(this.thrbtnone).SetTarget(this.thrbtnone, this.thrbtnone);
            EffectButtonEvent.Get(this.thrbtnone).SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnpressYsThdrdBtn), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
            EffectButtonEvent.Get(this.thrbtnone).IsPressTruePlaySound = false;
            EffectButtonEvent.Get(this.thrbtntwo).SetTarget(this.thrbtntwo, this.thrbtntwo);
            EffectButtonEvent.Get(this.thrbtntwo).SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnpressYsThdrdBtn), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
            EffectButtonEvent.Get(this.thrbtntwo).IsPressTruePlaySound = false;
            EffectButtonEvent.Get(this.thrbtnthree).SetTarget(this.thrbtnthree, this.thrbtnthree);
            EffectButtonEvent.Get(this.thrbtnthree).SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnpressYsThdrdBtn), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
            EffectButtonEvent.Get(this.thrbtnthree).IsPressTruePlaySound = false;
            EffectButtonEvent.Get(this.foubtnchuai).SetTarget(this.foubtnchuai, this.foubtnchuai);
            EffectButtonEvent.Get(this.foubtnchuai).SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnpressYsFouthrdBtn), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
            EffectButtonEvent.Get(this.foubtnchuai).IsPressTruePlaySound = false;
            EffectButtonEvent.Get(this.foubtncmeishi).SetTarget(this.foubtncmeishi, this.foubtncmeishi);
            EffectButtonEvent.Get(this.foubtncmeishi).SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnpressYsFouthrdBtn), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
            EffectButtonEvent.Get(this.foubtncmeishi).IsPressTruePlaySound = false;
            EffectButtonEvent.Get(this.fifbtnfanchuai).SetTarget(this.fifbtnfanchuai, this.fifbtnfanchuai);
            EffectButtonEvent.Get(this.fifbtnfanchuai).SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnpressYsFifthrdBtn), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
            EffectButtonEvent.Get(this.fifbtnfanchuai).IsPressTruePlaySound = false;
            EffectButtonEvent.Get(this.fifbtnfmeishi).SetTarget(this.fifbtnfmeishi, this.fifbtnfmeishi);
            EffectButtonEvent.Get(this.fifbtnfmeishi).SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnpressYsFifthrdBtn), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
            EffectButtonEvent.Get(this.fifbtnfmeishi).IsPressTruePlaySound = false;
            // The play group also lives under controlBtns, so hiding controlBtns hides the play
            // buttons as well as the round groups.
            this._chupaiVar = this.baseParentVar.Find("0/controlbtns/chupai").gameObject;
            this._chupaiVar.SetActive(false);
            this._btnBuchuVar = this._chupaiVar.transform.Find("btnbuchu").gameObject;
            this._btnTishiVar = this._chupaiVar.transform.Find("btntishi").gameObject;
            this._btnChupaiVar = this._chupaiVar.transform.Find("btnchupai").gameObject;
            this._btnYaoibuqiVar = this._chupaiVar.transform.Find("btnyaobuqi").gameObject;
            EffectButtonEvent.Get(this._btnBuchuVar).SetTarget(this._btnBuchuVar, this._btnBuchuVar);
            EffectButtonEvent.Get(this._btnBuchuVar).SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.Func_OnButtonPress), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
            EffectButtonEvent.Get(this._btnBuchuVar).IsPressTruePlaySound = false;
            EffectButtonEvent.Get(this._btnTishiVar).SetTarget(this._btnTishiVar, this._btnTishiVar);
            // The tishi button is registered with no finish callback. Pressing it therefore
            // neither hides the play group nor resets the timer, unlike the other three play
            // buttons.
            EffectButtonEvent.Get(this._btnTishiVar).SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.Func_OnButtonPress), null);
            EffectButtonEvent.Get(this._btnTishiVar).IsPressTruePlaySound = false;
            EffectButtonEvent.Get(this._btnChupaiVar).SetTarget(this._btnChupaiVar, this._btnChupaiVar);
            EffectButtonEvent.Get(this._btnChupaiVar).SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.Func_OnButtonPress), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
            EffectButtonEvent.Get(this._btnChupaiVar).IsPressTruePlaySound = false;
            EffectButtonEvent.Get(this._btnYaoibuqiVar).SetTarget(this._btnYaoibuqiVar, this._btnYaoibuqiVar);
            EffectButtonEvent.Get(this._btnYaoibuqiVar).SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.Func_OnButtonPress), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
            EffectButtonEvent.Get(this._btnYaoibuqiVar).IsPressTruePlaySound = false;
            // Each seat's turn label sprite is stored at its seat index. Func_ShowUserTurnlabel
            // reads these entries.
            this._usertalkLabelVar[0] = this.baseParentVar.Find("0/text/textlist").gameObject;
            this._usertalkLabelVar[1] = this.baseParentVar.Find("1/text/textlist").gameObject;
            this._usertalkLabelVar[2] = this.baseParentVar.Find("2/text/textlist").gameObject;
            this._usertalkLabelVar[3] = this.baseParentVar.Find("3/text/textlist").gameObject;
            // There is one waiting tip and one loading indicator, both under seat 0. They are
            // shared by Func_SetChuaiOrFanchuailabel, Func_ShowWaitingLabel and Func_ShowWaiting.
            this.ShowWaitingTips = this.baseParentVar.Find("0/text/waitlable").gameObject;
            this.ShowWaitingTips.SetActive(false);
            this._waittingVar = this.baseParentVar.Find("0/ddzloding").gameObject;
            this._waittingVar.SetActive(false);
            // These per-seat anchors are where Func_ShowTimeBySite reparents the single timer.
            this.timeParentVar[0] = this.baseParentVar.Find("0/Time");
            this.timeParentVar[1] = this.baseParentVar.Find("1/Time");
            this.timeParentVar[2] = this.baseParentVar.Find("2/Time");
            this.timeParentVar[3] = this.baseParentVar.Find("3/Time");
            this._talkVar[0] = this.baseParentVar.Find("0/talk").gameObject;
            this._talkVar[1] = this.baseParentVar.Find("1/talk").gameObject;
            this._talkVar[2] = this.baseParentVar.Find("2/talk").gameObject;
            this._talkVar[3] = this.baseParentVar.Find("3/talk").gameObject;
            // The only timer object is taken from commonVar and starts hidden. It is moved from
            // seat to seat instead of existing once per seat.
            this._timerVar = this.commonVar.Find("Progress Bar").gameObject;
            this._timerVar.SetActive(false);
            this.speakEffect[0] = this.baseParentVar.Find("0/eventEffet");
            this.speakEffect[1] = this.baseParentVar.Find("1/eventEffet");
            this.speakEffect[2] = this.baseParentVar.Find("2/eventEffet");
            this.speakEffect[3] = this.baseParentVar.Find("3/eventEffet");
            // The top bar stays hidden until Func_UpdateDifen receives a non-empty score.
            this._anchortopVar = this.baseParentVar.transform.Find("anthortop");
            this._difennumVar = this._anchortopVar.Find("difenbeishu/difen/Label").GetComponent<UILabel>();
            this._anchortopVar.gameObject.SetActive(false);
            this._timeVar = this._anchortopVar.Find("bgtop/bgin/time").GetComponent<UILabel>();
            // The clock label starts with the current local time as 24-hour "HH:mm". The base
            // update methods subscribed below are attached to Main.updateEvent so they run from
            // the main update loop.
            DateTime now = DateTime.Now;
            string text = now.ToString("HH:mm");
            this._timeVar.text = text;
            this._btnBginVar = this._anchortopVar.Find("bgtop/bgin").gameObject;
            this._chargeVar = this._anchortopVar.Find("bgtop/bgin/Progress Bar").GetComponent<UIProgressBar>();
            this._chargeVar.gameObject.SetActive(false);
            this._timeVar.transform.localPosition = new Vector3(-1.34f, 0f, 0f);
            // Each handler is removed before it is added, so running Func_InitUI again leaves
            // exactly one subscription instead of stacking duplicates. The same pattern is used
            // for the top bar click below.
            Main.updateEvent -= new Action(base.Func_UpdateTime);
            Main.updateEvent += new Action(base.Func_UpdateTime);
            UIEventListener.Get(this._anchortopVar.Find("bgtop/background").gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Remove(UIEventListener.Get(this._anchortopVar.Find("bgtop/background").gameObject).onClick, new UIEventListener.VoidDelegate(this.OnpressYsWangSanTopInfo));
            UIEventListener.Get(this._anchortopVar.Find("bgtop/background").gameObject).onClick = (UIEventListener.VoidDelegate)Delegate.Combine(UIEventListener.Get(this._anchortopVar.Find("bgtop/background").gameObject).onClick, new UIEventListener.VoidDelegate(this.OnpressYsWangSanTopInfo));
            Main.updateEvent -= new Action(base.Func_RefreshTime);
            Main.updateEvent += new Action(base.Func_RefreshTime);
            // All three give-up buttons start hidden and share OnPressGiceUp, which tells them
            // apart by object name.
            this.btnGiveUp = this._chupaiVar.transform.Find("btntouxiang").gameObject;
            this.btnCancerTouxiang = this._chupaiVar.transform.Find("btnquxiaotouxiang").gameObject;
            this.btnConfirmGiveUp = this._chupaiVar.transform.Find("btnquerentouxiang").gameObject;
            this.btnGiveUp.gameObject.SetActive(false);
            this.btnCancerTouxiang.gameObject.SetActive(false);
            this.btnConfirmGiveUp.gameObject.SetActive(false);
            EffectButtonEvent.Get(this.btnGiveUp).SetTarget(this.btnGiveUp, this.btnGiveUp);
            EffectButtonEvent.Get(this.btnGiveUp).SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnPressGiceUp), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
            EffectButtonEvent.Get(this.btnGiveUp).IsPressTruePlaySound = false;
            EffectButtonEvent.Get(this.btnCancerTouxiang).SetTarget(this.btnCancerTouxiang, this.btnCancerTouxiang);
            EffectButtonEvent.Get(this.btnCancerTouxiang).SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnPressGiceUp), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
            EffectButtonEvent.Get(this.btnCancerTouxiang).IsPressTruePlaySound = false;
            EffectButtonEvent.Get(this.btnConfirmGiveUp).SetTarget(this.btnConfirmGiveUp, this.btnConfirmGiveUp);
            EffectButtonEvent.Get(this.btnConfirmGiveUp).SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnPressGiceUp), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
            EffectButtonEvent.Get(this.btnConfirmGiveUp).IsPressTruePlaySound = false;
        }

        /// <summary>
        /// Returns early when the view is gone or the seat is outside 0 to 3. This keeps the
        /// per-seat array indexing in range.
        /// </summary>
        public override void Func_ShowUserTurnlabel(TextInfo info)
        {
            if (this._view == null || info.Nsite < 0 || info.Nsite > 3)
            {
                return;
            }
            // The UIPanel is disabled and then re-enabled before the label sprite changes.
            this._view.GetComponent<UIPanel>().enabled = false;
            this._view.GetComponent<UIPanel>().enabled = true;
            // An empty sprite name hides only this seat's label and leaves its parent active.
            if (info.TextSpitename == string.Empty)
            {
                this._usertalkLabelVar[info.Nsite].SetActive(false);
            }
            else
            {
                this._usertalkLabelVar[info.Nsite].GetComponent<UISprite>().spriteName = info.TextSpitename;
                this._usertalkLabelVar[info.Nsite].GetComponent<UISprite>().MakePixelPerfect();
                this._usertalkLabelVar[info.Nsite].transform.parent.gameObject.SetActive(true);
                this._usertalkLabelVar[info.Nsite].SetActive(true);
                // Sampling the animation at time 0 before Play makes the scale animation restart
                // from its first frame, even if it was already playing.
                Main.instance.AnimationSample(this._usertalkLabelVar[info.Nsite].GetComponent<Animation>(), "ddzSuofang", 0f);
                this._usertalkLabelVar[info.Nsite].GetComponent<Animation>().GetComponent<Animation>().Play("ddzSuofang");
            }
        }

        /// <summary>
        /// Sets the charge bar to the given fraction, and only while the view exists. The bar
        /// itself was hidden during Func_InitUI.
        /// </summary>
        public override void Func_UpdateBatterty(float per)
        {
            if (this._view != null)
            {
                this._chargeVar.value = per;
            }
        }

        /// <summary>
        /// Hides every seat's effect root and each child under it. A later Func_ShowUserTalkEffect
        /// therefore starts from a state where all children are off.
        /// </summary>
        public override void Func_HideAllUserTalkEffect()
        {
            for (int i = 0; i < 4; i++)
            {
                this.speakEffect[i].gameObject.SetActive(false);
                for (int j = 0; j < this.speakEffect[i].childCount; j++)
                {
                    this.speakEffect[i].GetChild(j).gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// First hides seat 0's "gamestart" child and the target seat's "tianyao" child. Then it
        /// turns on only the child matching stype, and the seat root follows Avitve. Any other
        /// stype value leaves those children off.
        /// </summary>
        public override void Func_ShowUserTalkEffect(SpeakEffectInfo info)
        {
            if (this._view != null)
            {
                this.speakEffect[0].transform.Find("gamestart").gameObject.SetActive(false);
                this.speakEffect[info.Nsite].transform.Find("tianyao").gameObject.SetActive(false);
                switch (info.stype)
                {
                    case SpakeEffectType.TIANYAO:
                        // Sampling at time 0 rewinds the effect animation, so it replays from its
                        // start each time it is shown.
                        Main.instance.AnimationSample(this.speakEffect[info.Nsite].transform.Find("tianyao").GetComponent<Animation>(), "eventEffect_call", 0f);
                        this.speakEffect[info.Nsite].transform.Find("tianyao").gameObject.SetActive(info.Avitve);
                        break;
                    case SpakeEffectType.GameStart:
                        Main.instance.AnimationSample(this.speakEffect[info.Nsite].transform.Find("gamestart").GetComponent<Animation>(), "gamestart", 0f);
                        this.speakEffect[info.Nsite].transform.Find("gamestart").gameObject.SetActive(info.Avitve);
                        break;
                }
                // The effect sound is played only when the effect is being shown, not when it is
                // hidden.
                if (info.Avitve)
                {
                    GAJzdSoundHelper.instance.Func_PlayEffectSound("21");
                }
                this.speakEffect[info.Nsite].gameObject.SetActive(info.Avitve);
            }
        }

        /// <summary>
        /// Tweens the panel over 0.15 s. Showing keeps its current x and z and moves y to -6.
        /// Hiding moves it to (0, -260, 0). No tween starts when y already equals the target, which
        /// avoids restarting a running move on repeated calls.
        /// </summary>
        public override void Func_ShowOrHideTuoGuan(bool active)
        {
            if (active)
            {
                if (this._tuoguanVar.transform.localPosition.y != -6f)
                {
                    TweenPosition.Begin(this._tuoguanVar, 0.15f, new Vector3(this._tuoguanVar.transform.localPosition.x, -6f, this._tuoguanVar.transform.localPosition.z));
                }
            }
            else if (this._tuoguanVar.transform.localPosition.y != -260f)
            {
                TweenPosition.Begin(this._tuoguanVar, 0.15f, new Vector3(0f, -260f, 0f));
            }
        }

        /// <summary>
        /// This override does nothing in this view.
        /// </summary>
        public override void Func_ShowEmptyDeskBtn(bool active)
        {
        }

        /// <summary>
        /// This override does nothing in this view.
        /// </summary>
        public override void Func_Updatebeishu(string beishu)
        {
        }

        /// <summary>
        /// A negative seat returns before anything changes. Other seats are used as indexes into
        /// timeParentVar.
        /// </summary>
        public override void Func_ShowTimeBySite(TimeInfo tinfo)
        {
            if (tinfo.Nsite < 0)
            {
                return;
            }
            // Reparents the one shared timer under the seat's Time anchor. It then resets local
            // position and scale so the timer sits exactly on that anchor, whatever its previous
            // parent was.
            this._timerVar.transform.parent = this.timeParentVar[tinfo.Nsite];
            this._timerVar.transform.localPosition = Vector3.zero;
            this._timerVar.transform.localScale = Vector3.one;
            // Moving the timer to a seat also sends a notification to hide that seat's
            // disconnection tip.
            GameFacade.Instance.SendNotification("BubbleMediatorhide disconnection tip", tinfo.Nsite);
            if (!tinfo.Isactive)
            {
                if (this._timerVar.activeSelf)
                {
                    this._timerVar.SetActive(false);
                }
            }
            else
            {
                this._timerVar.SetActive(true);
            }
            // Storing DutTime in both the expiry and total fields and zeroing currsecond restarts
            // the countdown. For example, FinishPress passes (0, -10, false): the timer moves to
            // seat 0 and is hidden, and both fields become -10.
            this.dproxyVar.ExpTimeVar = tinfo.DutTime;
            this.dproxyVar.TotalTimeVar = tinfo.DutTime;
            this.currsecond = 0;
        }

        /// <summary>
        /// Reacts only to code -5, and only while the active talk seat is above 0 and dproxyVar
        /// says play is in progress. In that case it hides the timer and shows a disconnection
        /// bubble at that seat's talk anchor, using duration argument 2000.
        /// </summary>
        protected override void Func_ShowNetWorkDelay(int va)
        {
            if (va == -5 && this.dproxyVar.NWhichtalkVar > 0 && this.dproxyVar.IsOnPlayingVar)
            {
                this._timerVar.SetActive(false);
                TipDirection direction = TipDirection.LeftBottom;
                BubbleType btype = BubbleType.Type2;
                if (this.dproxyVar.NWhichtalkVar == 0)
                {
                    direction = TipDirection.LeftBottom;
                }
                else if (this.dproxyVar.NWhichtalkVar == 1)
                {
                    // Seat 1 gets a RightTop bubble and seats 2 and 3 get LeftTop. Every branch
                    // uses BubbleType.Type2.
                    direction = TipDirection.RightTop;
                    btype = BubbleType.Type2;
                }
                else if (this.dproxyVar.NWhichtalkVar == 2)
                {
                    direction = TipDirection.LeftTop;
                    btype = BubbleType.Type2;
                }
                else if (this.dproxyVar.NWhichtalkVar == 3)
                {
                    direction = TipDirection.LeftTop;
                    btype = BubbleType.Type2;
                }
                GameFacade.Instance.SendNotification("BubbleMediatorshow disconnection tip", new GABubbleMessage(this.dproxyVar.NWhichtalkVar, direction, this._talkVar[this.dproxyVar.NWhichtalkVar].transform, string.Empty, btype, 2000));
            }
        }

        /// <summary>
        /// Activates the seat's talk anchor and shows hinfo's message in a bubble there. The seat
        /// chooses the direction: 0 is LeftBottom, 1 is RightTop, and 2 and 3 are LeftTop. The
        /// bubble type is always Type2. The seat is not range-checked, so it must be 0 to 3.
        /// </summary>
        public override void Func_ShowInstertingTalk(HeroInfo hinfo)
        {
            this._talkVar[hinfo.Nsite].SetActive(true);
            TipDirection direction = TipDirection.LeftBottom;
            BubbleType btype = BubbleType.Type2;
            if (hinfo.Nsite == 0)
            {
                direction = TipDirection.LeftBottom;
            }
            else if (hinfo.Nsite == 1)
            {
                direction = TipDirection.RightTop;
                btype = BubbleType.Type2;
            }
            else if (hinfo.Nsite == 2)
            {
                direction = TipDirection.LeftTop;
                btype = BubbleType.Type2;
            }
            else if (hinfo.Nsite == 3)
            {
                direction = TipDirection.LeftTop;
                btype = BubbleType.Type2;
            }
            GameFacade.Instance.SendNotification("BubbleMediatorshowtip", new GABubbleMessage(hinfo.Nsite, direction, this._talkVar[hinfo.Nsite].transform, hinfo.Instertingmsg, btype, 2000));
        }

        /// <summary>
        /// Type 0 and type 1 each pick a waiting sprite. Any other value hides the tip but leaves
        /// its parent active. MakePixelPerfect then resizes the tip to the chosen sprite.
        /// </summary>
        public override void Func_SetChuaiOrFanchuailabel(int type)
        {
            this.ShowWaitingTips.transform.parent.gameObject.SetActive(true);
            this.ShowWaitingTips.SetActive(true);
            if (type == 0)
            {
                this.ShowWaitingTips.GetComponent<UISprite>().spriteName = "等待踹";
            }
            else if (type == 1)
            {
                this.ShowWaitingTips.GetComponent<UISprite>().spriteName = "等待反踹";
            }
            else
            {
                this.ShowWaitingTips.SetActive(false);
            }
            this.ShowWaitingTips.GetComponent<UISprite>().MakePixelPerfect();
        }

        /// <summary>
        /// Maps the call round to a waiting sprite. Rounds 0, 1, 3 and 4 set a sprite name, and
        /// round 2 hides only the tip. Any other value hides the tip and its parent and clears the
        /// sprite name. Rounds 3 and 4 use the same sprites as Func_SetChuaiOrFanchuailabel types 0
        /// and 1.
        /// </summary>
        public override void Func_ShowWaitingLabel(int round)
        {
            if (this._view == null)
            {
                return;
            }
            this.ShowWaitingTips.transform.parent.gameObject.SetActive(true);
            this.ShowWaitingTips.SetActive(true);
            switch (round)
            {
                case 0:
                    this.ShowWaitingTips.GetComponent<UISprite>().spriteName = "等待-天要";
                    break;
                case 1:
                    this.ShowWaitingTips.GetComponent<UISprite>().spriteName = "等待-天踹";
                    break;
                case 2:
                    this.ShowWaitingTips.SetActive(false);
                    break;
                case 3:
                    this.ShowWaitingTips.GetComponent<UISprite>().spriteName = "等待踹";
                    break;
                case 4:
                    this.ShowWaitingTips.GetComponent<UISprite>().spriteName = "等待反踹";
                    break;
                default:
                    this.ShowWaitingTips.transform.parent.gameObject.SetActive(false);
                    this.ShowWaitingTips.SetActive(false);
                    this.ShowWaitingTips.GetComponent<UISprite>().spriteName = string.Empty;
                    break;
            }
            this.ShowWaitingTips.GetComponent<UISprite>().MakePixelPerfect();
        }

        /// <summary>
        /// A non-empty message shows the loading indicator with that text and sets waitingState on
        /// the proxy registered as "GameProxy". A null or empty message hides the indicator and
        /// clears the flag.
        /// </summary>
        public override void Func_ShowWaiting(string msg)
        {
            Common.GAGameProxy gagameProxy = GameFacade.Instance.RetrieveProxy("GameProxy") as Common.GAGameProxy;
            if (!string.IsNullOrEmpty(msg))
            {
                this._waittingVar.SetActive(true);
                this._waittingVar.transform.Find("Sprite/text").GetComponent<UILabel>().text = msg;
                gagameProxy.waitingState = true;
            }
            else
            {
                this._waittingVar.SetActive(false);
                gagameProxy.waitingState = false;
            }
        }

        /// <summary>
        /// Expects "RSflags,time". R is the round digit (0 to 4) and S is the active seat digit.
        /// Characters 2 to 5 of the first field are enable flags, which are read only in round 2.
        /// For example, "201101,15" gives round 2, seat 0 and time 15, with the bujiao, one and
        /// three buttons enabled and two dimmed.
        /// </summary>
        public override void Func_ShowJzdFiveCallButtons(string data)
        {
            string[] array = data.Split(new char[]
            {
                ','
            });
            string[] array2 = data.Split(new char[]
            {
                ','
            });
            // Subtracting 48 (the character '0') turns an ASCII digit into its integer value. For
            // example, '2' becomes 2.
            int num = (int)(array2[0][0] - 48);
            int num2 = (int)(array2[0][1] - 48);
            // The time field is parsed as an integer and then stored as a float. A non-numeric
            // field makes Convert.ToInt32 throw.
            float time = Convert.ToInt32(array2[1]);
            // The active seat is recorded before anything else. Func_ShowNetWorkDelay later reads
            // it to place the disconnection bubble.
            this.dproxyVar.NWhichtalkVar = num2;
            this._chupaiVar.SetActive(false);
            this.Func_ShowWaitingLabel(num);
            // When the round changes, all four seat labels are cleared unless JiaoFenStageVar is
            // "2" or "3", and then the new round is remembered. Calls repeated within the same
            // round skip this clearing.
            if (this.dproxyVar.NJiaoFenRoundVar != num)
            {
                if (this.dproxyVar.JiaoFenStageVar != "3" && this.dproxyVar.JiaoFenStageVar != "2")
                {
                    for (int i = 0; i < 4; i++)
                    {
                        TextInfo info = new TextInfo(i, string.Empty);
                        this.Func_ShowUserTurnlabel(info);
                    }
                }
                this.dproxyVar.NJiaoFenRoundVar = num;
            }
            // Moves the timer to the active seat with the parsed duration. The active seat's own
            // label is cleared whether or not the round changed.
            TimeInfo tinfo = new TimeInfo(num2, time, true);
            this.Func_ShowTimeBySite(tinfo);
            TextInfo info2 = new TextInfo(num2, string.Empty);
            this.Func_ShowUserTurnlabel(info2);
            // Each case hides the other four groups and shows this round's group only when seat 0
            // is active. A round outside 0 to 4 changes no group, but controlBtns is still shown.
            switch (num)
            {
                case 0:
                    this.secrdBtns.SetActive(false);
                    this.thdrdBtns.SetActive(false);
                    this.fourdBtns.SetActive(false);
                    this.fifrdBtns.SetActive(false);
                    if (num2 == 0)
                    {
                        this.fstrdBtns.SetActive(true);
                    }
                    break;
                case 1:
                    this.fstrdBtns.SetActive(false);
                    this.thdrdBtns.SetActive(false);
                    this.fourdBtns.SetActive(false);
                    this.fifrdBtns.SetActive(false);
                    if (num2 == 0)
                    {
                        this.secrdBtns.SetActive(true);
                    }
                    break;
                case 2:
                    this.fstrdBtns.SetActive(false);
                    this.secrdBtns.SetActive(false);
                    this.fourdBtns.SetActive(false);
                    this.fifrdBtns.SetActive(false);
                    if (num2 == 0)
                    {
                        this.thdrdBtns.SetActive(true);
                        this.SetJiaoFenButtonState(array2[0]);
                    }
                    break;
                case 3:
                    this.fstrdBtns.SetActive(false);
                    this.secrdBtns.SetActive(false);
                    this.thdrdBtns.SetActive(false);
                    this.fifrdBtns.SetActive(false);
                    if (num2 == 0)
                    {
                        this.fourdBtns.SetActive(true);
                    }
                    break;
                case 4:
                    this.fstrdBtns.SetActive(false);
                    this.secrdBtns.SetActive(false);
                    this.thdrdBtns.SetActive(false);
                    this.fourdBtns.SetActive(false);
                    if (num2 == 0)
                    {
                        this.fifrdBtns.SetActive(true);
                    }
                    break;
            }
            this.controlBtns.SetActive(true);
        }

        /// <summary>
        /// Reads characters 2 to 5 of cmd as flags for the bujiao, one, two and three buttons, in
        /// that order, so cmd needs at least six characters. A '1' enables the button at full
        /// opacity. Any other character disables it and dims both the button and its label to alpha
        /// 150 of 255.
        /// </summary>
        private void SetJiaoFenButtonState(string cmd)
        {
            if (this._view == null)
            {
                return;
            }
            Color color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
            Color color2 = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 150);
            this.thrbtnbujiao.gameObject.SetActive(true);
            this.thrbtnbujiao.GetComponent<ButtonEvent>().DisableColor = ((cmd[2] == '1') ? color : color2);
            this.thrbtnbujiao.GetComponent<ButtonEvent>().isEnabled = (cmd[2] == '1');
            this.thrbtnbujiao.transform.Find("Label").GetComponent<UILabel>().color = ((cmd[2] == '1') ? color : color2);
            this.thrbtnone.gameObject.SetActive(true);
            this.thrbtnone.GetComponent<ButtonEvent>().DisableColor = ((cmd[3] == '1') ? color : color2);
            this.thrbtnone.GetComponent<ButtonEvent>().isEnabled = (cmd[3] == '1');
            this.thrbtnone.transform.Find("Label").GetComponent<UILabel>().color = ((cmd[3] == '1') ? color : color2);
            this.thrbtntwo.gameObject.SetActive(true);
            this.thrbtntwo.GetComponent<ButtonEvent>().DisableColor = ((cmd[4] == '1') ? color : color2);
            this.thrbtntwo.GetComponent<ButtonEvent>().isEnabled = (cmd[4] == '1');
            this.thrbtntwo.transform.Find("Label").GetComponent<UILabel>().color = ((cmd[4] == '1') ? color : color2);
            this.thrbtnthree.gameObject.SetActive(true);
            this.thrbtnthree.GetComponent<ButtonEvent>().DisableColor = ((cmd[5] == '1') ? color : color2);
            this.thrbtnthree.GetComponent<ButtonEvent>().isEnabled = (cmd[5] == '1');
            this.thrbtnthree.transform.Find("Label").GetComponent<UILabel>().color = ((cmd[5] == '1') ? color : color2);
        }

        /// <summary>
        /// The per-round handlers forward the pressed object unchanged to the matching base-class
        /// delegate. The delegate decides which button of the round was chosen.
        /// </summary>
        private void OnpressYsFstrdBtn(GameObject go)
        {
            this.onpressYsFirstRoundButtonsVar(go);
        }

        private void OnpressYsSecrdBtn(GameObject go)
        {
            this.onpressYsSecondRoundButtonsVar(go);
        }

        private void OnpressYsThdrdBtn(GameObject go)
        {
            this.onpressYsThirdRoundButtonsVar(go);
        }

        private void OnpressYsFouthrdBtn(GameObject go)
        {
            this.onpressYsFouthRoundButtonsVar(go);
        }

        private void OnpressYsFifthrdBtn(GameObject go)
        {
            this.onpressYsFifthRoundButtonsVar(go);
        }

        /// <summary>
        /// The pressed button's parent is its round group or the play group, so hiding the parent
        /// closes the whole set. Passing seat 0, duration -10 and inactive then parks and hides the
        /// timer.
        /// </summary>
        private void FinishPress(GameObject go)
        {
            go.transform.parent.gameObject.SetActive(false);
            TimeInfo tinfo = new TimeInfo(0, -10f, false);
            this.Func_ShowTimeBySite(tinfo);
        }

        /// <summary>
        /// Rounds are numbered 1 to 5 here, whereas Func_HideJiaoFenButtonsByRound and
        /// Func_ShowJzdFiveCallButtons use 0 to 4. Any other value hides no group, but the timer is
        /// still stopped.
        /// </summary>
        public override void Func_CloseCallScoreButtons(int nRound)
        {
            if (this._view == null)
            {
                return;
            }
            switch (nRound)
            {
                case 1:
                    this.fstrdBtns.SetActive(false);
                    break;
                case 2:
                    this.secrdBtns.SetActive(false);
                    break;
                case 3:
                    this.thdrdBtns.SetActive(false);
                    break;
                case 4:
                    this.fourdBtns.SetActive(false);
                    break;
                case 5:
                    this.fifrdBtns.SetActive(false);
                    break;
            }
            TimeInfo tinfo = new TimeInfo(0, -10f, false);
            this.Func_ShowTimeBySite(tinfo);
        }

        /// <summary>
        /// Hides all five round groups but leaves controlBtns and the play group as they are.
        /// </summary>
        public override void Func_SetJiaofenButtonHide()
        {
            this.fstrdBtns.SetActive(false);
            this.secrdBtns.SetActive(false);
            this.thdrdBtns.SetActive(false);
            this.fourdBtns.SetActive(false);
            this.fifrdBtns.SetActive(false);
        }

        /// <summary>
        /// This override does nothing in this view.
        /// </summary>
        public override void Func_ShowchuaiButton()
        {
        }

        public override void Func_SetChuaiButtonHide()
        {
        }

        public override void Func_ShowFanchuaiButton()
        {
        }

        public override void Func_SetFanChuaiButtonHide()
        {
        }

        /// <summary>
        /// Switches from the round buttons to the play group. A new turn shows only the chupai
        /// button. Otherwise buchu, tishi and chupai are all shown. Yaobuqi is hidden in both
        /// cases.
        /// </summary>
        public override void Func_ShowChupaiButton(bool isnewturn)
        {
            this.Func_SetJiaofenButtonHide();
            this.controlBtns.SetActive(true);
            this._chupaiVar.SetActive(true);
            this._btnYaoibuqiVar.SetActive(false);
            this._btnTishiVar.SetActive(true);
            this._btnChupaiVar.SetActive(true);
            if (isnewturn)
            {
                this._btnBuchuVar.SetActive(false);
                this._btnTishiVar.SetActive(false);
            }
            else
            {
                this._btnBuchuVar.SetActive(true);
                this._btnTishiVar.SetActive(true);
            }
            // Relabels the buchu button from its name. The chupai button is then enabled only when
            // GAPokerManager reports that the current selection can be sent.
            this.Func_UpdateBtnBuChu(this._btnBuchuVar, false);
            bool isActive = GAPokerManager.instance.Func_DidPokerCanSend();
            base.Func_SetBtnChupaiState(isActive);
        }

        /// <summary>
        /// isShowYaofeng overrides the name-based label. Otherwise the label follows the object
        /// name, and an unrecognised name keeps the default text assigned first.
        /// </summary>
        public override void Func_UpdateBtnBuChu(GameObject go, bool isShowYaofeng)
        {
            string text = "不出";
            if (isShowYaofeng)
            {
                text = "要风";
            }
            else if (go.name == "btnbuchu")
            {
                text = "不出";
            }
            else if (go.name == "btnyaobuqi")
            {
                text = "要不起";
            }
            go.transform.Find("Label").GetComponent<UILabel>().text = text;
        }

        /// <summary>
        /// Leaves only the yaobuqi button visible in the play group and relabels it through
        /// Func_UpdateBtnBuChu.
        /// </summary>
        public override void Func_ShowYaobuqiBtn()
        {
            this.Func_SetJiaofenButtonHide();
            this.controlBtns.SetActive(true);
            this._chupaiVar.SetActive(true);
            this._btnChupaiVar.SetActive(false);
            this._btnTishiVar.SetActive(false);
            this._btnBuchuVar.SetActive(false);
            this._btnYaoibuqiVar.SetActive(true);
            this.Func_UpdateBtnBuChu(this._btnYaoibuqiVar, false);
        }

        /// <summary>
        /// This override does nothing in this view.
        /// </summary>
        public override void Func_ConfirmIdentity()
        {
        }

        public override void Func_ShowYsWangSanCallScoreButons(string cmd)
        {
        }

        /// <summary>
        /// A null or empty score clears the label and returns without changing top bar visibility.
        /// A changed score resets the scale tween to factor 0 and plays it forward, so only real
        /// changes animate. The top bar is shown after any non-empty score.
        /// </summary>
        public override void Func_UpdateDifen(string score)
        {
            if (string.IsNullOrEmpty(score))
            {
                this._difennumVar.text = string.Empty;
                return;
            }
            if (this._difennumVar.text != score)
            {
                this._difennumVar.text = score;
                this._difennumVar.GetComponent<TweenScale>().tweenFactor = 0f;
                this._difennumVar.GetComponent<TweenScale>().PlayForward();
            }
            else
            {
                this._difennumVar.text = score;
            }
            this._anchortopVar.gameObject.SetActive(true);
        }

        /// <summary>
        /// Shows or hides the bgin part of the top bar, which holds the clock and the charge bar.
        /// </summary>
        public override void Func_SetTopInfoActive(bool active)
        {
            this._btnBginVar.SetActive(active);
        }

        /// <summary>
        /// Each click flips IsClickBgTopVar. bgin is shown when the flag is true and dipai when it
        /// is false, so after a click exactly one of the two is visible.
        /// </summary>
        public void OnpressYsWangSanTopInfo(GameObject go)
        {
            this.dproxyVar.IsClickBgTopVar = !this.dproxyVar.IsClickBgTopVar;
            this.Func_SetTopInfoActive(this.dproxyVar.IsClickBgTopVar);
            this._anchortopVar.Find("bgtop/dipai").gameObject.SetActive(!this.dproxyVar.IsClickBgTopVar);
        }

        /// <summary>
        /// Does nothing without a view. Empty data hides the whole top bar. Otherwise the first two
        /// comma fields become the two dipai sprites with an "s" prefix, so data needs at least two
        /// fields. For example, "12,7" gives "s12" and "s7".
        /// </summary>
        public override void Func_UpdateTopInfo(string data)
        {
            if (this._view != null)
            {
                if (string.IsNullOrEmpty(data))
                {
                    this._anchortopVar.gameObject.SetActive(false);
                }
                else
                {
                    string[] array = data.Split(new char[]
                    {
                        ','
                    });
                    this._anchortopVar.Find("bgtop/dipai/0").GetComponent<UISprite>().spriteName = "s" + array[0];
                    this._anchortopVar.Find("bgtop/dipai/1").GetComponent<UISprite>().spriteName = "s" + array[1];
                    // Resets to the dipai view and clears the click flag, so the next top bar
                    // click switches to bgin.
                    this.Func_SetTopInfoActive(false);
                    this._anchortopVar.Find("bgtop/dipai").gameObject.SetActive(true);
                    this.dproxyVar.IsClickBgTopVar = false;
                }
            }
        }

        /// <summary>
        /// The confirm and cancel buttons are hidden in both cases. Only the give-up button follows
        /// active.
        /// </summary>
        public override void Func_ShowGiveUpButtons(bool active)
        {
            if (active)
            {
                this.btnGiveUp.gameObject.SetActive(true);
                this.btnCancerTouxiang.gameObject.SetActive(false);
                this.btnConfirmGiveUp.gameObject.SetActive(false);
            }
            else
            {
                this.btnGiveUp.gameObject.SetActive(false);
                this.btnCancerTouxiang.gameObject.SetActive(false);
                this.btnConfirmGiveUp.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Works as a three-state toggle keyed on object name. btntouxiang swaps itself for the
        /// cancel and confirm buttons, and btnquxiaotouxiang swaps them back. btnquerentouxiang
        /// forwards to the base confirm delegate without changing visibility here. FinishPress,
        /// registered as the finish callback, hides the parent play group. Any other name does
        /// nothing.
        /// </summary>
        private void OnPressGiceUp(GameObject go)
        {
            string name = go.name;
            if (name != null)
            {
                if (!(name == "btntouxiang"))
                {
                    if (!(name == "btnquxiaotouxiang"))
                    {
                        if (name == "btnquerentouxiang")
                        {
                            this.onPressConfirmGiveUpVar(go);
                        }
                    }
                    else
                    {
                        this.btnGiveUp.gameObject.SetActive(true);
                        this.btnCancerTouxiang.gameObject.SetActive(false);
                        this.btnConfirmGiveUp.gameObject.SetActive(false);
                    }
                }
                else
                {
                    this.btnGiveUp.gameObject.SetActive(false);
                    this.btnCancerTouxiang.gameObject.SetActive(true);
                    this.btnConfirmGiveUp.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Uses the same 0 to 4 round numbering as Func_ShowJzdFiveCallButtons, and only while the
        /// view exists. Any other value hides nothing.
        /// </summary>
        public override void Func_HideJiaoFenButtonsByRound(int round)
        {
            if (this._view != null)
            {
                switch (round)
                {
                    case 0:
                        this.fstrdBtns.SetActive(false);
                        break;
                    case 1:
                        this.secrdBtns.SetActive(false);
                        break;
                    case 2:
                        this.thdrdBtns.SetActive(false);
                        break;
                    case 3:
                        this.fourdBtns.SetActive(false);
                        break;
                    case 4:
                        this.fifrdBtns.SetActive(false);
                        break;
                }
            }
        }

        /// <summary>
        /// This is the single waiting tip under seat 0. Its sprite is swapped by
        /// Func_SetChuaiOrFanchuailabel and Func_ShowWaitingLabel.
        /// </summary>
        public GameObject ShowWaitingTips;

        /// <summary>
        /// These are the five round button groups under controlBtns, for rounds 0 to 4 in field
        /// order.
        /// </summary>
        public GameObject fstrdBtns;

        public GameObject secrdBtns;

        public GameObject thdrdBtns;

        public GameObject fourdBtns;

        public GameObject fifrdBtns;

        public GameObject firbTianYao;

        public GameObject firbtnmeishi;

        public GameObject secbtnmeishi;

        public GameObject secbtnTianChuai;

        /// <summary>
        /// These four round-2 buttons are the ones whose enabled state and opacity
        /// SetJiaoFenButtonState sets from the command flags.
        /// </summary>
        public GameObject thrbtnbujiao;

        public GameObject thrbtnone;

        public GameObject thrbtntwo;

        public GameObject thrbtnthree;

        public GameObject foubtnchuai;

        public GameObject foubtncmeishi;

        public GameObject fifbtnfanchuai;

        public GameObject fifbtnfmeishi;

        /// <summary>
        /// This container parents both the round groups and the play group, so its visibility gates
        /// all of them.
        /// </summary>
        public GameObject controlBtns;

        /// <summary>
        /// Holds one effect root per seat. The "tianyao" and "gamestart" children of each root are
        /// toggled by Func_ShowUserTalkEffect.
        /// </summary>
        public Transform[] speakEffect;

        /// <summary>
        /// This give-up button and the two fields after it form the give-up toggle set handled by
        /// OnPressGiceUp.
        /// </summary>
        public GameObject btnGiveUp;

        public GameObject btnCancerTouxiang;

        public GameObject btnConfirmGiveUp;

        private int preRound;
    }
}
