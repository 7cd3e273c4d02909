/*
 * Builds and drives the in-game menu layer of a card table: it binds NGUI objects under a layout
 * root, shows one group of action buttons at a time, places per-seat labels, timers and bubbles,
 * and animates the score and multiplier labels. Func_InitView hides the four layout roots and then
 * calls Func_InitUI. In this class Func_InitUI binds the ThreePeople root, wires every button and
 * subscribes Func_UpdateTime and Func_RefreshTime to Main.updateEvent. Button presses are not
 * acted on here; they are forwarded by GameObject name through functionVar, functionnomalVar and
 * the other events. Countdown and per-hand counters live in the shared GAJzdDeskProxy, which
 * Func_ShowTimeBySite writes and Func_RefreshTime reads every frame; many virtual members are
 * empty hooks that do nothing in this class.
 */
namespace VeltaVia
{
    using global::VelneRel;
    using PelleVex;
    using Common;
    using RenvoVio.BaseCom;
    using RenvoVio.GameHall;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// View whose fields are bound by path lookups in Func_InitUI, so most of them are null until
    /// Func_InitView has run.
    /// </summary>
    public class GAJzdMenubaseView : GAViewLocalBase
    {
        public Transform _centerVar;
        public Transform _anchorltVar;
        public Transform _anchorrtVar;
        public Transform _anchorlbVar;
        public Transform _anchorrbVar;
        public Transform _anchorcenterVar;
        public Transform _anchorcenterpcVar;
        public Transform _anchortopVar;
        public Transform _anchorbtmVar;
        public UILabel _timeVar;
        public UILabel _difennumVar;
        public UILabel _beishunumVar;
        private UISprite _wifiVar;
        public UIProgressBar _chargeVar;
        public GameObject _btnExitVar;
        public GameObject _btnExitToogleVar;
        public GameObject _btnBginVar;
        public GameObject _topbgVar;
        public GameObject _btnExitBisaiVar;
        public GameObject _btnRankingVar;
        public GameObject _btnFtableLuckBoxVar;
        public GameObject _btnMicVar;
        public GameObject _btnMicPcVar;
        public GameObject _btnMicTransVar;
        public GameObject _btnftbleBackLobbyVar;
        public GameObject _btnfTablegetFriendVar;
        public GameObject _btnfTablegetFriendSendTextVar;
        public GameObject _btnfTablereadyVar;
        public GameObject _btnfTableCancerReadyVar;
        public GameObject _btnfTableCancerRoomVar;
        public GameObject _btnLeaveRoomVar;
        public GameObject _friendtablebuttonsVar;
        public GameObject _jiaofenVar;
        public GameObject _chupaiVar;
        public GameObject _chuaiVar;
        public GameObject _fanchuaiVar;
        private GameObject _btnOneVar;
        private GameObject _btnTwoVar;
        private GameObject _btnThreeVar;
        private GameObject _btnnocallVar;
        public GameObject _btnBuchuVar;
        public GameObject _btnTishiVar;
        public GameObject _btnChupaiVar;
        public GameObject _btnYaoibuqiVar;
        public GameObject _btnchuaiVar;
        public GameObject _btnmeishiVar;
        public GameObject _btnfanchuaiVar;
        public GameObject _btnmeishifVar;
        /// <summary>
        /// Per-seat turn labels, indexed by seat: 0 is under the center anchor, 1 under anchorrt
        /// and 2 under anchorlt. The same seat numbering is used by timeParentVar and the Nsite
        /// values passed in.
        /// </summary>
        public GameObject[] _usertalkLabelVar = new GameObject[3];
        private GameObject _showChuailabelVar;
        public GameObject _btnCancerTuoguanVar;
        public GameObject _tuoguanParVar;
        public GameObject _tuoguanParPcVar;
        public GameObject _tuoguanVar;
        public GameObject _waittingVar;
        public GameObject _timerVar;
        /// <summary>
        /// Parent slots the single countdown object is moved between, indexed by seat the same way
        /// as _usertalkLabelVar.
        /// </summary>
        public Transform[] timeParentVar = new Transform[3];
        public GameObject _btnStartVar;
        /// <summary>
        /// The jiaofen group's buttons in the order Func_ShowJiaofenButton reads its state string:
        /// 0 is btnnocall, then btnone, btntwo and btnthree.
        /// </summary>
        private GameObject[] _jiaofensVar = new GameObject[4];
        /// <summary>
        /// Per-seat anchors for speech bubbles: 0 under anchorlb, 1 under anchorrt, 2 under
        /// anchorlt.
        /// </summary>
        public GameObject[] _talkVar = new GameObject[3];
        private GameObject _getCrabTipsVar;
        private GameObject _getCoinTipsVar;
        public GameObject _emptyTablemenusVar;
        /// <summary>
        /// Fetched from the facade when the object is constructed, so the proxy must already be
        /// registered under "JzdDeskProxy" by then; it holds the countdown and the counters read by
        /// the button logic below.
        /// </summary>
        public GAJzdDeskProxy dproxyVar = PelleVex.GameFacade.Instance.RetrieveProxy("JzdDeskProxy") as GAJzdDeskProxy;
        public Action<bool> onPressRankingVar;
        public Action<bool> pressLiushuiVar;
        public Action<GameObject> onPressfTableButtonsVar;
        public Action<Transform> setMicPosVar;
        public Action<Transform> setLuckBoxPosVar;
        public Transform threePeopleVar;
        public Transform fivePeopleVar;
        public Transform fourPeopleVar;
        public Transform fourPeople_WSVar;
        public Transform baseParentVar;
        public Transform commonVar;
        public Action<GameObject> onpressFirstRoundButtonsVar;
        public Action<GameObject> onpressSecondRoundButtonsVar;
        public Action<GameObject> onpressThirdRoundButtonsVar;
        public Action<GameObject> onpressFouthRoundButtonsVar;
        public Action<GameObject> onpressFifthRoundButtonsVar;
        public Action<GameObject> onpressYsFirstRoundButtonsVar;
        public Action<GameObject> onpressYsSecondRoundButtonsVar;
        public Action<GameObject> onpressYsThirdRoundButtonsVar;
        public Action<GameObject> onpressYsFouthRoundButtonsVar;
        public Action<GameObject> onpressYsFifthRoundButtonsVar;
        public Action<string[]> onSetFriendCardDataVar;
        public Action<GameObject> onPressConfirmGiveUpVar;
        /// <summary>
        /// Whole seconds left on the countdown, rounded in Func_RefreshTime; it can go negative
        /// once the time has run out.
        /// </summary>
        protected int currsecond;
        /// <summary>
        /// Last value of currsecond acted on, so the once-per-second checks in Func_RefreshTime
        /// fire only when the rounded second changes.
        /// </summary>
        protected int persecone;

