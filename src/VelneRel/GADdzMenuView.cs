/*
 * Builds and runs the in-game table overlay for a three-seat layout. Func_InitView picks the
 * ThreePeople root and Func_InitUI caches every anchor, operation button group, chat sprite,
 * countdown and popup under it, so Func_InitView must run before any other method. Callers then
 * show, hide and restyle these objects as game state changes. Button presses become events
 * carrying the pressed object's name (functionVar, functionnomalVar), or parameterless events for
 * returning to the lobby, starting a game and tuoguan, and subscribers decide what each press
 * means. Two handlers on Main.updateEvent refresh the clock label and the countdown every frame
 * until Func_StopUpdateTime and Func_StopUpdateClock detach them. The countdown's remaining time
 * is kept in GADdzDeskProxy's ExpTime and TotalTime.
 */
using UnityEngine;
using System.Collections;
using PelleVex;
using System.Collections.Generic;
using System;
using Common;
using RenvoVio.GameHall;

namespace VelneRel
{
    /// <summary>
    /// Seat indexes 0, 1 and 2 are used throughout: 0 is the local player's area (center or
    /// left-bottom), 1 is under anchorrt and 2 is under anchorlt. This matches the order in which
    /// Func_InitUI fills every per-seat array.
    /// </summary>
    public class GADdzMenuView : GAViewLocalBase
    {
        /// <summary>
        /// Raised with the name of the pressed operation button, for example btnone or btnbuchu. It
        /// is invoked without a null check, so a subscriber must be attached before any of those
        /// buttons is pressed.
        /// </summary>
        public event Action<string> functionVar;
        /// <summary>
        /// Raised by Func_Onpress with the object name and whether it went down or up. It serves
        /// the exit toggle, btnExitGame and the top background, and like functionVar it is invoked
        /// without a null check.
        /// </summary>
        public event Action<string, bool> functionnomalVar;
        /// <summary>
        /// Raised when the tuoguan cancel button's tween finishes. It is the only event here that
        /// is checked for null before invoking.
        /// </summary>
        public event Action functionTuoguanVar;
        /// <summary>
        /// Raised by the empty-table exit button through Func_PressBtnExit. It is invoked directly,
        /// so it needs a subscriber.
        /// </summary>
        public event Action btnbacktolobbyVar;
        /// <summary>
        /// Raised by the empty-table start button through Func_PressBtnStart. It is invoked
        /// directly, so it needs a subscriber.
        /// </summary>
        public event Action btnstartgameVar;
        /// <summary>
        /// Parent of all center-area lookups. Func_InitUI points it at anchorcenterpc, so jiaofen,
        /// chupai, chuai, fanchuai, the chat text, ddzloding and seat 0's Time slot all resolve
        /// under that anchor.
        /// </summary>
        public Transform _centerVar;
        public Transform _anchorltVar;
        public Transform _anchorrtVar;
        public Transform _anchorlbVar;
        public Transform _anchorcenterVar;
        public Transform _anchorcenterpcVar;
        public Transform _anchortopVar;
        public Transform _anchorbtmVar;
        public Transform _anchorrightVar;
        public UILabel _timeVar;
        public UILabel _difennumVar;
        public UILabel _beishunumVar;
        public UISprite _wifiVar;
        public UIProgressBar _chargeVar;
        protected GameObject _btnExitVar;
        protected GameObject _btnExitToogleVar;
        protected GameObject _btnBginVar;
        protected GameObject _topbgVar;
        protected GameObject _btnExitBisaiVar;
        protected GameObject _btnRankingVar;
        protected GameObject _btnFtableLuckBoxVar;
        protected GameObject _btnMicVar;
        protected GameObject _btnMicPcVar;
        protected GameObject _btnMicTransVar;
        protected GameObject _btnftbleBackLobbyVar;
        protected GameObject _btnfTablegetFriendVar;
        protected GameObject _btnfTablegetFriendSendTextVar;
        protected GameObject _btnfTablereadyVar;
        protected GameObject _btnfTableCancerReadyVar;
        protected GameObject _btnfTableCancerRoomVar;
        protected GameObject _btnLeaveRoomVar;
        protected GameObject _friendtablebuttonsVar;
        /// <summary>
        /// Group holding btnnocall, btnone, btntwo and btnthree. Func_ShowJiaofenButton shows it
        /// and dims individual buttons inside it.
        /// </summary>
        public GameObject _jiaofenVar;
        //一分 二分 三分
        public GameObject _chupaiVar;
        public GameObject _chuaiVar;
        public GameObject _fanchuaiVar;
        public GameObject _btnOneVar;
        public GameObject _btnTwoVar;
        public GameObject _btnThreeVar;
        public GameObject _btnnocallVar;
        //不出
        public GameObject _btnBuchuVar;
        //提示
        public GameObject _btnTishiVar;
        //出牌
        public GameObject _btnChupaiVar;
        //要不起
        public GameObject _btnYaoibuqiVar;
        //踹
        public GameObject _btnchuaiVar;
        public GameObject _btnmeishiVar;
        //反踹
        public GameObject _btnfanchuaiVar;
        public GameObject _btnmeishifVar;
        //聊天背景
        public GameObject[] _usertalkLabelVar = new GameObject[3];
        public GameObject _showChuailabelVar;
        public GameObject _btnCancerTuoguanVar;
        public GameObject _tuoguanParVar;
        public GameObject _tuoguanParPcVar;
        public GameObject _tuoguanVar;
        protected GameObject _waittingVar;
        //倒计时
        public GameObject _timerVar;
        /// <summary>
        /// Time slots per seat, filled in the same 0/1/2 order as _usertalkLabelVar.
        /// Func_ShowTimeBySite reparents _timerVar to one of these.
        /// </summary>
        public Transform[] timeParentVar = new Transform[3];
        public GameObject _btnStartVar;
        /// <summary>
        /// Order matters here. Index 0 is btnnocall and indexes 1 to 3 are btnone, btntwo and
        /// btnthree, matching the character positions that Func_ShowJiaofenButton reads from its
        /// state string.
        /// </summary>
        public GameObject[] _jiaofensVar = new GameObject[4];
        /// <summary>
        /// Bubble anchors per seat: 0 under anchorlb, 1 under anchorrt and 2 under anchorlt.
        /// Disconnection bubbles and inserted-talk bubbles are placed at these transforms.
        /// </summary>
        public GameObject[] _talkVar = new GameObject[3];//从自己开始顺时针
        public GameObject _getCrabTipsVar;
        public GameObject _getCoinTipsVar;
        public GameObject _emptyTablemenusVar;

