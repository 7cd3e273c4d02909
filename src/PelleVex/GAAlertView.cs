/*
 * Runs one shared popup canvas. Func_InitView resolves child widgets by fixed paths under _view.
 * The Show methods then each unhide one subtree, fill its labels, rebind its buttons and take a
 * named GAUIMask lock; the matching exit handlers release that lock and hide the subtree. A button
 * press passes through a ButtonEvent or EffectButtonEvent tween-finish callback to a private
 * handler, which hides the popup through Func_ExitUi and then runs the Action stored by the last
 * Show call for that popup family. Countdowns, the sliding tip box and live button captions hook
 * Main.updateEvent and unhook themselves when they end. Popups built on web images stay hidden
 * until the load callback reports success.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// A GAViewBase whose _view root holds every popup subtree side by side. Func_InitView must
    /// have run through the base before any Show, Hide or Exit method is called, because every
    /// widget field is assigned there and is null until then.
    /// </summary>
    public class GAAlertView : GAViewBase
    {
        /// <summary>
        /// Widget references for one seat row of the settlement panel. Func_InitView builds one per
        /// seat child named 0 to 3, and ShowSettlementResult and HideSettlementUI reach the rows
        /// only through settlementUis.
        /// </summary>
        public class SettlementUi
        {
            public GameObject parentVar;
            public UILabel lbUserNameVar;
            public UILabel lbWinMoneyVar;
            public UILabel lbLoseMoneyVar;
            public UILabel lbFenVar;
            public UITexture headIconVar;
            public UISprite stateIconVar;
            public UISprite winBgVar;
            public UISprite normalBgVar;
        }


        private Transform mahjongSettlementVar;
        private GameObject btnVar;
        private UILabel lbSettlementTimeVar;
        private GameObject settlementMaskVar;
        private ButtonEvent uiBtnVar;
        private GameObject titleObjVar;
        private UILabel lbroomInfoVar;
        /// <summary>
        /// Maps a seat row index to its widgets. It is filled once, with keys 0, 1, 2 and 3, in
        /// Func_InitView. A lookup with any other key throws KeyNotFoundException.
        /// </summary>
        private Dictionary<int, SettlementUi> settlementUis = new Dictionary<int, SettlementUi>();
        /// <summary>
        /// Invoked by BtnFinish after the settlement button's press tween completes; it may be
        /// null.
        /// </summary>
        public Action BtnSubmitVar;
        /// <summary>
        /// Invoked first by HideSettlementWindow, before GameClient.SetCanStartNextPart is called.
        /// </summary>
        public Action CancleSettlementLockVar;

        #region 报名界面变量
        private Transform mahjongMatchSettlementVar;
        private GameObject btnBaomingCenterVar;
        private GameObject tipEncourageVar;
        private GameObject rewardVar;
        private GameObject awardCupVar;
        private GameObject awardCup1Var;
        private GameObject settlementMatchMaskVar;
        private UISprite mingciVar;
        private UILabel mingciInfoVar;
        private UILabel awardMoneyVar;
        /// <summary>
        /// Invoked by CloseMatchSettlementResult when the match result's center button finishes its
        /// tween.
        /// </summary>
        public Action CloseMatchResultVar;
        #endregion

        private GameObject _btnRechargeFavourablePictureVar;
        private GameObject _btnRecharge;
        private GameObject _btnRefreshVar;
        /// <summary>
        /// Time.time at the last ShowRechargeFavourable call. CloseRechargeFavourable ignores
        /// clicks on a non-null object less than one second after it.
        /// </summary>
        private float currentTime;

        #region 弹窗UI组件
        private UILabel _labelMsg_ty0Var;
        private UILabel _btnoklable_ty0Var; 
        private UILabel _labletitle_ty0Var;
        private UILabel btnleftlablety0Var;
        private UILabel btnrightlablety0Var;

        private UILabel _labelMsg_ty1Var;
        private UILabel _labletitle_ty1Var;
        private UILabel _btnleftlablety1Var;
        private UILabel _btnrightlablety1Var;

        private UILabel _btnoklable_ty2Var;
        private UILabel _labletitle_ty2Var;
        private UILabel btnleftlablety2Var;
        private UILabel btnrightlablety2Var;
        private UITexture _pic_ty2Var;

        public Transform _panelVar;
        public Transform _type0Var;//type0表示专属处理清空一次操作的回调处理
        public Transform _type1Var;//type1表示专属处理携带数据的UI
        /// <summary>
        /// The type2 subtree, filled by Func_ShowMessageWithTexture. Its body text goes to the
        /// lableinfo label.
        /// </summary>
        public Transform _type2Var;
        /// <summary>
        /// The middlealert subtree. Only the root is cached. Func_ShowMsgMiddle looks up its
        /// buttons and labels and rebinds them on every show.
        /// </summary>
        public Transform _alertMiddleVar;
        private GameObject _btnCenterT0Var;
        private GameObject _btnLeftT0Var;
        private GameObject _btnRightT0Var;
        private GameObject _exit_ty0Var;
        private GameObject _btnLeftT1Var;
        private GameObject _btnRightT1Var;

        private GameObject _btnCenterT2Var;
        private GameObject _btnLeftT2Var;
        private GameObject _btnRightT2Var;
        private GameObject _exit_ty2Var;

        private GameObject _btnCopyCodeVar;
        private GameObject _btnGoscoreVar;
        private GameObject _ExitScoreVar;
        private GameObject _btnSubmitVoteVar;




        private GameObject _btnSpecialItemKnowVar; //特产物品

        /// <summary>
        /// The base subtree, shared by Func_ShowMsg and ShowMsgWithTime. Both write the same title,
        /// message and button captions, so whichever ran last decides what is shown and which
        /// handlers the buttons call.
        /// </summary>
        private Transform _alertBase;
        private UILabel _labelMsg_BaseVar;
        private UILabel _btnoklable_BaseVar;
        private UILabel _labletitle_BaseVar;
        private UILabel btnleftlableBaseVar;
        private UILabel btnrightlableBaseVar;

        private GameObject _btnCenterBaseVar;
        private GameObject _btnLeftBaseVar;
        private GameObject _btnRightBaseVar;
        private GameObject _exit_BaseVar;
        private GameObject _btnLeftorderVar;
        private GameObject _btnRightorderVar;
        private GameObject _exit_orderVar;

        /// <summary>
        /// Root of the login-room-fail popup. ShowLoginRoomFailAlert shows exactly one of its body
        /// panels at a time.
        /// </summary>
        private Transform _loginRoomFailAlertVar;

        /// <summary>
        /// Root of the special item popup. LoadPicFinish and LoadFriendPicFinish show it only after
        /// its icon has loaded.
        /// </summary>
        private Transform _SpecialItemAlertVar;


        private GameObject _btnToCz;
        private GameObject _btnCloseLoginRoomFailAlert;
        private GameObject _loginRoomFailAlertDown;
        private Transform _rechargeFavourable;
        /// <summary>
        /// The TweenBox root. It is active only while a tip is visible or sliding.
        /// </summary>
        private Transform _mTweenalertVar;
        /// <summary>
        /// The sliding child of TweenBox. Its local y is 90 when parked and -30 when slid in.
        /// ShowManualTweenAlert compares against these exact values to decide whether to animate,
        /// so any other end position must be changed in every place together.
        /// </summary>
        private Transform _moveAlertVar;
        #endregion

        private List<GameObject> litemVoteBtn = new List<GameObject>();
        public Action getAwardCallBackVar;
        public Action closeDescriptionCallBackVar;
        public Action carbAnimationCompleteCallBackVar;
        public Action closeOldUserBackVar;
        public Action<string> submitOldUserBackVar;
        public Action submitShareGetAwardVar;
        public Action<GameObject> nobeanToSetMoble;
        public Action<Action<bool>> toRecharge;
        public Action<bool> rechargeFavourableCallBack;
        public Action closeRechargeFavourable;
        public Action<bool> TextureErrorCallBack;
        /// <summary>
        /// Stored click actions, grouped by popup family. Func_ShowBaseMsg and
        /// Func_ShowMessageWithTexture fill cancerClickVar, leftClickVar and rightClickVar, and
        /// Func_ShowLicenseAlert fills the left and right ones. The Low set belongs to
        /// Func_ShowMsg, the Time set to ShowMsgWithTime and the Middle set to Func_ShowMsgMiddle.
        /// Families that share a set overwrite each other's actions.
        /// </summary>
        private Action cancerClickVar;
        private Action leftClickVar;
        private Action rightClickVar;
        private Action cancerLowClickVar;
        private Action leftLowClickVar;
        private Action rightLowClickVar;
        private Action cancerTimeClickVar;
        private Action leftTimeClickVar;
        private Action rightTimeClickVar;
        private Action cancerClickMiddleVar;
        private Action leftClickMiddleVar;
        private Action rightClickMiddleVar;
        private Action cancerspecialItemClick;
        /// <summary>
        /// Raised by Func_Exit after any popup's close button is pressed, without a null check.
        /// Func_InitView also passes its current value to InputMng for the type2 and base close
        /// buttons, so that registration uses whatever was assigned at init time.
        /// </summary>
        public Action<GameObject> exitAlertVar;
        public Action<GameObject> exitLoginRoomFailAlertVar;
        private string _sinvoteId = string.Empty;
        /// <summary>
        /// Text supplier polled every frame by Func_RefreshAlertContent while a middle alert is
        /// shown. A null or empty result ends the polling and closes the alert through its
        /// right-button path.
        /// </summary>
        public GetTextDelegate getRefreshText;
        public GameObject _luckyBoxeffectParent;
        public Action AlertTimeOverCall;
        /// <summary>
        /// Gate for ShowAutoTweenAlert, set by SetTweenAlertState. While it is false,
        /// ShowAutoTweenAlert returns before reading the queue.
        /// </summary>
        private bool isShowAutoTweenAlert = true;
        /// <summary>
        /// The AlertInfo of the current timed base popup. UpdateLeftBtnTime and UpdateRightBtnTime
        /// read captions and timers from it every frame, so it must stay set while either of them
        /// is hooked.
        /// </summary>
        private AlertInfo _alertInfo;
        /// <summary>
        /// Time.realtimeSinceStartup when the right button's countdown began. UpdateRightBtnTime
        /// measures elapsed time from it.
        /// </summary>
        private float _preRbtnTime;
        /// <summary>
        /// Time.realtimeSinceStartup when the left button's countdown began. UpdateLeftBtnTime
        /// measures elapsed time from it.
        /// </summary>
        private float _preLbtnTime;
        /// <summary>
        /// The middle alert's right button caption. Func_RefreshAlertContent resolves it on first
        /// use and keeps it from then on.
        /// </summary>
        private UILabel rightBtnLabel;
        private int fen;
        private int second;
        /// <summary>
        /// True once WaitForSecond has started sliding the current tip back, so the slide-out
        /// starts only once per message. ShowAutoTweenAlert resets it.
        /// </summary>
        private bool isback;

        public delegate void ToVote(GameObject go);
        public delegate void BtnMore(GameObject go);
        public delegate void OnSubmitBtnInVoteAlert(List<GameObject> list, GameObject go, string id);

        public event ToVote toVoteVar;
        public event BtnMore btnMoreVar;
        /// <summary>
        /// Raised by OnClickToCz from either recharge button of the login-room-fail popup, without
        /// a null check.
        /// </summary>
        public event BtnCzForSelt btnCzForSelt;
        public event OnSubmitBtnInVoteAlert onSubmitBtnInVoteAlert;
        /// <summary>
        /// Raised by OnClickGetJiujiJin from the protection panel's get button, without a null
        /// check.
        /// </summary>
        public event GetJiujijin getJIujijin;

        public GAAlertView(UIAsset asset) : base(asset)
        {
        }

        /// <summary>
        /// Makes the root view active again without changing any child popup. It does nothing when
        /// _view is null.
        /// </summary>
        public void Func_ShowUI()
        {
            if (_view != null)
            {
                _view.SetActive(true);
            }
        }

        #region 组件初始化


        /// <summary>
        /// Finds every widget by a fixed child path. If a path is renamed in the prefab, Find
        /// returns null and the next .gameObject or GetComponent call throws, so hierarchy edits
        /// must be mirrored here. The type0, xieyi, type2, base, TweenBox and Special item roots
        /// are hidden here. The other subtrees keep their prefab state until their own Show or Hide
        /// method runs.
        /// </summary>
        protected override void Func_InitView()
        {
            // The base call must come first, because _view is read on the very next line.
            base.Func_InitView();
            this._panelVar = base._view.transform;
            this._type0Var = this._panelVar.Find("type0");
            this._type0Var.gameObject.SetActive(false);
            // The type1 field holds the child named xieyi. Func_ShowLicenseAlert fills it.
            this._type1Var = this._panelVar.Find("xieyi");
            this._type1Var.gameObject.SetActive(false);
            this._type2Var = this._panelVar.Find("type2");
            this._type2Var.gameObject.SetActive(false);
            this._alertBase = this._panelVar.Find("base");
            this._alertBase.gameObject.SetActive(false);
            #region 初始化组件
            //type0
            this._btnCenterT0Var = this._panelVar.Find("type0/btn_center").gameObject;
            this._btnLeftT0Var = this._panelVar.Find("type0/btn_left").gameObject;
            this._btnRightT0Var = this._panelVar.Find("type0/btn_right").gameObject;
            // The type0 buttons get their tween callbacks once, here. Func_ShowBaseMsg only swaps
            // the stored actions these handlers invoke. type2 shares the same handlers and the
            // same stored actions.
            var btncenterty0 = ButtonEvent.Get(_btnCenterT0Var);
            btncenterty0.SetPlayTweenFinishCallBackWithObj(Func_CenterConfirm);
            var btnleftty0 = ButtonEvent.Get(_btnLeftT0Var);
            btnleftty0.SetPlayTweenFinishCallBackWithObj(Func_LeftConfirm);
            var btnrightty0 = ButtonEvent.Get(_btnRightT0Var);
			btnrightty0.SetPlayTweenFinishCallBackWithObj(Func_RightConfirm);
			// The left button is also registered with InputMng here. Func_ShowBaseMsg registers it
			// again whenever a left action is present.
			InputMng.instance.Add(_btnLeftT0Var, Func_LeftConfirm);

            this._exit_ty0Var = this._panelVar.Find("type0/btn_exit").gameObject;
            this._exit_ty0Var.gameObject.SetActive(false);
            EffectButtonEvent.Get(this._exit_ty0Var).SetTarget(this._exit_ty0Var); //去掉默认的缩放
            EffectButtonEvent.Get(this._exit_ty0Var).SetPlayTweenFinishCallBackWithObj(Func_Exit); //等按钮动作执行完毕之后调用
            _labelMsg_ty0Var = this._panelVar.Find("type0/Label_msg").GetComponent<UILabel>();
            _labletitle_ty0Var = this._panelVar.Find("type0/Label_title").GetComponent<UILabel>();
            // Button captions are UILabels on a child named Sprite, not on the button object
            // itself. Every caption lookup in this class follows that path.
            _btnoklable_ty0Var = _btnCenterT0Var.transform.Find("Sprite").GetComponent<UILabel>();
            btnleftlablety0Var = _btnLeftT0Var.transform.Find("Sprite").GetComponent<UILabel>();
            btnrightlablety0Var = _btnRightT0Var.transform.Find("Sprite").GetComponent<UILabel>();
           
            //type1
            this._btnLeftT1Var = this._panelVar.Find("xieyi/btn_left").gameObject;
            // The license popup has only left and right buttons. No center or close button is
            // looked up or bound for it.
            this._btnRightT1Var = this._panelVar.Find("xieyi/btn_right").gameObject;
            var btnleftty1 = ButtonEvent.Get(_btnLeftT1Var);
            btnleftty1.SetPlayTweenFinishCallBackWithObj(Func_LeftConfirm);
            var btnrightty1 = ButtonEvent.Get(_btnRightT1Var);
            btnrightty1.SetPlayTweenFinishCallBackWithObj(Func_RightConfirm);
            _labelMsg_ty1Var = this._panelVar.Find("xieyi/scrolleview/Label_msg").GetComponent<UILabel>();
            _labletitle_ty1Var = this._panelVar.Find("xieyi/Label_title").GetComponent<UILabel>();
            _btnleftlablety1Var = _btnLeftT1Var.transform.Find("Sprite").GetComponent<UILabel>();
            _btnrightlablety1Var = _btnRightT1Var.transform.Find("Sprite").GetComponent<UILabel>();
            //type2 
            this._alertMiddleVar = this._panelVar.Find("middlealert");
            this._btnCenterT2Var = this._panelVar.Find("type2/btn_center").gameObject;
            this._btnLeftT2Var = this._panelVar.Find("type2/btn_left").gameObject;
            this._btnRightT2Var = this._panelVar.Find("type2/btn_right").gameObject;
            var btncenterty2 = ButtonEvent.Get(_btnCenterT2Var);
            var btnleftty2 = ButtonEvent.Get(_btnLeftT2Var);
            var btnrightty2 = ButtonEvent.Get(_btnRightT2Var);
            btncenterty2.SetPlayTweenFinishCallBackWithObj(Func_CenterConfirm);
            btnleftty2.SetPlayTweenFinishCallBackWithObj(Func_LeftConfirm);
            btnrightty2.SetPlayTweenFinishCallBackWithObj(Func_RightConfirm);
            this._exit_ty2Var = this._panelVar.Find("type2/btn_exit").gameObject;
            this._exit_ty2Var.gameObject.SetActive(false);
            EffectButtonEvent.Get(this._exit_ty2Var).SetTarget(this._exit_ty2Var); //去掉默认的缩放
            EffectButtonEvent.Get(this._exit_ty2Var).SetPlayTweenFinishCallBackWithObj(Func_Exit); //等按钮动作执行完毕之后调用
            // This passes exitAlertVar by its current value. A handler assigned after init does
            // not reach this registration, but Func_ShowMessageWithTexture does not register this
            // button again.
            InputMng.instance.Add(_exit_ty2Var, exitAlertVar);
            // The type2 body object is a UITexture even though it is named Label_msg. The text of
            // a type2 popup is written to lableinfo instead.
            _pic_ty2Var = this._panelVar.Find("type2/Label_msg").GetComponent<UITexture>();
            _labletitle_ty2Var = this._panelVar.Find("type2/Label_title").GetComponent<UILabel>();
            _btnoklable_ty2Var = _btnCenterT2Var.transform.Find("Sprite").GetComponent<UILabel>();
            btnleftlablety2Var = _btnLeftT2Var.transform.Find("Sprite").GetComponent<UILabel>();
            btnrightlablety2Var = _btnRightT2Var.transform.Find("Sprite").GetComponent<UILabel>();

            // The mahjong settlement panel and its bottom-right button, timer label, mask, title
            // and room label live under MahjongSettlementUi/settlement.
            mahjongSettlementVar = _view.transform.Find("MahjongSettlementUi");
            btnVar = mahjongSettlementVar.transform.Find("settlement/rightbottom/Button").gameObject;
            lbSettlementTimeVar = mahjongSettlementVar.transform.Find("settlement/rightbottom/Label").GetComponent<UILabel>();
            settlementMaskVar = mahjongSettlementVar.transform.Find("settlement/mask").gameObject;
            uiBtnVar = ButtonEvent.Get(btnVar.gameObject);
            // The settlement button uses the parameterless tween callback, so BtnFinish takes no
            // GameObject argument.
            uiBtnVar.SetPlayTweenFinishCallBack(BtnFinish);
            titleObjVar = mahjongSettlementVar.transform.Find("settlement/Sprite_title").gameObject;
            lbroomInfoVar = mahjongSettlementVar.transform.Find("settlement/Label_roomInfo").GetComponent<UILabel>();



            Transform ts = mahjongSettlementVar.transform.Find("settlement");
            // Builds exactly four seat rows from the children named 0 to 3. ShowSettlementResult
            // indexes settlementUis with the row index it computes, so every index it can reach
            // must exist here.
            for (int i = 0; i < 4; i++)
            {
                var ui = new SettlementUi();
                ui.parentVar = ts.Find(i + "/SettlementInfo/detail").gameObject;
                ui.lbUserNameVar = ts.Find(i + "/SettlementInfo/detail/HeadPortrait/Label_name").GetComponent<UILabel>();
                ui.lbWinMoneyVar = ts.Find(i + "/SettlementInfo/detail/Label_win").GetComponent<UILabel>();
                ui.lbLoseMoneyVar = ts.Find(i + "/SettlementInfo/detail/Label_lose").GetComponent<UILabel>();
                ui.lbFenVar = ts.Find(i + "/SettlementInfo/detail/Label_fen").GetComponent<UILabel>();
                ui.headIconVar = ts.Find(i + "/SettlementInfo/detail/HeadPortrait/icon").GetComponent<UITexture>();
                ui.stateIconVar = ts.Find(i + "/SettlementInfo/detail/icon").GetComponent<UISprite>();
                ui.winBgVar = ts.Find(i + "/SettlementInfo/detail/Sprite_win").GetComponent<UISprite>();
                ui.normalBgVar = ts.Find(i + "/SettlementInfo/detail/Sprite_normal").GetComponent<UISprite>();
                // Rows start hidden. ShowSettlementResult turns on only the rows it fills.
                ui.parentVar.SetActive(false);
                settlementUis.Add(i, ui);
            }

            #region 报名界面UI
            // Match sign-up result panel. Its center button closes it through
            // CloseMatchSettlementResult.
            mahjongMatchSettlementVar = _view.transform.Find("MahjongMatchSettlementUi");
            btnBaomingCenterVar = mahjongMatchSettlementVar.Find("Button_center").gameObject;
            settlementMatchMaskVar = mahjongMatchSettlementVar.Find("mask").gameObject;
            ButtonEvent.Get(btnBaomingCenterVar).SetPlayTweenFinishCallBack(CloseMatchSettlementResult);
            tipEncourageVar = mahjongMatchSettlementVar.Find("content/tip_Encourage").gameObject;
            rewardVar = mahjongMatchSettlementVar.Find("content/Reward").gameObject;
            awardCupVar = mahjongMatchSettlementVar.Find("content/Sprite_cup").gameObject;
            awardCup1Var = mahjongMatchSettlementVar.Find("content/Sprite_cup1").gameObject;
            mingciVar = mahjongMatchSettlementVar.Find("content/Ranking/count").GetComponent<UISprite>();
            mingciInfoVar = mahjongMatchSettlementVar.Find("content/tip_Ranking").GetComponent<UILabel>();
            // The ranking tip is forced to white once here. ShowMatchSettlementResult changes only
            // its text.
            mingciInfoVar.color = Color.white;
            awardMoneyVar = mahjongMatchSettlementVar.Find("content/Reward/money").GetComponent<UILabel>();
            #endregion



            //base
            this._btnCenterBaseVar = this._panelVar.Find("base/btn_center").gameObject;
            // The base popup buttons are only looked up here. Func_ShowMsg and ShowMsgWithTime
            // bind their tween callbacks on every show, because the two use different handler
            // sets.
            this._btnLeftBaseVar = this._panelVar.Find("base/btn_left").gameObject;
            this._btnRightBaseVar = this._panelVar.Find("base/btn_right").gameObject;
            this._exit_BaseVar = this._panelVar.Find("base/btn_exit").gameObject;
            this._exit_BaseVar.gameObject.SetActive(false);
            EffectButtonEvent.Get(this._exit_BaseVar).SetTarget(this._exit_BaseVar); //去掉默认的缩放
            EffectButtonEvent.Get(this._exit_BaseVar).SetPlayTweenFinishCallBackWithObj(Func_Exit); //等按钮动作执行完毕之后调用
            InputMng.instance.Add(_exit_BaseVar, exitAlertVar);
            _labelMsg_BaseVar = this._panelVar.Find("base/Label_msg").GetComponent<UILabel>();
            _labletitle_BaseVar = this._panelVar.Find("base/Label_title").GetComponent<UILabel>();
            _btnoklable_BaseVar = _btnCenterBaseVar.transform.Find("Sprite").GetComponent<UILabel>();
            btnleftlableBaseVar = _btnLeftBaseVar.transform.Find("Sprite").GetComponent<UILabel>();
            btnrightlableBaseVar = _btnRightBaseVar.transform.Find("Sprite").GetComponent<UILabel>();

            #region TYPE3
            this._loginRoomFailAlertVar = this._panelVar.Find("LoginRoomFail");
            this._loginRoomFailAlertDown = this._panelVar.Find("LoginRoomFail/down").gameObject;
            // _btnToCz is the recharge button inside the non-iOS down strip.
            // ShowLoginRoomFailAlert binds it on every show, together with the iOS strip's button.
            this._btnToCz = this._panelVar.Find("LoginRoomFail/down/btn_right").gameObject;

            this._btnCloseLoginRoomFailAlert = this._panelVar.Find("LoginRoomFail/btn_exit").gameObject;
            #endregion

            #region typemove
            // The tip box starts hidden. ShowAutoTweenAlert and ShowManualTweenAlert activate it.
            this._mTweenalertVar = _view.transform.Find("TweenBox");
            this._moveAlertVar = this._mTweenalertVar.Find("anchor/tween");
            this._mTweenalertVar.gameObject.SetActive(false);
            #endregion

            #region Effect
            // The chest effect's particle material and its pangxie reward texture both take the
            // common_01 texture at init. The effect root stays in its prefab state until
            // PlayGetCrabEffect runs.
            _luckyBoxeffectParent = _view.transform.Find("CrabEffect").gameObject;
            _luckyBoxeffectParent.transform.Find("chest/chest_ui_1/Reward_partical/PX").GetComponent<ParticleSystem>().
                                     GetComponent<Renderer>().material.mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");
            _luckyBoxeffectParent.transform.Find("chest/chest_ui_1/Reward/pangxie").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");
            #endregion

            //特产物品
            this._SpecialItemAlertVar = base._view.transform.Find("Special item");
            // Hidden until a special item image loads.
            this._SpecialItemAlertVar.gameObject.SetActive(false);
            this._btnSpecialItemKnowVar= this._SpecialItemAlertVar.Find("btn_center").gameObject;
            var conSpecialItemKnow = ButtonEvent.Get(this._btnSpecialItemKnowVar);
            conSpecialItemKnow.SetPlayTweenFinishCallBackWithObj(Func_CancerpecialItemAlert);
            // Removing before adding leaves a single subscription even if init runs again. A click
            // on the background goes to Func_CancerpecialItemAlert, whose Func_ExitUi hides the
            // background's parent, which is the Special item root, just as for the center button.
            UIEventListener.Get(this._SpecialItemAlertVar.transform.Find("background").gameObject).onClick -= this.Func_CancerpecialItemAlert;
            UIEventListener.Get(this._SpecialItemAlertVar.transform.Find("background").gameObject).onClick += this.Func_CancerpecialItemAlert;
            #endregion
            //充值优惠活动
            this._rechargeFavourable = base._view.transform.Find("RechargeFavourable");
            // Recharge-offer popup. The recharge and refresh buttons are bound once here, and
            // ShowRechargeFavourable decides which of them are visible.
            this._btnRecharge = this._rechargeFavourable.Find("btn_recharge").gameObject;
            ButtonEvent.Get(this._btnRecharge).SetPlayTweenFinishCallBackWithObj(Recharge);
            this._btnRefreshVar = this._rechargeFavourable.Find("btn_refresh").gameObject;
            ButtonEvent.Get(this._btnRefreshVar).SetPlayTweenFinishCallBackWithObj(LoadFavourablePicRetry);
            this._btnRechargeFavourablePictureVar = this._rechargeFavourable.Find("boxcollider").gameObject;
            // onClick is assigned rather than added, which replaces any earlier handler on the
            // backdrop collider.
            UIEventListener.Get(this._btnRechargeFavourablePictureVar).onClick = this.CloseRechargeFavourable;

            //——————————————————新手礼包————————————————————
            var boxParent = _view.transform.Find("NovicePacks/LuckBox/panel-top/box");
            // The novice-pack box and award images, and the old-user background below, are set
            // from fixed atlas textures once at init.
            boxParent.GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_06");
            var awardParent = _view.transform.Find("NovicePacks/Award/panel-top/carb");
            awardParent.GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_06");
            //——————————————————老玩家回流————————————————————
            var oldBg = _view.transform.Find("OldUserBack/bg_carb");
            oldBg.GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_08");

        }
        #endregion
        #region 关闭弹窗

        /// <summary>
        /// Shared close path for button presses. It chooses the mask key from the name of the
        /// pressed object's parent, hides that parent, and restarts InputMng under AlertMediator.
        /// The keys must match those taken by the Show methods: type0 matches Func_ShowBaseMsg,
        /// middlealert matches Func_ShowMsgMiddle, and base matches Func_ShowMsg and
        /// ShowMsgWithTime. Any other parent, such as xieyi, type2 or Special item, releases plain
        /// AlertMediator. The pressed object must be a direct child of its popup root, or a
        /// different node is hidden.
        /// </summary>
        private void Func_ExitUi(GameObject go)
        {
            if (go.transform.parent.name == "type0")
            {
                GAUIMask.InstanceVar.Func_UnLock("AlertMediatorSHOW_MESSAGE");
            }
            else if (go.transform.parent.name == "middlealert")
            {
                GAUIMask.InstanceVar.Func_UnLock("AlertMediatorSHOW_MESSAGE_MIDDLE");
            }
            else if (go.transform.parent.name == "base")
            {
                GAUIMask.InstanceVar.Func_UnLock("AlertMediatorSHOW_MESSAGE_PUBLIC");
            }
            else
            {
                GAUIMask.InstanceVar.Func_UnLock("AlertMediator");	
            }
           
            // The popup is hidden after the unlock. Each caller runs its stored action only after
            // this returns, so an action that opens a new popup finds this one already closed.
            go.transform.parent.gameObject.SetActive(false);
            InputMng.instance.Start("AlertMediator");
        }


        #region //type0
        /// <summary>
        /// Center button of type0 and type2. The popup closes first, then cancerClickVar runs if
        /// set. When Func_ShowBaseMsg had no events at all it stored a null action here, so the
        /// press only closes.
        /// </summary>
        private void Func_CenterConfirm(GameObject go)
        {
            this.Func_ExitUi(go);
            if (this.cancerClickVar != null)
            {
                this.cancerClickVar();
            }
        }

        /// <summary>
        /// Left button of type0, xieyi and type2. They share leftClickVar, so it runs whatever the
        /// most recent of those Show calls stored.
        /// </summary>
        private void Func_LeftConfirm(GameObject go)
        {
            this.Func_ExitUi(go);
            if (this.leftClickVar != null)
            {
                this.leftClickVar();
            }
        }

        /// <summary>
        /// Right button of type0, xieyi and type2, using the shared rightClickVar.
        /// </summary>
        private void Func_RightConfirm(GameObject go)
        {
            this.Func_ExitUi(go);
            if (this.rightClickVar != null)
            {
                this.rightClickVar();
            }
        }
        #endregion

        #region //低压
        /// <summary>
        /// Center button of the base popup as set up by Func_ShowMsg. It closes under the base key
        /// and runs cancerLowClickVar.
        /// </summary>
        private void Func_CenterLowMaskConfirm(GameObject go)
        {
            this.Func_ExitUi(go);
            if (this.cancerLowClickVar != null)
            {
                this.cancerLowClickVar();
            }
        }

        /// <summary>
        /// Left button of the base popup as set up by Func_ShowMsg. The method is also registered
        /// with InputMng there when a left action exists.
        /// </summary>
        private void Func_LeftLowMaskConfirm(GameObject go)
        {
            this.Func_ExitUi(go);
            if (this.leftLowClickVar != null)
            {
                this.leftLowClickVar();
            }
        }

        /// <summary>
        /// Right button of the base popup as set up by Func_ShowMsg.
        /// </summary>
        private void Func_RightLowMaskConfirm(GameObject go)
        {
            this.Func_ExitUi(go);
            if (this.rightLowClickVar != null)
            {
                this.rightLowClickVar();
            }
        }



        #region //有倒计时的弹窗
        private void Func_CenterTimeConfirm(GameObject go)
        {
            this.Func_ExitUi(go);
            if (this.cancerTimeClickVar != null)
            {
                this.cancerTimeClickVar();
            }
        }

        /// <summary>
        /// Left button of the timed base popup, bound by ShowMsgWithTime. It closes the popup and
        /// runs leftTimeClickVar. It does not unhook the countdown updaters; only their own expiry,
        /// Func_ShowMsg, or ReMoveTimeAlertScript does that.
        /// </summary>
        private void Func_LeftTimeConfirm(GameObject go)
        {
            this.Func_ExitUi(go);
            if (this.leftTimeClickVar != null)
            {
                this.leftTimeClickVar();
            }
        }

        /// <summary>
        /// Right button of the timed base popup, mirroring Func_LeftTimeConfirm with
        /// rightTimeClickVar.
        /// </summary>
        private void Func_RightTimeConfirm(GameObject go)
        {
            this.Func_ExitUi(go);
            if (this.rightTimeClickVar != null)
            {
                this.rightTimeClickVar();
            }
        }
        #endregion
        #endregion

        #region //middle alert
        /// <summary>
        /// Center button of the middle alert, bound on every Func_ShowMsgMiddle call.
        /// </summary>
        private void Func_CenterConfirmMiddleAlert(GameObject go)
        {
            this.Func_ExitUi(go);
            if (this.cancerClickMiddleVar != null)
            {
                this.cancerClickMiddleVar();
            }
        }

        /// <summary>
        /// Left button of the middle alert. Func_ShowMsgMiddle also registers it with InputMng.
        /// </summary>
        private void Func_LeftConfirmMiddleAlert(GameObject go)
        {
            this.Func_ExitUi(go);
            if (this.leftClickMiddleVar != null)
            {
                this.leftClickMiddleVar();
            }
        }

        /// <summary>
        /// Right button of the middle alert. The refresh poller is unhooked first so the caption
        /// stops changing. Func_RefreshAlertContent also reaches this method when its supplier
        /// returns empty, after clearing rightClickMiddleVar, so in that case the alert closes and
        /// no right action runs.
        /// </summary>
        private void Func_RightConfirmMiddleAlert(GameObject go)
        {
            Main.updateEvent -= Func_RefreshAlertContent;
            this.Func_ExitUi(go);
            if (this.rightClickMiddleVar != null)
            {
                this.rightClickMiddleVar();
            }
        }
        #endregion
 
        /// <summary>
        /// Handles both the special item's center button and its background. A null argument skips
        /// hiding but still runs the stored action. LoadPicFinish passes null on a friend-table
        /// view, where the popup was never shown.
        /// </summary>
        private void Func_CancerpecialItemAlert(GameObject go)
        {
            if (go != null)
            {
                this.Func_ExitUi(go);
            }
            if (this.cancerspecialItemClick != null)
            {
                this.cancerspecialItemClick();
            }
        }

        /// <summary>
        /// Close-button path for every popup with a close button. It hides the popup through
        /// Func_ExitUi and then raises exitAlertVar with the button. None of the stored per-popup
        /// actions run on this path.
        /// </summary>
        private void Func_Exit(GameObject go)
        {
            if (go != null)
            {
                this.Func_ExitUi(go);
                this.exitAlertVar(go);
            }
        }
        #endregion

        #region 显示弹窗

        #region middle 显示弹窗
        /// <summary>
        /// Shows the middle alert. It swaps the plain AlertMediator lock for
        /// AlertMediatorSHOW_MESSAGE_MIDDLE (passing 79), fills the text, rebinds all three
        /// buttons, and starts or stops live caption refreshing according to msg.GetRefreshMsg. A
        /// center event shows only the center button. Any left or right event hides the center
        /// button and shows the sides that have events. With no events at all, a bare center button
        /// is shown whose action is null.
        /// </summary>
        public void Func_ShowMsgMiddle(AlertInfo msg)
        {

            GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
            GAUIMask.InstanceVar.Func_Lock("AlertMediatorSHOW_MESSAGE_MIDDLE",79);

            _view.SetActive(true);
            _alertMiddleVar.gameObject.SetActive(true);

            #region  替换成新的
            // The message and title labels are looked up on every call, because this popup caches
            // only its root.
            _alertMiddleVar.Find("Label_msg").GetComponent<UILabel>().text = msg.Message;

            
            var exit = _alertMiddleVar.Find("btn_exit").gameObject;


            var centerobj = _alertMiddleVar.Find("btn_center");
            var leftobj = _alertMiddleVar.Find("btn_left");
            var rightobj = _alertMiddleVar.Find("btn_right");

            var centerbtn = ButtonEvent.Get(centerobj.gameObject);
            centerbtn.SetPlayTweenFinishCallBackWithObj(Func_CenterConfirmMiddleAlert);
            var leftbtn = ButtonEvent.Get(leftobj.gameObject);
            leftbtn.SetPlayTweenFinishCallBackWithObj(Func_LeftConfirmMiddleAlert);
            var rightbtn = ButtonEvent.Get(rightobj.gameObject);
			rightbtn.SetPlayTweenFinishCallBackWithObj(Func_RightConfirmMiddleAlert);
			 // The left button is registered with InputMng here on every call, and again further
			 // down when a left event is present.
			 InputMng.instance.Add(leftobj.gameObject, Func_LeftConfirmMiddleAlert);
            // With a supplier, Func_RefreshAlertContent replaces the right caption every frame,
            // overriding the caption set below. Without one, a poller still hooked from an earlier
            // middle alert is removed.
            if (msg.GetRefreshMsg != null)
            {
                getRefreshText = msg.GetRefreshMsg;
                Main.updateEvent += Func_RefreshAlertContent;
            }
            else
            {
                Main.updateEvent -= Func_RefreshAlertContent;
                getRefreshText = null;
            }
            // Only an exactly empty caption falls back to text 260005. Any other value, including
            // whitespace, is shown as given. The left caption falls back to a fixed literal
            // instead.
            if (msg.Btnokname == string.Empty)
            {
                centerobj.Find("Sprite").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("260005");
            }
            else
            {
                centerobj.Find("Sprite").GetComponent<UILabel>().text = msg.Btnokname;
            }
            if (msg.Btnnameleft == string.Empty)
            {
                leftobj.Find("Sprite").GetComponent<UILabel>().text = "放弃";
            }
            else
            {
                leftobj.Find("Sprite").GetComponent<UILabel>().text = msg.Btnnameleft;
            }
            if (msg.Btnnamelright == string.Empty)
            {
                rightobj.Find("Sprite").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("260005");
            }
            else
            {
                rightobj.Find("Sprite").GetComponent<UILabel>().text = msg.Btnnamelright;
            }
            _alertMiddleVar.Find("Label_title").GetComponent<UILabel>().text = msg.Title;
            
            // The close button is rebound on every show. Its InputMng registration passes
            // exitAlertVar's value at this moment.
            if (msg.IsShowExitRt)
            {
                exit.SetActive(true);
                EffectButtonEvent.Get(exit).SetTarget(exit); //去掉默认的缩放
                EffectButtonEvent.Get(exit).SetPlayTweenFinishCallBackWithObj(this.Func_Exit); //等按钮动作执行完毕之后调用
                InputMng.instance.Add(exit, exitAlertVar);
            }
            else
            {
                exit.gameObject.SetActive(false);
            }
            // With a center action and no close button, InputMng is stopped under AlertMediator.
            // Func_ExitUi starts it again when the popup closes.
            if (msg.CenterEvent != null)
            {
                centerobj.gameObject.SetActive(true);
                Func_setBtnCoror(centerobj.gameObject, msg.Btncolorcenter);

                this.cancerClickMiddleVar = null;
                this.cancerClickMiddleVar += msg.CenterEvent;
                if (!msg.IsShowExitRt)
                {
                    InputMng.instance.Stop("AlertMediator");
                }
            }
            else
            {
                centerobj.gameObject.SetActive(false);
            }

            // A left or right event forces the center button off, even if CenterEvent was also
            // set. For example, Center+Right shows only the right button, and the center action is
            // stored but cannot be pressed.
            if (msg.LeftEvent != null)
            {
                centerobj.gameObject.SetActive(false);
                leftobj.gameObject.SetActive(true);
                Func_setBtnCoror(leftobj.gameObject, msg.Btncolorleft);

                this.leftClickMiddleVar = null;
                this.leftClickMiddleVar += msg.LeftEvent;
                InputMng.instance.Add(leftobj.gameObject, Func_LeftConfirmMiddleAlert);
            }
            else
            {
                leftobj.gameObject.SetActive(false);
            }
            if (msg.RightEvent != null)
            {
                centerobj.gameObject.SetActive(false);
                rightobj.gameObject.SetActive(true);
                Func_setBtnCoror(rightobj.gameObject, msg.Btncolorright);

                this.rightClickMiddleVar = null;
                this.rightClickMiddleVar += msg.RightEvent;
            }
            else
            {
                rightobj.gameObject.SetActive(false);
            }
            // No events at all: the center button is shown with a null action, because CenterEvent
            // is null here, so pressing it only closes the popup.
            if (msg.CenterEvent == null && msg.LeftEvent == null && msg.RightEvent == null)
            {
                centerobj.gameObject.SetActive(true);
                this.cancerClickMiddleVar = null;
                this.cancerClickMiddleVar += msg.CenterEvent;
                if (!msg.IsShowExitRt)
                {
                    InputMng.instance.Stop("AlertMediator");
                }
            }
            

            #endregion
        }
        #endregion

        #region base 显示弹窗
        /// <summary>
        /// Shows the base popup with the Low handler set under AlertMediatorSHOW_MESSAGE_PUBLIC
        /// (passing 59). Button rules match the middle alert: a center event shows only center,
        /// left or right events hide center, and no events shows a bare center button that only
        /// closes.
        /// </summary>
        public void Func_ShowMsg(AlertInfo msg)
        {
            GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
            GAUIMask.InstanceVar.Func_Lock("AlertMediatorSHOW_MESSAGE_PUBLIC",59);

            // Both countdown updaters are unhooked first. The base popup shares its captions with
            // ShowMsgWithTime, and a countdown still running would keep rewriting the side
            // captions and, on expiry, hide this popup through ExitAlertPublic.
            Main.updateEvent -= UpdateLeftBtnTime;
            Main.updateEvent -= UpdateRightBtnTime;

            _view.SetActive(true);
            this._alertBase.gameObject.SetActive(true);                

            //按钮事件
            var centerBtn = ButtonEvent.Get(_btnCenterBaseVar);
            var leftBtn = ButtonEvent.Get(_btnLeftBaseVar);
            var rightBtn = ButtonEvent.Get(_btnRightBaseVar);
            // Rebinding on every call is needed because ShowMsgWithTime binds the same three
            // buttons to the Time handlers.
            centerBtn.SetPlayTweenFinishCallBackWithObj(this.Func_CenterLowMaskConfirm);
            leftBtn.SetPlayTweenFinishCallBackWithObj(this.Func_LeftLowMaskConfirm);
            rightBtn.SetPlayTweenFinishCallBackWithObj(this.Func_RightLowMaskConfirm);

            string msgvar = msg.Message;

            //主内容
            this._labelMsg_BaseVar.text = msgvar;
            // 标题
            this._labletitle_BaseVar.text = msg.Title;

            if (msg.Btnokname == string.Empty)
            {
                _btnoklable_BaseVar.text = GATextManager.Instance.GetByID("260005");
            }
            else
            {
                _btnoklable_BaseVar.text = msg.Btnokname;
            }
            if (msg.Btnnameleft == string.Empty)
            {
                btnleftlableBaseVar.text = "放弃";
            }
            else
            {
                btnleftlableBaseVar.text = msg.Btnnameleft;
            }
            if (msg.Btnnamelright == string.Empty)
            {
                btnrightlableBaseVar.text = GATextManager.Instance.GetByID("260005");
            }
            else
            {
                btnrightlableBaseVar.text = msg.Btnnamelright;
            }

            if (msg.IsShowExitRt)
            {
                this._exit_BaseVar.gameObject.SetActive(true);
                EffectButtonEvent.Get(this._exit_BaseVar).SetTarget(this._exit_BaseVar); //去掉默认的缩放
                EffectButtonEvent.Get(this._exit_BaseVar).SetPlayTweenFinishCallBackWithObj(this.Func_Exit); //等按钮动作执行完毕之后调用
                InputMng.instance.Add(_exit_BaseVar, exitAlertVar);
            }
            else
            {
                this._exit_BaseVar.gameObject.SetActive(false);
            }
            if (msg.CenterEvent != null)
            {
                _btnCenterBaseVar.gameObject.SetActive(true);
                Func_setBtnCoror(_btnCenterBaseVar, msg.Btncolorcenter);

                this.cancerLowClickVar = null;
                this.cancerLowClickVar += msg.CenterEvent;
                if (!msg.IsShowExitRt)
                {
                    InputMng.instance.Stop("AlertMediator");
                }
            }
            else
            {
                _btnCenterBaseVar.gameObject.SetActive(false);
            }

            if (msg.LeftEvent != null)
            {
                _btnCenterBaseVar.gameObject.SetActive(false);
                _btnLeftBaseVar.gameObject.SetActive(true);
                // DestroyImmediate removes any CountLabel from the left caption object within this
                // call, so GetComponent no longer finds it afterwards.
                if (_btnLeftBaseVar.transform.Find("Sprite").GetComponent<CountLabel>() != null)
                {
                    UnityEngine.Object.DestroyImmediate(_btnLeftBaseVar.transform.Find("Sprite").GetComponent<CountLabel>());
                }
                Func_setBtnCoror(_btnLeftBaseVar, msg.Btncolorleft);
                this.leftLowClickVar = null;
                this.leftLowClickVar += msg.LeftEvent;
                InputMng.instance.Add(_btnLeftBaseVar, Func_LeftLowMaskConfirm);
            }
            else
            {
                _btnLeftBaseVar.gameObject.SetActive(false);
            }
            if (msg.RightEvent != null)
            {
                _btnCenterBaseVar.gameObject.SetActive(false);
                _btnRightBaseVar.gameObject.SetActive(true);
                Func_setBtnCoror(_btnRightBaseVar, msg.Btncolorright);

                this.rightLowClickVar = null;
                this.rightLowClickVar += msg.RightEvent;
            }
            else
            {
                _btnRightBaseVar.gameObject.SetActive(false);
            }
            // Same no-event fallback as the middle alert: a visible center button with a null
            // action, plus an InputMng stop when there is no close button.
            if (msg.CenterEvent == null && msg.LeftEvent == null && msg.RightEvent == null)
            {
                _btnCenterBaseVar.gameObject.SetActive(true);
                this.cancerLowClickVar = null;
                this.cancerLowClickVar += msg.CenterEvent;
                if (!msg.IsShowExitRt)
                {
                    InputMng.instance.Stop("AlertMediator");
                }
            }
        }

        /// <summary>
        /// Timed variant of the base popup. Both side buttons are shown, with captions, colours and
        /// actions taken from msg.Leftbtn and msg.Rightbtn, and either side may carry a countdown.
        /// msg is kept in _alertInfo for the updaters. Start times use realtimeSinceStartup, so the
        /// countdowns do not depend on Time.timeScale.
        /// </summary>
        public void ShowMsgWithTime(AlertInfo msg) //没有退出键的倒计时弹窗
        {
            GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
            GAUIMask.InstanceVar.Func_Lock("AlertMediatorSHOW_MESSAGE_PUBLIC",59);

            _view.SetActive(true);

            this._alertInfo = msg;
            string msgvar = msg.Message;

            //主内容
            this._labelMsg_BaseVar.text = msgvar;
            // 标题
            this._labletitle_BaseVar.text = msg.Title;
            //按钮事件
            var leftBtn = ButtonEvent.Get(_btnLeftBaseVar);
            var rightBtn = ButtonEvent.Get(_btnRightBaseVar);
            leftBtn.SetPlayTweenFinishCallBackWithObj(this.Func_LeftTimeConfirm);
            rightBtn.SetPlayTweenFinishCallBackWithObj(this.Func_RightTimeConfirm);

            _btnCenterBaseVar.gameObject.SetActive(false);

            btnleftlableBaseVar.text = msg.Leftbtn.btnLable;
            btnrightlableBaseVar.text = msg.Rightbtn.btnLable;

            if (msg.IsShowExitRt)
            {
                this._exit_BaseVar.gameObject.SetActive(true);
                EffectButtonEvent.Get(this._exit_BaseVar).SetTarget(this._exit_BaseVar); //去掉默认的缩放
                EffectButtonEvent.Get(this._exit_BaseVar).SetPlayTweenFinishCallBackWithObj(this.Func_Exit); //等按钮动作执行完毕之后调用
                InputMng.instance.Add(_exit_BaseVar, exitAlertVar);
            }
            else
            {
                this._exit_BaseVar.gameObject.SetActive(false);
            }


            _btnCenterBaseVar.gameObject.SetActive(false);
            
            // A side with no btnCall keeps its default bg colour, gets no InputMng registration
            // and has its stored Time action left unchanged. Its countdown is also not started,
            // even when alerttime is set.
            if (msg.Leftbtn.btnCall != null)
            {
                Func_setBtnCoror(_btnLeftBaseVar, (int)msg.Leftbtn.color);
                this.leftTimeClickVar = null;
                this.leftTimeClickVar = msg.Leftbtn.btnCall;
                InputMng.instance.Add(_btnLeftBaseVar, Func_LeftTimeConfirm);

                // Remove-then-add keeps exactly one subscription when the popup is shown again
                // before an earlier countdown ended. The start time is also reset, so the count
                // begins again.
                if(msg.Leftbtn.alerttime != null )
                {
                    this._preLbtnTime = Time.realtimeSinceStartup;
                    Main.updateEvent -= UpdateLeftBtnTime;
                    Main.updateEvent += UpdateLeftBtnTime;
                }

            }
            if (msg.Rightbtn.btnCall != null)
            {
                Func_setBtnCoror(_btnRightBaseVar, (int)msg.Rightbtn.color);
                this.rightTimeClickVar = null;
                this.rightTimeClickVar = msg.Rightbtn.btnCall;
                InputMng.instance.Add(_btnRightBaseVar, Func_RightTimeConfirm); 

                if (msg.Rightbtn.alerttime != null)
                {
                    this._preRbtnTime = Time.realtimeSinceStartup;
                    Main.updateEvent -= UpdateRightBtnTime;
                    Main.updateEvent += UpdateRightBtnTime;
                }
            }

            // Both side buttons are made visible whether or not their btnCall is set. The root is
            // activated last, after every label and binding is in place.
            _btnRightBaseVar.gameObject.SetActive(true);
            _btnLeftBaseVar.gameObject.SetActive(true);

            this._alertBase.gameObject.SetActive(true);

        }

        /// <summary>
        /// Per-frame right-button countdown. Elapsed time is truncated to whole seconds. With
        /// iTimeLen 5 the caption shows 5 during the first second, then 4 and so on down to 0, and
        /// the finish runs once 6 seconds have passed (remaining -1). On finish it calls
        /// timeFinishCalll if set, hides the base popup without running the stored button action,
        /// and unhooks itself. Otherwise the caption is btnLable + preString + remaining +
        /// endString.
        /// </summary>
        private void UpdateRightBtnTime()
        {
            int _passdut = (int)(Time.realtimeSinceStartup - this._preRbtnTime);
            int curdut = this._alertInfo.Rightbtn.alerttime.iTimeLen - _passdut;
            if (curdut < 0)
            {
                if (this._alertInfo.Rightbtn.alerttime.timeFinishCalll != null)
                {
                    this._alertInfo.Rightbtn.alerttime.timeFinishCalll();
                }
                this.ExitAlertPublic();
                Main.updateEvent -= UpdateRightBtnTime;

            }
            else
            {
                btnrightlableBaseVar.text = _alertInfo.Rightbtn.btnLable + _alertInfo.Rightbtn.alerttime.preString + curdut + _alertInfo.Rightbtn.alerttime.endString;
            }
        }

        /// <summary>
        /// Left-button twin of UpdateRightBtnTime, with the same truncation and a finish after
        /// iTimeLen + 1 seconds. Its expiry calls ExitAlertPublic too, which hides the whole base
        /// popup, right button included.
        /// </summary>
        private void UpdateLeftBtnTime()
        {
            int _passdut = (int)(Time.realtimeSinceStartup - this._preLbtnTime);
            int curdut = this._alertInfo.Leftbtn.alerttime.iTimeLen - _passdut;
            if (curdut < 0)
            {
                if (this._alertInfo.Leftbtn.alerttime.timeFinishCalll != null)
                {
                    this._alertInfo.Leftbtn.alerttime.timeFinishCalll();
                }
                this.ExitAlertPublic();
                Main.updateEvent -= UpdateLeftBtnTime;

            }
            else
            {
                btnleftlableBaseVar.text = _alertInfo.Leftbtn.btnLable + _alertInfo.Leftbtn.alerttime.preString + curdut + _alertInfo.Leftbtn.alerttime.endString;
            }
        }

        /// <summary>
        /// Force-closes a timed base popup and unhooks both countdowns. No finish or button
        /// callback runs. Nothing happens if the view was never created.
        /// </summary>
        public void ReMoveTimeAlertScript()
        {
            if (this._view != null)
            {
                this.ExitAlertPublic();
                Main.updateEvent -= UpdateLeftBtnTime;
                Main.updateEvent -= UpdateRightBtnTime;
            }

        }
        #endregion


        /// <summary>
        /// Shows the type0 popup under AlertMediatorSHOW_MESSAGE (passing 199). It follows the same
        /// button rules as the base popup but stores into cancerClickVar, leftClickVar and
        /// rightClickVar, which type2 and xieyi also use.
        /// </summary>
        public void Func_ShowBaseMsg(AlertInfo msg)
        {

            GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
            GAUIMask.InstanceVar.Func_Lock("AlertMediatorSHOW_MESSAGE",199);
          
            _view.SetActive(true);
            this._type0Var.gameObject.SetActive(true);

            //内容
            string msgvar = msg.Message;

            //主内容
            this._labelMsg_ty0Var.text = msgvar;

            // Caption fallbacks follow the same rule as the other popups: exactly empty becomes
            // text 260005 for center and right, and a fixed literal for left.
            if (msg.Btnokname == string.Empty)
            {
                this._btnoklable_ty0Var.text = GATextManager.Instance.GetByID("260005");
            }
            else
            {
                this._btnoklable_ty0Var.text = msg.Btnokname;
            }
            if (msg.Btnnameleft == string.Empty)
            {
                btnleftlablety0Var.text = "放弃";
            }
            else
            {
                btnleftlablety0Var.text = msg.Btnnameleft;
            }
            if (msg.Btnnamelright == string.Empty)
            {
                btnrightlablety0Var.text = GATextManager.Instance.GetByID("260005");
            }
            else
            {
                btnrightlablety0Var.text = msg.Btnnamelright;
            }
            // 标题
            this._labletitle_ty0Var.text = msg.Title;

            if (msg.IsShowExitRt)
            {
                this._exit_ty0Var.gameObject.SetActive(true);
                EffectButtonEvent.Get(this._exit_ty0Var).SetTarget(this._exit_ty0Var); //去掉默认的缩放
                EffectButtonEvent.Get(this._exit_ty0Var).SetPlayTweenFinishCallBackWithObj(this.Func_Exit); //等按钮动作执行完毕之后调用
                InputMng.instance.Add(_exit_ty0Var, exitAlertVar);
            }
            else
            {
                this._exit_ty0Var.gameObject.SetActive(false);
            }

            // With a center action and no close button, InputMng is stopped under AlertMediator
            // until Func_ExitUi restarts it on close.
            if (msg.CenterEvent != null)
            {
                _btnCenterT0Var.gameObject.SetActive(true);
                Func_setBtnCoror(_btnCenterT0Var, msg.Btncolorcenter);
                this.cancerClickVar = null;
                this.cancerClickVar += msg.CenterEvent;
                if (!msg.IsShowExitRt)
                {
                    InputMng.instance.Stop("AlertMediator");
                }
            }
            else
            {
                this._btnCenterT0Var.gameObject.SetActive(false);
            }

            if (msg.LeftEvent != null)
            {
                _btnCenterT0Var.gameObject.SetActive(false);
                _btnLeftT0Var.SetActive(true);
                Func_setBtnCoror(_btnLeftT0Var, msg.Btncolorleft);
                this.leftClickVar = null;
                this.leftClickVar += msg.LeftEvent;
                InputMng.instance.Add(_btnLeftT0Var, Func_LeftConfirm);
            }
            else
            {
                this._btnLeftT0Var.gameObject.SetActive(false);
            }
            if (msg.RightEvent != null)
            {
                _btnCenterT0Var.gameObject.SetActive(false);
                _btnRightT0Var.gameObject.SetActive(true);
                Func_setBtnCoror(_btnRightT0Var, msg.Btncolorright);

                this.rightClickVar = null;
                this.rightClickVar += msg.RightEvent;
            }
            else
            {
                this._btnRightT0Var.gameObject.SetActive(false);
            }
            // With no events, a bare center button is shown with a null action, so it only closes
            // the popup.
            if (msg.CenterEvent == null && msg.LeftEvent == null && msg.RightEvent == null)
            {
                this._btnCenterT0Var.gameObject.SetActive(true);

                this.cancerClickVar = null;
                this.cancerClickVar += msg.CenterEvent;
                if (!msg.IsShowExitRt)
                {
                    InputMng.instance.Stop("AlertMediator");
                }
            }

        }

        //刷新数据
        private void Func_RefreshAlertContent()
        {
            // Per-frame poller for the middle alert's right caption. A non-empty string from
            // getRefreshText becomes the caption. A null or empty result clears the right action
            // and closes the alert as if the right button were pressed, so no right action runs. A
            // null supplier only unhooks the poller.
            if (rightBtnLabel == null)
            {
                var rightobj = _alertMiddleVar.Find("btn_right");
                rightBtnLabel = rightobj.Find("Sprite").GetComponent<UILabel>();
            }
            if (getRefreshText != null)
            {
                var refreshValue = getRefreshText();
                if (string.IsNullOrEmpty(refreshValue))
                {
                    this.rightClickMiddleVar = null;
                    var rightobj = _alertMiddleVar.Find("btn_right");
                    Func_RightConfirmMiddleAlert(rightobj.gameObject);
                    Main.updateEvent -= Func_RefreshAlertContent;
                }
                else
                {
                    rightBtnLabel.text = refreshValue;
                }
            }
            else
            {
                Main.updateEvent -= Func_RefreshAlertContent;
            }
        }

        /// <summary>
        /// Shows the type2 popup under plain AlertMediator (passing 209). The message goes to
        /// lableinfo, and the buttons follow the same center-versus-sides rule as the other popups.
        /// Unlike those, it neither shows nor hides the close button and never stops InputMng, so
        /// the close button keeps whatever state init or an earlier call left.
        /// </summary>
        public void Func_ShowMessageWithTexture(AlertInfo msg)
        {

            GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
            GAUIMask.InstanceVar.Func_Lock("AlertMediator",209);

            _view.SetActive(true);
            this._type2Var.gameObject.SetActive(true);

            //主内容
            UITexture texture = this._type2Var.Find("Label_msg").GetComponent<UITexture>();
            string msgvar = msg.Message;

            // 标题
            this._labletitle_ty2Var.text = msg.Title;
            var backinfo = _type2Var.Find("lableinfo");
            UILabel info = backinfo.GetComponent<UILabel>();
            info.text = msgvar;
            if (msg.Btnokname == string.Empty)
            {
                this._btnoklable_ty2Var.text = GATextManager.Instance.GetByID("260005");
            }
            else
            {
                this._btnoklable_ty2Var.text = msg.Btnokname;
            }
            if (msg.Btnnameleft == string.Empty)
            {
                btnleftlablety2Var.text = "放弃";
            }
            else
            {
                btnleftlablety2Var.text = msg.Btnnameleft;
            }
            if (msg.Btnnamelright == string.Empty)
            {
                btnrightlablety2Var.text = GATextManager.Instance.GetByID("260005");
            }
            else
            {
                btnrightlablety2Var.text = msg.Btnnamelright;
            }

            // type2 writes into cancerClickVar, leftClickVar and rightClickVar, the same actions
            // type0 uses. The last of the two Show calls decides what either popup's buttons do.
            if (msg.CenterEvent != null)
            {
                _btnCenterT2Var.gameObject.SetActive(true);
                Func_setBtnCoror(_btnCenterT2Var, msg.Btncolorcenter);
                this.cancerClickVar = null;
                this.cancerClickVar += msg.CenterEvent;
            }
            else
            {
                this._btnCenterT2Var.gameObject.SetActive(false);
            }

            if (msg.LeftEvent != null)
            {
                _btnCenterT2Var.gameObject.SetActive(false);
                _btnLeftT2Var.gameObject.SetActive(true);
                Func_setBtnCoror(_btnLeftT2Var, msg.Btncolorleft);
                this.leftClickVar = null;
                this.leftClickVar += msg.LeftEvent;
                InputMng.instance.Add(_btnLeftT2Var, Func_LeftConfirm);
            }
            else
            {
                this._btnLeftT2Var.gameObject.SetActive(false);
            }
            if (msg.RightEvent != null)
            {
                _btnCenterT2Var.gameObject.SetActive(false);
                _btnRightT2Var.gameObject.SetActive(true);
                Func_setBtnCoror(_btnRightT2Var, msg.Btncolorright);

                this.rightClickVar = null;
                this.rightClickVar += msg.RightEvent;
            }
            else
            {
                this._btnRightT2Var.gameObject.SetActive(false);
            }
            if (msg.CenterEvent == null && msg.LeftEvent == null && msg.RightEvent == null)
            {
                this._btnCenterT2Var.gameObject.SetActive(true);

                InputMng.instance.Add(_btnCenterT0Var, Func_CenterConfirm);
            }
        }

        //协议窗口
        public void Func_ShowLicenseAlert(AlertInfo msg)
        {
            // Shows the xieyi license popup under plain AlertMediator (passing 59). InputMng is
            // stopped under AlertMediator unconditionally, because this popup has no close button,
            // and Func_ExitUi restarts it on close. Buttons are only switched on when their event
            // exists and are never switched off here. Empty captions fall back to texts 130018 and
            // 130019.
            GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
            GAUIMask.InstanceVar.Func_Lock("AlertMediator",59);

            InputMng.instance.Stop("AlertMediator");

            _view.SetActive(true);
            this._type1Var.gameObject.SetActive(true);
            //主内容
            string msgvar = msg.Message;

            this._labelMsg_ty1Var.text = msgvar;
            //标题
            this._labletitle_ty1Var.text = msg.Title;

            if (msg.Btnnameleft == string.Empty)
            {
                _btnleftlablety1Var.text = GATextManager.Instance.GetByID("130018");
            }
            else
            {
                _btnleftlablety1Var.text = msg.Btnnameleft;
            }
            if (msg.Btnnamelright == string.Empty)
            {
                _btnrightlablety1Var.text = GATextManager.Instance.GetByID("130019");
            }
            else
            {
                _btnrightlablety1Var.text = msg.Btnnamelright;
            }


            if (msg.LeftEvent != null)
            {
                _btnLeftT1Var.gameObject.SetActive(true);
                Func_setBtnCoror(_btnLeftT1Var, msg.Btncolorleft);
                this.leftClickVar = null;
                this.leftClickVar += msg.LeftEvent;
                InputMng.instance.Add(_btnLeftT1Var, Func_LeftConfirm);
            }
            if (msg.RightEvent != null)
            {
                _btnRightT1Var.gameObject.SetActive(true);
                Func_setBtnCoror(_btnRightT1Var, msg.Btncolorright);

                this.rightClickVar = null;
                this.rightClickVar += msg.RightEvent;
            }
        }

        //设置按钮颜色
        public static void Func_setBtnCoror(GameObject sprite,int color)
        {
            // Sets the sprite of the button's bg child from a colour code. -1 leaves it unchanged,
            // 0 to 3 each pick a fixed sprite, and any other value falls back to the code-0
            // sprite. The passed object must have a child named bg carrying a UISprite, unless the
            // code is -1.
            switch (color)
            {
                case -1:
                    break;
                case 0://绿钮
                    sprite.transform.Find("bg").GetComponent<UISprite>().spriteName = "公用-主要操作按钮-绿色-正常";
                    break;
                case 1://蓝钮
                    sprite.transform.Find("bg").GetComponent<UISprite>().spriteName = "公用-主要操作按钮-蓝色-正常";
                    break;
                case 2://红钮
                    sprite.transform.Find("bg").GetComponent<UISprite>().spriteName = "公用-主要操作按钮-红色-正常";
                    break;
                case 3://灰钮
                    sprite.transform.Find("bg").GetComponent<UISprite>().spriteName = "公用-主要操作按钮-灰色-正常";
                    break;
                default:
                    sprite.transform.Find("bg").GetComponent<UISprite>().spriteName = "公用-主要操作按钮-绿色-正常";
                    break;
            }

        }
        #endregion

        #region 三个固定类型拉取头
        /// <summary>
        /// Time.time when StartTime began the get button's cooldown. RefreshTime counts down from
        /// this plus the proxy's Waittime.
        /// </summary>
        float _lastSendTime = 0;  // 上一次发送的时间
        /// <summary>
        /// Whole seconds left in the cooldown. RefreshTime writes it on every frame.
        /// </summary>
        int currentime;
        //type3显示绑定信息
        private void StartTime()
        {
            // Called from ShowLoginRoomFailAlert when the proxy's Waittime is nonzero. It hooks
            // RefreshTime for every frame until the cooldown ends.
            this._lastSendTime = Time.time;
            Main.updateEvent += RefreshTime;
        }
        /// <summary>
        /// Per-frame cooldown for the protection panel's get button. It greys the button, calls
        /// ToggleHuXiEffect(false), and shows text 110032 with the remaining whole seconds,
        /// computed as _lastSendTime + Waittime - now and truncated. Example: Waittime 30 started
        /// at t=100 shows 17 at t=112.7. When less than one second remains the truncated value is
        /// 0, the decrement makes it -1, and the button turns green with its collider on, its
        /// effect toggled back and this hook removed.
        /// </summary>
        private void RefreshTime()
        {
           var btngetgo = this._loginRoomFailAlertVar.transform.Find("Protection/Bindingphone/btnGet").gameObject;
            ButtonEvent.Get(btngetgo).ToggleHuXiEffect(false);
            btngetgo.transform.Find("bg").GetComponent<UISprite>().spriteName = "灰钮";
            var bt = this._loginRoomFailAlertVar.transform.Find("Protection/Bindingphone/btnGet/Label").GetComponent<UILabel>();
            bt.gameObject.SetActive(true);
            bt.spacingX = 0;
            GAAlertProxy _aproxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;

            // Waittime is read from the proxy every frame, so changing it on the proxy during a
            // cooldown moves the end time.
            var deta = _lastSendTime + _aproxy.Waittime - Time.time;
             currentime = (int)deta;
            string getCode = GATextManager.Instance.GetByID("110032");
            bt.text = getCode + "(" + currentime + "秒)";
            currentime--;
            if (currentime < 0)
            {
                ButtonEvent.Get(btngetgo).ToggleHuXiEffect(true);
                bt.text = GATextManager.Instance.GetByID("110032");
                bt.spacingX = 5;
                btngetgo.transform.Find("bg").GetComponent<UISprite>().spriteName = "绿钮";
                btngetgo.GetComponent<Collider>().enabled = true;
                currentime = 0;
                Main.updateEvent -= RefreshTime;
            }

        }



        //显示弹窗type3
        public void ShowLoginRoomFailAlert(GAAlertEventInfo ainfo, GameRoom groom, PlayerProxy poxy, bool isActive)
        {
            // Builds the popup shown when entering a room fails. Every body panel and both
            // recharge strips are hidden first, and the strip is filled from the recommended
            // recharge item. Buttons are bound, then the body is chosen. With isActive the popup
            // stays hidden until the activity image loads. Otherwise, a room_grade 0 room shows
            // the protection panel when the proxy allows it and Almsmoney > 0, the bind prompt
            // when no phone is bound, or noProtection. Any other room, or a null room, shows
            // nobean.
            GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
            GAUIMask.InstanceVar.Func_Lock("AlertMediator",59);

            GAAlertProxy _aproxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;
            _view.gameObject.SetActive(true);
            this._loginRoomFailAlertVar.gameObject.SetActive(true);

            var act = _loginRoomFailAlertVar.transform.Find("active").gameObject;
            act.SetActive(false);
            var pro = _loginRoomFailAlertVar.transform.Find("Protection").gameObject;
            pro.SetActive(false);
            var nopro = _loginRoomFailAlertVar.transform.Find("noProtection").gameObject;
            nopro.SetActive(false);
            var nobind = _loginRoomFailAlertVar.transform.Find("noProtectionNobinding").gameObject;
            nobind.SetActive(false);
            var down = _loginRoomFailAlertVar.transform.Find("down").gameObject;
            down.SetActive(false);
            var iosdown = _loginRoomFailAlertVar.transform.Find("iosdown").gameObject;
            iosdown.SetActive(false);
            var nobean = _loginRoomFailAlertVar.transform.Find("nobean").gameObject;
            nobean.SetActive(false);

            var titlesss = _loginRoomFailAlertVar.Find("Label_title").GetComponent<UILabel>();

            var btngetobj = pro.transform.Find("Bindingphone/btnGet").gameObject;
            var btntobindingobj = pro.transform.Find("UnBindingphone/btnTobinding").gameObject;
            var btntobindingobj2 = nobind.transform.Find("btnToBindding").gameObject;
            var downact = down.transform.Find("active").gameObject;
            var downnoact = down.transform.Find("noactive").gameObject;
            downnoact.SetActive(false);
            downact.SetActive(false);
            var lable = _loginRoomFailAlertVar.Find("nobean/lableRuchanginfo").GetComponent<UILabel>();
            //充值窗口优化
            if (RechargeItemList.rechargeItemList != null && RechargeItemList.rechargeItemList.Count > 0)
            {
                // The item list is copied into a local list. GetCurRecommendIndex is called with
                // -1, and a negative result leads to the noactive strip, as does a missing or
                // empty list.
                var listRechargeItem = new List<RechargeItem>();
                foreach (var p in RechargeItemList.rechargeItemList)
                {
                    listRechargeItem.Add(p);
                }

                var curIndex = -1;
                var curRecommendIndex = RechargeItemList.GetCurRecommendIndex(curIndex);

                if (curRecommendIndex >= 0)
                {
                    var recharge = listRechargeItem[curRecommendIndex];
                    downact.SetActive(true);
                    var ct = downact.transform.Find("tips").GetComponent<UILabel>();
                    // Amounts pass through TarnsFormNum, so large totals are shortened with a unit
                    // suffix; pay_value is printed as is.
                    ct.text = GATextManager.Instance.GetByID("110042", recharge.pay_value + "", TarnsFormNum(recharge.get_money + recharge.send_money) + "",recharge.pay_value + "", TarnsFormNum(recharge.get_money) + "");
                    downact.transform.Find("cztips").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110033", recharge.pay_value + "");
                    downact.transform.Find("zsLabel").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110005", TarnsFormNum(recharge.send_money));
                    // On iOS the iosdown strip replaces down, with its own cztips text. The active
                    // texts set just above stay on the hidden down strip.
                    if (RechargeItemList.Is_IOS_Cz)
                    {
                        iosdown.SetActive(true);
                        down.SetActive(false);
                        iosdown.transform.Find("active/cztips").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110077", recharge.pay_value + "", recharge.get_money + "");
                    }
                    else
                    {
                        iosdown.SetActive(false);
                        down.SetActive(true);
                    }

                }
                else
                {
                    down.SetActive(true);
                    downnoact.SetActive(true);
                    downact.SetActive(false);
                }
            }
            else
            {
                down.SetActive(true);
                downnoact.SetActive(true);
                downact.SetActive(false);
            }
       

            // Both recharge buttons are rebound on every show and both lead to OnClickToCz, which
            // raises btnCzForSelt.
            ButtonEvent.Get(this._btnToCz).SetPlayTweenFinishCallBackWithObj(this.OnClickToCz);
            ButtonEvent.Get(iosdown.transform.Find("btn_right").gameObject).SetPlayTweenFinishCallBackWithObj(this.OnClickToCz);

            #region 交互
            var btngetjiuj = ButtonEvent.Get(btngetobj);
            btngetjiuj.SetPlayTweenFinishCallBackWithObj(this.OnClickGetJiujiJin);
            var btnobj = ButtonEvent.Get(btntobindingobj);
            btnobj.ToggleHuXiEffect(true);
            btnobj.SetPlayTweenFinishCallBackWithObj(this.OnclickToBinding);
            EffectButtonEvent.Get(_btnCloseLoginRoomFailAlert).SetTarget(_btnCloseLoginRoomFailAlert);//去掉默认的缩放效果
            EffectButtonEvent.Get(_btnCloseLoginRoomFailAlert).SetPlayTweenFinishCallBackWithObj(ExitLoginFailAlert);//等待按钮先执行，然后回调
            EffectButtonEvent.Get(_btnCloseLoginRoomFailAlert).IsPressTruePlaySound = false; //解决与InputMng里面的点击冲突，播放两次点击声音
            var btntobindingobj2Btn = EffectButtonEvent.Get(btntobindingobj2);
            btntobindingobj2Btn.SetTarget(btntobindingobj2, btntobindingobj2);//去掉默认的缩放效果
            btntobindingobj2Btn.ToggleHuXiEffect(true);
            btntobindingobj2Btn.SetPlayTweenFinishCallBackWithObj(this.OnclickToBinding);
            // The close button is registered with exitLoginRoomFailAlertVar's current value. The
            // tween path reaches the same handler through ExitLoginFailAlert.
            InputMng.instance.Add(_btnCloseLoginRoomFailAlert, exitLoginRoomFailAlertVar);
            #endregion
            // InputMng is started both without a key and under AlertMediator, whatever popup the
            // caller left it stopped for.
            InputMng.instance.Start();
            InputMng.instance.Start("AlertMediator");
            // The AlertMediator lock is swapped for ShowLoginRoomFailAlert (passing 50) and a
            // loading indicator, and the popup stays hidden until LoadCzActivePicFinish. SparamVar
            // is split on '_' into an image name and an integer version: "abc_3" loads
            // hall_img/cz/abc.png with version 3. Without an underscore the indexing throws, and a
            // non-numeric version makes int.Parse throw.
            if (isActive)
            {
                GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
                GAUIMask.InstanceVar.Func_Lock("ShowLoginRoomFailAlert",50);
                GAUILoading.InstanceVar.Func_Show("ShowLoginRoomFailAlert");
                GAUILoading.InstanceVar.Func_ShowLoadWebTextureProgress();

                act.SetActive(false);
                _loginRoomFailAlertVar.gameObject.SetActive(false);
                var actobj = _loginRoomFailAlertVar.transform.Find("active/icon").gameObject;
                // With a null ainfo or empty SparamVar no load starts, so LoadCzActivePicFinish is
                // not called for this show and the popup stays hidden.
                if (ainfo != null && !string.IsNullOrEmpty(ainfo.SparamVar))
                {
                    var alertInfoarr = ainfo.SparamVar.Split('_');
                    GALoadWebTexture.InstanceVar.Func_LoadTexture2D(actobj,GAEntry.getIconPath+"/hall_img/cz/"+alertInfoarr[0]+".png", int.Parse(alertInfoarr[1]),LoadCzActivePicFinish);
                }
                titlesss.text = GATextManager.Instance.GetByID("110038");
            }
            else
            {
                titlesss.text = GATextManager.Instance.GetByID("110036");

                // Only grade-0 rooms get the protection or bind panels. Every other grade, and a
                // null room, falls through to nobean.
                if (groom != null && groom.room_grade == 0)
                {
                    if (_aproxy.IsCanGetJiuJiJin(groom) && _aproxy.Almsmoney > 0)
                    {
                        pro.SetActive(true);
                        pro.transform.Find("UnBindingphone").gameObject.SetActive(false);
                        pro.transform.Find("Bindingphone").gameObject.SetActive(true);
                        pro.transform.Find("Bindingphone/getcount").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110065", ""+_aproxy.Almsmoney);

                        var btngetgo = pro.transform.Find("Bindingphone/btnGet");
                        var sprcom = btngetgo.GetComponent<UISprite>();
                        var btngetgolable = pro.transform.Find("Bindingphone/btnGet/Label").GetComponent<UILabel>();
                        btngetgolable.text = GATextManager.Instance.GetByID("110032");
                        var labletips = GATextManager.Instance.GetByID("110031");
                        pro.transform.Find("tips").GetComponent<UILabel>().text = labletips;
                        #region 优化功能
                        // Waittime 0 makes the get button pressable at once. Otherwise its
                        // collider stays off until RefreshTime ends the cooldown and turns it back
                        // on.
                        if (_aproxy.Waittime == 0)
                        {
                            btngetobj.GetComponent<Collider>().enabled = true;
                        }
                        else
                        {
                            btngetobj.GetComponent<Collider>().enabled = false;
                            StartTime();
                        }
                        #endregion
                        titlesss.text = GATextManager.Instance.GetByID("110030");

                        // Without a bound phone, the get block moves up to y 21 and the
                        // UnBindingphone block with the bind button is shown below it. With a
                        // bound phone, the get block sits alone at y -10.
                        if (!poxy.MyInfo.IsBindingPhoneVar)
                        {
                            pro.transform.Find("Bindingphone").transform.localPosition= new Vector3(0, 21, 0);
                            pro.transform.Find("UnBindingphone").gameObject.SetActive(true);
                            pro.transform.Find("UnBindingphone/getcount").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110070") + " " + GATextManager.Instance.GetByID("110071");
                            pro.transform.Find("UnBindingphone/btnTobinding/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110068");
                        }
                        else
                        {
                            pro.transform.Find("Bindingphone").transform.localPosition = new Vector3(0, -10, 0);
                        }
                    }
                    else if(!poxy.MyInfo.IsBindingPhoneVar)
                    {
                        // The player cannot get the relief and has no bound phone: the bind-only
                        // panel is shown with texts 110068, 110070 and 110071.
                        titlesss.text = GATextManager.Instance.GetByID("110030");
                        nopro.SetActive(false);
                        nobind.SetActive(true);
                        nobind.transform.Find("btnToBindding/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110068");
                        nobind.transform.Find("count").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110070");
                        nobind.transform.Find("tipslable").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110071");

                       
                    }
                    else
                    {
                        titlesss.text = GATextManager.Instance.GetByID("110036");
                        nopro.SetActive(true);
                        nobind.SetActive(false);
                    }
                }
                else
                {
                    nobean.SetActive(true);
                    // A StextVar of "-" or an empty string keeps the label's existing text.
                    if (ainfo != null && !ainfo.StextVar.Equals("-") && !ainfo.StextVar.Equals(string.Empty))
                    {
                        lable.text = ainfo.StextVar;
                    }

                }
            }
        }

        /// <summary>
        /// Forwards a bind-button press to nobeanToSetMoble, which is called without a null check.
        /// </summary>
        private void OnclickToBinding(GameObject go)
        {
            if (go != null)
            {
                this.nobeanToSetMoble(go);

            }
        }

        /// <summary>
        /// Result of the activity image load. A result of 1 releases the loading lock and
        /// indicator, takes AlertMediator (passing 59), and shows the popup with its active panel.
        /// Any other value releases both locks and leaves the popup hidden.
        /// </summary>
        private void LoadCzActivePicFinish(int result)
        {
            if (result == 1)
            {
                //当加载成功了就显示
                GAUIMask.InstanceVar.Func_UnLock("ShowLoginRoomFailAlert");
                GAUILoading.InstanceVar.Func_Hide("ShowLoginRoomFailAlert");
                GAUIMask.InstanceVar.Func_Lock("AlertMediator",59);
                this._loginRoomFailAlertVar.gameObject.SetActive(true);
                this._loginRoomFailAlertVar.transform.Find("active").gameObject.SetActive(true);
            }
            else
            {
                GAUIMask.InstanceVar.Func_UnLock("ShowLoginRoomFailAlert");
                GAUILoading.InstanceVar.Func_Hide("ShowLoginRoomFailAlert");
                GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
            }
        }




        /// <summary>
        /// Forwards the get button press to the getJIujijin event.
        /// </summary>
        private void OnClickGetJiujiJin(GameObject go)
        {
            if (go != null)
            {
                this.getJIujijin(go);
            }
        }

        public delegate void GetJiujijin(GameObject go);


        //格式化数值
        private string TarnsFormNum(double var)
        {
            // Shortens a number by the length of its default string form. Under 5 characters it is
            // printed as is. Five to 8 characters are divided by 10 000 and given suffix 260003,
            // and longer ones are divided by 100 000 000 with suffix 260004. Example: 25000
            // becomes "2.5" plus the 260003 text, and 1234 stays "1234". The length counts a sign
            // or decimal point too, so 1234.5 has six characters and becomes 0.12345 plus the
            // suffix.
            int varlen = var.ToString().Length;
            if (varlen < 5)
            {
                return var.ToString();
            }
            else if (varlen >= 5 && varlen < 9)
            {
                var num = (var / 10000d);
                return num.ToString() + GATextManager.Instance.GetByID("260003");
            }
            else
            {
                var num = (var / 100000000d);
                return num.ToString() + GATextManager.Instance.GetByID("260004");
            }
        }


        /// <summary>
        /// Forwards either recharge button press to the btnCzForSelt event.
        /// </summary>
        private void OnClickToCz(GameObject go)
        {
            if (go != null)
            {
                this.btnCzForSelt(go);
            }
        }


        public delegate void BtnCzForSelt(GameObject go);

        /// <summary>
        /// Forwards the login-room-fail close press to exitLoginRoomFailAlertVar, which is called
        /// without a null check.
        /// </summary>
        private void ExitLoginFailAlert(GameObject go)
        {
            if (go != null)
            {
                this.exitLoginRoomFailAlertVar(go);
            }
        }

        //通过ID获取固定的文字
        string getVoteNameById(int id)
        {
            // Maps ids 0 to 3 to fixed text IDs. Any other id keeps the 260001 default, which is
            // the same text as id 0.
            var voteSubject = GATextManager.Instance.GetByID("260001");
            switch (id)
            {
                case 0:
                    voteSubject = GATextManager.Instance.GetByID("260001");
                    break;
                case 1:
                    voteSubject = GATextManager.Instance.GetByID("260009");
                    break;
                case 2:
                    voteSubject = GATextManager.Instance.GetByID("260010");
                    break;
                case 3:
                    voteSubject = GATextManager.Instance.GetByID("260011");
                    break;
                default:
                    break;
            }
            return voteSubject;
        }

        /// <summary>
        /// Turning tips off hides the box and empties the proxy's queue at once. Turning them on
        /// also empties the queue, so messages queued before either call are dropped.
        /// </summary>
        public void SetTweenAlertState(bool state)
        {
            isShowAutoTweenAlert = state;
            if (!isShowAutoTweenAlert)
            {
                HideAutoTweenAlertImmediate();
            }
            else
            {
                GAAlertProxy _aproxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;
                _aproxy.listTweenInfo.Clear();
            }
        }
        //自动移动提示框
        public void ShowAutoTweenAlert()
        {
            // Shows the head of the proxy's tip queue. It reads index 0, so the queue must be
            // non-empty when this is called. The box slides from y 90 to -30 over 0.5 s, and
            // WaitForSecond is armed to slide it back and dequeue. With WaitDutVar 2, it slides in
            // from 0 to 0.5 s, starts back at 2.5 s, and is hidden and dequeued at 3 s.
            if (!isShowAutoTweenAlert)
            {
                return;
            }
            GAAlertProxy _aproxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;
            var info = _aproxy.listTweenInfo[0];
            //基本UI提示
            _view.gameObject.SetActive(true);
            this._mTweenalertVar.gameObject.SetActive(true);
            this._moveAlertVar.localPosition = new Vector3(0, 90, 0);
            this._mTweenalertVar.transform.Find("anchor/tween/Sprite/text").GetComponent<UILabel>().text = info.MsgVar;
            // Only GameDlVersion and BroadCast change the background sprite. Other message types
            // keep the sprite left by the previous tip.
            if (info.MtypeVar == MsgType.GameDlVersion)
            {
                this._mTweenalertVar.transform.Find("anchor/tween/Sprite").GetComponent<UISprite>().spriteName = "正在更新游戏，请不要退出";
            }
            else if (info.MtypeVar == MsgType.BroadCast)
            {
                this._mTweenalertVar.transform.Find("anchor/tween/Sprite").GetComponent<UISprite>().spriteName = "系统提示";
            }

            //处理提示框显示逻辑
            TweenPosition.Begin(this._moveAlertVar.gameObject, 0.5f, new Vector3(0, -30, 0));
            // The extra 0.5 s covers the slide-in, so WaitDutVar counts from when the box is fully
            // in.
            curDut = info.WaitDutVar + .5f;
            startTime = Time.time;
            isback = false;
            _aproxy.isStopTweenAlertVar = false;
            // Remove-then-add keeps one WaitForSecond subscription when a new tip replaces one
            // still showing, and the timer restarts for the new message.
            Main.updateEvent -= WaitForSecond;
            Main.updateEvent += WaitForSecond;
        }

        private float curDut = 0;
        private float startTime = 0;
        /// <summary>
        /// Resolved once, when the view object is built, so AlertProxy must already be registered
        /// with GameFacade by then. Other methods that use the local _aproxy look the proxy up
        /// again on each call.
        /// </summary>
        private GAAlertProxy aproxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;
        /// <summary>
        /// Per-frame tip timer. Once curDut has elapsed it starts the slide back, with isback
        /// making sure that happens only once. It finishes 0.5 s later, or on the first frame
        /// isStopTweenAlertVar is set: it unhooks itself, clears the flag, hides the box and calls
        /// DeleltOneMsgFromQueueAlert on the proxy.
        /// </summary>
        private void WaitForSecond()
        {
            if (curDut + startTime < Time.time && !isback)
            {
                TweenPosition.Begin(this._moveAlertVar.gameObject, 0.5f, new Vector3(0, 90, 0));
                isback = true;
            }
            if (aproxy.isStopTweenAlertVar || Time.time > (curDut + startTime + .5f))
            {
                Main.updateEvent -= WaitForSecond;
                aproxy.isStopTweenAlertVar = false;
                this._mTweenalertVar.gameObject.SetActive(false);
                aproxy.DeleltOneMsgFromQueueAlert();
            }
        }
        //隐藏当前的弹窗提示
        public void HideCurAlertTween()
        {
            // Sets the stop flag so a running WaitForSecond finishes and dequeues on its next
            // frame. The box is parked at y 90 and hidden right away.
            aproxy.isStopTweenAlertVar = true;
            this._moveAlertVar.localPosition = new Vector3(0, 90, 0);
            this._mTweenalertVar.gameObject.SetActive(false);            
        }

        //立即隐藏整个弹窗提示
        public void HideAutoTweenAlertImmediate()
        {
            // Empties the queue and hides the box. It does not set the stop flag, so a
            // WaitForSecond still hooked keeps running until its own timer ends and then calls
            // DeleltOneMsgFromQueueAlert.
            GAAlertProxy _aproxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;

            _aproxy.listTweenInfo.Clear();
            this._mTweenalertVar.gameObject.SetActive(false);
            this._moveAlertVar.localPosition = new Vector3(0, 90, 0);
        }
        //手动弹出提示窗口
        public void ShowManualTweenAlert(GAAlertTweenInfo tinfo)
        {
            //确保窗口存在
            _view.gameObject.SetActive(true);
            // The text is updated on every call, even when no animation starts. Opening animates
            // only from the parked y of 90. Closing animates up from exactly -30 and hides after
            // 0.5 s. A box between -30 and 90 is treated as mid-slide: after 1 s it is snapped to
            // -30 and slid out.
            this._moveAlertVar.Find("Sprite/text").GetComponent<UILabel>().text = tinfo.MsgVar;
            if (tinfo.IsopenVar)
            {
                var vec3 = this._moveAlertVar.localPosition;
                if (vec3.y == 90)
                {
                    this._mTweenalertVar.gameObject.SetActive(true);
                    this._moveAlertVar.localPosition = new Vector3(0, 90, 0);
                    TweenPosition.Begin(this._moveAlertVar.gameObject, 0.5f, new Vector3(0, -30, 0));
                }
            }
            else
            {
                var vec3 = this._moveAlertVar.localPosition;
                if (vec3.y == -30)
                {
                    this._mTweenalertVar.gameObject.SetActive(true);
                    this._moveAlertVar.localPosition = new Vector3(0, -30, 0);
                    TweenPosition.Begin(this._moveAlertVar.gameObject, 0.5f, new Vector3(0, 90, 0));
                    Main.instance.StartCoroutine(this.WaitForHide(0.5f, 90f));
                }
                else
                {
                    // Nothing happens for y at 90 or above, because the box is already parked.
                    if (vec3.y < 90) //如果还未归位就进行归位
                    {
                        Main.instance.StartCoroutine(this.WaitForBack(1f));
                    }

                }

            }
        }

        /// <summary>
        /// Delayed close for ShowManualTweenAlert. After delayTime it snaps the box to -30, slides
        /// it to 90, and schedules WaitForHide for when that slide ends.
        /// </summary>
        IEnumerator WaitForBack(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            this._mTweenalertVar.gameObject.SetActive(true);
            this._moveAlertVar.localPosition = new Vector3(0, -30, 0);
            TweenPosition.Begin(this._moveAlertVar.gameObject, 0.5f, new Vector3(0, 90, 0));
            Main.instance.StartCoroutine(this.WaitForHide(0.5f, 90f));
        }

        /// <summary>
        /// Sets the box to y after dut seconds and hides TweenBox. Its callers pass dut equal to
        /// the slide duration, so the box is parked and hidden right as the tween lands.
        /// </summary>
        IEnumerator WaitForHide(float dut, float y)
        {
            yield return new WaitForSeconds(dut);
            this._moveAlertVar.localPosition = new Vector3(0, y, 0);
            this._mTweenalertVar.gameObject.SetActive(false);
        }

        /// <summary>
        /// Stops InputMng under PlayGetCrabEffect, fills the reward label, and starts the chest and
        /// sound coroutines on Main.instance; the callback from award is stored only after that.
        /// This order works because WaitEffect reaches its first yield before this method stores
        /// the callback, and it reads the callback only after the animation wait.
        /// </summary>
        public void PlayGetCrabEffect(GAAward award)
        {
            InputMng.instance.Stop("PlayGetCrabEffect");
            UpdateRward(award);
            Main.instance.StartCoroutine(WaitEffect(award));
            Main.instance.StartCoroutine(PlayLuckBoxSound());
            carbAnimationCompleteCallBackVar = null;
            carbAnimationCompleteCallBackVar += award.getAwardCallBack;
        }

        /// <summary>
        /// Plays two sound IDs, parsed from fixed digit strings, 0.01 s apart. Neither is looped.
        /// </summary>
        IEnumerator PlayLuckBoxSound()
        {
            var lookboxarr = "049000100";
            GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(lookboxarr), false);
            yield return new WaitForSeconds(.01f);
            var lookaward = "049000101";
            GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(lookaward), false);
        }

        /// <summary>
        /// Shows the chest and sets the mask's alpha to 200 or 1 out of 255 according to
        /// IsShowCorlorVar. It hides every reward particle and then shows the one for the award
        /// kind. After one frame it reads the current Animator state length (0 if the lookup
        /// throws) and waits that long. Then it restarts InputMng under PlayGetCrabEffect, runs the
        /// completion callback once and hides the effect; exceptions there are swallowed.
        /// </summary>
        IEnumerator WaitEffect(GAAward award)
        {
            this._luckyBoxeffectParent.SetActive(true);
            this._luckyBoxeffectParent.transform.Find("chest/chest_ui_1").gameObject.SetActive(true);
            if(award.IsShowCorlorVar)
            {
                _luckyBoxeffectParent.transform.Find("mask/BG").GetComponent<UISprite>().color = new Color32(255, 255, 255, 200);
            }
            else
            {
                _luckyBoxeffectParent.transform.Find("mask/BG").GetComponent<UISprite>().color = new Color32(255, 255, 255, 1);
            }
            var crab = this._luckyBoxeffectParent.transform.Find("chest/chest_ui_1/Reward_partical/PX");
            crab.gameObject.SetActive(false);
            var coin = this._luckyBoxeffectParent.transform.Find("chest/chest_ui_1/Reward_partical/coin");
            coin.gameObject.SetActive(false);
            var selectioncert = this._luckyBoxeffectParent.transform.Find("chest/chest_ui_1/Reward_partical/bsq");
            selectioncert.gameObject.SetActive(false);
            var challengea = this._luckyBoxeffectParent.transform.Find("chest/chest_ui_1/Reward_partical/lpA");
            challengea.gameObject.SetActive(false);
            var challengeb = this._luckyBoxeffectParent.transform.Find("chest/chest_ui_1/Reward_partical/lpB");
            challengeb.gameObject.SetActive(false);
            var diamond = this._luckyBoxeffectParent.transform.Find("chest/chest_ui_1/Reward_partical/diamond");
            diamond.gameObject.SetActive(false);
            var reddiamond = this._luckyBoxeffectParent.transform.Find("chest/chest_ui_1/Reward_partical/red_diamond");
            reddiamond.gameObject.SetActive(false);
            switch ((AwardKinds)award.AwardTypeVar)
            {
                case AwardKinds.crab:
                    crab.gameObject.SetActive(true);
                    break;
                case AwardKinds.coin:
                    coin.gameObject.SetActive(true);
                    break;
                case AwardKinds.bisaijuan:
                    selectioncert.gameObject.SetActive(true);
                    break;
                case AwardKinds.challengA:
                    challengea.gameObject.SetActive(true);
                    break;
                // challebgB and dizmondBox share the lpB visual; unlisted kinds show no particle.
                case AwardKinds.challebgB:
                case AwardKinds.dizmondBox:
                    challengeb.gameObject.SetActive(true);
                    break;
                case AwardKinds.dizmond:
                    diamond.gameObject.SetActive(true);
                    break;
                case AwardKinds.red_diamond:
                    reddiamond.gameObject.SetActive(true);
                    break;
                default:
                    break;
            }
            // Waiting one frame lets the Animator enter its state before its length is read.
            yield return 0;
            float _effectLen = 0;
            try
            {
                _effectLen = _luckyBoxeffectParent.transform.Find("chest/chest_ui_1").GetComponent<Animator>().
                    GetCurrentAnimatorStateInfo(0).length;
            }
            catch (Exception)
            {
            }
            yield return new WaitForSeconds(_effectLen);
            InputMng.instance.Start("PlayGetCrabEffect");
            try
            {
                if (this.carbAnimationCompleteCallBackVar != null)
                {
                    this.carbAnimationCompleteCallBackVar();
                    this.carbAnimationCompleteCallBackVar = null;
                }
                this._luckyBoxeffectParent.SetActive(false);
                this._luckyBoxeffectParent.transform.Find("chest/chest_ui").gameObject.SetActive(false);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the reward icon and count label to match the award kind, with the same
        /// kind-to-visual mapping as WaitEffect.
        /// </summary>
        private void UpdateRward(GAAward award)
        {
            string numAward = string.Empty;
            var pangxie = _luckyBoxeffectParent.transform.Find("chest/chest_ui_1/Reward/pangxie");
            pangxie.gameObject.SetActive(false);
            var coin = _luckyBoxeffectParent.transform.Find("chest/chest_ui_1/Reward/coin");
            coin.gameObject.SetActive(false);
            var bsq = _luckyBoxeffectParent.transform.Find("chest/chest_ui_1/Reward/bisaiquan");
            bsq.gameObject.SetActive(false);
            var num = _luckyBoxeffectParent.transform.Find("chest/chest_ui_1/Reward/count");
            var lpA = _luckyBoxeffectParent.transform.Find("chest/chest_ui_1/Reward/lpA");
            lpA.gameObject.SetActive(false);
            var lpB = _luckyBoxeffectParent.transform.Find("chest/chest_ui_1/Reward/lpB");
            lpB.gameObject.SetActive(false);
            var diamond = _luckyBoxeffectParent.transform.Find("chest/chest_ui_1/Reward/diamond");
            diamond.gameObject.SetActive(false);
            var red_diamond = _luckyBoxeffectParent.transform.Find("chest/chest_ui_1/Reward/red_diamond");
            red_diamond.gameObject.SetActive(false);

            switch ((AwardKinds)award.AwardTypeVar)
            {
                case AwardKinds.crab:
                    pangxie.gameObject.SetActive(true);
                    break;
                case AwardKinds.coin:
                    coin.gameObject.SetActive(true);
                    break;
                case AwardKinds.bisaijuan:
                    bsq.gameObject.SetActive(true);
                    break;

                case AwardKinds.challengA:
                    lpA.gameObject.SetActive(true);
                    break;
                case AwardKinds.challebgB:
                case AwardKinds.dizmondBox:
                    lpB.gameObject.SetActive(true);
                    break;
                case AwardKinds.dizmond:
                    diamond.gameObject.SetActive(true);
                    break;
                case AwardKinds.red_diamond:
                    red_diamond.gameObject.SetActive(true);
                    break;
                default:
                    break;
            }
            // The "0,000" format would zero-pad small values (50 would print as 0,050), so it is
            // used only from 1000 upward. 12500 becomes x12,500 with the current culture's group
            // separator, and 50 becomes x50.
            if (award.CountVar >= 1000)
            {
                numAward = "x" + award.CountVar.ToString("0,000");
            }
            else
            {
                numAward = "x" + award.CountVar;
            }
            try
            {
                num.GetComponent<UILabel>().text = numAward;
            }
            catch { }
        }

        /// <summary>
        /// Hides the effect root and chest_ui_1 without running the completion callback. The
        /// InputMng stop taken by PlayGetCrabEffect is left in place.
        /// </summary>
        public void HideGetCrabEffect()
        {
            _luckyBoxeffectParent.SetActive(false);
            _luckyBoxeffectParent.transform.Find("chest/chest_ui_1").gameObject.SetActive(false);
        }

    
        #endregion


        #region 玩家在关闭界面时关闭所有弹窗
        public void ExitAllAlert()
        {
            if (_view != null)
            {
                // Hides every direct child of _view: all popups, the settlement panels, the tip
                // box and the effects. The root view stays active.
                foreach (Transform tf in _view.transform)
                {
                    tf.gameObject.SetActive(false);
                }
            }
            UnLockAllAlertMask();
        }

        /// <summary>
        /// Releases only the four alert keys, then starts InputMng under AlertMediator. Locks taken
        /// under other keys, such as ShowLoginRoomFailAlert, AlertShowSpecialItem,
        /// ShowRechargeFavourable or the share-award key, stay held.
        /// </summary>
        private void UnLockAllAlertMask()
        {
            GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
            GAUIMask.InstanceVar.Func_UnLock("AlertMediatorSHOW_MESSAGE");
            GAUIMask.InstanceVar.Func_UnLock("AlertMediatorSHOW_MESSAGE_MIDDLE");
            GAUIMask.InstanceVar.Func_UnLock("AlertMediatorSHOW_MESSAGE_PUBLIC");

            InputMng.instance.Start("AlertMediator");
        }

        /// <summary>
        /// Hides type0 and releases its key without running any stored action and without
        /// restarting InputMng.
        /// </summary>
        public void ExitAlertType0()
        {
            if (_view == null) { return; }
            this._type0Var.gameObject.SetActive(false);

            GAUIMask.InstanceVar.Func_UnLock("AlertMediatorSHOW_MESSAGE");
        }

        /// <summary>
        /// Hides the base popup without running any stored action. The lock is released even when
        /// _view is null.
        /// </summary>
        public void ExitAlertPublic()
        {
            if (this._view != null)
            {
                this._alertBase.gameObject.SetActive(false);
            }
            GAUIMask.InstanceVar.Func_UnLock("AlertMediatorSHOW_MESSAGE_PUBLIC");
        }
        #endregion

        #region 特产物品显示
        /// <summary>
        /// Acts only when ainfo.SparamVar is non-empty; it is split on '_' into an image id and a
        /// version. Friend tables load by id, with the version taken from SvrConfig entry
        /// 100100036. Other tables build a popgoods .jpg path and parse the second part as the
        /// version. The popup itself appears only in LoadPicFinish. A StextVar other than empty or
        /// "-" is written to the icon's url label, which makes the icon open that link through
        /// OPenAdUrl.
        /// </summary>
        public void ShowSpecialItem(AlertInfo msg, GAAlertEventInfo ainfo, bool isFriendTable)
        {
            GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
            if (!string.IsNullOrEmpty(ainfo.SparamVar))
            {
                var alertInfoarr = ainfo.SparamVar.Split('_');
                var texture = this._SpecialItemAlertVar.Find("active/icon").gameObject;
                GAUIMask.InstanceVar.Func_Lock("AlertShowSpecialItem",50);
                GAUILoading.InstanceVar.Func_Show("AlertShowSpecialItem");
                GAUILoading.InstanceVar.Func_ShowLoadWebTextureProgress();
                // The loading lock and indicator share the AlertShowSpecialItem key, which
                // LoadPicFinish releases on both success and failure.
                if (isFriendTable)
                {
                    GALoadWebTexture.InstanceVar.Func_LoadTextureSpecialItem(texture, alertInfoarr[0],(GAAssetsManager.Instance.SvrConfig[100100036u]).version, LoadPicFinish);
                }
                else
                {
                    GALoadWebTexture.InstanceVar.Func_LoadTextureSpecialItem(texture, GAEntry.getIconPath + "/hall_img/popgoods/" + alertInfoarr[0] + ".jpg", int.Parse(alertInfoarr[1]), LoadPicFinish);
                }

                if (msg.CenterEvent != null)
                {
                    this._btnSpecialItemKnowVar.gameObject.SetActive(true);
                    Func_setBtnCoror(_btnSpecialItemKnowVar, -1);
                    this.cancerspecialItemClick = null;
                    this.cancerspecialItemClick += msg.CenterEvent;
                }
                // Remove-then-add keeps a single OPenAdUrl subscription when the popup is shown
                // repeatedly.
                if(!string.IsNullOrEmpty(ainfo.StextVar) && ainfo.StextVar != "-")
                {
                    texture.transform.Find("url").GetComponent<UILabel>().text = ainfo.StextVar;
                    UIEventListener.Get(texture).onClick -= OPenAdUrl;
                    UIEventListener.Get(texture).onClick += OPenAdUrl;
                }
                InputMng.instance.Add(_btnSpecialItemKnowVar, Func_CancerpecialItemAlert);
            }
        }

        /// <summary>
        /// Reads the link from the clicked icon's url label. If it contains '|', the part before it
        /// gets the query appended and is passed to OpenWebPage together with the part after it and
        /// a fixed caption. Otherwise the whole text plus the query goes to OpenPageUrl. The query
        /// always carries userid and userpsw from g_client, added after a '?'.
        /// </summary>
        private void OPenAdUrl(GameObject go)
        {
            var url = go.transform.Find("url");
            if (url != null)
            {
                var urllable = url.GetComponent<UILabel>();
                if (!string.IsNullOrEmpty(urllable.text))
                {
                    var userid = ClientMessageEvent.g_client.GetMyUserId();
                    var userpsw = ClientMessageEvent.g_client.GetMyMd5UserPsw();
                    var urlvar = string.Empty;
                    if (urllable.text.Contains("|"))
                    {
                        var infos = urllable.text.Split('|');
                        urlvar = infos[0] + "?userid=" + userid + "&userpsw=" + userpsw;
                        Main.instance.OpenWebPage(infos[1], urlvar, "关闭");
                    }
                    else
                    {
                        urlvar = urllable.text + "?userid=" + userid + "&userpsw=" + userpsw;
                        Main.instance.OpenPageUrl(urlvar);
                    }
                }
            }
        }

        /// <summary>
        /// Same as the overload above, but the icon id and version are passed in, no link is set
        /// up, and a load always starts. For non-friend tables version must parse as an int.
        /// </summary>
        public void ShowSpecialItem(AlertInfo msg, string iconid, string version, bool isFriendTable)
        {
            GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
            var texture = this._SpecialItemAlertVar.Find("active/icon").gameObject;
            GAUIMask.InstanceVar.Func_Lock("AlertShowSpecialItem",50);
            GAUILoading.InstanceVar.Func_Show("AlertShowSpecialItem");
            GAUILoading.InstanceVar.Func_ShowLoadWebTextureProgress();
            if(isFriendTable)
            {
                GALoadWebTexture.InstanceVar.Func_LoadTextureSpecialItem(texture, iconid, GAAssetsManager.Instance.SvrConfig[100100036u].version, LoadPicFinish);
            }
            else
            {
                GALoadWebTexture.InstanceVar.Func_LoadTextureSpecialItem(texture, GAEntry.getIconPath + "/hall_img/popgoods/" + iconid + ".jpg", int.Parse(version), LoadPicFinish);
            }

            if (msg.CenterEvent != null)
            {
                this._btnSpecialItemKnowVar.gameObject.SetActive(true);
                Func_setBtnCoror(_btnSpecialItemKnowVar, -1);
                this.cancerspecialItemClick = null;
                this.cancerspecialItemClick += msg.CenterEvent;
            }
            InputMng.instance.Add(_btnSpecialItemKnowVar, Func_CancerpecialItemAlert);
        }

        /// <summary>
        /// Success releases the loading lock. In a friend-table room view the popup is skipped and
        /// the stored center action runs right away through Func_CancerpecialItemAlert(null).
        /// Otherwise the popup is shown and AlertMediator is locked (passing 59). Any other result
        /// releases both locks and raises TextureErrorCallBack(true).
        /// </summary>
        private void LoadPicFinish(int sucess)
        {
            if (sucess == 1)
            {
                //当加载成功了就显示
                GAUIMask.InstanceVar.Func_UnLock("AlertShowSpecialItem");
                GAUILoading.InstanceVar.Func_Hide("AlertShowSpecialItem");

                var rp = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
                if (rp.isFriendTableViewVar)
                {
                    Func_CancerpecialItemAlert(null);
                    return;
                }
                this._SpecialItemAlertVar.gameObject.SetActive(true);
                GAUIMask.InstanceVar.Func_Lock("AlertMediator",59);
            }
            else
            {
                GAUIMask.InstanceVar.Func_UnLock("AlertShowSpecialItem");
                GAUILoading.InstanceVar.Func_Hide("AlertShowSpecialItem");
                GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
                if (this.TextureErrorCallBack != null)
                {
                    this.TextureErrorCallBack(true);
                }
            }
        }

        /// <summary>
        /// Friend-center variant with its own AlertShowFriendSpecialItem key and finish handler.
        /// Both branches parse version as an int. The link comes from
        /// FrdCenterClient.GetPupAdBanner and is used only when it is set and not "-".
        /// </summary>
        public void ShowFriendSpecialItem(AlertInfo msg, string iconid, string version, bool isFriendTable)
        {
            GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
            var texture = this._SpecialItemAlertVar.Find("active/icon").gameObject;
            GAUIMask.InstanceVar.Func_Lock("AlertShowFriendSpecialItem",50);
            GAUILoading.InstanceVar.Func_Show("AlertShowFriendSpecialItem");
            GAUILoading.InstanceVar.Func_ShowLoadWebTextureProgress();

            if (isFriendTable)
            {
                GALoadWebTexture.InstanceVar.Func_LoadTextureSpecialItem(texture, iconid, int.Parse(version), LoadFriendPicFinish);
            }
            else
            {
                GALoadWebTexture.InstanceVar.Func_LoadTextureSpecialItem(texture, GAEntry.getIconPath + "/hall_img/popgoods/" + iconid + ".jpg", int.Parse(version), LoadFriendPicFinish);
            }

            var pupAd = FrdCenterClient.GetPupAdBanner();
            if (pupAd != null && !string.IsNullOrEmpty(pupAd.link_url) && pupAd.link_url != "-")
            {
                texture.transform.Find("url").GetComponent<UILabel>().text = pupAd.link_url;
                UIEventListener.Get(texture).onClick -= OPenAdUrl;
                UIEventListener.Get(texture).onClick += OPenAdUrl;
            }
            if (msg.CenterEvent != null)
            {
                this._btnSpecialItemKnowVar.gameObject.SetActive(true);
                Func_setBtnCoror(_btnSpecialItemKnowVar, -1);
                this.cancerspecialItemClick = null;
                this.cancerspecialItemClick += msg.CenterEvent;
            }
            InputMng.instance.Add(_btnSpecialItemKnowVar, Func_CancerpecialItemAlert);
        }

        /// <summary>
        /// Like LoadPicFinish, but with no friend-table check, so a successful load always shows
        /// the popup.
        /// </summary>
        private void LoadFriendPicFinish(int sucess)
        {
            if (sucess == 1)
            {
                //当加载成功了就显示
                this._SpecialItemAlertVar.gameObject.SetActive(true);
                GAUIMask.InstanceVar.Func_UnLock("AlertShowFriendSpecialItem");
                GAUILoading.InstanceVar.Func_Hide("AlertShowFriendSpecialItem");
                GAUIMask.InstanceVar.Func_Lock("AlertMediator", 59);
            }
            else
            {
                GAUIMask.InstanceVar.Func_UnLock("AlertShowFriendSpecialItem");
                GAUILoading.InstanceVar.Func_Hide("AlertShowFriendSpecialItem");
                GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
                if (this.TextureErrorCallBack != null)
                {
                    this.TextureErrorCallBack(true);
                }
            }
        }
        #endregion

        #region 结算界面
        /// <summary>
        /// Runs BtnSubmitVar if set. When Main.instance.scene is null it also starts InputMng under
        /// stopinputmng.
        /// </summary>
        private void BtnFinish()
        {
            if (BtnSubmitVar != null) { BtnSubmitVar(); }
            //如果是不处于当前界面就还原input
            if (Main.instance.scene == null)
            {
                InputMng.instance.Start("stopinputmng");
            }
        }

        /// <summary>
        /// Hides the settlement button, title, room label, panel and all four seat rows. The mask
        /// and timer label keep their state.
        /// </summary>
        public void HideSettlementUI()
        {
            btnVar.SetActive(false);
            titleObjVar.SetActive(false);
            lbroomInfoVar.gameObject.SetActive(false);
            mahjongSettlementVar.gameObject.SetActive(false);
            foreach (var ui in settlementUis.Values)
            {
                ui.parentVar.SetActive(false);
            }
        }

        /// <summary>
        /// Order: CancleSettlementLockVar runs first, then GameClient.SetCanStartNextPart, then the
        /// panel is hidden.
        /// </summary>
        public void HideSettlementWindow()
        {
            if (CancleSettlementLockVar != null)
            {
                CancleSettlementLockVar();
            }
            GameClient.SetCanStartNextPart();
            HideSettlementUI();
        }


        /// <summary>
        /// Returns at once for a null result. Otherwise it shows the panel and fills one row per
        /// seat. With exactly four seats it uses rows 0, 1, 2 and 3; with any other count the row
        /// index grows by 2 per seat, so two players fill rows 0 and 2. Rows not reached keep their
        /// earlier state until HideSettlementUI hides them.
        /// </summary>
        public void ShowSettlementResult(PreGameResult preGameResult)
        {
            if (preGameResult == null)
            {
                return;
            }
            settlementMaskVar.SetActive(true);
            mahjongSettlementVar.gameObject.SetActive(true);
            btnVar.SetActive(true);
            lbSettlementTimeVar.gameObject.SetActive(false);
            titleObjVar.SetActive(true);
            lbroomInfoVar.gameObject.SetActive(true);
            // Shows only game_name when room_name is null or empty; otherwise "game - room".
            lbroomInfoVar.text = preGameResult.game_name + (string.IsNullOrEmpty(preGameResult.room_name) ? string.Empty : " - " + preGameResult.room_name);

            int user_num = preGameResult.site_count;
            int index = 0;
            bool isHaveMe = false;
            for (int i = 0; i < user_num; i++)
            {
                var ui = settlementUis[index];
                ui.parentVar.SetActive(true);

                ui.lbUserNameVar.text = preGameResult.user_name[i];
                var icon = GetHeadIcon(preGameResult.head_img[i]);
                ui.headIconVar.mainTexture = icon;

                int winMoney = preGameResult.win_money[i];
                // Amounts above zero go to the win label with a '+' prefix. Zero and losses go to
                // the lose label as plain numbers, for example -120.
                if (winMoney > 0)
                {
                    ui.lbLoseMoneyVar.gameObject.SetActive(false);
                    ui.lbWinMoneyVar.gameObject.SetActive(true);
                    ui.lbWinMoneyVar.text = "+" + winMoney;
                    if (index == 0)
                    {
                        isHaveMe = true;
                    }
                }
                else
                {
                    ui.lbWinMoneyVar.gameObject.SetActive(false);
                    ui.lbLoseMoneyVar.gameObject.SetActive(true);
                    ui.lbLoseMoneyVar.text = winMoney.ToString();
                }
                if (user_num == 4)
                {
                    index++;
                }
                else
                {
                    index += 2;
                }
            }
        }

        /// <summary>
        /// Shows 5, 4 and so on down to 0 on the timer label, one step per second, and calls
        /// HideSettlementWindow once the count goes below 0, about 6 seconds after starting.
        /// </summary>
        private IEnumerator DelayHideSettlementWindow()
        {
            int dut = 5;
            while (true)
            {
                if (dut >= 0)
                {
                    lbSettlementTimeVar.text = dut.ToString();
                }
                else
                {
                    HideSettlementWindow();
                    break;
                }
                yield return new WaitForSeconds(1);
                dut -= 1;
            }
        }

        /// <summary>
        /// Head textures are keyed by a 9-character string, so an 8-digit id gets a leading zero
        /// (12345678 becomes 012345678). If the lookup returns null, the fixed 011000111 icon is
        /// used.
        /// </summary>
        public UnityEngine.Texture GetHeadIcon(int id)
        {
            string idStr = id.ToString();
            if (idStr.Length == 8)
            {
                idStr = "0" + idStr;
            }
            var texture = GAHeadPortraitView.Func_FindHeadIconToID(idStr);
            if (texture == null)
            {
                texture = GAHeadPortraitView.Func_FindHeadIconToID("011000111");
            }
            return texture;
        }
        #endregion

        //报名结算
        public void ShowMatchSettlementResult(PreMatchResult preMatchResult)
        {
            // Returns at once for a null result. Rank 1 shows the first cup and text 2301115; any
            // other rank shows the second cup and text 2301116. The rank number is also used as
            // the sprite name of the ranking digit, which MakePixelPerfect then resizes. The prize
            // gets a '+' when positive.
            if (preMatchResult == null)
            {
                return;
            }
            mahjongMatchSettlementVar.gameObject.SetActive(true);
            settlementMatchMaskVar.SetActive(true);
            if (preMatchResult.LastRanking == 1)
            {
                rewardVar.SetActive(true);
                tipEncourageVar.SetActive(false);
                awardCupVar.SetActive(true);
                awardCup1Var.SetActive(false);
            }
            else
            {
                tipEncourageVar.SetActive(false);
                rewardVar.SetActive(true);
                awardCupVar.SetActive(false);
                awardCup1Var.SetActive(true);
            }
            btnBaomingCenterVar.SetActive(true);
            mingciVar.spriteName = preMatchResult.LastRanking.ToString();
            mingciVar.MakePixelPerfect();
            awardMoneyVar.text = string.Empty;
            if (preMatchResult.win_money > 0)
            {
                awardMoneyVar.text = "+" + preMatchResult.win_money;
            }
            else
            {
                awardMoneyVar.text = preMatchResult.win_money.ToString();
            }
            mingciInfoVar.text = preMatchResult.LastRanking == 1 ?
                                   GATextManager.Instance.GetByID("2301115") : GATextManager.Instance.GetByID("2301116");

        }

        //取消报名结算显示
        public void HideMatchSettlementResult()
        {
            // Hides only the panel. Its mask child stays in whatever state it has.
            mahjongMatchSettlementVar.gameObject.SetActive(false);
        }


        //报名关闭按钮
        private void CloseMatchSettlementResult()
        {
            // Runs CloseMatchResultVar if set. When Main.instance.scene is null it also starts
            // InputMng under stopinputmng.
            if (CloseMatchResultVar != null)
            {
                CloseMatchResultVar();
            }
            if (Main.instance.scene == null)
            {
                InputMng.instance.Start("stopinputmng");
            }
        }

        #region 新手礼包
        /// <summary>
        /// Shows the NovicePacks root with every sub-panel reset, then only LuckBox. Its button
        /// leads to ClickOpenLuckBox.
        /// </summary>
        public void OpenNovicePacks()
        {
            //获取父化组件
            var parent = _view.transform.Find("NovicePacks");
            //盒子父化组件
            var mask = parent.Find("LuckBox");
            //开启父化组件
            parent.gameObject.SetActive(true);
            //页面初始化
            HideNovicePacks();
            //开启盒子
            mask.gameObject.SetActive(true);
            var boxButton = mask.Find("panel-top/Button").gameObject;
            EffectButtonEvent.SetButtonCallBack(boxButton, true, ClickOpenLuckBox);
        }

        /// <summary>
        /// Hides the whole NovicePacks root and then runs getAwardCallBackVar if set.
        /// </summary>
        private void ClickOpenLuckBox(GameObject g)
        {
            //获取父化组件
            var parent = _view.transform.Find("NovicePacks");
            //盒子父化组件
            var mask = parent.Find("LuckBox");
            //关闭盒子
            parent.gameObject.SetActive(false);
            mask.gameObject.SetActive(false);
            //触发领取
            if (getAwardCallBackVar != null)
            {
                getAwardCallBackVar();
            }
        }


        /// <summary>
        /// Shows the NovicePacks root with only the Award panel and writes carbCount to its label.
        /// </summary>
        public void OpenLuckBox(int carbCount)
        {
            //获取父化组件
            var parent = _view.transform.Find("NovicePacks");
            //盒子父化组件
            var mask = parent.Find("LuckBox");
            //开启父化组件
            parent.gameObject.SetActive(true);
            //页面初始化
            HideNovicePacks();
            //开启盒子
            var box = parent.Find("Award");
            box.gameObject.SetActive(true);
            //赋值螃蟹数量
            var carbNum = box.Find("panel-top/Label-carbcount").GetComponent<UILabel>();
            carbNum.text = carbCount.ToString();
            //可用按钮
            var boxButton = box.Find("panel-top/Button").gameObject;
        }

        //下载活动广告
        public void DownDescriptionPic(string iconid, string version)
        {
            // Shows the loading indicator under the AlertShowSpecialItem key and loads a newaward
            // png into the description background. OpenDescription receives the result, and
            // version must parse as an int.
            GAUILoading.InstanceVar.Func_Show("AlertShowSpecialItem");
            var texture = _view.transform.Find("NovicePacks/Description/panel-bg/bg-red").gameObject;
            GALoadWebTexture.InstanceVar.Func_LoadTexture2D(texture, GAEntry.getIconPath + "/hall_img/newaward/" + iconid + ".png", int.Parse(version), OpenDescription);
        }

        //活动广告
        public void OpenDescription(int sucess)
        {
            // On success (1), it hides the loading indicator and shows NovicePacks with only
            // Description visible, whose button calls CloseDescription. On failure it hides the
            // loading indicator, starts InputMng under AlertMediator, and runs
            // closeDescriptionCallBackVar directly.
            if (sucess == 1)
            {
                GAUILoading.InstanceVar.Func_Hide("AlertShowSpecialItem");
                var parent = _view.transform.Find("NovicePacks");
                parent.gameObject.SetActive(true);
                HideNovicePacks();
                //开启父化组件
                var box = parent.Find("Award");
                box.gameObject.SetActive(false);
                var Desc = parent.Find("Description");
                Desc.gameObject.SetActive(true);
                var btn = Desc.Find("panel-top/Button").gameObject;
                EffectButtonEvent.SetButtonCallBack(btn, false, CloseDescription, false);
            }
            else
            {
                GAUILoading.InstanceVar.Func_Hide("AlertShowSpecialItem");
                InputMng.instance.Start("AlertMediator");
                if (closeDescriptionCallBackVar != null)
                {
                    closeDescriptionCallBackVar();
                }
            }
        }

        /// <summary>
        /// Hides NovicePacks and all its panels, runs closeDescriptionCallBackVar, then starts
        /// InputMng under its own "show novice packs carbs" key.
        /// </summary>
        private void CloseDescription(GameObject g)
        {
            var parent = _view.transform.Find("NovicePacks");
            var box = parent.Find("LuckBox");
            //关闭父化组件
            parent.gameObject.SetActive(false);
            HideNovicePacks();
            if (closeDescriptionCallBackVar != null)
            {
                closeDescriptionCallBackVar();
            }
            InputMng.instance.Start("show novice packs carbs");
        }


        /// <summary>
        /// Hides the three sub-panels while leaving the NovicePacks root as it is. The open methods
        /// call this before showing a single panel.
        /// </summary>
        private void HideNovicePacks()
        {
            var parent = _view.transform.Find("NovicePacks");
            var box = parent.Find("LuckBox");
            box.gameObject.SetActive(false);
            var award = parent.Find("Award");
            award.gameObject.SetActive(false);
            var description = parent.Find("Description");
            description.gameObject.SetActive(false);
        }
        #endregion

        #region 老玩家回归

        /// <summary>
        /// An exactly empty msg restarts InputMng and returns without showing anything. Otherwise
        /// msg must hold at least two comma-separated integers; fewer parts or non-numeric ones
        /// throw. The first picks the background: 0 shows bg_carb and 1 shows bg_gold, and other
        /// values leave both as they were. The input is cleared on every show.
        /// </summary>
        public void ShowOldUserBack(string msg)
        {
            if (msg == string.Empty)
            {
                InputMng.instance.Start("AlertMediator");
                return;
            }
            var msgInfo = msg.Split(',');
            //0 邀请新玩家。1 绑定邀请人
            int type = Convert.ToInt32(msgInfo[0]);
            //0 乐赚 1 超值
            int from = Convert.ToInt32(msgInfo[1]);
            
            var oldBackalert = _view.transform.Find("OldUserBack").gameObject;
            var btnClose = oldBackalert.transform.Find("Button_close").gameObject;
            var btnSubmit = oldBackalert.transform.Find("Button_submit").gameObject;

            var bgCarbs = oldBackalert.transform.Find("bg_carb").gameObject;
            var bgGold = oldBackalert.transform.Find("bg_gold").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnClose, false, CloseOldUserBack);
            EffectButtonEvent.SetButtonCallBack(btnSubmit, true, SubmitOldUserBack);
            var input = oldBackalert.transform.Find("Input").GetComponent<UIInput>();
            input.value = string.Empty;
            InputMng.instance.Add(btnClose, CloseOldUserBack);
            if (type == 0)
            {
                bgCarbs.SetActive(true);
                bgGold.SetActive(false);
            }
            else if (type == 1)
            {
                bgCarbs.SetActive(false);
                bgGold.SetActive(true);
            }

            oldBackalert.SetActive(true);
        }

        /// <summary>
        /// Hides the old-user popup and runs closeOldUserBackVar if set. It is reached from both
        /// the close button's tween and InputMng.
        /// </summary>
        private void CloseOldUserBack(GameObject g)
        {
            var oldBackalert = _view.transform.Find("OldUserBack").gameObject;
            oldBackalert.SetActive(false);
            if (closeOldUserBackVar != null)
            {
                closeOldUserBackVar();
            }
        }

        public void HideOldUserBack()
        {
            var oldBackalert = _view.transform.Find("OldUserBack").gameObject;
            oldBackalert.SetActive(false);
        }

        /// <summary>
        /// Input that is blank after trimming, or equal to the fixed hint text, is cleared, and an
        /// AlertMediatorshow_message_public notification is sent instead of a submit. Any other
        /// input is passed to submitOldUserBackVar untrimmed, and the popup stays open.
        /// </summary>
        private void SubmitOldUserBack(GameObject g)
        {
            var oldBackalert = _view.transform.Find("OldUserBack").gameObject;
            var input = oldBackalert.transform.Find("Input").GetComponent<UIInput>();
            if (input.value.Trim() == string.Empty || input.value.Trim() == "输入邀请人的账号")
            {
                CancleInput();
                GameFacade.Instance.SendNotification(
                    "AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("130102")));
                return;
            }

            if (submitOldUserBackVar != null)
            {
                submitOldUserBackVar(input.value);
            }
        }

        public void CancleInput()
        {
            var oldBackalert = _view.transform.Find("OldUserBack").gameObject;
            var input = oldBackalert.transform.Find("Input").GetComponent<UIInput>();
            input.value = string.Empty;
        }
        #endregion

        #region 老玩家回归——分享赠送奖励

        /// <summary>
        /// The panel is visible only while GAAlertProxy._isShareGiftInitVar is set, but bindings,
        /// labels and progress are refreshed either way. Progress is view_count / view_max in
        /// floats, so 3 of 10 gives 0.3, and view_max 0 gives NaN or infinity instead of throwing.
        /// award_type 0 to 3 picks one icon and price text; any other type leaves all four icons
        /// hidden and the price text unchanged.
        /// </summary>
        public void ShowShareGetAward()
        {
            var shareGetAward = _view.transform.Find("ShareGetAward");
            shareGetAward.gameObject.SetActive(GAAlertProxy._isShareGiftInitVar);

            //关闭按钮事件
            var closeBtn = shareGetAward.Find("BtnClose").gameObject;
            EffectButtonEvent.SetButtonCallBack(closeBtn, false, CloseShareGetAward);
            InputMng.instance.Add(closeBtn, CloseShareGetAward);

            //刷新按钮事件
            var RefreshBtn = shareGetAward.Find("BtnRefresh").gameObject;
            EffectButtonEvent.SetButtonCallBack(RefreshBtn, false, RefreshShareGetAward);

            //分享按钮事件
            var ShareBtn = shareGetAward.Find("BtnShare").gameObject;
            EffectButtonEvent.SetButtonCallBack(ShareBtn, true, ShareGetAward);


            //领取奖励按钮事件
            var GetAwardBtn = shareGetAward.Find("BtnGetAward").gameObject;
            EffectButtonEvent.SetButtonCallBack(GetAwardBtn, true, GetAward);

            // share_state 2 hides the overlay sprite on the get-award button; every other state
            // shows it.
            if (ShareGift.share_state == 2)
            {
                shareGetAward.Find("BtnGetAward/Sprite").gameObject.SetActive(false);
            }
            else
            {
                shareGetAward.Find("BtnGetAward/Sprite").gameObject.SetActive(true);

            }

            var wxUserName = FriendTable.GetWxUserName();
            // The share button's overlay is shown when WeChat is not installed or cannot be sent
            // to.
            if (!Main.instance.IsInstallWechat() || !Main.instance.IsSuportSendToWechat())
            {
                shareGetAward.Find("BtnShare/Sprite").gameObject.SetActive(true);
            }
            else
            {
                shareGetAward.Find("BtnShare/Sprite").gameObject.SetActive(false);
            }
            var scroll = shareGetAward.Find("Scroll Bar/Foreground").GetComponent<Animation>();
            var lbTitle = shareGetAward.Find("lb_title").GetComponent<UILabel>();
            lbTitle.text = GATextManager.Instance.GetByID("160048");

            var labDescribe = shareGetAward.Find("Lab_describe").GetComponent<UILabel>();
            labDescribe.text = GATextManager.Instance.GetByID("160049", "" + ShareGift.view_max);

            var labTiming = shareGetAward.Find("Lab_timing").GetComponent<UILabel>();
            // end_leave_time is multiplied by 60 before DateConvert.DateDiff formats it.
            var timeCount = DateConvert.DateDiff(ShareGift.end_leave_time * 60);
            labTiming.text = GATextManager.Instance.GetByID("160052", timeCount);


            var iconDou = shareGetAward.Find("AwardIcon_dou").gameObject;


            var labPrice = shareGetAward.Find("Lab_price").GetComponent<UILabel>();
            var iconCrab = shareGetAward.Find("AwardIcon_crab").gameObject;

            var iconZuan = shareGetAward.Find("AwardIcon_zuan").gameObject;
            var iconredzuan = shareGetAward.Find("AwardIcon_reddiamond").gameObject;

            //进度条
            var listener = shareGetAward.Find("Scroll Bar").GetComponent<UISlider>();
            var _cur = (float)ShareGift.view_count / (float)ShareGift.view_max;
            listener.value = _cur;

            iconCrab.SetActive(false);
            iconDou.SetActive(false);
            iconZuan.SetActive(false);
            iconredzuan.SetActive(false);
            switch (ShareGift.award_type)
            {
                case 0:
                    iconDou.SetActive(true);
                    labPrice.text = GATextManager.Instance.GetByID("160050", "" + ShareGift.award_value);
                    break;
                case 1:
                    iconCrab.SetActive(true);
                    labPrice.text = GATextManager.Instance.GetByID("160051", "" + ShareGift.award_value);
                    break;
                case 2:
                    iconZuan.SetActive(true);
                    labPrice.text = GATextManager.Instance.GetByID("160061", "" + ShareGift.award_value);
                    break;
                case 3:
                    iconredzuan.SetActive(true);
                    labPrice.text = GATextManager.Instance.GetByID("160062", "" + ShareGift.award_value);
                    break;
                default:
                    break;
            }

            var labCompletion = shareGetAward.Find("Lab_Completion").GetComponent<UILabel>();
            labCompletion.text = GATextManager.Instance.GetByID("160053", ShareGift.view_count + string.Empty, ShareGift.view_max + string.Empty);

            var labTip = shareGetAward.Find("Lab_tip").GetComponent<UILabel>();
            labTip.text = GATextManager.Instance.GetByID("160054");


            // The progress animation plays only on the first show after RefreshShareGetAward sets
            // the flag, and the flag is then cleared so later shows stay still.
            if (aproxy.IsShareGiftRefresh)
            {
                scroll.Play();
                aproxy.IsShareGiftRefresh = false;
            }
        }

        /// <summary>
        /// 分享得奖励
        /// </summary>
        /// <param name="g"></param>
        private void ShareGetAward(GameObject g)
        {
            // Runs submitShareGetAwardVar if set. The panel stays open.
            if (submitShareGetAwardVar != null)
            {
                submitShareGetAwardVar();
            }
        }
        /// <summary>
        /// 领取奖励
        /// </summary>
        /// <param name="g"></param>
        private void GetAward(GameObject g)
        {
            // Hides the panel, releases its mask key and asks the proxy to request the award. The
            // init flag is left as it is.
            var shareGetAward = _view.transform.Find("ShareGetAward").gameObject;
            shareGetAward.SetActive(false);
            GAUIMask.InstanceVar.Func_UnLock("AlertMediatorshow share get award");
            aproxy.RequestWXGetAward();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="g"></param>
        public void CloseShareGetAward(GameObject g)
        {
            // Hides the panel and releases its key. Clearing _isShareGiftInitVar keeps later
            // ShowShareGetAward calls hidden until it is set again.
            var shareGetAward = _view.transform.Find("ShareGetAward").gameObject;
            shareGetAward.SetActive(false);
            GAUIMask.InstanceVar.Func_UnLock("AlertMediatorshow share get award");
            GAAlertProxy._isShareGiftInitVar = false;
        }

        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="g"></param>
        public void RefreshShareGetAward(GameObject g)
        {
            //发送刷新进度条消息
            aproxy.IsShareGiftRefresh = true;
            // Sets IsShareGiftRefresh so the re-show posted here plays the progress animation. The
            // refresh overlay is then shown for about three seconds through UpdateBtnState.
            GameFacade.Instance.SendNotification("show share get award");

            _view.transform.Find("ShareGetAward/BtnRefresh/Sprite").gameObject.SetActive(true);
            Main.instance.StartCoroutine(UpdateBtnState(3));
        }

        /// <summary>
        /// Waits dut whole seconds and then hides the refresh overlay. _view is checked only before
        /// the wait. The loop ends only when dut reaches exactly 0, so it expects a non-negative
        /// count; 0 hides immediately.
        /// </summary>
        IEnumerator UpdateBtnState(int dut)
        {
            if (_view != null)
            {
                while (dut != 0)
                {
                    yield return new WaitForSeconds(1);
                    dut--;
                }
                _view.transform.Find("ShareGetAward/BtnRefresh/Sprite").gameObject.SetActive(false);
            }
        }
        #endregion

        #region 充值送

        /// <summary>
        /// Records the open time for the close-click guard, stores the callback and hides the
        /// message, refresh and recharge controls. It swaps the AlertMediator lock for
        /// ShowRechargeFavourable (passing 59) and loads the image named from RechargeItem_Yh's id
        /// and image version, so id 7 with version 2 gives hall_img/cz_yh/7_2.png, passing 0 as the
        /// load version. LoadFavourablePicFinish decides which controls appear.
        /// </summary>
        public void ShowRechargeFavourable(Action<bool> callback)
        {

            currentTime = Time.time;
            rechargeFavourableCallBack = callback;
            var texture = _rechargeFavourable.transform.Find("active/icon").gameObject;
            var str = GAEntry.getIconPath + "/hall_img/cz_yh/" + RechargeItem_Yh.cz_yhid + "_" + RechargeItem_Yh.img_vesion + ".png";
            

            // Registers the backdrop collider with InputMng on every show; CloseRechargeFavourable
            // is the handler.
            InputMng.instance.Add(this._btnRechargeFavourablePictureVar, CloseRechargeFavourable);

            this._rechargeFavourable.gameObject.SetActive(true);
            this._rechargeFavourable.transform.Find("Label_Msg").gameObject.SetActive(false);
            this._rechargeFavourable.transform.Find("btn_refresh").gameObject.SetActive(false);
            _btnRecharge.SetActive(false);
            _btnRefreshVar.SetActive(false);

            GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
            GAUIMask.InstanceVar.Func_Lock("ShowRechargeFavourable",59);

            GAUILoading.InstanceVar.Func_Show("ShowRechargeFavourable",70);
            GALoadWebTexture.InstanceVar.Func_LoadTexture2D(texture, str,0, LoadFavourablePicFinish);
        }

        /// <summary>
        /// The loading indicator is hidden first in both cases. On success in a friend-table room
        /// view the popup closes through CloseRechargeFavourable(null), which skips the one-second
        /// guard and reports true to the callback. Otherwise success shows the recharge button and
        /// failure shows the message and refresh button.
        /// </summary>
        private void LoadFavourablePicFinish(int sucess)
        {
            GAUILoading.InstanceVar.Func_Hide("ShowRechargeFavourable");
            if (sucess == 1)
            {
                var rp = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
                if (rp.isFriendTableViewVar)
                {
                    CloseRechargeFavourable(null);
                    return;
                }
                var texture = _rechargeFavourable.transform.Find("active/icon").gameObject;
                var uitexture = texture.GetComponent<UITexture>();
                // The loaded texture is switched to clamp wrapping and bilinear filtering before
                // it is shown.
                uitexture.mainTexture.wrapMode = TextureWrapMode.Clamp;
                uitexture.mainTexture.filterMode = FilterMode.Bilinear;

                //当加载成功了就显示
                this._rechargeFavourable.transform.Find("Label_Msg").gameObject.SetActive(false);
                this._rechargeFavourable.transform.Find("btn_refresh").gameObject.SetActive(false);
                _btnRecharge.SetActive(true);
            }
            else
            {
                this._rechargeFavourable.transform.Find("Label_Msg").gameObject.SetActive(true);
                this._rechargeFavourable.transform.Find("btn_refresh").gameObject.SetActive(true);
                _btnRefreshVar.SetActive(true);
            }
        }

        /// <summary>
        /// A retry re-runs the whole show with the same callback, which also resets the open time.
        /// </summary>
        private void LoadFavourablePicRetry(GameObject g)
        {
            ShowRechargeFavourable(rechargeFavourableCallBack);
        }

        /// <summary>
        /// Closes the offer and releases its lock without calling rechargeFavourableCallBack.
        /// Instead the callback is handed to toRecharge if that is set.
        /// </summary>
        public void Recharge(GameObject g)
        {
            this._rechargeFavourable.gameObject.SetActive(false);
            GAUIMask.InstanceVar.Func_UnLock("ShowRechargeFavourable");
            InputMng.instance.Start();
            if (this.toRecharge != null)
            {
                this.toRecharge(rechargeFavourableCallBack);
            }
        }


        /// <summary>
        /// A non-null object clicked less than one second after opening is ignored, so a backdrop
        /// click right after the popup appears does not close it. A null argument always closes.
        /// Closing restarts InputMng, hides the popup and loading indicator, releases the lock,
        /// reports true to rechargeFavourableCallBack and then raises closeRechargeFavourable.
        /// </summary>
        public void CloseRechargeFavourable(GameObject g)
        {
            if (g != null && Time.time - currentTime < 1)
            {
                return;
            }
            InputMng.instance.Start();
            this._rechargeFavourable.gameObject.SetActive(false);
            GAUILoading.InstanceVar.Func_Hide("ShowRechargeFavourable");
            GAUIMask.InstanceVar.Func_UnLock("ShowRechargeFavourable");
            if (rechargeFavourableCallBack != null)
            {
                rechargeFavourableCallBack(true);
            }
            if (closeRechargeFavourable != null)
            {
                closeRechargeFavourable();
            }
        }
        #endregion

        #region 同IP检测
        public void CheckSameIp()
        {
        }

        /// <summary>
        /// Scans the current table's seats by display seat number and skips seat 0 and the given
        /// index. It returns true on the first player whose ip_value equals ip; empty seats are
        /// skipped, and it returns false when no seat matches.
        /// </summary>
        private bool IsHasSameIp(string ip, int index)
        {
            GameTable table = TableMessageEvent.m_gameTable;
            for (int i = 0; i < table.site_count; i++)
            {
                if (i == index || i == 0)
                {
                    continue;
                }
                TableSite site = table.GetTableSiteByDSite(i);
                if (site != null)
                {
                    GameMember member = site.m_player;
                    if (member.ip_value == ip)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Hides the SameIP child of the view; nothing else in this class changes it.
        /// </summary>
        public void HideSameIp()
        {
            var sameIp = _view.transform.Find("SameIP").gameObject;
            sameIp.SetActive(false);
        }
        #endregion
    }
}