        public event Action btnbacktolobbyVar;

        public event Action btnstartgameVar;

        /// <summary>
        /// Raised with the pressed button's GameObject name, such as "btnone" or "btnchupai", so
        /// listeners tell buttons apart by name.
        /// </summary>
        public event Action<string> functionVar;

        /// <summary>
        /// Raised with the top background's GameObject name and whether it is being pressed or
        /// released.
        /// </summary>
        public event Action<string, bool> functionnomalVar;

        /// <summary>
        /// Raised when the cancel button in the tuoguan panel finishes its press tween.
        /// </summary>
        public event Action functionTuoguanVar;

        public GAJzdMenubaseView(UIAsset asset) : base(asset)
        {
        }

        /// <summary>
        /// Hides every layout root before Func_InitUI activates only the objects it needs; a
        /// missing child name makes Find return null and the SetActive calls throw.
        /// </summary>
        protected override void Func_InitView()
        {
            base.Func_InitView();
            this.threePeopleVar = this._view.transform.Find("ThreePeople");
            this.fivePeopleVar = this._view.transform.Find("FivePeople");
            this.fourPeopleVar = this._view.transform.Find("FourPeople");
            this.fourPeople_WSVar = this._view.transform.Find("FourPeople_WS");
            this.commonVar = this._view.transform.Find("common");
            this.threePeopleVar.gameObject.SetActive(false);
            this.fivePeopleVar.gameObject.SetActive(false);
            this.fourPeopleVar.gameObject.SetActive(false);
            this.fourPeople_WSVar.gameObject.SetActive(false);
            this.Func_InitUI();
        }