        /// <summary>
        /// Fetched once, when the view object is constructed. It carries the countdown values
        /// ExpTime and TotalTime, plus the flags read by the timer logic and the exit toggle.
        /// </summary>
        public GADdzDeskProxy dproxyVar = (GameFacade.Instance.RetrieveProxy("DdzDeskProxy") as GADdzDeskProxy);
        public Transform threePeopleVar;
        public Transform fouPeopleVar;
        public Transform fivePeopleVar;
        public Transform fourPeople_WSVar;
        /// <summary>
        /// Layout root that Func_InitUI searches for every anchor. Func_InitView sets it to
        /// ThreePeople before calling Func_InitUI.
        /// </summary>
        public Transform baseParentVar;
        public Transform commonVar;
        public Action<bool> pressLiushuiVar;
        private float fprogressvalue;
        /// <summary>
        /// Remaining whole seconds, computed by adding 0.5 to ExpTime and truncating toward zero.
        /// </summary>
        private int currsecond;
        /// <summary>
        /// Last value of currsecond already handled. It lets the vibrate and network-delay checks
        /// fire once per change of second instead of on every frame.
        /// </summary>
        private int persecone;
        public GADdzMenuView(UIAsset asset) : base(asset)
        {
        }
        /// <summary>
        /// Hides all four layout roots, then reactivates only ThreePeople and makes it
        /// baseParentVar. That assignment has to come before Func_InitUI, which finds every anchor
        /// relative to baseParentVar.
        /// </summary>
        protected override void Func_InitView()
        {
            base.Func_InitView();
            threePeopleVar = _view.transform.Find("ThreePeople");
            fivePeopleVar = _view.transform.Find("FivePeople");
            fouPeopleVar = _view.transform.Find("FourPeople");
            fourPeople_WSVar = _view.transform.Find("FourPeople_WS");
            //公用父物体
            commonVar = _view.transform.Find("common");
            threePeopleVar.gameObject.SetActive(false);
            fivePeopleVar.gameObject.SetActive(false);
            fouPeopleVar.gameObject.SetActive(false);
            fourPeople_WSVar.gameObject.SetActive(false);
            baseParentVar = threePeopleVar;
            baseParentVar.gameObject.SetActive(true);
            Func_InitUI();
        }

