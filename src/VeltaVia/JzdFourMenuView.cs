/*
 * Drives the four-seat table menu of a card game. It finds the per-seat anchors and the five round
 * button groups under the four-player root and wires their presses. It then switches them on and
 * off as each calling round, play turn, timer and seat effect is reported. Every override first
 * reads its static XLua DelegateBridge; when one is set, the call goes to it and the C# body below
 * is skipped. The constructor only sizes the per-seat arrays, and the lookups in Func_InitUI fill
 * them along with the button fields the other methods read. Button presses go through the private
 * Onpress handlers to round delegates held by the base class, and FinishPress then hides the
 * pressed group and parks the timer at seat 0.
 */
namespace VeltaVia
{
    using VelneRel;
    using PelleVex;
    using Common;
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using XLua;

    /// <summary>
    /// Four-seat variant of the menu base view. Shared state such as dproxyVar, _view, the timer
    /// and the talk anchors is inherited from GAJzdMenubaseView, and this class fills it in for
    /// four seats indexed 0 to 3.
    /// </summary>
    public class JzdFourMenuView : GAJzdMenubaseView
    {
        /// <summary>
        /// Sprite under seat 0's text node that shows the waiting hint for the current round; its
        /// parent node is switched on together with it.
        /// </summary>
        public GameObject ShowWaitingTips;
        /// <summary>
        /// Five button groups, one per calling round, all children of controlBtns;
        /// Func_ShowJzdFiveCallButtons hides the other four before it shows one of them.
        /// </summary>
        public GameObject fstrdBtns;
        public GameObject secrdBtns;
        public GameObject thdrdBtns;
        public GameObject fourdBtns;
        public GameObject fifrdBtns;
        /// <summary>
        /// Individual buttons inside the round groups; the prefix (fir, sec, thr, fou, fif) names
        /// the group each was found in, and all buttons of one group share one press handler.
        /// </summary>
        public GameObject firbtnnianliu;
        public GameObject firbtncall;
        public GameObject firbtncallFriend;
        public GameObject firbtnmingliao;
        public GameObject firbtnmeishi;
        public GameObject secbtnmeishi;
        public GameObject secbtnliangwang;
        public GameObject thrbtnmeishi;
        public GameObject thrbtnjiuwang;
        public GameObject foubtnchuai;
        public GameObject foubtncmeishi;
        public GameObject fifbtnfanchuai;
        public GameObject fifbtnfmeishi;
        /// <summary>
        /// Parent of the five round groups and of the play panel (_chupaiVar), so hiding it hides
        /// all of them; it starts hidden and is shown whenever either kind of button is needed.
        /// </summary>
        public GameObject controlBtns;
        /// <summary>
        /// Per-seat effect roots, index 0 to 3, whose named children (call, ming, jiu, liang,
        /// nianliu, gamestart, show) are toggled by Func_ShowUserTalkEffect.
        /// </summary>
        public Transform[] speakEffect;
        private int preRound;

        /// <summary>
        /// Static XLua hotfix bridges, one per method below; each stays null unless a patch is
        /// installed, and a non-null bridge replaces that method's C# body.
        /// </summary>
        [CompilerGenerated]
        private static DelegateBridge _c__Hotfix0_ctor;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_InitView;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_InitUI;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_UpdateBatterty;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_ShowUserTurnlabel;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_HideAllUserTalkEffect;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_ShowUserTalkEffect;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_ShowOrHideTuoGuan;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_ShowEmptyDeskBtn;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_UpdateDifen;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_Updatebeishu;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_ShowTimeBySite;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_ShowNetWorkDelay;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_ShowInstertingTalk;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_SetChuaiOrFanchuailabel;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_ShowWaitingLabel;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_SetTopInfoActive;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_ShowWaiting;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_ShowJzdFiveCallButtons;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_OnpressFstrdBtn;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_OnpressSecrdBtn;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_OnpressThdrdBtn;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_OnpressFouthrdBtn;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_OnpressFifthrdBtn;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_FinishPress;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_CloseCallScoreButtons;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_SetJiaofenButtonHide;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_ShowchuaiButton;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_SetChuaiButtonHide;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_ShowFanchuaiButton;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_SetFanChuaiButtonHide;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_ShowChupaiButton;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_UpdateBtnBuChu;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_ShowYaobuqiBtn;
        [CompilerGenerated]
        private static DelegateBridge __Hotfix0_Func_ConfirmIdentity;