        /// <summary>
        /// Binds the ThreePeople layout; because baseParentVar is set first, every anchor lookup
        /// below is relative to that root. Both the anchorcenter and anchorcenterpc objects are
        /// hidden, then anchorcenterpc becomes _centerVar and is shown again, so all center groups
        /// come from the pc variant.
        /// </summary>
        public virtual void Func_InitUI()
        {
            this.baseParentVar = this.threePeopleVar;
            this._anchorltVar = this.baseParentVar.transform.Find("anchorlt");
            this._anchorrtVar = this.baseParentVar.transform.Find("anchorrt");
            this._anchorlbVar = this.baseParentVar.transform.Find("anchorlb");
            this._anchorcenterVar = this.baseParentVar.transform.Find("anchorcenter");
            this._anchorcenterVar.gameObject.SetActive(false);
            this._anchorcenterpcVar = this.baseParentVar.transform.Find("anchorcenterpc");
            this._anchorcenterpcVar.gameObject.SetActive(false);
            this._anchortopVar = this.baseParentVar.transform.Find("anthortop");
            this._anchorbtmVar = this.baseParentVar.transform.Find("anchorbtm");
            this._centerVar = this._anchorcenterpcVar;
            this._anchorcenterpcVar.gameObject.SetActive(true);
            // The clock shows the local time as "HH:mm" right away, for example 09:05, and
            // Func_UpdateTime keeps it current each frame.
            this._timeVar = this._anchortopVar.Find("bgtop/bgin/time").GetComponent<UILabel>();
            DateTime now = DateTime.Now;
            string str = now.ToString("HH:mm");
            this._timeVar.text = str;
            // Each call to Func_InitUI adds another subscription; Func_StopUpdateTime removes one,
            // and removal by a new delegate works because delegates over the same method and
            // target compare equal.
            Main.updateEvent += new Action(this.Func_UpdateTime);
            this._chargeVar = this._anchortopVar.Find("bgtop/bgin/Progress Bar").GetComponent<UIProgressBar>();
            // The battery bar gets its starting value but stays hidden; Func_UpdateBatterty
            // updates it later.
            this._chargeVar.value = Main.instance.GetCurrentBattery();
            this._chargeVar.gameObject.SetActive(false);
            this._timeVar.transform.localPosition = new Vector3(-1.34f, 0f, 0f);
            this._difennumVar = this._anchortopVar.Find("difenbeishu/difen/Label").GetComponent<UILabel>();
            // The base score label starts from the client's onebase_score and the multiplier label
            // from "1"; Func_UpdateDifen and Func_Updatebeishu change them later.
            this._difennumVar.text = XDataMessage.m_GameClient.onebase_score.ToString();
            this._beishunumVar = this._anchortopVar.Find("difenbeishu/beishu/Label").GetComponent<UILabel>();
            this._beishunumVar.text = "1";
            this._emptyTablemenusVar = this.commonVar.Find("emptytablemenu").gameObject;
            this._emptyTablemenusVar.SetActive(false);
            this._btnExitToogleVar = this._anchortopVar.Find("exitpannel/btnexittogol").gameObject;
            this._btnExitToogleVar.SetActive(false);
            this._btnRankingVar = this._anchorrtVar.Find("btnRank").gameObject;
            this._btnRankingVar.SetActive(false);
            this._btnExitVar = this._emptyTablemenusVar.transform.Find("exit/btnexit").gameObject;
            this._btnExitVar.SetActive(false);
            this._btnMicVar = this.baseParentVar.transform.Find("anchorright/btnmic").gameObject;
            this._btnMicPcVar = this.baseParentVar.transform.Find("anchorright/btnmicpc").gameObject;
            this._btnExitBisaiVar = this._anchortopVar.Find("btnExitGame").gameObject;
            this._btnExitBisaiVar.SetActive(false);
            // The exit and start handlers sit on the child named "Sprite", not on the button root.
            // The press callback raises the lobby or start event, and the finish callback hides
            // the whole empty-desk menu through Func_CloseEmptyDesk.
            EffectButtonEvent.Get(this._btnExitVar.transform.Find("Sprite").gameObject).SetTarget(this._btnExitVar.transform.Find("Sprite").gameObject, this._btnExitVar.transform.Find("Sprite").gameObject);
            EffectButtonEvent.Get(this._btnExitVar.transform.Find("Sprite").gameObject).SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.Func_PressBtnExit), new ButtonEvent.VoidDelegatePressFinish(this.Func_CloseEmptyDesk));
            EffectButtonEvent.Get(this._btnExitVar.transform.Find("Sprite").gameObject).IsPressTruePlaySound = false;
            this._btnStartVar = this._emptyTablemenusVar.transform.Find("start/btnstart").gameObject;
            this._btnStartVar.SetActive(false);
            EffectButtonEvent.Get(this._btnStartVar.transform.Find("Sprite").gameObject).SetTarget(this._btnStartVar.transform.Find("Sprite").gameObject, this._btnStartVar.transform.Find("Sprite").gameObject);
            EffectButtonEvent.Get(this._btnStartVar.transform.Find("Sprite").gameObject).SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.Func_PressBtnStart), new ButtonEvent.VoidDelegatePressFinish(this.Func_CloseEmptyDesk));
            EffectButtonEvent.Get(this._btnStartVar.transform.Find("Sprite").gameObject).IsPressTruePlaySound = false;
            this._btnBginVar = this._anchortopVar.Find("bgtop/bgin").gameObject;
            this._topbgVar = this._anchortopVar.Find("bgtop/bg").gameObject;
            // Pressing and releasing the top background both go to Func_Onpress, which reports the
            // pressed state to functionnomalVar.
            UIEventListener.Get(this._topbgVar).onPress += new UIEventListener.BoolDelegate(this.Func_Onpress);
            this._jiaofenVar = this._centerVar.Find("jiaofen").gameObject;
            this._jiaofenVar.SetActive(false);
            this._chupaiVar = this._centerVar.Find("chupai").gameObject;
            this._chupaiVar.SetActive(false);
            this._chuaiVar = this._centerVar.Find("chuai").gameObject;
            this._chuaiVar.SetActive(false);
            this._fanchuaiVar = this._centerVar.Find("fanchuai").gameObject;
            this._fanchuaiVar.SetActive(false);
            this._btnOneVar = this._jiaofenVar.transform.Find("btnone").gameObject;
            this._btnTwoVar = this._jiaofenVar.transform.Find("btntwo").gameObject;
            this._btnThreeVar = this._jiaofenVar.transform.Find("btnthree").gameObject;
            this._btnnocallVar = this._jiaofenVar.transform.Find("btnnocall").gameObject;
            // Filling this array in nocall, one, two, three order lets index i line up with
            // character i of the state string in Func_ShowJiaofenButton.
            this._jiaofensVar[0] = this._btnnocallVar;
            this._jiaofensVar[1] = this._btnOneVar;
            this._jiaofensVar[2] = this._btnTwoVar;
            this._jiaofensVar[3] = this._btnThreeVar;
            this._btnBuchuVar = this._chupaiVar.transform.Find("btnbuchu").gameObject;
            this._btnTishiVar = this._chupaiVar.transform.Find("btntishi").gameObject;
            this._btnChupaiVar = this._chupaiVar.transform.Find("btnchupai").gameObject;
            this._btnYaoibuqiVar = this._chupaiVar.transform.Find("btnyaobuqi").gameObject;
            this._btnchuaiVar = this._chuaiVar.transform.Find("btnchuai").gameObject;
            this._btnmeishiVar = this._chuaiVar.transform.Find("btncmeishi").gameObject;
            this._btnfanchuaiVar = this._fanchuaiVar.transform.Find("btnfanchuai").gameObject;
            this._btnmeishifVar = this._fanchuaiVar.transform.Find("btnfmeishi").gameObject;
            // Most action buttons share one pattern: the press callback forwards the button name,
            // and the finish callback, Func_OnfinishPress, hides the button's parent group so only
            // one choice can be made.
            ButtonEvent oneEvent = ButtonEvent.Get(this._btnOneVar);
            oneEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.Func_OnButtonPress), new ButtonEvent.VoidDelegatePressFinish(this.Func_OnfinishPress));
            oneEvent.IsPressTruePlaySound = false;
            ButtonEvent twoEvent = ButtonEvent.Get(this._btnTwoVar);
            twoEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.Func_OnButtonPress), new ButtonEvent.VoidDelegatePressFinish(this.Func_OnfinishPress));
            twoEvent.IsPressTruePlaySound = false;
            ButtonEvent threeEvent = ButtonEvent.Get(this._btnThreeVar);
            threeEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.Func_OnButtonPress), new ButtonEvent.VoidDelegatePressFinish(this.Func_OnfinishPress));
            threeEvent.IsPressTruePlaySound = false;
            ButtonEvent nocallEvent = ButtonEvent.Get(this._btnnocallVar);
            nocallEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.Func_OnButtonPress), new ButtonEvent.VoidDelegatePressFinish(this.Func_OnfinishPress));
            nocallEvent.IsPressTruePlaySound = false;
            ButtonEvent buchuEvent = ButtonEvent.Get(this._btnBuchuVar);
            buchuEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.Func_OnButtonPress), new ButtonEvent.VoidDelegatePressFinish(this.Func_OnfinishPress));
            buchuEvent.IsPressTruePlaySound = false;
            ButtonEvent tishiEvent = ButtonEvent.Get(this._btnTishiVar);
            // The tishi button gets only a press callback and no finish callback, so pressing it
            // leaves the chupai group on screen.
            tishiEvent.SetPressCallBackObj(new ButtonEvent.VoidDelegateObj(this.Func_OnButtonPress));
            tishiEvent.IsPressTruePlaySound = false;
            ButtonEvent chupaiEvent = ButtonEvent.Get(this._btnChupaiVar);
            // The chupai button uses its own finish handler, which hides the group only when the
            // poker manager returns cards to send.
            chupaiEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.Func_OnButtonPress), new ButtonEvent.VoidDelegatePressFinish(this.Func_OnChuPaifinishPress));
            chupaiEvent.IsPressTruePlaySound = false;
            ButtonEvent yaobuqiEvent = ButtonEvent.Get(this._btnYaoibuqiVar);
            yaobuqiEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.Func_OnButtonPress), new ButtonEvent.VoidDelegatePressFinish(this.Func_OnfinishPress));
            yaobuqiEvent.IsPressTruePlaySound = false;
            ButtonEvent chuaiEvent = ButtonEvent.Get(this._btnchuaiVar);
            chuaiEvent.IsPressTruePlaySound = false;
            chuaiEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.Func_OnButtonPress), new ButtonEvent.VoidDelegatePressFinish(this.Func_OnfinishPress));
            ButtonEvent meishiEvent = ButtonEvent.Get(this._btnmeishiVar);
            meishiEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.Func_OnButtonPress), new ButtonEvent.VoidDelegatePressFinish(this.Func_OnfinishPress));
            meishiEvent.IsPressTruePlaySound = false;
            ButtonEvent fanchuaiEvent = ButtonEvent.Get(this._btnfanchuaiVar);
            fanchuaiEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.Func_OnButtonPress), new ButtonEvent.VoidDelegatePressFinish(this.Func_OnfinishPress));
            fanchuaiEvent.IsPressTruePlaySound = false;
            ButtonEvent meishifEvent = ButtonEvent.Get(this._btnmeishifVar);
            meishifEvent.SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.Func_OnButtonPress), new ButtonEvent.VoidDelegatePressFinish(this.Func_OnfinishPress));
            meishifEvent.IsPressTruePlaySound = false;
            this._usertalkLabelVar[0] = this._centerVar.Find("text/textlist").gameObject;
            this._usertalkLabelVar[1] = this._anchorrtVar.Find("text/textlist").gameObject;
            this._usertalkLabelVar[2] = this._anchorltVar.Find("text/textlist").gameObject;
            // Every seat's turn label starts hidden; Func_ShowUserTurnlabel shows one at a time
            // per seat.
            foreach (GameObject talkLabel in this._usertalkLabelVar)
            {
                talkLabel.SetActive(false);
            }
            this._showChuailabelVar = this._centerVar.Find("text/chuai").gameObject;
            this._showChuailabelVar.SetActive(false);
            // A single countdown object is shared by all seats; Func_ShowTimeBySite re-parents it
            // into the right timeParentVar slot.
            this._timerVar = this.commonVar.Find("Progress Bar").gameObject;
            this._timerVar.SetActive(false);
            // Func_RefreshTime runs every frame from this point on, even while the countdown
            // object is hidden, until StopUpdateClock removes it.
            Main.updateEvent += new Action(this.Func_RefreshTime);
            this.timeParentVar[0] = this._centerVar.Find("Time");
            this.timeParentVar[1] = this._anchorrtVar.Find("Time");
            this.timeParentVar[2] = this._anchorltVar.Find("Time");
            this._tuoguanParVar = this._anchorbtmVar.Find("tuoguan").gameObject;
            this._tuoguanParVar.SetActive(false);
            this._tuoguanParPcVar = this._anchorbtmVar.Find("tuoguanpc").gameObject;
            this._tuoguanParPcVar.SetActive(false);
            // As with the center anchor, both tuoguan panels are hidden first and then the pc
            // variant is used and shown again.
            this._tuoguanVar = this._tuoguanParPcVar;
            this._tuoguanParPcVar.SetActive(true);
            this._btnCancerTuoguanVar = this._tuoguanVar.transform.Find("btnCanerTuoguan").gameObject;
            ButtonEvent cancelTuoguanEvent = ButtonEvent.Get(this._btnCancerTuoguanVar);
            // This button reacts to the end of its press tween rather than to a press callback, so
            // functionTuoguanVar fires only after the tween completes.
            cancelTuoguanEvent.SetPlayTweenFinishCallBack(new ButtonEvent.VoidDelegate(this.Func_OnfinishPressTuoguan));
            cancelTuoguanEvent.IsPressTruePlaySound = false;
            this._waittingVar = this._centerVar.Find("ddzloding").gameObject;
            this._waittingVar.SetActive(false);
            this._talkVar[0] = this._anchorlbVar.Find("talk").gameObject;
            this._talkVar[1] = this._anchorrtVar.Find("talk").gameObject;
            this._talkVar[2] = this._anchorltVar.Find("talk").gameObject;
            this._getCrabTipsVar = this._anchorlbVar.Find("crabpop").gameObject;
            // The crab tip's texture is loaded from the texture manager by name before the tip is
            // hidden.
            this._getCrabTipsVar.transform.Find("crab").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");
            this._getCrabTipsVar.SetActive(false);
            this._getCoinTipsVar = this._anchorlbVar.Find("coinpop").gameObject;
            this._getCoinTipsVar.SetActive(false);
            this._friendtablebuttonsVar = this._anchorbtmVar.transform.Find("friendtablebuttons").gameObject;
            this._btnftbleBackLobbyVar = this._friendtablebuttonsVar.transform.Find("btnback").gameObject;
            this._btnfTablegetFriendVar = this._friendtablebuttonsVar.transform.Find("btnfriend").gameObject;
            this._btnfTablereadyVar = this._friendtablebuttonsVar.transform.Find("btnready").gameObject;
            this._btnfTableCancerReadyVar = this._friendtablebuttonsVar.transform.Find("btncancerready").gameObject;
            this._btnfTableCancerRoomVar = this._friendtablebuttonsVar.transform.Find("btncancerroom").gameObject;
            // The friend-table buttons are found here but all start hidden; showing them is left
            // to the empty virtual hooks further down.
            this._friendtablebuttonsVar.SetActive(false);
            this._btnftbleBackLobbyVar.SetActive(false);
            this._btnfTablegetFriendVar.SetActive(false);
            this._btnfTablereadyVar.SetActive(false);
            this._btnfTableCancerReadyVar.SetActive(false);
            this._btnfTableCancerRoomVar.SetActive(false);
        }

        public virtual void Func_SetBtnExitBiSaiActive(bool flag)
        {
        }

        public virtual void Func_SetBtnExitBiSaiState(bool canPressed)
        {
        }

        public virtual void Func_SetBtnRankIngActive(bool actived)
        {
        }

        public virtual void Func_SetBtnRankIngState(bool canPressed)
        {
        }

        /// <summary>
        /// Raises functionTuoguanVar only when at least one listener is attached.
        /// </summary>
        public void Func_OnfinishPressTuoguan()
        {
            if (this.functionTuoguanVar != null)
            {
                this.functionTuoguanVar();
            }
        }

        /// <summary>
        /// Runs every frame through Main.updateEvent and rewrites the clock label with the current
        /// "HH:mm" time.
        /// </summary>
        public void Func_UpdateTime()
        {
            DateTime now = DateTime.Now;
            string str = now.ToString("HH:mm");
            this._timeVar.text = str;
        }

        public void Func_StopUpdateTime()
        {
            Main.updateEvent -= new Action(this.Func_UpdateTime);
        }

        /// <summary>
        /// Does nothing until the view exists, so calls made before Func_InitView are ignored.
        /// </summary>
        public virtual void Func_UpdateBatterty(float per)
        {
            if (this._view != null)
            {
                this._chargeVar.value = per;
            }
        }

        /// <summary>
        /// Shows or hides the empty-desk menu together with its start and exit buttons; it is also
        /// the target of Func_CloseEmptyDesk after either button's press finishes.
        /// </summary>
        public virtual void Func_ShowEmptyDeskBtn(bool active)
        {
            if (this._view != null)
            {
                this._emptyTablemenusVar.SetActive(active);
                this._btnStartVar.SetActive(active);
                this._btnExitVar.SetActive(active);
            }
        }

        /// <summary>
        /// A non-empty message shows the loading object with that text and sets the game proxy's
        /// waitingState flag; null or empty hides it and clears the flag, so the flag always
        /// follows what is on screen.
        /// </summary>
        public virtual void Func_ShowWaiting(string msg)
        {
            GAGameProxy gameProxy = PelleVex.GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
            if (!string.IsNullOrEmpty(msg))
            {
                this._waittingVar.SetActive(true);
                this._waittingVar.transform.Find("Sprite/text").GetComponent<UILabel>().text = msg;
                gameProxy.waitingState = true;
            }
            else
            {
                this._waittingVar.SetActive(false);
                gameProxy.waitingState = false;
            }
        }

        /// <summary>
        /// Slides the tuoguan panel over 0.15 seconds. Showing moves it to y -6 and keeps its x and
        /// z; hiding moves it to (0, -260, 0) and resets x and z. No tween starts when y already
        /// equals the target.
        /// </summary>
        public virtual void Func_ShowOrHideTuoGuan(bool active)
        {
            if (active)
            {
                if (this._tuoguanVar.transform.localPosition.y != -6f)
                {
                    Vector3 pos = this._tuoguanVar.transform.localPosition;
                    TweenPosition.Begin(this._tuoguanVar, 0.15f, new Vector3(pos.x, -6f, pos.z));
                }
            }
            else if (this._tuoguanVar.transform.localPosition.y != -260f)
            {
                TweenPosition.Begin(this._tuoguanVar, 0.15f, new Vector3(0f, -260f, 0f));
            }
        }

        public virtual void Func_SetBtnToogleExitState(bool state)
        {
        }

        public virtual void Func_ShowExitToggleButton(bool active)
        {
        }

        /// <summary>
        /// True when any of the jiaofen, chupai, chuai or fanchuai groups under _centerVar is
        /// active, and false before the view exists. Func_ShowUserTurnlabel uses it to keep seat
        /// 0's label from covering the action buttons.
        /// </summary>
        public bool IsShowButtons
        {
            get
            {
                bool shown = false;
                if (this._view == null)
                {
                    return shown;
                }
                foreach (Transform child in this._centerVar)
                {
                    if ((child.name == "jiaofen") || (child.name == "chupai") || (child.name == "chuai") || (child.name == "fanchuai"))
                    {
                        if (child.gameObject.activeSelf)
                        {
                            shown = true;
                        }
                    }
                }
                return shown;
            }
        }

        /// <summary>
        /// Shows, hides or moves one seat's turn label from info. Nsite indexes the three-element
        /// label array, so values outside 0 to 2 throw. An empty sprite name hides that seat's
        /// label.
        /// </summary>
        public virtual void Func_ShowUserTurnlabel(TextInfo info)
        {
            if (this._view == null)
            {
                return;
            }
            // The UIPanel on the view is turned off and back on before the label is changed.
            this._view.GetComponent<UIPanel>().enabled = false;
            this._view.GetComponent<UIPanel>().enabled = true;
            if (info.TextSpitename == string.Empty)
            {
                this._usertalkLabelVar[info.Nsite].SetActive(false);
            }
            else
            {
                // Seat 0 gets no new label while any action group is visible; the existing label
                // is left as it is.
                if (this.IsShowButtons && (info.Nsite == 0))
                {
                    return;
                }
                // Position rules: the sprite named TextInfo.number[0] goes to y 251 for seat 0 and
                // y -25 for other seats; any other sprite goes to y 276 for seat 0 and to the
                // origin for other seats.
                Vector3 pos = new Vector3(0f, -25f, 0f);
                if (info.TextSpitename == TextInfo.number[0])
                {
                    if (info.Nsite == 0)
                    {
                        pos = new Vector3(0f, 251f, 0f);
                    }
                    this._usertalkLabelVar[info.Nsite].transform.localPosition = pos;
                }
                else
                {
                    if (info.Nsite == 0)
                    {
                        pos = new Vector3(0f, 276f, 0f);
                    }
                    else
                    {
                        pos = Vector3.zero;
                    }
                    this._usertalkLabelVar[info.Nsite].transform.localPosition = pos;
                }
                this._usertalkLabelVar[info.Nsite].GetComponent<UISprite>().spriteName = info.TextSpitename;
                this._usertalkLabelVar[info.Nsite].GetComponent<UISprite>().MakePixelPerfect();
                // The label's parent is activated too, because Func_SetChuaiOrFanchuailabel and
                // other code may leave the shared "text" parent hidden.
                this._usertalkLabelVar[info.Nsite].transform.parent.gameObject.SetActive(true);
                this._usertalkLabelVar[info.Nsite].SetActive(true);
                // Sampling "ddzSuofang" at time 0 before playing it rewinds the clip, so it
                // restarts from the beginning even if it was already running.
                Main.instance.AnimationSample(this._usertalkLabelVar[info.Nsite].GetComponent<Animation>(), "ddzSuofang", 0f);
                this._usertalkLabelVar[info.Nsite].GetComponent<Animation>().Play("ddzSuofang");
            }
        }

        /// <summary>
        /// Empty input clears the label and returns before the top anchor is shown. A changed value
        /// rewinds the TweenScale to factor 0 and plays it, so the pulse appears only when the
        /// number changes; for example, going from "10" to "20" animates, but "20" again does not.
        /// </summary>
        public virtual void Func_UpdateDifen(string score)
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
        /// Same rules as Func_UpdateDifen but for the multiplier label; for example, "2" after "1"
        /// plays the scale tween, while an empty string only clears the text.
        /// </summary>
        public virtual void Func_Updatebeishu(string beishu)
        {
            if (string.IsNullOrEmpty(beishu))
            {
                this._beishunumVar.text = string.Empty;
                return;
            }
            if (this._beishunumVar.text != beishu)
            {
                this._beishunumVar.text = beishu;
                this._beishunumVar.GetComponent<TweenScale>().tweenFactor = 0f;
                this._beishunumVar.GetComponent<TweenScale>().PlayForward();
            }
            else
            {
                this._beishunumVar.text = beishu;
            }
            this._anchortopVar.gameObject.SetActive(true);
        }

        /// <summary>
        /// Hides every other action group, shows the jiaofen group and enables buttons from state,
        /// one character per button in _jiaofensVar order. Character 0 is never read, so the nocall
        /// button keeps its current look; a state longer than four characters runs past the array
        /// and throws.
        /// </summary>
        public void Func_ShowJiaofenButton(string state)
        {
            this.Func_SetAllOperButtonHide();
            this._jiaofenVar.SetActive(true);
            Color32 c = new Color32 {
                r = 0xff,
                g = 0xff,
                b = 0xff,
                a = 0xff
            };
            // Example with "0101": button 1 has '1', so alpha is 255 and its collider is on;
            // button 2 has '0', so alpha is 102 and its collider is off; button 3 has '1' and is
            // enabled.
            bool[] enabled = new bool[state.Length];
            for (int i = 1; i < state.Length; i++)
            {
                if (state[i] == '0')
                {
                    enabled[i] = false;
                    c.a = 102;
                }
                else
                {
                    enabled[i] = true;
                    c.a = 0xff;
                }
                this._jiaofensVar[i].transform.Find("Label").GetComponent<UILabel>().color = c;
                // The tint goes on a child "Sprite" when there is one, otherwise on the button's
                // own UISprite. Turning off the BoxCollider is what stops a dimmed button from
                // taking clicks.
                if (this._jiaofensVar[i].transform.Find("Sprite") != null)
                {
                    this._jiaofensVar[i].transform.Find("Sprite").GetComponent<UISprite>().color = c;
                }
                else if (this._jiaofensVar[i].GetComponent<UISprite>() != null)
                {
                    this._jiaofensVar[i].GetComponent<UISprite>().color = c;
                }
                this._jiaofensVar[i].GetComponent<BoxCollider>().enabled = enabled[i];
            }
        }

        public virtual void Func_SetJiaofenButtonHide()
        {
            this._jiaofenVar.SetActive(false);
        }

        /// <summary>
        /// Like the other Show methods, it hides all action groups first so only one group is
        /// visible at a time.
        /// </summary>
        public virtual void Func_ShowchuaiButton()
        {
            this.Func_SetAllOperButtonHide();
            this._chuaiVar.SetActive(true);
        }

        public virtual void Func_SetChuaiButtonHide()
        {
            this._chuaiVar.SetActive(false);
        }

        public virtual void Func_ShowFanchuaiButton()
        {
            this.Func_SetAllOperButtonHide();
            this._fanchuaiVar.SetActive(true);
        }

        public virtual void Func_SetFanChuaiButtonHide()
        {
            this._fanchuaiVar.SetActive(false);
        }

        /// <summary>
        /// Shows the chupai group with yaobuqi hidden. On a new turn buchu and tishi are hidden as
        /// well, leaving only the chupai button.
        /// </summary>
        public virtual void Func_ShowChupaiButton(bool isnewturn)
        {
            this.Func_SetAllOperButtonHide();
            this._chupaiVar.SetActive(true);
            this._btnYaoibuqiVar.SetActive(false);
            this._btnTishiVar.SetActive(true);
            this._btnChupaiVar.SetActive(true);
            bool isShowYaofeng = false;
            if (isnewturn)
            {
                this._btnBuchuVar.SetActive(false);
                this._btnTishiVar.SetActive(false);
                // On a new turn with NfirstOnePosiVar equal to 2 the counter is bumped without
                // setting the flag, so the yaofeng label cannot appear later in that state until
                // NYaofengCountVar goes back to 0.
                if (this.dproxyVar.NfirstOnePosiVar == 2)
                {
                    isShowYaofeng = false;
                    this.dproxyVar.NYaofengCountVar++;
                }
            }
            else
            {
                // Otherwise the buchu button shows the yaofeng text only when NfirstOnePosiVar is
                // 2 and the counter is still 0, and the counter is then bumped. For example, the
                // first call with count 0 shows it and sets count to 1, and the next call shows
                // the normal text.
                if ((this.dproxyVar.NfirstOnePosiVar == 2) && (this.dproxyVar.NYaofengCountVar == 0))
                {
                    isShowYaofeng = true;
                    this.dproxyVar.NYaofengCountVar++;
                }
                else
                {
                    isShowYaofeng = false;
                }
                this.Func_UpdateBtnBuChu(this._btnBuchuVar, isShowYaofeng);
                this._btnBuchuVar.SetActive(true);
                this._btnTishiVar.SetActive(true);
            }
            // Whether the chupai button can be pressed comes from the poker manager's check at the
            // moment the group is shown; later changes go through Func_SetBtnChupaiState.
            bool isenable = GAPokerManager.instance.Func_DidPokerCanSend();
            this.Func_SetBtnChupaiState(isenable);
        }

        /// <summary>
        /// Picks the label text for a pass-type button. The yaofeng flag takes priority; otherwise
        /// the text depends on the button name, and any other name gets the same text as btnbuchu.
        /// </summary>
        public virtual void Func_UpdateBtnBuChu(GameObject go, bool isShowYaofeng)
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

        /// <summary>
        /// Changes nothing while the chupai group is hidden. When the button is disabled its label
        /// and sprite drop to alpha 150 and its collider is turned off; when enabled they go back
        /// to full alpha with the collider on.
        /// </summary>
        public void Func_SetBtnChupaiState(bool isenable)
        {
            if (this._chupaiVar.activeSelf)
            {
                Color32 c = new Color32 {
                    r = 0xff,
                    g = 0xff,
                    b = 0xff
                };
                if (!isenable)
                {
                    c.a = 150;
                }
                else
                {
                    c.a = 0xff;
                }
                this._btnChupaiVar.transform.Find("Label").GetComponent<UILabel>().color = c;
                if (this._btnChupaiVar.transform.Find("Sprite") != null)
                {
                    this._btnChupaiVar.transform.Find("Sprite").GetComponent<UISprite>().color = c;
                }
                else if (this._btnChupaiVar.GetComponent<UISprite>() != null)
                {
                    this._btnChupaiVar.GetComponent<UISprite>().color = c;
                }
                this._btnChupaiVar.GetComponent<BoxCollider>().enabled = isenable;
            }
        }

        /// <summary>
        /// Finish handler for most action buttons. It deactivates the pressed button's parent,
        /// meaning the whole group such as jiaofen or chuai, and not just the button.
        /// </summary>
        private void Func_OnfinishPress(GameObject go)
        {
            go.transform.parent.gameObject.SetActive(false);
        }

        /// <summary>
        /// Hides the chupai group only when the poker manager returns a non-null, non-empty list;
        /// with nothing to send the buttons stay up for another try.
        /// </summary>
        private void Func_OnChuPaifinishPress(GameObject go)
        {
            List<string> list = GAPokerManager.instance.Func_GetSendPokes();
            if ((list != null) && (list.Count > 0))
            {
                go.transform.parent.gameObject.SetActive(false);
            }
        }

        private void Func_CloseEmptyDesk(GameObject go)
        {
            this.Func_ShowEmptyDeskBtn(false);
        }

        public void Func_SetChupaiButtonHide()
        {
            this._chupaiVar.SetActive(false);
        }

        /// <summary>
        /// Shows the chupai group with only the yaobuqi button visible, using the same one-time
        /// yaofeng rule on NYaofengCountVar as a non-new turn in Func_ShowChupaiButton.
        /// </summary>
        public virtual void Func_ShowYaobuqiBtn()
        {
            this.Func_SetAllOperButtonHide();
            this._chupaiVar.SetActive(true);
            this._btnChupaiVar.SetActive(false);
            this._btnTishiVar.SetActive(false);
            this._btnBuchuVar.SetActive(false);
            this._btnYaoibuqiVar.SetActive(true);
            bool isShowYaofeng = false;
            if ((this.dproxyVar.NfirstOnePosiVar == 2) && (this.dproxyVar.NYaofengCountVar == 0))
            {
                isShowYaofeng = true;
                this.dproxyVar.NYaofengCountVar++;
            }
            else
            {
                isShowYaofeng = false;
            }
            this.Func_UpdateBtnBuChu(this._btnYaoibuqiVar, isShowYaofeng);
        }

        public void Func_SetYaoBuQiBtnHide()
        {
            this._btnYaoibuqiVar.SetActive(false);
        }

        /// <summary>
        /// Hides all four action groups and the yaobuqi button; every Show method for action
        /// buttons calls this first.
        /// </summary>
        public void Func_SetAllOperButtonHide()
        {
            this.Func_SetFanChuaiButtonHide();
            this.Func_SetJiaofenButtonHide();
            this.Func_SetChupaiButtonHide();
            this.Func_SetChuaiButtonHide();
            this.Func_SetYaoBuQiBtnHide();
        }

        /// <summary>
        /// A null GameObject is ignored; otherwise the name and pressed state go to
        /// functionnomalVar.
        /// </summary>
        public void Func_Onpress(GameObject go, bool ispress)
        {
            if (go != null)
            {
                this.functionnomalVar(go.name, ispress);
            }
        }

        /// <summary>
        /// Forwards only the button's name, so two buttons with the same name cannot be told apart
        /// by listeners.
        /// </summary>
        public void Func_OnButtonPress(GameObject go)
        {
            if (go != null)
            {
                this.functionVar(go.name);
            }
        }

        private void Func_PressBtnExit(GameObject go)
        {
            this.btnbacktolobbyVar();
        }

        private void Func_PressBtnStart(GameObject go)
        {
            this.btnstartgameVar();
        }

        /// <summary>
        /// Shows the shared "text" parent and the chuai label with one sprite for type 0 and
        /// another for type 1; any other type hides the label but leaves the parent active.
        /// </summary>
        public virtual void Func_SetChuaiOrFanchuailabel(int type)
        {
            this._centerVar.Find("text").gameObject.SetActive(true);
            this._showChuailabelVar.SetActive(true);
            if (type == 0)
            {
                this._showChuailabelVar.GetComponent<UISprite>().spriteName = "等待踹";
            }
            else if (type == 1)
            {
                this._showChuailabelVar.GetComponent<UISprite>().spriteName = "等待反踹";
            }
            else
            {
                this._showChuailabelVar.SetActive(false);
            }
            // MakePixelPerfect resizes the sprite to the native size of the newly chosen sprite.
            this._showChuailabelVar.GetComponent<UISprite>().MakePixelPerfect();
        }

        /// <summary>
        /// Moves the shared countdown to one seat and restarts it. Seats outside 0 to 2 just hide
        /// it. Within range, the object is re-parented with its local position and scale reset, and
        /// the facade is told to hide the disconnection tip for that seat.
        /// </summary>
        public virtual void Func_ShowTimeBySite(TimeInfo tinfo)
        {
            if ((tinfo.Nsite < 0) || (tinfo.Nsite > 2))
            {
                this._timerVar.SetActive(false);
                return;
            }
            this._timerVar.transform.parent = this.timeParentVar[tinfo.Nsite];
            this._timerVar.transform.localPosition = Vector3.zero;
            this._timerVar.transform.localScale = Vector3.one;
            PelleVex.GameFacade.Instance.SendNotification("BubbleMediatorhide disconnection tip", tinfo.Nsite);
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
            // Both the remaining and the total time start at DutTime, and currsecond is cleared.
            // persecone is not reset, so a countdown that starts at the same rounded second as the
            // last one does not repeat the one-time checks for that second.
            this.dproxyVar.ExpTimeVar = tinfo.DutTime;
            this.dproxyVar.TotalTimeVar = tinfo.DutTime;
            this.currsecond = 0;
        }

        /// <summary>
        /// Runs every frame. Each frame subtracts Time.deltaTime from the proxy's remaining time
        /// and rounds it to whole seconds by adding 0.5 and truncating. For example, 4.6 gives 5.1,
        /// which becomes 5. Any exception is caught and ignored, so the Main.updateEvent
        /// subscription stays in place.
        /// </summary>
        protected virtual void Func_RefreshTime()
        {
            try
            {
                this.dproxyVar.ExpTimeVar -= Time.deltaTime;
                this.currsecond = (int)(this.dproxyVar.ExpTimeVar + 0.5);
                if (this._timerVar.gameObject.activeSelf)
                {
                    // The label shows "0" when the countdown is spent or no total time was set, so
                    // negative remainders never appear on screen.
                    if ((this.currsecond <= 0) || (this.dproxyVar.TotalTimeVar <= 0f))
                    {
                        this._timerVar.transform.Find("bg/Label").GetComponent<UILabel>().text = "0";
                    }
                    else
                    {
                        this._timerVar.transform.Find("bg/Label").GetComponent<UILabel>().text = this.currsecond.ToString();
                    }
                }
                // These checks run once per change of the rounded second. The device vibrates at
                // second 5 only when the timer is visible, NWhichtalkVar is 0 and IsYaobuqiVar is
                // false.
                if (this.currsecond != this.persecone)
                {
                    this.persecone = this.currsecond;
                    if ((this._view != null) && this._timerVar.activeSelf && (this.currsecond == 5) && !this.dproxyVar.IsYaobuqiVar && (this.dproxyVar.NWhichtalkVar == 0))
                    {
                        GAAudioClipManager.Instance.Vibrate();
                    }
                    // Because the count keeps falling past zero, persecone reaches -5 when the
                    // remaining time is between -5.5 and -4.5. For example, -5.2 plus 0.5 is -4.7,
                    // which truncates to -4, while -5.3 gives -4.8, also -4; -5.6 gives -5.1,
                    // which becomes -5.
                    if (this.persecone == -5)
                    {
                        this.Func_ShowNetWorkDelay(this.persecone);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows the disconnection bubble only for -5, a positive NWhichtalkVar and a game in
        /// progress. NWhichtalkVar 1 uses RightBottom and any other value uses LeftBottom; the
        /// bubble type is always Type2. The bubble anchors to _talkVar at that index, so values
        /// above 2 throw.
        /// </summary>
        protected virtual void Func_ShowNetWorkDelay(int va)
        {
            if ((va == -5) && (this.dproxyVar.NWhichtalkVar > 0) && this.dproxyVar.IsOnPlayingVar)
            {
                TipDirection direction = TipDirection.LeftBottom;
                BubbleType bubbleType = BubbleType.Type2;
                if (this.dproxyVar.NWhichtalkVar == 1)
                {
                    direction = TipDirection.RightBottom;
                    bubbleType = BubbleType.Type2;
                }
                else if (this.dproxyVar.NWhichtalkVar == 2)
                {
                    direction = TipDirection.LeftBottom;
                    bubbleType = BubbleType.Type2;
                }
                PelleVex.GameFacade.Instance.SendNotification("BubbleMediatorshow disconnection tip", new GABubbleMessage(this.dproxyVar.NWhichtalkVar, direction, this._talkVar[this.dproxyVar.NWhichtalkVar].transform, string.Empty, bubbleType, 2000));
            }
        }

        /// <summary>
        /// Removes the per-frame countdown handler; after this the proxy's remaining time is no
        /// longer reduced by this view.
        /// </summary>
        public void StopUpdateClock()
        {
            Main.updateEvent -= new Action(this.Func_RefreshTime);
        }

        /// <summary>
        /// Turns on the timer texture's rotation tween for one second, then turns it off and resets
        /// the rotation so the texture does not stay tilted.
        /// </summary>
        private IEnumerator Func_ClockShake()
        {
            this._timerVar.transform.Find("Texture").GetComponent<TweenRotation>().enabled = true;
            yield return new WaitForSeconds(1f);
            this._timerVar.transform.Find("Texture").GetComponent<TweenRotation>().enabled = false;
            this._timerVar.transform.Find("Texture").localRotation = Quaternion.Euler(Vector3.zero);
        }

        public virtual void Func_SetTopInfoActive(bool active)
        {
            this._btnBginVar.SetActive(active);
        }

        /// <summary>
        /// Turns on the seat's talk anchor and asks the bubble mediator to show the message there;
        /// seat 1 uses RightBottom and the other seats use LeftBottom. Nsite outside 0 to 2 throws
        /// on the array lookup.
        /// </summary>
        public virtual void Func_ShowInstertingTalk(HeroInfo hinfo)
        {
            this._talkVar[hinfo.Nsite].SetActive(true);
            TipDirection direction = TipDirection.LeftBottom;
            if (hinfo.Nsite == 0)
            {
                direction = TipDirection.LeftBottom;
            }
            else if (hinfo.Nsite == 1)
            {
                direction = TipDirection.RightBottom;
            }
            else if (hinfo.Nsite == 2)
            {
                direction = TipDirection.LeftBottom;
            }
            PelleVex.GameFacade.Instance.SendNotification("BubbleMediatorshowtip", new GABubbleMessage(hinfo.Nsite, direction, this._talkVar[hinfo.Nsite].transform, hinfo.Instertingmsg, BubbleType.Type2, 2000));
        }

        /// <summary>
        /// The coroutine runs on Main.instance, whose StartCoroutine hosts the timing for this
        /// view.
        /// </summary>
        public void Func_ShowGetAwardTips()
        {
            GALuckBoxProxy proxy = PelleVex.GameFacade.Instance.RetrieveProxy("LuckBoxProxy") as GALuckBoxProxy;
            Main.instance.StartCoroutine(this.Func_PlayGetCrabTipsAnmition());
        }

        /// <summary>
        /// Waits three seconds, then shows the crab tip for AwardType 1 or the coin tip for
        /// AwardType 0 with "+" and FinalAward, after telling the desk mediator to refresh the
        /// matching total. Other award types show nothing. Two seconds later both tips are hidden.
        /// </summary>
        private IEnumerator Func_PlayGetCrabTipsAnmition()
        {
            GALuckBoxProxy proxy = PelleVex.GameFacade.Instance.RetrieveProxy("LuckBoxProxy") as GALuckBoxProxy;
            yield return new WaitForSeconds(3f);
            try
            {
                if (proxy.AwardType == 1)
                {
                    PelleVex.GameFacade.Instance.SendNotification("JzdDeskMediatorupdatemycrab");
                    // Turning the tip off and back on re-activates it even if it was still showing
                    // from an earlier award.
                    this._getCrabTipsVar.SetActive(false);
                    this._getCrabTipsVar.SetActive(true);
                    this._getCrabTipsVar.transform.Find("Label").GetComponent<UILabel>().text = "+" + proxy.FinalAward;
                }
                else if (proxy.AwardType == 0)
                {
                    PelleVex.GameFacade.Instance.SendNotification("JzdDeskMediatorupdatemybean");
                    this._getCoinTipsVar.SetActive(false);
                    this._getCoinTipsVar.SetActive(true);
                    this._getCoinTipsVar.transform.Find("Label").GetComponent<UILabel>().text = "+" + proxy.FinalAward;
                }
            }
            catch
            {
            }
            yield return new WaitForSeconds(2f);
            try
            {
                this._getCrabTipsVar.SetActive(false);
                this._getCoinTipsVar.SetActive(false);
            }
            catch
            {
            }
        }

        public virtual void Func_UpdateReadyButton(bool isReady)
        {
        }

        public virtual void Func_SetfTableMenuButtonsActive(bool flag)
        {
        }

        public virtual void Func_UpdateFTableStartGameButton()
        {
        }

        public virtual void Func_ShowJzdFiveCallButtons(string data)
        {
        }

        public virtual void Func_ShowUserTalkEffect(SpeakEffectInfo info)
        {
        }

        public virtual void Func_HideAllUserTalkEffect()
        {
        }

        public virtual void Func_ShowWaitingLabel(int round)
        {
        }

        public virtual void Func_InitMIcPosition()
        {
        }

        public virtual void Func_StartTimerBank(TimeInfo tinfo)
        {
        }

        public virtual void Func_StopTimeBankClock()
        {
        }

        public virtual void Func_CloseCallScoreButtons(int nRound)
        {
        }

        /// <summary>
        /// True only when the local player owns the friend-table room and the text entry "260040"
        /// is not the string "0". A missing entry that comes back null would throw on Equals.
        /// </summary>
        public bool CanShowLeaveRoomButton
        {
            get
            {
                string byID = GATextManager.Instance.GetByID("260040");
                return (FriendTable.MyIsRoomOwner() && !byID.Equals("0"));
            }
        }

        public virtual void Func_ConfirmIdentity()
        {
        }

        public virtual void Func_ShowYsWangSanCallScoreButons(string cmd)
        {
        }

        public virtual void Func_UpdateTopInfo(string data)
        {
        }

        public virtual void Func_ShowGiveUpButtons(bool active)
        {
        }

        public virtual void Func_HideJiaoFenButtonsByRound(int round)
        {
        }

        public virtual void Func_InitFtableLuckBoxPosition()
        {
        }
    }
}