        /// <summary>
        /// Caches every widget the view uses, sets each to its hidden or initial state and wires
        /// the button callbacks. It subscribes Func_UpdateTime and Func_RefreshTime to
        /// Main.updateEvent. The countdown handler and the exit toggle use a remove-then-add pair,
        /// so they are attached only once if this runs again.
        /// </summary>
        public virtual void Func_InitUI()
        {
            _anchorltVar = baseParentVar.transform.Find("anchorlt");
            _anchorrtVar = baseParentVar.transform.Find("anchorrt");
            _anchorlbVar = baseParentVar.transform.Find("anchorlb");
            //手机上的中心点
            _anchorcenterVar = baseParentVar.transform.Find("anchorcenter");
            // Both center anchors are hidden first and only anchorcenterpc is reactivated as
            // _centerVar, so anchorcenter stays hidden for the rest of the view's life.
            _anchorcenterVar.gameObject.SetActive(false);
            //PC上的中心点
            _anchorcenterpcVar = baseParentVar.transform.Find("anchorcenterpc");
            _anchorcenterpcVar.gameObject.SetActive(false);
            _anchortopVar = baseParentVar.transform.Find("anthortop");
            _anchorbtmVar = baseParentVar.transform.Find("anchorbtm");
            _anchorrightVar = baseParentVar.transform.Find("anchorright");
            _centerVar = _anchorcenterpcVar;
            _anchorcenterpcVar.gameObject.SetActive(true);

            //时间
            _timeVar = _anchortopVar.Find("bgtop/bgin/time").GetComponent<UILabel>();
            // Seeds the clock label right away in 24-hour HH:mm form (for example 21:07), before
            // the first update tick; Func_UpdateTime rewrites it on every tick after that.
            DateTime now = DateTime.Now;
            string nowms = now.ToString("HH:mm");
            _timeVar.text = nowms;
            Main.updateEvent += Func_UpdateTime;
            //电量
            _chargeVar = _anchortopVar.Find("bgtop/bgin/Progress Bar").GetComponent<UIProgressBar>();
            // The battery level is written to the progress bar and the bar is then hidden.
            // Func_UpdateBatterty still updates its value while it is hidden.
            _chargeVar.value = Main.instance.GetCurrentBattery();
            _chargeVar.gameObject.SetActive(false);
            _timeVar.transform.localPosition = new Vector3(-1.34f, 0,0);
            //难度
            _difennumVar = _anchortopVar.Find("difenbeishu/difen/Label").GetComponent<UILabel>();
            // The base score comes from XDataMessage.m_GameClient.onebase_score at init time.
            // Later values arrive through Func_UpdateDifen.
            _difennumVar.text = XDataMessage.m_GameClient.onebase_score.ToString();
            //倍数
            _beishunumVar = _anchortopVar.Find("difenbeishu/beishu/Label").GetComponent<UILabel>();
            // The multiplier label starts at 1 until Func_Updatebeishu supplies a value.
            _beishunumVar.text = "1";
            //空桌上的界面
            _emptyTablemenusVar = commonVar.Find("emptytablemenu").gameObject;
            _emptyTablemenusVar.SetActive(false);
            //退出房间
            _btnExitVar = _emptyTablemenusVar.transform.Find("exit/btnexit").gameObject;
            _btnExitVar.SetActive(false);
            //排行榜
            _btnRankingVar = _anchorrtVar.Find("btnRank").gameObject;
            _btnRankingVar.SetActive(false);

            // The Sprite child serves as both effect targets. Of the two callbacks,
            // Func_PressBtnExit raises btnbacktolobbyVar and Func_CloseEmptyDesk hides the whole
            // empty-table menu.
            EffectButtonEvent.Get(_btnExitVar.transform.Find("Sprite").gameObject).SetTarget(_btnExitVar.transform.Find("Sprite").gameObject, _btnExitVar.transform.Find("Sprite").gameObject);
            EffectButtonEvent.Get(_btnExitVar.transform.Find("Sprite").gameObject).SetCallBackfinishWithObj(Func_PressBtnExit, Func_CloseEmptyDesk);
            EffectButtonEvent.Get(_btnExitVar.transform.Find("Sprite").gameObject).IsPressTruePlaySound = false;
            //开始
            _btnStartVar = _emptyTablemenusVar.transform.Find("start/btnstart").gameObject;
            _btnStartVar.SetActive(false);
            // Same wiring as the exit button: Func_PressBtnStart raises btnstartgameVar and
            // Func_CloseEmptyDesk hides the empty-table menu.
            EffectButtonEvent.Get(_btnStartVar.transform.Find("Sprite").gameObject).SetTarget(_btnStartVar.transform.Find("Sprite").gameObject, _btnStartVar.transform.Find("Sprite").gameObject);
            EffectButtonEvent.Get(_btnStartVar.transform.Find("Sprite").gameObject).SetCallBackfinishWithObj(Func_PressBtnStart,Func_CloseEmptyDesk);
            EffectButtonEvent.Get(_btnStartVar.transform.Find("Sprite").gameObject).IsPressTruePlaySound = false;
            //退出
            _btnExitToogleVar = _anchortopVar.Find("exitpannel/btnexittogol").gameObject;
            _btnExitToogleVar.SetActive(false);
            // Removing before adding keeps Func_Onpress attached once, even if Func_InitUI runs
            // again on the same object.
            UIEventListener.Get(_btnExitToogleVar).onPress -= Func_Onpress;
            UIEventListener.Get(_btnExitToogleVar).onPress += Func_Onpress;
            //退赛
            _btnExitBisaiVar = _anchortopVar.Find("btnExitGame").gameObject;
            _btnExitBisaiVar.SetActive(false);
            // btnExitGame and the top background share Func_Onpress with the exit toggle, so
            // subscribers tell the three apart by object name.
            UIEventListener.Get(_btnExitBisaiVar).onPress += Func_Onpress;
            _btnBginVar = _anchortopVar.Find("bgtop/bgin").gameObject;
            _topbgVar = _anchortopVar.Find("bgtop/bg").gameObject;
            UIEventListener.Get(_topbgVar).onPress += Func_Onpress;
            _jiaofenVar = _centerVar.Find("jiaofen").gameObject;
            _jiaofenVar.SetActive(false);
            _chupaiVar = _centerVar.Find("chupai").gameObject;
            _chupaiVar.SetActive(false);
            _chuaiVar = _centerVar.Find("chuai").gameObject;
            _chuaiVar.SetActive(false);
            _fanchuaiVar = _centerVar.Find("fanchuai").gameObject;
            _fanchuaiVar.SetActive(false);
            _btnOneVar = _jiaofenVar.transform.Find("btnone").gameObject;
            _btnTwoVar = _jiaofenVar.transform.Find("btntwo").gameObject;
            _btnThreeVar = _jiaofenVar.transform.Find("btnthree").gameObject;
            _btnnocallVar = _jiaofenVar.transform.Find("btnnocall").gameObject;
            // This fill order fixes which state character drives which button in
            // Func_ShowJiaofenButton.
            _jiaofensVar[0] = _btnnocallVar;
            _jiaofensVar[1] = _btnOneVar;
            _jiaofensVar[2] = _btnTwoVar;
            _jiaofensVar[3] = _btnThreeVar;
            _btnBuchuVar = _chupaiVar.transform.Find("btnbuchu").gameObject;
            _btnTishiVar = _chupaiVar.transform.Find("btntishi").gameObject;
            _btnChupaiVar = _chupaiVar.transform.Find("btnchupai").gameObject;
            _btnYaoibuqiVar = _chupaiVar.transform.Find("btnyaobuqi").gameObject;
            _btnchuaiVar = _chuaiVar.transform.Find("btnchuai").gameObject;
            _btnmeishiVar = _chuaiVar.transform.Find("btncmeishi").gameObject;
            _btnfanchuaiVar = _fanchuaiVar.transform.Find("btnfanchuai").gameObject;
            _btnmeishifVar = _fanchuaiVar.transform.Find("btnfmeishi").gameObject;
            // Each operation button reports its name through Func_OnButtonPress, and
            // Func_OnfinishPress hides the button's parent group. The same pairing repeats below
            // for every button except btntishi and btnchupai.
            var btnoneEvent = ButtonEvent.Get(_btnOneVar);
            btnoneEvent.SetCallBackfinishWithObj(Func_OnButtonPress, Func_OnfinishPress);
            btnoneEvent.IsPressTruePlaySound = false;
            var btntwoEvent = ButtonEvent.Get(_btnTwoVar);
            btntwoEvent.SetCallBackfinishWithObj(Func_OnButtonPress, Func_OnfinishPress);
            btntwoEvent.IsPressTruePlaySound = false;
            var btnthreeEvent = ButtonEvent.Get(_btnThreeVar);
            btnthreeEvent.SetCallBackfinishWithObj(Func_OnButtonPress, Func_OnfinishPress);
            btnthreeEvent.IsPressTruePlaySound = false;
            var btncallEvent = ButtonEvent.Get(_btnnocallVar);
            btncallEvent.SetCallBackfinishWithObj(Func_OnButtonPress, Func_OnfinishPress);
            btncallEvent.IsPressTruePlaySound = false;
            var btnbuchuEvent = ButtonEvent.Get(_btnBuchuVar);
            btnbuchuEvent.SetCallBackfinishWithObj(Func_OnButtonPress, Func_OnfinishPress);
            btnbuchuEvent.IsPressTruePlaySound = false;
            var btntishiEvent = ButtonEvent.Get(_btnTishiVar);
            // btntishi gets only a press callback and no finish handler, so its chupai group stays
            // visible after it is used.
            btntishiEvent.SetPressCallBackObj(Func_OnButtonPress);
            btntishiEvent.IsPressTruePlaySound = false;
            var btnchupaiEvent = ButtonEvent.Get(_btnChupaiVar);
            // btnchupai uses Func_OnChuPaifinishPress, which hides the group only when
            // GAPokerManager reports cards selected to send.
            btnchupaiEvent.SetCallBackfinishWithObj(Func_OnButtonPress, Func_OnChuPaifinishPress);
            btnchupaiEvent.IsPressTruePlaySound = false;
            var btnyabuqiEvent = ButtonEvent.Get(_btnYaoibuqiVar);
            btnyabuqiEvent.IsPressTruePlaySound = false;
            btnyabuqiEvent.SetCallBackfinishWithObj(Func_OnButtonPress, Func_OnfinishPress);
            var btnchuaiEvent = ButtonEvent.Get(_btnchuaiVar);
            btnchuaiEvent.IsPressTruePlaySound = false;
            btnchuaiEvent.SetCallBackfinishWithObj(Func_OnButtonPress, Func_OnfinishPress);
            var btnmeishiEvent = ButtonEvent.Get(_btnmeishiVar);
            btnmeishiEvent.SetCallBackfinishWithObj(Func_OnButtonPress, Func_OnfinishPress);
            btnmeishiEvent.IsPressTruePlaySound = false;
            var btnfanchuaiEvent = ButtonEvent.Get(_btnfanchuaiVar);
            btnfanchuaiEvent.SetCallBackfinishWithObj(Func_OnButtonPress, Func_OnfinishPress);
            btnfanchuaiEvent.IsPressTruePlaySound = false;
            var btnmeishifEvent = ButtonEvent.Get(_btnmeishifVar);
            btnmeishifEvent.SetCallBackfinishWithObj(Func_OnButtonPress, Func_OnfinishPress);
            btnmeishifEvent.IsPressTruePlaySound = false;
            //三个聊天背景
            _usertalkLabelVar[0] = _centerVar.Find("text/textlist").gameObject;
            _usertalkLabelVar[1] = _anchorrtVar.Find("text/textlist").gameObject;
            _usertalkLabelVar[2] = _anchorltVar.Find("text/textlist").gameObject;
            // All three chat sprites start hidden; Func_ShowUserTurnlabel reveals them one seat at
            // a time.
            foreach (var item in _usertalkLabelVar)
            {
                item.SetActive(false);
            }
            _showChuailabelVar = _centerVar.Find("text/chuai").gameObject;
            _showChuailabelVar.SetActive(false);

            //三个倒计时背景
            _timerVar = commonVar.Find("Progress Bar").gameObject;
            _timerVar.SetActive(false);

            //实时刷新倒计时
            Main.updateEvent -= Func_RefreshTime;
            Main.updateEvent += Func_RefreshTime;
            timeParentVar[0] = _centerVar.Find("Time");
            timeParentVar[1] = _anchorrtVar.Find("Time");
            timeParentVar[2] = _anchorltVar.Find("Time");
            //托管
            _tuoguanParVar = _anchorbtmVar.Find("tuoguan").gameObject;
            _btnCancerTuoguanVar = _anchorbtmVar.Find("tuoguan/btnCanerTuoguan").gameObject;
            _tuoguanParVar = _anchorbtmVar.Find("tuoguan").gameObject;
            _tuoguanParVar.SetActive(false);
            _tuoguanParPcVar = _anchorbtmVar.Find("tuoguanpc").gameObject;
            _tuoguanParPcVar.SetActive(false);
            _tuoguanVar = _tuoguanParPcVar;
            _tuoguanParPcVar.SetActive(true);
            _btnCancerTuoguanVar = _tuoguanVar.transform.Find("btnCanerTuoguan").gameObject;
           var tuoguanitemevent= ButtonEvent.Get(_btnCancerTuoguanVar);
            // The tuoguan event fires when the button's play tween finishes rather than on press.
            tuoguanitemevent.SetPlayTweenFinishCallBack(Func_OnfinishPressTuoguan);
            tuoguanitemevent.IsPressTruePlaySound = false;
            _waittingVar = _centerVar.Find("ddzloding").gameObject;
            _waittingVar.SetActive(false);
            //用户位置的聊天位置
            _talkVar[0] = _anchorlbVar.Find("talk").gameObject;
            _talkVar[1] = _anchorrtVar.Find("talk").gameObject;
            _talkVar[2] = _anchorltVar.Find("talk").gameObject;
            _getCrabTipsVar = _anchorlbVar.Find("crabpop").gameObject;
            // The crab popup's texture is loaded by name through GATextureResManager at init.
            _getCrabTipsVar.transform.Find("crab").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");
            _getCrabTipsVar.SetActive(false);
            _getCoinTipsVar = _anchorlbVar.Find("coinpop").gameObject;
            _getCoinTipsVar.SetActive(false);
            // The friend-table button row is hidden here and no later member of this class shows
            // it.
            _anchorbtmVar.Find("friendtablebuttons").gameObject.SetActive(false);
        }