        /// <summary>
        /// Allocates the four per-seat arrays after the base constructor and before the bridge
        /// runs, so any later code finds arrays of length 4; their entries stay null until
        /// Func_InitUI fills them.
        /// </summary>
        public JzdFourMenuView(UIAsset asset) : base(asset)
        {
            this._usertalkLabelVar = new GameObject[4];
            this.timeParentVar = new Transform[4];
            this._talkVar = new GameObject[4];
            this.speakEffect = new Transform[4];
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, asset);
            }
        }

        /// <summary>
        /// Public wrapper that calls the base-class version directly, bypassing this class's
        /// override; each BaseFunc_ method that follows does the same for its namesake.
        /// </summary>
        public void BaseFunc_InitView()
        {
            base.Func_InitView();
        }

        public void BaseFunc_InitUI()
        {
            base.Func_InitUI();
        }

        public void BaseFunc_UpdateBatterty(float per)
        {
            base.Func_UpdateBatterty(per);
        }

        public void BaseFunc_ShowUserTurnlabel(TextInfo info)
        {
            base.Func_ShowUserTurnlabel(info);
        }

        public void BaseFunc_HideAllUserTalkEffect()
        {
            base.Func_HideAllUserTalkEffect();
        }

        public void BaseFunc_ShowUserTalkEffect(SpeakEffectInfo info)
        {
            base.Func_ShowUserTalkEffect(info);
        }

        public void BaseFunc_ShowOrHideTuoGuan(bool active)
        {
            base.Func_ShowOrHideTuoGuan(active);
        }

        public void BaseFunc_ShowEmptyDeskBtn(bool active)
        {
            base.Func_ShowEmptyDeskBtn(active);
        }

        public void BaseFunc_UpdateDifen(string score)
        {
            base.Func_UpdateDifen(score);
        }

        public void BaseFunc_Updatebeishu(string beishu)
        {
            base.Func_Updatebeishu(beishu);
        }

        public void BaseFunc_ShowTimeBySite(TimeInfo tinfo)
        {
            base.Func_ShowTimeBySite(tinfo);
        }

        public void BaseFunc_ShowNetWorkDelay(int va)
        {
            base.Func_ShowNetWorkDelay(va);
        }

        public void BaseFunc_ShowInstertingTalk(HeroInfo hinfo)
        {
            base.Func_ShowInstertingTalk(hinfo);
        }

        public void BaseFunc_SetChuaiOrFanchuailabel(int type)
        {
            base.Func_SetChuaiOrFanchuailabel(type);
        }

        public void BaseFunc_ShowWaitingLabel(int round)
        {
            base.Func_ShowWaitingLabel(round);
        }

        public void BaseFunc_SetTopInfoActive(bool active)
        {
            base.Func_SetTopInfoActive(active);
        }

        public void BaseFunc_ShowWaiting(string msg)
        {
            base.Func_ShowWaiting(msg);
        }

        public void BaseFunc_ShowJzdFiveCallButtons(string data)
        {
            base.Func_ShowJzdFiveCallButtons(data);
        }

        public void BaseFunc_CloseCallScoreButtons(int nRound)
        {
            base.Func_CloseCallScoreButtons(nRound);
        }

        public void BaseFunc_SetJiaofenButtonHide()
        {
            base.Func_SetJiaofenButtonHide();
        }

        public void BaseFunc_ShowchuaiButton()
        {
            base.Func_ShowchuaiButton();
        }

        public void BaseFunc_SetChuaiButtonHide()
        {
            base.Func_SetChuaiButtonHide();
        }

        public void BaseFunc_ShowFanchuaiButton()
        {
            base.Func_ShowFanchuaiButton();
        }

        public void BaseFunc_SetFanChuaiButtonHide()
        {
            base.Func_SetFanChuaiButtonHide();
        }

        public void BaseFunc_ShowChupaiButton(bool isnewturn)
        {
            base.Func_ShowChupaiButton(isnewturn);
        }

        public void BaseFunc_UpdateBtnBuChu(GameObject go, bool isShowYaofeng)
        {
            base.Func_UpdateBtnBuChu(go, isShowYaofeng);
        }

        public void BaseFunc_ShowYaobuqiBtn()
        {
            base.Func_ShowYaobuqiBtn();
        }

        public void BaseFunc_ConfirmIdentity()
        {
            base.Func_ConfirmIdentity();
        }

        /// <summary>
        /// Runs when a pressed button's finish effect ends. It hides the button's parent, which is
        /// its round group or the play panel, then calls Func_ShowTimeBySite for seat 0 with an
        /// inactive timer and a time of -10.
        /// </summary>
        private void FinishPress(GameObject go)
        {
            DelegateBridge bridge = __Hotfix0_FinishPress;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, go);
            }
            else
            {
                // The pressed object must have a parent; hiding the parent closes every button of
                // that group at once, not only the pressed one.
                go.transform.parent.gameObject.SetActive(false);
                this.Func_ShowTimeBySite(new TimeInfo(0, -10f, false));
            }
        }

        /// <summary>
        /// Hides one round group by a 1-based number (1 = fstrdBtns up to 5 = fifrdBtns), unlike
        /// the 0-based round used by Func_ShowJzdFiveCallButtons; for example nRound 2 hides
        /// secrdBtns. Any other value hides nothing but still resets the timer.
        /// </summary>
        public override void Func_CloseCallScoreButtons(int nRound)
        {
            DelegateBridge bridge = __Hotfix0_Func_CloseCallScoreButtons;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp27(this, nRound);
            }
            else
            {
                // Before the view exists the group fields may not be found yet, so nothing is
                // done, not even the timer reset.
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
                // Parks the timer at seat 0, inactive, after every close that passes the view
                // check.
                this.Func_ShowTimeBySite(new TimeInfo(0, -10f, false));
            }
        }

        /// <summary>
        /// Without a bridge this override does nothing, and the base version is not run;
        /// BaseFunc_ConfirmIdentity still reaches it.
        /// </summary>
        public override void Func_ConfirmIdentity()
        {
            DelegateBridge bridge = __Hotfix0_Func_ConfirmIdentity;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
        }

        /// <summary>
        /// Hides every seat's effect root and each of its direct children, so a later
        /// Func_ShowUserTalkEffect starts from a known state. speakEffect must already be filled by
        /// Func_InitUI, or the first access throws.
        /// </summary>
        public override void Func_HideAllUserTalkEffect()
        {
            DelegateBridge bridge = __Hotfix0_Func_HideAllUserTalkEffect;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    this.speakEffect[i].gameObject.SetActive(false);
                    // Only direct children are switched off; nested nodes such as show/show keep
                    // their own active flag.
                    for (int j = 0; j < this.speakEffect[i].childCount; j++)
                    {
                        this.speakEffect[i].GetChild(j).gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Resolves every scene object from fixed hierarchy paths under fourPeopleVar and commonVar
        /// and wires the buttons. If a node is renamed, Find returns null, the following
        /// .gameObject throws, and the rest of the setup is skipped.
        /// </summary>
        public override void Func_InitUI()
        {
            DelegateBridge bridge = __Hotfix0_Func_InitUI;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                // All seat paths below, such as "0/..." and "3/...", are relative to this
                // four-player root.
                this.baseParentVar = this.fourPeopleVar;
                // _tuoguanParVar and _tuoguanVar end up as the same object, which
                // Func_ShowOrHideTuoGuan slides in and out.
                this._tuoguanParVar = this.baseParentVar.Find("anchorbtm/tuoguan").gameObject;
                this._tuoguanVar = this._tuoguanParVar;
                this._btnCancerTuoguanVar = this._tuoguanVar.transform.Find("btnCanerTuoguan").gameObject;
                ButtonEvent tuoguanEvent = ButtonEvent.Get(this._btnCancerTuoguanVar);
                // The cancel button is handled by Func_OnfinishPressTuoguan once its press tween
                // has finished.
                tuoguanEvent.SetPlayTweenFinishCallBack(new ButtonEvent.VoidDelegate(this.Func_OnfinishPressTuoguan));
                tuoguanEvent.IsPressTruePlaySound = false;
                this._emptyTablemenusVar = this.commonVar.Find("emptytablemenu").gameObject;
                this._emptyTablemenusVar.SetActive(false);
                // controlBtns exists only under seat 0; the round groups and the play panel sit
                // beneath it.
                this.controlBtns = this.baseParentVar.Find("0/controlbtns").gameObject;
                this.controlBtns.SetActive(false);
                this.fstrdBtns = this.controlBtns.transform.Find("firstround").gameObject;
                this.secrdBtns = this.controlBtns.transform.Find("secondround").gameObject;
                this.thdrdBtns = this.controlBtns.transform.Find("thirdround").gameObject;
                this.fourdBtns = this.controlBtns.transform.Find("fouthround").gameObject;
                this.fifrdBtns = this.controlBtns.transform.Find("fifthround").gameObject;
                this.firbtnnianliu = this.fstrdBtns.transform.Find("btnnianliu").gameObject;
                this.firbtncall = this.fstrdBtns.transform.Find("btncall").gameObject;
                this.firbtncallFriend = this.fstrdBtns.transform.Find("btncallFriend").gameObject;
                this.firbtnmingliao = this.fstrdBtns.transform.Find("btnmingliao").gameObject;
                this.firbtnmeishi = this.fstrdBtns.transform.Find("btnmeishi").gameObject;
                this.secbtnmeishi = this.secrdBtns.transform.Find("btnmeishi").gameObject;
                this.secbtnliangwang = this.secrdBtns.transform.Find("btnliangwang").gameObject;
                this.thrbtnmeishi = this.thdrdBtns.transform.Find("btnmeishi").gameObject;
                this.thrbtnjiuwang = this.thdrdBtns.transform.Find("btnjiuwang").gameObject;
                this.foubtnchuai = this.fourdBtns.transform.Find("btnchuai").gameObject;
                this.foubtncmeishi = this.fourdBtns.transform.Find("btncmeishi").gameObject;
                this.fifbtnfanchuai = this.fifrdBtns.transform.Find("btnfanchuai").gameObject;
                this.fifbtnfmeishi = this.fifrdBtns.transform.Find("btnfmeishi").gameObject;
                // Each button is its own effect target. The press callback goes to its group's
                // handler (first group to OnpressFstrdBtn, second to OnpressSecrdBtn, and so on),
                // and the finish callback goes to FinishPress, which closes the whole group after
                // any choice.
                EffectButtonEvent nianliuEvent = EffectButtonEvent.Get(this.firbtnnianliu);
                nianliuEvent.SetTarget(this.firbtnnianliu, this.firbtnnianliu);
                nianliuEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnpressFstrdBtn), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
                nianliuEvent.IsPressTruePlaySound = false;
                EffectButtonEvent callEvent = EffectButtonEvent.Get(this.firbtncall);
                callEvent.SetTarget(this.firbtncall, this.firbtncall);
                callEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnpressFstrdBtn), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
                callEvent.IsPressTruePlaySound = false;
                EffectButtonEvent callFriendEvent = EffectButtonEvent.Get(this.firbtncallFriend);
                callFriendEvent.SetTarget(this.firbtncallFriend, this.firbtncallFriend);
                callFriendEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnpressFstrdBtn), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
                callFriendEvent.IsPressTruePlaySound = false;
                EffectButtonEvent mingliaoEvent = EffectButtonEvent.Get(this.firbtnmingliao);
                mingliaoEvent.SetTarget(this.firbtnmingliao, this.firbtnmingliao);
                mingliaoEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnpressFstrdBtn), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
                mingliaoEvent.IsPressTruePlaySound = false;
                EffectButtonEvent firstMeishiEvent = EffectButtonEvent.Get(this.firbtnmeishi);
                firstMeishiEvent.SetTarget(this.firbtnmeishi, this.firbtnmeishi);
                firstMeishiEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnpressFstrdBtn), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
                firstMeishiEvent.IsPressTruePlaySound = false;
                EffectButtonEvent secondMeishiEvent = EffectButtonEvent.Get(this.secbtnmeishi);
                secondMeishiEvent.SetTarget(this.secbtnmeishi, this.secbtnmeishi);
                secondMeishiEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnpressSecrdBtn), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
                secondMeishiEvent.IsPressTruePlaySound = false;
                EffectButtonEvent liangwangEvent = EffectButtonEvent.Get(this.secbtnliangwang);
                liangwangEvent.SetTarget(this.secbtnliangwang, this.secbtnliangwang);
                liangwangEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnpressSecrdBtn), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
                liangwangEvent.IsPressTruePlaySound = false;
                EffectButtonEvent thirdMeishiEvent = EffectButtonEvent.Get(this.thrbtnmeishi);
                thirdMeishiEvent.SetTarget(this.thrbtnmeishi, this.thrbtnmeishi);
                thirdMeishiEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnpressThdrdBtn), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
                thirdMeishiEvent.IsPressTruePlaySound = false;
                EffectButtonEvent jiuwangEvent = EffectButtonEvent.Get(this.thrbtnjiuwang);
                jiuwangEvent.SetTarget(this.thrbtnjiuwang, this.thrbtnjiuwang);
                jiuwangEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnpressThdrdBtn), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
                jiuwangEvent.IsPressTruePlaySound = false;
                EffectButtonEvent chuaiEvent = EffectButtonEvent.Get(this.foubtnchuai);
                chuaiEvent.SetTarget(this.foubtnchuai, this.foubtnchuai);
                chuaiEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnpressFouthrdBtn), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
                chuaiEvent.IsPressTruePlaySound = false;
                EffectButtonEvent fourthMeishiEvent = EffectButtonEvent.Get(this.foubtncmeishi);
                fourthMeishiEvent.SetTarget(this.foubtncmeishi, this.foubtncmeishi);
                fourthMeishiEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnpressFouthrdBtn), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
                fourthMeishiEvent.IsPressTruePlaySound = false;
                EffectButtonEvent fanchuaiEvent = EffectButtonEvent.Get(this.fifbtnfanchuai);
                fanchuaiEvent.SetTarget(this.fifbtnfanchuai, this.fifbtnfanchuai);
                fanchuaiEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnpressFifthrdBtn), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
                fanchuaiEvent.IsPressTruePlaySound = false;
                EffectButtonEvent fifthMeishiEvent = EffectButtonEvent.Get(this.fifbtnfmeishi);
                fifthMeishiEvent.SetTarget(this.fifbtnfmeishi, this.fifbtnfmeishi);
                fifthMeishiEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnpressFifthrdBtn), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
                fifthMeishiEvent.IsPressTruePlaySound = false;
                // Play panel: the pass, hint, play and yaobuqi buttons all report to
                // Func_OnButtonPress with the pressed GameObject.
                this._chupaiVar = this.baseParentVar.Find("0/controlbtns/chupai").gameObject;
                this._chupaiVar.SetActive(false);
                this._btnBuchuVar = this._chupaiVar.transform.Find("btnbuchu").gameObject;
                this._btnTishiVar = this._chupaiVar.transform.Find("btntishi").gameObject;
                this._btnChupaiVar = this._chupaiVar.transform.Find("btnchupai").gameObject;
                this._btnYaoibuqiVar = this._chupaiVar.transform.Find("btnyaobuqi").gameObject;
                EffectButtonEvent buchuEvent = EffectButtonEvent.Get(this._btnBuchuVar);
                buchuEvent.SetTarget(this._btnBuchuVar, this._btnBuchuVar);
                buchuEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.Func_OnButtonPress), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
                buchuEvent.IsPressTruePlaySound = false;
                EffectButtonEvent tishiEvent = EffectButtonEvent.Get(this._btnTishiVar);
                tishiEvent.SetTarget(this._btnTishiVar, this._btnTishiVar);
                // The hint button gets no finish callback, so pressing it leaves the play panel
                // open, while the other three close it through FinishPress.
                tishiEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.Func_OnButtonPress), null);
                tishiEvent.IsPressTruePlaySound = false;
                EffectButtonEvent chupaiEvent = EffectButtonEvent.Get(this._btnChupaiVar);
                chupaiEvent.SetTarget(this._btnChupaiVar, this._btnChupaiVar);
                chupaiEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.Func_OnButtonPress), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
                chupaiEvent.IsPressTruePlaySound = false;
                EffectButtonEvent yaobuqiEvent = EffectButtonEvent.Get(this._btnYaoibuqiVar);
                yaobuqiEvent.SetTarget(this._btnYaoibuqiVar, this._btnYaoibuqiVar);
                yaobuqiEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.Func_OnButtonPress), new ButtonEvent.VoidDelegatePressFinish(this.FinishPress));
                yaobuqiEvent.IsPressTruePlaySound = false;
                // Per-seat lookups fill the arrays the constructor sized; index i always maps to
                // hierarchy node "i".
                this._usertalkLabelVar[0] = this.baseParentVar.Find("0/text/textlist").gameObject;
                this._usertalkLabelVar[1] = this.baseParentVar.Find("1/text/textlist").gameObject;
                this._usertalkLabelVar[2] = this.baseParentVar.Find("2/text/textlist").gameObject;
                this._usertalkLabelVar[3] = this.baseParentVar.Find("3/text/textlist").gameObject;
                // The waiting sprite and the loading overlay start hidden until
                // Func_ShowWaitingLabel or Func_ShowWaiting turn them on.
                this.ShowWaitingTips = this.baseParentVar.Find("0/text/waitlable").gameObject;
                this.ShowWaitingTips.SetActive(false);
                this._waittingVar = this.baseParentVar.Find("0/ddzloding").gameObject;
                this._waittingVar.SetActive(false);
                this.timeParentVar[0] = this.baseParentVar.Find("0/Time");
                this.timeParentVar[1] = this.baseParentVar.Find("1/Time");
                this.timeParentVar[2] = this.baseParentVar.Find("2/Time");
                this.timeParentVar[3] = this.baseParentVar.Find("3/Time");
                this._talkVar[0] = this.baseParentVar.Find("0/talk").gameObject;
                this._talkVar[1] = this.baseParentVar.Find("1/talk").gameObject;
                this._talkVar[2] = this.baseParentVar.Find("2/talk").gameObject;
                this._talkVar[3] = this.baseParentVar.Find("3/talk").gameObject;
                // One shared timer object comes from commonVar; Func_ShowTimeBySite moves it
                // between the four Time anchors instead of each seat owning one.
                this._timerVar = this.commonVar.Find("Progress Bar").gameObject;
                this._timerVar.SetActive(false);
                this.speakEffect[0] = this.baseParentVar.Find("0/eventEffet");
                this.speakEffect[1] = this.baseParentVar.Find("1/eventEffet");
                this.speakEffect[2] = this.baseParentVar.Find("2/eventEffet");
                this.speakEffect[3] = this.baseParentVar.Find("3/eventEffet");
                // Removing before adding keeps a single Func_RefreshTime subscription on the
                // update event even if Func_InitUI runs more than once.
                Main.updateEvent -= new Action(this.Func_RefreshTime);
                Main.updateEvent += new Action(this.Func_RefreshTime);
            }
        }

        /// <summary>
        /// Runs the base initialization and then activates the four-player root. baseParentVar must
        /// already be non-null here, and in this class only Func_InitUI assigns it.
        /// </summary>
        protected override void Func_InitView()
        {
            DelegateBridge bridge = __Hotfix0_Func_InitView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                base.Func_InitView();
                this.baseParentVar.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Empty override without a bridge; the base version is not called.
        /// </summary>
        public override void Func_SetChuaiButtonHide()
        {
            DelegateBridge bridge = __Hotfix0_Func_SetChuaiButtonHide;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
        }

        /// <summary>
        /// Shows the waiting sprite for type 0 or 1, using the same two sprite names that
        /// Func_ShowWaitingLabel uses for rounds 3 and 4. Any other type hides the sprite but
        /// leaves its parent node active.
        /// </summary>
        public override void Func_SetChuaiOrFanchuailabel(int type)
        {
            DelegateBridge bridge = __Hotfix0_Func_SetChuaiOrFanchuailabel;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp27(this, type);
            }
            else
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
                // MakePixelPerfect resizes the sprite to its atlas size, so sprites of different
                // sizes display correctly; it runs even when the sprite was just hidden.
                this.ShowWaitingTips.GetComponent<UISprite>().MakePixelPerfect();
            }
        }

        /// <summary>
        /// Empty override without a bridge; the base version is not called.
        /// </summary>
        public override void Func_SetFanChuaiButtonHide()
        {
            DelegateBridge bridge = __Hotfix0_Func_SetFanChuaiButtonHide;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
        }

        /// <summary>
        /// Hides all five round groups but leaves controlBtns and the play panel as they are; both
        /// play-panel methods call this first so no round buttons remain on screen.
        /// </summary>
        public override void Func_SetJiaofenButtonHide()
        {
            DelegateBridge bridge = __Hotfix0_Func_SetJiaofenButtonHide;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                this.fstrdBtns.SetActive(false);
                this.secrdBtns.SetActive(false);
                this.thdrdBtns.SetActive(false);
                this.fourdBtns.SetActive(false);
                this.fifrdBtns.SetActive(false);
            }
        }

        /// <summary>
        /// Only va == -5 has an effect, and only while the game is in play and NWhichtalkVar is
        /// above 0, so the seat to act is not seat 0. It hides the timer and asks the bubble
        /// mediator for a disconnection tip, with an empty message, on that seat's talk anchor.
        /// Func_ShowTimeBySite sends the matching hide notification for a seat.
        /// </summary>
        protected override void Func_ShowNetWorkDelay(int va)
        {
            DelegateBridge bridge = __Hotfix0_Func_ShowNetWorkDelay;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp27(this, va);
            }
            else if ((va == -5) && ((this.dproxyVar.NWhichtalkVar > 0) && this.dproxyVar.IsOnPlayingVar))
            {
                this._timerVar.SetActive(false);
                // Seat 1 bubbles point RightTop, and seats 2 and 3 point LeftTop; the bubble type
                // is Type2 for every seat.
                TipDirection direction = TipDirection.LeftBottom;
                BubbleType type = BubbleType.Type2;
                if (this.dproxyVar.NWhichtalkVar == 0)
                {
                    direction = TipDirection.LeftBottom;
                }
                else if (this.dproxyVar.NWhichtalkVar == 1)
                {
                    direction = TipDirection.RightTop;
                    type = BubbleType.Type2;
                }
                else if (this.dproxyVar.NWhichtalkVar == 2)
                {
                    direction = TipDirection.LeftTop;
                    type = BubbleType.Type2;
                }
                else if (this.dproxyVar.NWhichtalkVar == 3)
                {
                    direction = TipDirection.LeftTop;
                    type = BubbleType.Type2;
                }
                // NWhichtalkVar also indexes _talkVar, so it must stay within 1 to 3 on this path.
                GameFacade.Instance.SendNotification("BubbleMediatorshow disconnection tip", new GABubbleMessage(this.dproxyVar.NWhichtalkVar, direction, this._talkVar[this.dproxyVar.NWhichtalkVar].transform, string.Empty, type, 0x7d0));
            }
        }

        /// <summary>
        /// Slides the panel with a 0.15 s TweenPosition: up to local y -6, keeping x and z, when
        /// active, and down to (0, -260, 0) when not. The y check skips a new tween when the panel
        /// already sits at the target, so repeated calls do not restart the motion; a panel caught
        /// mid-tween does get a fresh tween.
        /// </summary>
        public override void Func_ShowOrHideTuoGuan(bool active)
        {
            DelegateBridge bridge = __Hotfix0_Func_ShowOrHideTuoGuan;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp12(this, active);
            }
            else if (active)
            {
                Vector3 localPosition = this._tuoguanVar.transform.localPosition;
                if (localPosition.y != -6f)
                {
                    Vector3 positionForX = this._tuoguanVar.transform.localPosition;
                    float x = positionForX.x;
                    Vector3 positionForZ = this._tuoguanVar.transform.localPosition;
                    TweenPosition.Begin(this._tuoguanVar, 0.15f, new Vector3(x, -6f, positionForZ.z));
                }
            }
            else
            {
                Vector3 hiddenPosition = this._tuoguanVar.transform.localPosition;
                if (hiddenPosition.y != -260f)
                {
                    TweenPosition.Begin(this._tuoguanVar, 0.15f, new Vector3(0f, -260f, 0f));
                }
            }
        }

        /// <summary>
        /// Empty override without a bridge; the base version is not called.
        /// </summary>
        public override void Func_ShowchuaiButton()
        {
            DelegateBridge bridge = __Hotfix0_Func_ShowchuaiButton;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
        }

        /// <summary>
        /// Shows the play panel for the local turn. The round groups are hidden first, the yaobuqi
        /// button is hidden, and hint and play are shown before the turn type decides the rest.
        /// </summary>
        public override void Func_ShowChupaiButton(bool isnewturn)
        {
            DelegateBridge bridge = __Hotfix0_Func_ShowChupaiButton;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp12(this, isnewturn);
            }
            else
            {
                bool isShowYaofeng;
                this.Func_SetJiaofenButtonHide();
                this.controlBtns.SetActive(true);
                this._chupaiVar.SetActive(true);
                this._btnYaoibuqiVar.SetActive(false);
                this._btnTishiVar.SetActive(true);
                this._btnChupaiVar.SetActive(true);
                // On a new turn only the play button is left visible; pass and hint are hidden.
                if (isnewturn)
                {
                    this._btnBuchuVar.SetActive(false);
                    this._btnTishiVar.SetActive(false);
                }
                else
                {
                    // The alternative pass label is granted only while bFengBtnVar is set and
                    // fewer than 3 have been used. With NYaofengCountVar at 0, 1 or 2 it is shown
                    // and the count rises, so a fourth request gets the normal label. Each time it
                    // is granted, the current NfirstOnePosiVar is copied to NpreFirstOnePosiVar.
                    if (this.dproxyVar.bFengBtnVar && (this.dproxyVar.NYaofengCountVar < 3))
                    {
                        isShowYaofeng = true;
                        this.dproxyVar.NYaofengCountVar++;
                        this.dproxyVar.NpreFirstOnePosiVar = this.dproxyVar.NfirstOnePosiVar;
                    }
                    else
                    {
                        isShowYaofeng = false;
                    }
                    this.Func_UpdateBtnBuChu(this._btnBuchuVar, isShowYaofeng);
                    this._btnBuchuVar.SetActive(true);
                    this._btnTishiVar.SetActive(true);
                    // The flag is cleared here, so the alternative label appears at most once for
                    // each time bFengBtnVar is set.
                    this.dproxyVar.bFengBtnVar = false;
                }
                // The play button's enabled state follows whether GAPokerManager reports that
                // cards can be sent; this runs for both new and continuing turns.
                bool isEnable = GAPokerManager.instance.Func_DidPokerCanSend();
                this.Func_SetBtnChupaiState(isEnable);
            }
        }

        /// <summary>
        /// Empty override without a bridge; the base version is not called.
        /// </summary>
        public override void Func_ShowEmptyDeskBtn(bool active)
        {
            DelegateBridge bridge = __Hotfix0_Func_ShowEmptyDeskBtn;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp12(this, active);
            }
        }

        /// <summary>
        /// Empty override without a bridge; the base version is not called.
        /// </summary>
        public override void Func_ShowFanchuaiButton()
        {
            DelegateBridge bridge = __Hotfix0_Func_ShowFanchuaiButton;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
        }

        /// <summary>
        /// Shows the seat's talk anchor and requests a speech bubble there carrying
        /// hinfo.Instertingmsg. hinfo.Nsite indexes _talkVar before any check, so it must be 0 to
        /// 3.
        /// </summary>
        public override void Func_ShowInstertingTalk(HeroInfo hinfo)
        {
            DelegateBridge bridge = __Hotfix0_Func_ShowInstertingTalk;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, hinfo);
            }
            else
            {
                this._talkVar[hinfo.Nsite].SetActive(true);
                TipDirection direction = TipDirection.LeftBottom;
                BubbleType type = BubbleType.Type2;
                if (hinfo.Nsite == 0)
                {
                    direction = TipDirection.LeftBottom;
                }
                else if (hinfo.Nsite == 1)
                {
                    direction = TipDirection.RightTop;
                    type = BubbleType.Type2;
                }
                else if (hinfo.Nsite == 2)
                {
                    direction = TipDirection.LeftTop;
                    type = BubbleType.Type2;
                }
                else if (hinfo.Nsite == 3)
                {
                    direction = TipDirection.LeftTop;
                    type = BubbleType.Type2;
                }
                GameFacade.Instance.SendNotification("BubbleMediatorshowtip", new GABubbleMessage(hinfo.Nsite, direction, this._talkVar[hinfo.Nsite].transform, hinfo.Instertingmsg, type, 0x7d0));
            }
        }

        /// <summary>
        /// Parses "round,site,time[,extra...]" and shows the group for that 0-based round when seat
        /// 0 is to act and more than three fields arrived. Example: "1,0,15,x" stores site 0, shows
        /// the round-1 waiting sprite, runs the timer at seat 0 with 15 and shows secrdBtns.
        /// "1,2,15" shows the sprite but no buttons.
        /// </summary>
        public override void Func_ShowJzdFiveCallButtons(string data)
        {
            DelegateBridge bridge = __Hotfix0_Func_ShowJzdFiveCallButtons;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, data);
            }
            else
            {
                // The message needs at least three fields, each a valid integer, or indexing or
                // Convert.ToInt32 throws; the time is read as an integer and widened to float.
                string[] parts = data.Split(new char[] { ',' });
                int round = Convert.ToInt32(parts[0]);
                int talkSite = Convert.ToInt32(parts[1]);
                float time = Convert.ToInt32(parts[2]);
                this.dproxyVar.NWhichtalkVar = talkSite;
                this._chupaiVar.SetActive(false);
                this.Func_ShowWaitingLabel(round);
                // NJiaoFenRoundVar remembers the last round shown. A new round clears every seat's
                // turn label and resets the timer at seat 0: it runs with the given time only when
                // seat 0 acts with extra fields, and is otherwise hidden with 0. A repeat of the
                // same round only restarts the timer in that one case.
                if (this.dproxyVar.NJiaoFenRoundVar != round)
                {
                    // Each site 0 to 4 gets an empty sprite name, which Func_ShowUserTurnlabel
                    // treats as hide.
                    for (int i = 0; i < 5; i++)
                    {
                        this.Func_ShowUserTurnlabel(new TextInfo(i, string.Empty));
                    }
                    if ((talkSite == 0) && (parts.Length > 3))
                    {
                        this.Func_ShowTimeBySite(new TimeInfo(0, time, true));
                    }
                    else
                    {
                        this.Func_ShowTimeBySite(new TimeInfo(0, 0f, false));
                    }
                    this.dproxyVar.NJiaoFenRoundVar = round;
                }
                else if ((talkSite == 0) && (parts.Length > 3))
                {
                    this.Func_ShowTimeBySite(new TimeInfo(0, time, true));
                }
                switch (round)
                {
                    case 0:
                        this.secrdBtns.SetActive(false);
                        this.thdrdBtns.SetActive(false);
                        this.fourdBtns.SetActive(false);
                        this.fifrdBtns.SetActive(false);
                        // Round 0 reads parts[3] whenever seat 0 acts, without a length check, so
                        // a round-0 message for seat 0 needs at least four fields.
                        if (talkSite == 0)
                        {
                            string friendFlag = parts[3];
                            this.fstrdBtns.SetActive(true);
                            // Flag "0" shows btnmeishi instead of btnnianliu and btncallFriend.
                            // Any other value first hands all fields to onSetFriendCardDataVar,
                            // when it is set, and shows those two buttons instead.
                            if (friendFlag.Equals("0"))
                            {
                                this.firbtnmeishi.SetActive(true);
                                this.firbtnnianliu.SetActive(false);
                                this.firbtncallFriend.SetActive(false);
                            }
                            else
                            {
                                if (this.onSetFriendCardDataVar != null)
                                {
                                    this.onSetFriendCardDataVar(parts);
                                }
                                // If isShowSeltFriendCardUiVar is set at this point, the first
                                // group is hidden and the method returns, skipping the controlBtns
                                // activation at the end.
                                if (this.dproxyVar.isShowSeltFriendCardUiVar)
                                {
                                    this.fstrdBtns.SetActive(false);
                                    return;
                                }
                                this.firbtncallFriend.SetActive(true);
                                this.firbtnnianliu.SetActive(true);
                                this.firbtnmeishi.SetActive(false);
                            }
                            // btncall and btnmingliao are shown in both branches.
                            this.firbtncall.SetActive(true);
                            this.firbtnmingliao.SetActive(true);
                        }
                        break;

                    // Rounds 1 to 4 follow one pattern: hide the other four groups and show this
                    // round's group only for seat 0 with extra fields. A round outside 0 to 4
                    // changes no group at all.
                    case 1:
                        this.fstrdBtns.SetActive(false);
                        this.thdrdBtns.SetActive(false);
                        this.fourdBtns.SetActive(false);
                        this.fifrdBtns.SetActive(false);
                        if ((talkSite == 0) && (parts.Length > 3))
                        {
                            this.secrdBtns.SetActive(true);
                        }
                        break;

                    case 2:
                        this.fstrdBtns.SetActive(false);
                        this.secrdBtns.SetActive(false);
                        this.fourdBtns.SetActive(false);
                        this.fifrdBtns.SetActive(false);
                        if ((talkSite == 0) && (parts.Length > 3))
                        {
                            this.thdrdBtns.SetActive(true);
                        }
                        break;

                    case 3:
                        this.fstrdBtns.SetActive(false);
                        this.secrdBtns.SetActive(false);
                        this.thdrdBtns.SetActive(false);
                        this.fifrdBtns.SetActive(false);
                        if ((talkSite == 0) && (parts.Length > 3))
                        {
                            this.fourdBtns.SetActive(true);
                        }
                        break;

                    case 4:
                        this.fstrdBtns.SetActive(false);
                        this.secrdBtns.SetActive(false);
                        this.thdrdBtns.SetActive(false);
                        this.fourdBtns.SetActive(false);
                        if ((talkSite == 0) && (parts.Length > 3))
                        {
                            this.fifrdBtns.SetActive(true);
                        }
                        break;
                }
                // controlBtns is shown even when no group is, for example when another seat acts;
                // only the round-0 friend-card return skips this.
                this.controlBtns.SetActive(true);
            }
        }

        /// <summary>
        /// Moves the single shared timer under the seat's Time anchor and resets its local position
        /// and scale, so it sits at the anchor at its own size. A negative seat is ignored;
        /// otherwise the seat must be 0 to 3 to index timeParentVar.
        /// </summary>
        public override void Func_ShowTimeBySite(TimeInfo tinfo)
        {
            DelegateBridge bridge = __Hotfix0_Func_ShowTimeBySite;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, tinfo);
            }
            else if (tinfo.Nsite < 0)
            {
                return;
            }
            else
            {
                this._timerVar.transform.parent = this.timeParentVar[tinfo.Nsite];
                this._timerVar.transform.localPosition = Vector3.zero;
                this._timerVar.transform.localScale = Vector3.one;
                // Any disconnection tip that Func_ShowNetWorkDelay showed for this seat is hidden
                // whenever the timer moves there.
                GameFacade.Instance.SendNotification("BubbleMediatorhide disconnection tip", tinfo.Nsite);
                // An inactive request hides the timer only if it is active now; an active request
                // always shows it.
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
                // Both proxy times take DutTime and currsecond restarts at 0 even when the timer
                // is hidden; after FinishPress, for example, both times are -10.
                this.dproxyVar.ExpTimeVar = tinfo.DutTime;
                this.dproxyVar.TotalTimeVar = tinfo.DutTime;
                this.currsecond = 0;
            }
        }

        /// <summary>
        /// Empty override without a bridge; the base version is not called.
        /// </summary>
        public override void Func_SetTopInfoActive(bool active)
        {
            DelegateBridge bridge = __Hotfix0_Func_SetTopInfoActive;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp12(this, active);
            }
        }

        /// <summary>
        /// Empty override without a bridge; the base version is not called.
        /// </summary>
        public override void Func_UpdateBatterty(float per)
        {
            DelegateBridge bridge = __Hotfix0_Func_UpdateBatterty;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp28(this, per);
            }
        }

        /// <summary>
        /// Sets the text of the button's child "Label". isShowYaofeng overrides everything;
        /// otherwise the object's name picks the btnbuchu or btnyaobuqi text, and any other name
        /// keeps the btnbuchu text set as default.
        /// </summary>
        public override void Func_UpdateBtnBuChu(GameObject go, bool isShowYaofeng)
        {
            DelegateBridge bridge = __Hotfix0_Func_UpdateBtnBuChu;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp16(this, go, isShowYaofeng);
            }
            else
            {
                string str = "不出";
                if (isShowYaofeng)
                {
                    str = "要风";
                }
                else if (go.name == "btnbuchu")
                {
                    str = "不出";
                }
                else if (go.name == "btnyaobuqi")
                {
                    str = "要不起";
                }
                go.transform.Find("Label").GetComponent<UILabel>().text = str;
            }
        }

        /// <summary>
        /// Empty override without a bridge; the base version is not called.
        /// </summary>
        public override void Func_UpdateDifen(string score)
        {
            DelegateBridge bridge = __Hotfix0_Func_UpdateDifen;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, score);
            }
        }

        /// <summary>
        /// Empty override without a bridge; the base version is not called.
        /// </summary>
        public override void Func_Updatebeishu(string beishu)
        {
            DelegateBridge bridge = __Hotfix0_Func_Updatebeishu;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, beishu);
            }
        }

        /// <summary>
        /// Resets seat 0's gamestart and show effects and the five call effects of info.Nsite. For
        /// the chosen type it samples the effect's animation at time 0, so it restarts from the
        /// first frame, and sets it to info.Avitve. CONFIRMIDENTITY always uses seat 0's show
        /// effect, whatever info.Nsite is.
        /// </summary>
        public override void Func_ShowUserTalkEffect(SpeakEffectInfo info)
        {
            DelegateBridge bridge = __Hotfix0_Func_ShowUserTalkEffect;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, info);
            }
            else if (this._view != null)
            {
                this.speakEffect[0].transform.Find("gamestart").gameObject.SetActive(false);
                this.speakEffect[0].transform.Find("show").gameObject.SetActive(false);
                this.speakEffect[info.Nsite].transform.Find("call").gameObject.SetActive(false);
                this.speakEffect[info.Nsite].transform.Find("ming").gameObject.SetActive(false);
                this.speakEffect[info.Nsite].transform.Find("jiu").gameObject.SetActive(false);
                this.speakEffect[info.Nsite].transform.Find("liang").gameObject.SetActive(false);
                this.speakEffect[info.Nsite].transform.Find("nianliu").gameObject.SetActive(false);
                switch (info.stype)
                {
                    case SpakeEffectType.Speak:
                        Main.instance.AnimationSample(this.speakEffect[info.Nsite].transform.Find("call").GetComponent<Animation>(), "eventEffect_call", 0f);
                        this.speakEffect[info.Nsite].transform.Find("call").gameObject.SetActive(info.Avitve);
                        break;

                    case SpakeEffectType.MingLiao:
                        Main.instance.AnimationSample(this.speakEffect[info.Nsite].transform.Find("ming").GetComponent<Animation>(), "eventEffect_call", 0f);
                        this.speakEffect[info.Nsite].transform.Find("ming").gameObject.SetActive(info.Avitve);
                        break;

                    case SpakeEffectType.JiuWang:
                        Main.instance.AnimationSample(this.speakEffect[info.Nsite].transform.Find("jiu").GetComponent<Animation>(), "eventEffect_call", 0f);
                        this.speakEffect[info.Nsite].transform.Find("jiu").gameObject.SetActive(info.Avitve);
                        break;

                    case SpakeEffectType.LiangWang:
                        Main.instance.AnimationSample(this.speakEffect[info.Nsite].transform.Find("liang").GetComponent<Animation>(), "eventEffect_call", 0f);
                        this.speakEffect[info.Nsite].transform.Find("liang").gameObject.SetActive(info.Avitve);
                        break;

                    case SpakeEffectType.NianLiu:
                        Main.instance.AnimationSample(this.speakEffect[info.Nsite].transform.Find("nianliu").GetComponent<Animation>(), "eventEffect_nianliu", 0f);
                        this.speakEffect[info.Nsite].transform.Find("nianliu").gameObject.SetActive(info.Avitve);
                        break;

                    case SpakeEffectType.GameStart:
                        Main.instance.AnimationSample(this.speakEffect[info.Nsite].transform.Find("gamestart").GetComponent<Animation>(), "gamestart", 0f);
                        this.speakEffect[info.Nsite].transform.Find("gamestart").gameObject.SetActive(info.Avitve);
                        break;

                    case SpakeEffectType.CONFIRMIDENTITY:
                        Main.instance.AnimationSample(this.speakEffect[0].transform.Find("show/show").GetComponent<Animation>(), "showA", 0f);
                        this.speakEffect[0].transform.Find("show").gameObject.SetActive(info.Avitve);
                        this.speakEffect[0].transform.Find("show/show").gameObject.SetActive(info.Avitve);
                        break;
                }
                // The sound plays only when an effect is turned on, never when one is hidden.
                if (info.Avitve)
                {
                    GAJzdSoundHelper.instance.Func_PlayEffectSound("21");
                }
                // The seat's effect root finally follows info.Avitve, so a false call hides the
                // whole seat effect; info.Nsite must be 0 to 3.
                this.speakEffect[info.Nsite].gameObject.SetActive(info.Avitve);
            }
        }

        /// <summary>
        /// Ignores calls made before the view exists or with a seat outside 0 to 3. An empty sprite
        /// name hides that seat's label; any other name sets and resizes the sprite, shows the
        /// label and its parent, then samples ddzSuofang at 0 and plays it, so it replays from the
        /// start each time.
        /// </summary>
        public override void Func_ShowUserTurnlabel(TextInfo info)
        {
            DelegateBridge bridge = __Hotfix0_Func_ShowUserTurnlabel;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, info);
            }
            else
            {
                if (((this._view == null) || (info.Nsite < 0)) || (info.Nsite > 3))
                {
                    return;
                }
                // Turning the view's UIPanel off and on again takes it through Unity's OnDisable
                // and OnEnable before the sprite changes.
                this._view.GetComponent<UIPanel>().enabled = false;
                this._view.GetComponent<UIPanel>().enabled = true;
                // Only an exact empty string hides; a null name fails this test and goes down the
                // sprite branch.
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
                    Main.instance.AnimationSample(this._usertalkLabelVar[info.Nsite].GetComponent<Animation>(), "ddzSuofang", 0f);
                    this._usertalkLabelVar[info.Nsite].GetComponent<Animation>().GetComponent<Animation>().Play("ddzSuofang");
                }
            }
        }

        /// <summary>
        /// Shows the loading overlay with msg as its text and marks the game proxy as waiting; a
        /// null or empty msg hides the overlay and clears the flag. The proxy registered as
        /// "GameProxy" must be a GAGameProxy for either flag write to succeed.
        /// </summary>
        public override void Func_ShowWaiting(string msg)
        {
            DelegateBridge bridge = __Hotfix0_Func_ShowWaiting;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, msg);
            }
            else
            {
                GAGameProxy proxy = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
                if (!string.IsNullOrEmpty(msg))
                {
                    this._waittingVar.SetActive(true);
                    this._waittingVar.transform.Find("Sprite/text").GetComponent<UILabel>().text = msg;
                    proxy.waitingState = true;
                }
                else
                {
                    this._waittingVar.SetActive(false);
                    proxy.waitingState = false;
                }
            }
        }

        /// <summary>
        /// Maps the 0-based round 0 to 4 to a waiting sprite on seat 0 and shows it with its
        /// parent; any other round hides both and clears the sprite name. Nothing happens until the
        /// view exists.
        /// </summary>
        public override void Func_ShowWaitingLabel(int round)
        {
            DelegateBridge bridge = __Hotfix0_Func_ShowWaitingLabel;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp27(this, round);
            }
            else if (this._view != null)
            {
                this.ShowWaitingTips.transform.parent.gameObject.SetActive(true);
                this.ShowWaitingTips.SetActive(true);
                switch (round)
                {
                    case 0:
                        this.ShowWaitingTips.GetComponent<UISprite>().spriteName = "等待喊-明撂";
                        break;

                    case 1:
                        this.ShowWaitingTips.GetComponent<UISprite>().spriteName = "等待亮";
                        break;

                    case 2:
                        this.ShowWaitingTips.GetComponent<UISprite>().spriteName = "等待揪";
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
        }

        /// <summary>
        /// Shows the play panel with only the yaobuqi button, after hiding the round groups. Its
        /// label follows the same alternative-label rule and shared counter as
        /// Func_ShowChupaiButton, but the play button's enabled state is not touched here.
        /// </summary>
        public override void Func_ShowYaobuqiBtn()
        {
            DelegateBridge bridge = __Hotfix0_Func_ShowYaobuqiBtn;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp6(this);
            }
            else
            {
                this.Func_SetJiaofenButtonHide();
                this.controlBtns.SetActive(true);
                this._chupaiVar.SetActive(true);
                this._btnChupaiVar.SetActive(false);
                this._btnTishiVar.SetActive(false);
                this._btnBuchuVar.SetActive(false);
                this._btnYaoibuqiVar.SetActive(true);
                bool isShowYaofeng = false;
                if (this.dproxyVar.bFengBtnVar && (this.dproxyVar.NYaofengCountVar < 3))
                {
                    isShowYaofeng = true;
                    this.dproxyVar.NYaofengCountVar++;
                    this.dproxyVar.NpreFirstOnePosiVar = this.dproxyVar.NfirstOnePosiVar;
                }
                else
                {
                    isShowYaofeng = false;
                }
                this.Func_UpdateBtnBuChu(this._btnYaoibuqiVar, isShowYaofeng);
                this.dproxyVar.bFengBtnVar = false;
            }
        }

        /// <summary>
        /// Forwards the pressed button to the base-class fifth-round delegate; that delegate is
        /// invoked directly, so it must be assigned before any press.
        /// </summary>
        private void OnpressFifthrdBtn(GameObject go)
        {
            DelegateBridge bridge = __Hotfix0_OnpressFifthrdBtn;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, go);
            }
            else
            {
                this.onpressFifthRoundButtonsVar(go);
            }
        }

        /// <summary>
        /// Forwards the pressed button to the fourth-round delegate, which must be assigned before
        /// a press.
        /// </summary>
        private void OnpressFouthrdBtn(GameObject go)
        {
            DelegateBridge bridge = __Hotfix0_OnpressFouthrdBtn;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, go);
            }
            else
            {
                this.onpressFouthRoundButtonsVar(go);
            }
        }

        /// <summary>
        /// Forwards the pressed button to the first-round delegate; all five first-group buttons,
        /// including btncallFriend and btnnianliu, arrive here.
        /// </summary>
        private void OnpressFstrdBtn(GameObject go)
        {
            DelegateBridge bridge = __Hotfix0_OnpressFstrdBtn;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, go);
            }
            else
            {
                this.onpressFirstRoundButtonsVar(go);
            }
        }

        /// <summary>
        /// Forwards the pressed button to the second-round delegate, which must be assigned before
        /// a press.
        /// </summary>
        private void OnpressSecrdBtn(GameObject go)
        {
            DelegateBridge bridge = __Hotfix0_OnpressSecrdBtn;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, go);
            }
            else
            {
                this.onpressSecondRoundButtonsVar(go);
            }
        }

        /// <summary>
        /// Forwards the pressed button to the third-round delegate, which must be assigned before a
        /// press.
        /// </summary>
        private void OnpressThdrdBtn(GameObject go)
        {
            DelegateBridge bridge = __Hotfix0_OnpressThdrdBtn;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp17(this, go);
            }
            else
            {
                this.onpressThirdRoundButtonsVar(go);
            }
        }
    }
}