        /// <summary>
        /// Overridable hook; the base view does nothing with the flag.
        /// </summary>
        public virtual void Func_SetBtnExitBiSaiActive(bool flag)
        {

        }

        /// <summary>
        /// Overridable hook; the base view ignores canPressed.
        /// </summary>
        public virtual void Func_SetBtnExitBiSaiState(bool canPressed)
        {

        }

        /// <summary>
        /// Overridable hook; the base view ignores canPressed.
        /// </summary>
        public virtual void Func_SetBtnRankIngState(bool canPressed)
        {

        }

        public virtual void Func_SetBtnRankIngActive(bool actived)
        {
            _btnRankingVar.SetActive(actived);
        }
        /// <summary>
        /// Forwards the tuoguan tween finish to functionTuoguanVar; nothing happens when no
        /// subscriber is attached.
        /// </summary>
        void Func_OnfinishPressTuoguan()
        {
            if(functionTuoguanVar!=null)
            {
                functionTuoguanVar();
            }
        }
        /// <summary>
        /// Runs on every Main.updateEvent tick. The _view check skips the label write when the view
        /// is gone but the handler is still attached.
        /// </summary>
        void Func_UpdateTime()
        {
            DateTime now = DateTime.Now;
            string nowms = now.ToString("HH:mm");
            if(_view!=null)
            {
                _timeVar.text = nowms;
            }
            
        }
        /// <summary>
        /// Detaches the clock handler. Without this call, Func_UpdateTime keeps running on every
        /// update after the view is closed.
        /// </summary>
        public void Func_StopUpdateTime()
        {
            Main.updateEvent -= Func_UpdateTime;
        }
        /// <summary>
        /// Writes the battery level only while _view exists. The bar itself stays hidden unless
        /// something else activates it.
        /// </summary>
        public void Func_UpdateBatterty(float per)
        {
            if(_view!=null)
            {
                _chargeVar.value = per;    
            }
        }
        /// <summary>
        /// Shows or hides the empty-table menu and both of its buttons together. It does nothing
        /// when the view is not loaded.
        /// </summary>
        public void Func_ShowEmptyDeskBtn(bool active)
        {
            if(_view!=null)
            {
                _emptyTablemenusVar.SetActive(active);
                _btnStartVar.SetActive(active);
                _btnExitVar.SetActive(active);

            }
        }
        /// <summary>
        /// Shows ddzloding with msg and sets GAGameProxy.waitingState to true, but only when msg is
        /// non-empty and Func_ChampinShipGameed is false. Any other input hides the overlay and
        /// clears the flag, so passing an empty string is the way to dismiss it.
        /// </summary>
        public virtual void Func_ShowWaiting(string msg)
        {
            GAGameProxy proxy = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
            if (!string.IsNullOrEmpty(msg)&&!GAPokerManager.instance.Func_ChampinShipGameed)
            {
                _waittingVar.SetActive(true);
                _waittingVar.transform.Find("Sprite/text").GetComponent<UILabel>().text = msg;
                proxy.waitingState = true;
            }
            else
            {
                _waittingVar.SetActive(false);
                proxy.waitingState = false;
            }
        }
        /// <summary>
        /// Slides the tuoguan panel over 0.15 seconds. Showing moves it to y = -6 and keeps x and
        /// z; hiding moves it to (0, -260, 0). No tween starts when y already equals the target, so
        /// repeated calls do not restart the motion.
        /// </summary>
        public void Func_ShowOrHideTuoGuan(bool active)
        {
            if (active)
            {
                if(_tuoguanVar.transform.localPosition.y!=-6)
                {
                    TweenPosition.Begin(_tuoguanVar, 0.15f,new Vector3(_tuoguanVar.transform.localPosition.x, -6, _tuoguanVar.transform.localPosition.z));
                }
                
            }
            else
            {
                if (_tuoguanVar.transform.localPosition.y != -260)
                {
                    TweenPosition.Begin(_tuoguanVar, 0.15f,new Vector3(0, -260, 0));
                }
            }
        }
        /// <summary>
        /// Keeps the proxy's IsSelecteExit flag and the toggle's Checkmark in step; both come from
        /// the same state value.
        /// </summary>
        public void Func_SetBtnToogleExitState(bool state)
        {
            dproxyVar.IsSelecteExit = state;
            _btnExitToogleVar.transform.Find("Checkmark").gameObject.SetActive(state);
        }

        public virtual void Func_ShowExitToggleButton(bool active)
        {
            _btnExitToogleVar.SetActive(active);
        }
        /// <summary>
        /// Shows or hides a seat's chat sprite. An empty sprite name hides that seat's bubble.
        /// Otherwise the sprite is set, resized to pixel size, and its parent and itself are
        /// activated before the ddzSuofang clip plays.
        /// </summary>
        public void Func_ShowUserTurnlabel(TextInfo info)
        {
            if (_view == null)
            {
                return;
            }
            _view.GetComponent<UIPanel>().enabled = false;
            _view.GetComponent<UIPanel>().enabled = true;
            if (info.TextSpitename == string.Empty)
            {
                _usertalkLabelVar[info.Nsite].SetActive(false);
            }
            else
            {
                // Seat 0's bubble is suppressed while any operation group is visible under the
                // center anchor, so the local player never sees both at once.
                if(IsShowButtons&&info.Nsite==0)
                {
                    return;
                }
                _usertalkLabelVar[info.Nsite].GetComponent<UISprite>().spriteName = info.TextSpitename;
                _usertalkLabelVar[info.Nsite].GetComponent<UISprite>().MakePixelPerfect();
                _usertalkLabelVar[info.Nsite].transform.parent.gameObject.SetActive(true);
                _usertalkLabelVar[info.Nsite].SetActive(true);
                Main.instance.AnimationSample(_usertalkLabelVar[info.Nsite].GetComponent<Animation>(), "ddzSuofang", 0);
                _usertalkLabelVar[info.Nsite].GetComponent<Animation>().GetComponent<Animation>().Play("ddzSuofang");
            }
        }
        /// <summary>
        /// True when any direct child of _centerVar named jiaofen, chupai, chuai or fanchuai is
        /// active itself. It returns false when the view is not loaded.
        /// </summary>
        bool IsShowButtons
        {
            get
            {
                bool isShow = false;
                if (_view == null)
                {
                    return isShow;
                }
                foreach (Transform item in _centerVar)
                {
                    if (item.name == "jiaofen"||item.name=="chupai"||item.name=="chuai"||item.name=="fanchuai")
                    {
                        if (item.gameObject.activeSelf)
                        {
                            isShow = true;
                        }
                    }
                }
                return isShow;
            }
        }
        /// <summary>
        /// An empty or null score clears the label and returns without touching the top anchor. A
        /// changed value restarts the label's TweenScale from factor 0; for example, going from 10
        /// to 20 animates, while 20 again does not. Both non-empty paths then activate
        /// _anchortopVar.
        /// </summary>
        public void Func_UpdateDifen(string score)
        {
            if (string.IsNullOrEmpty(score))
            {
                _difennumVar.text=string.Empty;
                return;
            }
            if (_difennumVar.text != score)
            {
                _difennumVar.text = score;
                _difennumVar.GetComponent<TweenScale>().tweenFactor = 0;
                _difennumVar.GetComponent<TweenScale>().PlayForward();
            }
            else
            {
                _difennumVar.text = score;
            }
            _anchortopVar.gameObject.SetActive(true);
        }

        /// <summary>
        /// Same flow as Func_UpdateDifen, but beishu must also parse as an int, since int.Parse
        /// throws before the label changes when it does not. For example, "2" replacing "1" replays
        /// the scale tween, and "2" again only rewrites the text.
        /// </summary>
        public void Func_Updatebeishu(string beishu)
        {

            if (string.IsNullOrEmpty(beishu) )
            {
                _beishunumVar.text = string.Empty;
                return;
            }
            int beishunum = int.Parse(beishu);
            if (_beishunumVar.text != beishu)
            {
                _beishunumVar.text = beishu;
                _beishunumVar.GetComponent<TweenScale>().tweenFactor = 0;
                _beishunumVar.GetComponent<TweenScale>().PlayForward();
            }
            else
            {
                _beishunumVar.text = beishu;
            }
            _anchortopVar.gameObject.SetActive(true);
        }
        /// <summary>
        /// Shows only the jiaofen group. It then styles btnone, btntwo and btnthree from state
        /// characters 1 to 3, where '0' means unavailable and anything else means available.
        /// state[0] is never read, so btnnocall always keeps its look and its collider. For
        /// example, "0110" leaves btnone and btntwo clickable and fades btnthree to alpha 102.
        /// </summary>
        public void Func_ShowJiaofenButton(string state)
        {
            Func_SetAllOperButtonHide();
            _jiaofenVar.SetActive(true);
            // Starts as opaque white; only alpha changes per button inside the loop.
            Color32 color = new Color32();
            color.r = (byte)255;
            color.g = (byte)255;
            color.b = (byte)255;
            color.a = (byte)255;
            bool[] canjiafens = new bool[state.Length];
            for (int i = 1; i < state.Length; i++)
            {
                if (state[i] == '0')
                {
                    canjiafens[i] = false;
                    color.a = (byte)102;
                    
                }
                else
                {
                    canjiafens[i] = true;
                    color.a = (byte)255;
                }
                // The label is always tinted. The sprite tint goes to a child named Sprite when
                // one exists, otherwise to the button's own UISprite. The collider follows the
                // same flag, so a faded button cannot be clicked.
                _jiaofensVar[i].transform.Find("Label").GetComponent<UILabel>().color = color;
                if (_jiaofensVar[i].transform.Find("Sprite") != null)
                {
                    _jiaofensVar[i].transform.Find("Sprite").GetComponent<UISprite>().color = color;
                }
                else if (_jiaofensVar[i].GetComponent<UISprite>() != null)
                {
                    _jiaofensVar[i].GetComponent<UISprite>().color = color;
                }
                _jiaofensVar[i].GetComponent<BoxCollider>().enabled = canjiafens[i];
            }
        }
        public void Func_SetJiaofenButtonHide()
        {
            _jiaofenVar.SetActive(false);
        }
        public void Func_ShowchuaiButton()
        {
            // Hides every operation group first, so only chuai is left visible.
            Func_SetAllOperButtonHide();
            _chuaiVar.SetActive(true);
        }              
        public void Func_SetChuaiButtonHide()
        {
            _chuaiVar.SetActive(false);
        }
        public void Func_ShowFanchuaiButton()
        {
            Func_SetAllOperButtonHide();
            _fanchuaiVar.SetActive(true);
        }
        public void Func_SetFanChuaiButtonHide()
        {
            _fanchuaiVar.SetActive(false);
        }
        /// <summary>
        /// Shows the chupai group with btnchupai and without btnyaobuqi. On a new turn only
        /// btnchupai is visible; otherwise btnbuchu and btntishi show as well.
        /// </summary>
        public void Func_ShowChupaiButton(bool isnewturn)
        {
            Func_SetAllOperButtonHide();
            _chupaiVar.SetActive(true);
            _btnYaoibuqiVar.SetActive(false);
            _btnTishiVar.SetActive(true);
            _btnChupaiVar.SetActive(true);
            if (isnewturn)
            {
                _btnBuchuVar.SetActive(false);
                _btnTishiVar.SetActive(false);
            }
            else
            {
                _btnBuchuVar.SetActive(true);
                _btnTishiVar.SetActive(true);
            }
            // The enabled state comes from GAPokerManager.Func_DidPokerCanSend. It is applied
            // after the group is activated because Func_SetBtnChupaiState returns early while
            // chupai is hidden.
            bool iscanchupai =GAPokerManager.instance.Func_DidPokerCanSend();
            Func_SetBtnChupaiState(iscanchupai);
        }
        /// <summary>
        /// Fades btnchupai to alpha 150 and turns off its collider when isenable is false, or
        /// restores alpha 255 and the collider when true. Calls made while the chupai group is
        /// inactive change nothing.
        /// </summary>
        public void Func_SetBtnChupaiState(bool isenable)
        {
            if (!_chupaiVar.activeSelf)
            {
                return;
            }
            Color32 color = new Color32();
            color.r = (byte)255;
            color.g = (byte)255;
            color.b = (byte)255;
            UILabel label = _btnChupaiVar.transform.Find("Label").GetComponent<UILabel>();
            UISprite sprite;

            if (!isenable)
            {
                color.a = (byte)150;
            }
            else
            {
                color.a = (byte)255;
            }
            label.color = color;
            if (_btnChupaiVar.transform.Find("Sprite") != null)
            {
                sprite = _btnChupaiVar.transform.Find("Sprite").GetComponent<UISprite>();
                sprite.color = color;
            }
            else if (_btnChupaiVar.GetComponent<UISprite>() != null)
            {
                sprite = _btnChupaiVar.GetComponent<UISprite>();
                sprite.color = color;
            }
            _btnChupaiVar.GetComponent<BoxCollider>().enabled = isenable;
        }
        /// <summary>
        /// Hides the pressed button's parent, which is the whole group it was found under (jiaofen,
        /// chupai, chuai or fanchuai).
        /// </summary>
        void Func_OnfinishPress(GameObject go)
        {
            go.transform.parent.gameObject.SetActive(false);
        }
        /// <summary>
        /// Keeps the chupai group visible when GAPokerManager returns no cards, or a null list, to
        /// send.
        /// </summary>
        void Func_OnChuPaifinishPress(GameObject go)
        {
            List<string> pokelist = GAPokerManager.instance.Func_GetSendPokes();
            if (pokelist != null && pokelist.Count > 0)
            {
                go.transform.parent.gameObject.SetActive(false);
            }
            
        }
        public void Func_SetChupaiButtonHide()
        {
            _chupaiVar.SetActive(false);
        }
        /// <summary>
        /// Reuses the chupai group but leaves btnyaobuqi as its only visible button.
        /// </summary>
        public void Func_ShowYaobuqiBtn()
        {
            Func_SetAllOperButtonHide();
            _chupaiVar.SetActive(true);
            _btnChupaiVar.SetActive(false);
            _btnTishiVar.SetActive(false);
            _btnBuchuVar.SetActive(false);
            _btnYaoibuqiVar.SetActive(true);
        }
        public void Func_SetYaoBuQiBtnHide()
        {
            _btnYaoibuqiVar.SetActive(false);
        }
        /// <summary>
        /// Every Show…Button method calls this first, so each one leaves exactly its own group of
        /// the four visible.
        /// </summary>
        void Func_SetAllOperButtonHide()
        {
            Func_SetFanChuaiButtonHide();
            Func_SetJiaofenButtonHide();
            Func_SetChupaiButtonHide();
            Func_SetChuaiButtonHide();
        }
        /// <summary>
        /// A null object is ignored. Otherwise the name and press state are forwarded to
        /// functionnomalVar.
        /// </summary>
        private void Func_Onpress(GameObject go, bool ispress)
        {
            if (go != null)
            {
                functionnomalVar(go.name, ispress);
            }
        }
        /// <summary>
        /// Virtual entry point for operation buttons. A null object is ignored; otherwise it goes
        /// on to Func_PressFunction.
        /// </summary>
        public virtual void Func_OnButtonPress(GameObject go)
        {
            if (go != null)
            {
                Func_PressFunction(go);
            }
            
        }
        /// <summary>
        /// Raises functionVar with the button's GameObject name, which is the only information
        /// subscribers receive about which button was pressed.
        /// </summary>
        public void Func_PressFunction(GameObject go)
        {
            functionVar(go.name);
        }
        void Func_PressBtnExit(GameObject go)
        {
            btnbacktolobbyVar();
        }
        void Func_CloseEmptyDesk(GameObject go)
        {
            Func_ShowEmptyDeskBtn(false);
        }
        void Func_PressBtnStart(GameObject go)
        {
            btnstartgameVar();
        }
        /// <summary>
        /// Type 0 shows the 等待踹 sprite and type 1 shows the 等待反踹 sprite. Any other type hides the
        /// label, but the center text parent is still activated.
        /// </summary>
        public void Func_SetChuaiOrFanchuailabel(int type)
        {
            _centerVar.Find("text").gameObject.SetActive(true);
                _showChuailabelVar.SetActive(true);
            if (type==0)
            {
                _showChuailabelVar.GetComponent<UISprite>().spriteName = "等待踹";
            }
            else if(type==1)
            {
                _showChuailabelVar.GetComponent<UISprite>().spriteName = "等待反踹";
            }
            else
            {
                _showChuailabelVar.SetActive(false);
            }
            _showChuailabelVar.GetComponent<UISprite>().MakePixelPerfect();
        }
        /// <summary>
        /// Moves the shared timer under the seat's Time slot and resets its local position and
        /// scale. Nsite values below 0 or above 2 only hide the timer and leave ExpTime untouched.
        /// Valid calls restart ExpTime and TotalTime at DutTime, even when Isactive is false.
        /// </summary>
        public void Func_ShowTimeBySite(TimeInfo tinfo)
        {
            if(tinfo.Nsite<0||tinfo.Nsite>2)
            {
                _timerVar.SetActive(false);
                return;
            }
            _timerVar.transform.parent = timeParentVar[tinfo.Nsite];
            _timerVar.transform.localPosition = Vector3.zero;
            _timerVar.transform.localScale = Vector3.one;
            // Tells the bubble mediator to clear any disconnection tip for this seat whenever its
            // countdown restarts.
            GameFacade.Instance.SendNotification("BubbleMediatorhide disconnection tip", tinfo.Nsite);
            if (!tinfo.Isactive)
            {
                if (_timerVar.activeSelf)
                {
                    _timerVar.SetActive(false);
                }
            }
            else
            {
                _timerVar.SetActive(true);
            }
            // TotalTime at or below 0 makes Func_RefreshTime show 0 whatever ExpTime holds.
            dproxyVar.ExpTime = tinfo.DutTime;
            dproxyVar.TotalTime = tinfo.DutTime;
            currsecond = 0;
        }
        /// <summary>
        /// Counts ExpTime down by the frame time and shows the rounded seconds, clamped to display
        /// 0 at or below zero. When the second changes, it vibrates at 5 for the local seat and, at
        /// -5, hands off to Func_ShowNetWorkDelay.
        /// </summary>
        void Func_RefreshTime()
        {
            try
            {
                dproxyVar.ExpTime -= Time.deltaTime;
                // Rounds to the nearest second for positive times: ExpTime 4.6 gives (int)5.1 = 5,
                // and 4.4 gives (int)4.9 = 4. Truncation toward zero makes 0 cover ExpTime from
                // -1.5 up to 0.5.
                currsecond = (int)(dproxyVar.ExpTime + 0.5);
                if(_timerVar.gameObject.activeSelf)
                {
                    if (currsecond <=0 || dproxyVar.TotalTime <= 0)
                    {
                        _timerVar.transform.Find("bg/Label").GetComponent<UILabel>().text = "0";
                    }
                    else
                    {
                        _timerVar.transform.Find("bg/Label").GetComponent<UILabel>().text = currsecond.ToString();
                    }
                }
                if (currsecond != persecone)
                {
                    persecone = currsecond;
                    if (_view != null && _timerVar.activeSelf)
                    {
                        // Vibration happens once, as the count first reaches 5, and only while the
                        // timer is active, IsYaobuqi is false and NWhichtalk is 0.
                        if (currsecond == 5)
                        {
                            if (!dproxyVar.IsYaobuqi)
                            {
                                if (dproxyVar.NWhichtalk == 0)
                                {
                                    GAAudioClipManager.Instance.Vibrate();
                                }
                            }
                        }
                    }
                    // A value of -5 occurs for ExpTime between -6.5 and -5.5; for example, -6.0 +
                    // 0.5 = -5.5 truncates to -5. That is roughly 5.5 to 6.5 seconds after the
                    // count passes zero.
                    if (persecone == -5)//倒计时到-5秒时弹出断线文字
                    {
                        Func_ShowNetWorkDelay(persecone);
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// At -5, when the counting seat is another player (NWhichtalk above 0) and IsOnPlaying is
        /// true, it hides the timer and shows a disconnection bubble. The bubble is placed at that
        /// seat's talk anchor with the value 2000.
        /// </summary>
        protected virtual void Func_ShowNetWorkDelay(int va)
        {
            if (va==-5)
            {
                if (dproxyVar.NWhichtalk>0)
                {
                    if (dproxyVar.IsOnPlaying)
                    {
                        _timerVar.SetActive(false);
                        GameFacade.Instance.SendNotification("BubbleMediatorshow disconnection tip", new GABubbleMessage(dproxyVar.NWhichtalk, TipDirection.RightTop, _talkVar[dproxyVar.NWhichtalk].transform, 2000));
                    }
                }
            }
        }
        /// <summary>
        /// Detaches Func_RefreshTime. Until this runs, ExpTime keeps decreasing every frame, even
        /// after the view closes.
        /// </summary>
        public void Func_StopUpdateClock()
        {
            Main.updateEvent -= Func_RefreshTime;
        }
        /// <summary>
        /// Enables the Texture child's TweenRotation for one second, then disables it and resets
        /// the rotation to zero. It needs a coroutine runner to drive it.
        /// </summary>
        IEnumerator Func_ClockShake()
        {
            _timerVar.transform.Find("Texture").GetComponent<TweenRotation>().enabled = true;
            yield return new WaitForSeconds(1);
            _timerVar.transform.Find("Texture").GetComponent<TweenRotation>().enabled = false;
            _timerVar.transform.Find("Texture").localRotation = Quaternion.Euler(Vector3.zero);
        }
        #region
        /// <summary>
        /// bgin holds both the clock label and the battery bar, so this shows or hides them
        /// together.
        /// </summary>
        public void Func_SetTopInfoActive(bool active)
        {
            _btnBginVar.SetActive(active);
        }

        /// <summary>
        /// Activates the seat's talk anchor and sends a Type2 bubble with the inserted message and
        /// the value 2000. Seat 1 uses RightBottom; seats 0 and 2 use LeftBottom.
        /// </summary>
        public void Func_ShowInstertingTalk(HeroInfo hinfo)
        {
            _talkVar[hinfo.Nsite].SetActive(true);
            TipDirection filltype = TipDirection.LeftBottom;
            if (hinfo.Nsite == 0)
            {
                filltype = TipDirection.LeftBottom;
            }

            else if (hinfo.Nsite == 1)
            {
                filltype = TipDirection.RightBottom;
            }
            else if (hinfo.Nsite == 2)
            {
                filltype = TipDirection.LeftBottom;
            }
            GameFacade.Instance.SendNotification("BubbleMediatorshowtip", new GABubbleMessage(hinfo.Nsite, filltype, _talkVar[hinfo.Nsite].transform, hinfo.Instertingmsg, BubbleType.Type2, 2000));
        }
        #endregion
        /// <summary>
        /// Starts the award popup sequence on Main.instance's coroutine runner and returns
        /// immediately.
        /// </summary>
        public void Func_ShowGetAwardTips()
        {
            GALuckBoxProxy luckboxproxy = GameFacade.Instance.RetrieveProxy("LuckBoxProxy") as GALuckBoxProxy;
            Main.instance.StartCoroutine(Func_PlayGetCrabTipsAnmition());
        }

        /// <summary>
        /// Waits 3 seconds, then shows the crab popup for AwardType 1 or the coin popup for
        /// AwardType 0, each labelled "+" followed by FinalAward (for example +50). It waits 2 more
        /// seconds and then hides both popups. Other award types show nothing, and errors in either
        /// step are swallowed.
        /// </summary>
        IEnumerator Func_PlayGetCrabTipsAnmition()
        {
            GALuckBoxProxy luckboxproxy = GameFacade.Instance.RetrieveProxy("LuckBoxProxy") as GALuckBoxProxy;
            yield return new WaitForSeconds(3);
            try
            {
                if (luckboxproxy.AwardType == 1)
                {
                    // The desk mediator is notified to refresh the crab count before the popup
                    // appears.
                    GameFacade.Instance.SendNotification("DdzDeskMediatorupdatemycrab");
                    // Deactivating before activating makes the popup run its activation again even
                    // when it is already showing.
                    _getCrabTipsVar.SetActive(false);
                    _getCrabTipsVar.SetActive(true);
                    _getCrabTipsVar.transform.Find("Label").GetComponent<UILabel>().text = "+" + luckboxproxy.FinalAward;
                }
                else if (luckboxproxy.AwardType == 0)
                {
                    GameFacade.Instance.SendNotification("DdzDeskMediatorupdatemybean");
                    _getCoinTipsVar.SetActive(false);
                    _getCoinTipsVar.SetActive(true);
                    _getCoinTipsVar.transform.Find("Label").GetComponent<UILabel>().text = "+" + luckboxproxy.FinalAward;
                }
            }
            catch
            {
            }
            // Both popups are hidden here, whichever was shown, so the visible time is 2 seconds.
            yield return new WaitForSeconds(2);
            try
            {
                _getCrabTipsVar.SetActive(false);
                _getCoinTipsVar.SetActive(false);
            }
            catch
            {
            }
        }
		/// <summary>
		/// Overridable hook; empty in this class.
		/// </summary>
		public virtual void Func_UpdateFTableStartGameButton ()
        {
        }
        /// <summary>
        /// Overridable hook; the base view ignores isReady.
        /// </summary>
        public virtual void Func_UpdateReadyButton (bool isReady)
        {

        }
        /// <summary>
        /// Overridable hook; the base view ignores flag.
        /// </summary>
        public virtual void Func_SetfTableMenuButtonsActive(bool flag)
        {

        }

        /// <summary>
        /// Overridable hook; the base view ignores round.
        /// </summary>
        public virtual void Func_ShowWaitingLabel(int round)
        {

        }
        /// <summary>
        /// Overridable hook; the base view starts no timer bank here.
        /// </summary>
        public virtual void Func_StartTimerBank(TimeInfo tinfo)
        {

        }
        /// <summary>
        /// Overridable hook; empty in this class.
        /// </summary>
        public virtual void Func_StopTimeBankClock()
        {

        }

        /// <summary>
        /// Overridable hook; the base view ignores active, and pressLiushuiVar is never raised
        /// here.
        /// </summary>
        public virtual void Func_SetBtnLiushui(bool active)
        {

        }
    }
}
