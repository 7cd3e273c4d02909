/*
 * Builds and drives the main lobby screen. Func_InitView finds the anchored panels under the view
 * root and wires each button so that a press reports the button's GameObject name through the
 * functionVar event. It also fills labels from GATextManager text IDs. Player data from
 * PlayerProxy feeds the name, bean, ticket, portrait, rank and VIP widgets, and
 * Func_RefreshPupMsgCount turns a five-entry count array into red badge tips. The background
 * methods are static and work through static fields, so they act on whichever instance ran
 * Func_InitView last. Tip bubbles are shown by delayed coroutines gated by dates kept in
 * PlayerPrefs, then hidden by two per-frame handlers on Main.updateEvent that
 * Func_DectroyUpdateEvent removes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using XLua;
using Time = UnityEngine.Time;


namespace PelleVex
{
    /// <summary>
    /// The XLua Hotfix attribute marks the class so that Lua patches can replace its methods at run
    /// time.
    /// </summary>
    [Hotfix]
    public class GALobbyView : GAViewBase
    {
        //回调本类事件
        public event Action<string> functionVar;

        public event Action<int> selectGameVar;


        /// <summary>
        /// 游戏分类
        /// </summary>
        public Transform _gameTypeVar;

        /// <summary>
        /// Root of the settings menu, whose buttons live under Panel/menu. Func_ShowCenterPanel and
        /// Func_ShowCenterPanelEvent show it; Func_CloseCenterPanel and Func_CloseSecondUI hide it.
        /// </summary>
        public Transform _centerVar;


        /// <summary>
        /// Share page root. It is hidden during init and becomes visible from Func_ShowSharePage or
        /// from the end of CaptureScreen.
        /// </summary>
        public Transform sharepageVar;

        private bool _isInit = false;

        //顶部
        public GameObject _bgStartVar;
        /// <summary>
        /// Static so the static background methods can reach it without an instance. Each
        /// Func_InitView overwrites it, and Func_SetDefaultBackground and Func_Backbackground1
        /// return early while it is still null.
        /// </summary>
        public static GameObject _bgLobbyVar;
        /// <summary>
        /// Room background. It is hidden at init, shown opposite the lobby background by
        /// Func_TopActive, and read by Func_GetBackGround2Texture.
        /// </summary>
        public static GameObject _bgRoomVar;
        public GameObject _sharebtnVar;
        public GameObject _MshareClosebtnVar;
        public GameObject _share_friendVar;
        public GameObject _share_circleVar;
        public GameObject _WshareClosebtnVar;
        public GameObject _WshareCopyVar;
        public GameObject _WshareCopyBtnVar;

        /// <summary>
        /// The anchor transforms are static so Func_SetBottomSidebar and Func_SetTopSidebar can
        /// toggle them from static code; both null-check each one before use.
        /// </summary>
        public static Transform _bottomRightVar; //右下角
        public static Transform _topLeftVar; //左上角
        public static Transform _topRightVar; //右上角
        public static Transform _bottomLeftVar;
        public static Transform _bottomCenterVar;


        /// <summary>
        /// Rank reminder bubble, shown by Func_SetRankTips. Func_TimeAwardUpdata hides it once
        /// awardtimerVar reaches 4 seconds.
        /// </summary>
        public GameObject rankTipVar; //排行榜Tips

        /// <summary>
        /// Gold bill bubble at topright/goldtips/goldtips. It shares awardtimerVar with the rank
        /// bubble, so both are hidden on the same frame.
        /// </summary>
        private GameObject _goldTipVar; //账单Tips

        /// <summary>
        /// Gift bubble at topright/gifttips/gifttips. It is timed by receivetimerVar and hidden by
        /// Func_TimeReceiveUpdata.
        /// </summary>
        private GameObject _giftTipVar; //邮箱Tips

        private GameObject _clockVar; //首页时间

        /// <summary>
        /// Label child of the clock. Func_TimeReceiveUpdata rewrites it every frame.
        /// </summary>
        private GameObject _clocktimeVar; //首页时间

        private List<Transform> msgcountVar; //节目数据

        /// <summary>
        /// Label under the Windows share page's copy field. Func_CopyText copies its text to the
        /// clipboard.
        /// </summary>
        private UILabel urlLabelVar;
        /// <summary>
        /// Written by Func_RefreshPupMsgCount from the bill count. Func_SetAwradTips reads it
        /// through ishowAwardTips.
        /// </summary>
        private bool showAwardTips = false;

        private Transform lableAddress;


        public bool ishowAwardTips
        {
            get { return this.showAwardTips; }
            set { this.showAwardTips = value; }
        }

        /// <summary>
        /// Fetched once in Func_InitView and read by Func_SetRank and by the init call to
        /// Func_UpdateRoleInfo. Func_ShowCenterPanel fetches its own copy instead.
        /// </summary>
        private PlayerProxy pproxyVar;
        /// <summary>
        /// Cached screen capture. The first Func_ShowSharePage fills it through CaptureScreen;
        /// later calls reuse it without capturing again.
        /// </summary>
        private Texture2D gameicons;

        /// <summary>
        /// Seconds since the gold or rank bubble was last armed. The start value of 20 is already
        /// past the 4-second limit, so any visible bubble is hidden on the first update frame.
        /// Setting it to 0 gives a bubble about four seconds on screen.
        /// </summary>
        private float awardtimerVar = 20;
        /// <summary>
        /// Same timer for the gift bubble. The 4-second limit is checked in Func_TimeReceiveUpdata,
        /// and Func_SetReceiveTips and Func_AnimationTime reset it.
        /// </summary>
        private float receivetimerVar = 20;

        private float awardplayVar = 1;


        /// <summary>
        /// No setup runs here; all widget lookups and bindings happen in Func_InitView.
        /// </summary>
        public GALobbyView(UIAsset asset) : base(asset)
        {
        }

        /// <summary>
        /// Runs the base initialisation first, then resolves every anchor and child path from the
        /// view root. Any path missing from the prefab throws a NullReferenceException at the
        /// .gameObject access and stops the remaining setup.
        /// </summary>
        protected override void Func_InitView()
        {
            base.Func_InitView();

            // Must be resolved before Func_UpdateRoleInfo and Func_SetRank further down, which
            // both read pproxyVar.MyInfo.
            pproxyVar = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;

            // Sets this panel's draw depth to -10.
            this._view.GetComponent<UIPanel>().depth = -10;


            _topLeftVar = _view.transform.Find("topleft");


            _topRightVar = _view.transform.Find("topright");
            // Button pattern used throughout: EffectButtonEvent gets the button itself as target,
            // and onPress(GameObject) as the callback passed to SetPlayTweenFinishCallBackWithObj.
            // The press therefore reaches functionVar as the button's name.
            EffectButtonEvent.Get(_topRightVar.Find("btn_msg").gameObject).SetTarget(
                _topRightVar.Find("btn_msg").gameObject);
            EffectButtonEvent.Get(_topRightVar.Find("btn_msg").gameObject)
                .SetPlayTweenFinishCallBackWithObj(onPress);

            EffectButtonEvent.Get(_topLeftVar.Find("btn_help").gameObject).SetTarget(
                _topLeftVar.Find("btn_help").gameObject);
            EffectButtonEvent.Get(_topLeftVar.Find("btn_help").gameObject).SetPlayTweenFinishCallBackWithObj(onPress);

            _topRightVar = _view.transform.Find("topright");
            this._goldTipVar = _topRightVar.transform.Find("goldtips/goldtips").gameObject;
            this._giftTipVar = _topRightVar.transform.Find("gifttips/gifttips").gameObject;

            // The clock and its time label are cached here for Func_TimeReceiveUpdata, which
            // touches them every frame.
            this._clockVar = _view.transform.Find("clock").gameObject;
            this._clocktimeVar = _view.transform.Find("clock/time").gameObject;

            EffectButtonEvent.Get(_topRightVar.Find("btn_gift").gameObject).SetTarget(
                _topRightVar.Find("btn_gift").gameObject);
            EffectButtonEvent.Get(_topRightVar.Find("btn_gift").gameObject).SetPlayTweenFinishCallBackWithObj(onPress);

            EffectButtonEvent.Get(_topRightVar.Find("btn_gold").gameObject).SetTarget(
                _topRightVar.Find("btn_gold").gameObject);
            EffectButtonEvent.Get(_topRightVar.Find("btn_gold").gameObject).SetPlayTweenFinishCallBackWithObj(onPress);

            EffectButtonEvent.Get(_topRightVar.Find("btn_set").gameObject).SetTarget(
                _topRightVar.Find("btn_set").gameObject);
            EffectButtonEvent.Get(_topRightVar.Find("btn_set").gameObject).SetPlayTweenFinishCallBackWithObj(onPress);


            _centerVar = _view.transform.Find("center");
            EffectButtonEvent.Get(_centerVar.Find("Panel/menu/btn_sound").gameObject).SetTarget(
                _centerVar.Find("Panel/menu/btn_sound").gameObject);
            EffectButtonEvent.Get(_centerVar.Find("Panel/menu/btn_sound").gameObject)
                .SetPlayTweenFinishCallBackWithObj(onPress);

            EffectButtonEvent.Get(_centerVar.Find("Panel/menu/btn_user").gameObject).SetTarget(
                _centerVar.Find("Panel/menu/btn_user").gameObject);
            EffectButtonEvent.Get(_centerVar.Find("Panel/menu/btn_user").gameObject)
                .SetPlayTweenFinishCallBackWithObj(onPress);

            EffectButtonEvent.Get(_centerVar.Find("Panel/menu/btn_Clear").gameObject).SetTarget(
                _centerVar.Find("Panel/menu/btn_Clear").gameObject);
            EffectButtonEvent.Get(_centerVar.Find("Panel/menu/btn_Clear").gameObject)
                .SetPlayTweenFinishCallBackWithObj(onPress);

            EffectButtonEvent.Get(_centerVar.Find("Panel/menu/btn_change").gameObject).SetTarget(
                _centerVar.Find("Panel/menu/btn_change").gameObject);
            EffectButtonEvent.Get(_centerVar.Find("Panel/menu/btn_change").gameObject)
                .SetPlayTweenFinishCallBackWithObj(onPress);

            EffectButtonEvent.Get(_centerVar.Find("Panel/menu/btn_bug").gameObject).SetTarget(
                _centerVar.Find("Panel/menu/btn_bug").gameObject);
            EffectButtonEvent.Get(_centerVar.Find("Panel/menu/btn_bug").gameObject).SetPlayTweenFinishCallBackWithObj(
                onPress);

            EffectButtonEvent.Get(_centerVar.Find("Panel/menu/btn_binding").gameObject).SetTarget(
                _centerVar.Find("Panel/menu/btn_binding").gameObject);
            EffectButtonEvent.Get(_centerVar.Find("Panel/menu/btn_binding").gameObject)
                .SetPlayTweenFinishCallBackWithObj(onPress);

            EffectButtonEvent.Get(_centerVar.Find("Panel/menu/btn_AboutUs").gameObject).SetTarget(
                _centerVar.Find("Panel/menu/btn_AboutUs").gameObject);
            EffectButtonEvent.Get(_centerVar.Find("Panel/menu/btn_AboutUs").gameObject)
                .SetPlayTweenFinishCallBackWithObj(onPress);
            // The About Us caption and its shadow label both take text entry 200118 so the two
            // stay identical.
            _centerVar.Find("Panel/menu/btn_AboutUs/text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("200118");
            _centerVar.Find("Panel/menu/btn_AboutUs/text_shadow").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("200118");

            // The mahjong button is found with FindChild here, and SetMajhongShow and
            // Func_SetMajhongHide resize and toggle it later.
            EffectButtonEvent.Get(_topRightVar.FindChild("btn_mahjong").gameObject).SetTarget(
                _topRightVar.FindChild("btn_mahjong").gameObject);
            EffectButtonEvent.Get(_topRightVar.FindChild("btn_mahjong").gameObject)
                .SetPlayTweenFinishCallBackWithObj(onPress);

            EffectButtonEvent.Get(_centerVar.Find("Panel/menu/close").gameObject).SetTarget(
                _centerVar.Find("Panel/menu/close").gameObject);
            EffectButtonEvent.Get(_centerVar.Find("Panel/menu/close").gameObject).SetPlayTweenFinishCallBackWithObj(
                onPress);
            // IsPressTruePlaySound is switched off on the menu close button, as it is for both
            // share close buttons.
            EffectButtonEvent.Get(_centerVar.Find("Panel/menu/close").gameObject).IsPressTruePlaySound = false;

            _bottomLeftVar = _view.transform.Find("bottomleft");

            // The relief button starts hidden until Func_UpdateReliefBtn(true) shows it.
            _bottomLeftVar.Find("relief").gameObject.SetActive(false);
            // Relief and bg_photo use UIEventListener.onPress, so they go to the two-argument
            // onPress overload, which reacts only to the press-down state.
            UIEventListener.Get(_bottomLeftVar.Find("relief").gameObject).onPress += onPress;
            EffectButtonEvent.Get(_bottomLeftVar.Find("btnFlush").gameObject).SetTarget(
                _bottomLeftVar.Find("btnFlush").gameObject);
            EffectButtonEvent.Get(_bottomLeftVar.Find("btnFlush").gameObject)
                .SetPlayTweenFinishCallBackWithObj(onPress);

            EffectButtonEvent.Get(_bottomLeftVar.Find("btn_gift").gameObject).SetTarget(
                _bottomLeftVar.Find("btn_gift").gameObject);
            EffectButtonEvent.Get(_bottomLeftVar.Find("btn_gift").gameObject).SetPlayTweenFinishCallBackWithObj(
                onPress);

            // A btn_store also exists under bottomcenter, and btn_gift under topright. Each pair
            // reports the same name through functionVar, so listeners cannot tell the two apart.
            EffectButtonEvent.Get(_bottomLeftVar.Find("btn_store").gameObject).SetTarget(
                _bottomLeftVar.Find("btn_store").gameObject);
            EffectButtonEvent.Get(_bottomLeftVar.Find("btn_store").gameObject)
                .SetPlayTweenFinishCallBackWithObj(onPress);


            _bottomRightVar = _view.transform.Find("bottomright");
            // The share award and month card buttons pass their bg child as a second target to
            // SetTarget.
            EffectButtonEvent.Get(_bottomRightVar.Find("share_award").gameObject).SetTarget(
                _bottomRightVar.Find("share_award").gameObject,
                _bottomRightVar.Find("share_award/bg").gameObject);
            EffectButtonEvent.Get(_bottomRightVar.Find("share_award").gameObject)
                .SetPlayTweenFinishCallBackWithObj(onPress);

            EffectButtonEvent.Get(_bottomRightVar.Find("month_card").gameObject).SetTarget(
                _bottomRightVar.Find("month_card").gameObject,
                _bottomRightVar.Find("month_card/bg").gameObject);
            EffectButtonEvent.Get(_bottomRightVar.Find("month_card").gameObject)
                .SetPlayTweenFinishCallBackWithObj(onPress);

            _bottomCenterVar = _view.transform.Find("bottomcenter");

            EffectButtonEvent.Get(_bottomCenterVar.Find("btn_bag").gameObject).SetTarget(
                _bottomCenterVar.Find("btn_bag").gameObject);
            EffectButtonEvent.Get(_bottomCenterVar.Find("btn_bag").gameObject).SetPlayTweenFinishCallBackWithObj(
                onPress);

            EffectButtonEvent.Get(_bottomCenterVar.Find("btn_store").gameObject).SetTarget(
                _bottomCenterVar.Find("btn_store").gameObject);
            EffectButtonEvent.Get(_bottomCenterVar.Find("btn_store").gameObject)
                .SetPlayTweenFinishCallBackWithObj(onPress);

            EffectButtonEvent.Get(_bottomCenterVar.Find("btn_rank").gameObject).SetTarget(
                _bottomCenterVar.Find("btn_rank").gameObject);
            EffectButtonEvent.Get(_bottomCenterVar.Find("btn_rank").gameObject)
                .SetPlayTweenFinishCallBackWithObj(onPress);

            //VIP
            EffectButtonEvent.Get(_bottomRightVar.Find("VIP").gameObject).SetTarget(
                _bottomRightVar.Find("VIP").gameObject);
            EffectButtonEvent.Get(_bottomRightVar.Find("VIP").gameObject).SetPlayTweenFinishCallBackWithObj(
                onPress);

            // The portrait frame has no EffectButtonEvent binding; presses on it go through the
            // UIEventListener overload of onPress.
            UIEventListener.Get(_bottomLeftVar.Find("bg_photo").gameObject).onPress += onPress;

            //背景
            _bgStartVar = _view.transform.Find("background").gameObject;
            // The lobby and room backgrounds go into the static fields, and their parent holds the
            // bklist children that Func_SetBk switches between.
            _bgLobbyVar = _view.transform.Find("background1").gameObject;
            _bgRoomVar = _view.transform.Find("background2").gameObject;
            // The room background starts hidden, so the lobby background is what shows after init.
            _bgRoomVar.gameObject.SetActive(false);

            sharepageVar = _view.transform.Find("sharepage");

            sharepageVar.Find("Panel/moblie_menu/titel").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130083");
            sharepageVar.Find("Panel/windows_menu/titel").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130083");
            _sharebtnVar = _topRightVar.Find("btn_share").gameObject;
            EffectButtonEvent.Get(_sharebtnVar).SetTarget(_sharebtnVar);
            EffectButtonEvent.Get(_sharebtnVar).SetPlayTweenFinishCallBackWithObj(onPress);
            // When hall_userinfo[9] equals 1 the share button is hidden outright. Otherwise
            // SetShareBtnActive decides from text entry 260020. Func_SetTicketTaskHide repeats the
            // same check.
            if (RenvoVio.BaseCom.GameClient.hall_userinfo[9] == 1)
            {
                _sharebtnVar.gameObject.SetActive(false);
            }
            else
            {
                SetShareBtnActive(true);
            }

            // The mobile and Windows share menus each have their own close button, and both are
            // bound to onPress.
            _MshareClosebtnVar = sharepageVar.Find("Panel/moblie_menu/share_close").gameObject;
            EffectButtonEvent.Get(_MshareClosebtnVar).SetTarget(_MshareClosebtnVar);
            EffectButtonEvent.Get(_MshareClosebtnVar).SetPlayTweenFinishCallBackWithObj(onPress);
            EffectButtonEvent.Get(_MshareClosebtnVar).IsPressTruePlaySound = false;

            _WshareClosebtnVar = sharepageVar.Find("Panel/windows_menu/share_close").gameObject;
            EffectButtonEvent.Get(_WshareClosebtnVar).SetTarget(_WshareClosebtnVar);
            EffectButtonEvent.Get(_WshareClosebtnVar).SetPlayTweenFinishCallBackWithObj(onPress);
            EffectButtonEvent.Get(_WshareClosebtnVar).IsPressTruePlaySound = false;

            // The friend and circle share buttons pass themselves as both SetTarget arguments and
            // report through onPress.
            _share_friendVar = sharepageVar.Find("Panel/moblie_menu/share_friend").gameObject;
            EffectButtonEvent.Get(_share_friendVar)
                .SetTarget(_share_friendVar, _share_friendVar);
            EffectButtonEvent.Get(_share_friendVar).SetPlayTweenFinishCallBackWithObj(onPress);

            _share_circleVar = sharepageVar.Find("Panel/moblie_menu/share_circle").gameObject;
            EffectButtonEvent.Get(_share_circleVar).SetTarget(_share_circleVar, _share_circleVar);
            EffectButtonEvent.Get(_share_circleVar).SetPlayTweenFinishCallBackWithObj(onPress);

            sharepageVar.Find("Panel/moblie_menu/tips1").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130084");
            sharepageVar.Find("Panel/moblie_menu/tips2").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130085");

            // The page is hidden before the Windows labels below are filled; inactive objects can
            // still be found and edited through Find.
            sharepageVar.gameObject.SetActive(false);

            sharepageVar.Find("Panel/windows_menu/tips1").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130084");
            
            _WshareCopyVar = sharepageVar.Find("Panel/windows_menu/copy").gameObject;
            _WshareCopyBtnVar = sharepageVar.Find("Panel/windows_menu/copy_btn").gameObject;
            EffectButtonEvent.Get(_WshareCopyBtnVar).SetTarget(_WshareCopyBtnVar, _WshareCopyBtnVar);
            // The copy button uses CopyCallBack instead of onPress. The copy is therefore neither
            // reported through functionVar nor gated by GAStoreProxy.CanSumitForm.
            EffectButtonEvent.Get(_WshareCopyBtnVar).SetPlayTweenFinishCallBackWithObj(CopyCallBack);
            
            string uname = RenvoVio.GameHall.XDataMessage.m_GameClient.GetMyUserId();
            urlLabelVar = _WshareCopyVar.transform.Find("text").GetComponent<UILabel>();
            // The copy field's value and its visible label both take the URL from SvrConfig entry
            // 100100015u. Func_CopyText copies from the label.
            _WshareCopyVar.GetComponent<UITextSelect>().value =
                GAAssetsManager.Instance.SvrConfig[100100015u].url;
            _WshareCopyVar.transform.Find("text").GetComponent<UILabel>().text =
                GAAssetsManager.Instance.SvrConfig[100100015u].url;

            // The bill background texture is fetched by the name common_01 from
            // GATextureResManager.
            _bottomLeftVar.Find("bg_billbk")
                .GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName(@"common_01");

            // Populates the player widgets from the proxy once at start-up; this also runs
            // Func_SetRank and Func_SetVIPGrade.
            Func_UpdateRoleInfo(pproxyVar.MyInfo);
            // rankTipVar is assigned before the update handlers are subscribed, because
            // Func_TimeAwardUpdata reads it on every frame.
            rankTipVar = _view.transform.Find("bottomcenter/btn_rank/Tip").gameObject;
            rankTipVar.SetActive(false);
            // These two per-frame handlers stay subscribed until Func_DectroyUpdateEvent removes
            // them.
            Main.updateEvent += Func_TimeAwardUpdata;
            Main.updateEvent += Func_TimeReceiveUpdata;
            Func_SetRank();
            Func_SetVIPGrade();

            // The rank reminder coroutine starts here only when the alert proxy reports
            // MessageQueueComplete; otherwise init does not start it.
            var alertProxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;
            if (alertProxy.MessageQueueComplete)
            {
                Main.instance.StartCoroutine(Func_SetRankTips());
            }


            lableAddress = _bottomLeftVar.Find("Label_address");
            Func_ShowAddress();
        }

        public void Func_ShowAddress()
        {
        }


        /// <summary>
        /// Text entry 260020 controls share visibility. A null, empty or "0" entry lets the
        /// requested state through; any other value hides the button. For example, "1" with state
        /// true still hides it.
        /// </summary>
        private void SetShareBtnActive(bool state)
        {
            // 隐藏分享
            var str = GATextManager.Instance.GetByID("260020");
            // The first two branches have the same effect, so an empty entry and "0" behave
            // identically.
            if (string.IsNullOrEmpty(str))
            {
                _sharebtnVar.gameObject.SetActive(state);
            }
            else if (str == "0")
            {
                _sharebtnVar.gameObject.SetActive(state);
            }
            else
            {
                _sharebtnVar.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Exposes the base view root GameObject.
        /// </summary>
        public GameObject Root
        {
            get { return _view; }
        }

        public void Func_UpdatePhoneBillMatchBtn(bool show)
        {
            if (_view == null) return;
        }


        /// <summary>
        /// Removes the handlers added in Func_InitView. Removing a delegate that is not subscribed
        /// does nothing in C#, so extra calls are harmless. Without this call Main keeps invoking
        /// them and they keep touching this view's objects.
        /// </summary>
        public void Func_DectroyUpdateEvent()
        {
            Main.updateEvent -= Func_TimeAwardUpdata;
            Main.updateEvent -= Func_TimeReceiveUpdata;
        }


        public void Func_UpdatePhoneBillMatch(RenvoVio.BaseCom.Recharge_Match_Task rmatch_task)
        {
        }

        //显示UI
        public void Func_ShowUI()
        {
            // Does nothing until a view root exists.
            if (_view == null)
            {
                return;
            }

            _isInit = true;
            _view.SetActive(true);
            // Hides the share award button and reapplies the share-button rule before the base
            // Func_Show runs.
            Func_SetTicketTaskHide();
            base.Func_Show();
        }

        /// <summary>
        /// Takes the VIP icon texture from RoomProxy.Func_GetVipIcon.
        /// </summary>
        public void Func_SetVIPGrade()
        {
            var _roomproxy = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
            var Lab_viptexture = _bottomLeftVar.Find("Lab_vip").GetComponent<UITexture>();
            Lab_viptexture.mainTexture = _roomproxy.Func_GetVipIcon();
            var vipswitch = GATextManager.Instance.GetByID("260051");
            // Visibility changes only when text entry 260051 is non-empty. "1" shows the icon and
            // any other non-empty value hides it, while an empty entry leaves the current state
            // alone.
            if (!String.IsNullOrEmpty(vipswitch))
            {
                Lab_viptexture.gameObject.SetActive(vipswitch == "1");
            }
           
       }

        /// <summary>
        /// Shows the rank button only when the player's level is at least the threshold. For
        /// example, with a threshold of 10, level 9 hides the button and level 10 shows it.
        /// </summary>
        public void Func_SetRank()
        {
            // Convert.ToInt32 turns a null string into 0, which shows the button at every
            // non-negative level. An empty or non-numeric string throws FormatException.
            var Level = Convert.ToInt32(GATextManager.Instance.GetByID("130158"));
            if (pproxyVar.MyInfo.LevelVar >= Level)
            {
                _bottomCenterVar.Find("btn_rank").gameObject.SetActive(true);
            }
            else
            {
                _bottomCenterVar.Find("btn_rank").gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// Sends the show or hide notification for the package gift mediator, depending on
        /// RechargeItem_Yh.pup_window.
        /// </summary>
        public void Func_RefreshPackageGift()
        {
            if (RenvoVio.BaseCom.RechargeItem_Yh.pup_window)
            {
                GameFacade.Instance.SendNotification("PackageGiftMediatorshow");
            }
            else
            {
                GameFacade.Instance.SendNotification("PackageGiftMediatorHide");
            }
        }

        /// <summary>
        /// 按钮事件绑定
        /// </summary>
        private void onPress(GameObject go, bool state)
        {
            // Both onPress overloads return silently while GAStoreProxy.CanSumitForm() is false,
            // so no button name is reported then.
            if (GAStoreProxy.CanSumitForm() == false) return;
            // UIEventListener calls this on press with state true and on release with false; only
            // the press is forwarded.
            if (state && functionVar != null)
            {
                functionVar(go.name);
            }
        }

        /// <summary>
        /// 按钮事件绑定
        /// </summary>
        private void onPress(GameObject go)
        {
            // Tween-finish callback for EffectButtonEvent buttons. It reports every press unless
            // CanSumitForm blocks it.
            if (GAStoreProxy.CanSumitForm() == false) return;
            if (functionVar != null)
            {
                // Listeners receive the button's GameObject name, so renaming a button in the
                // prefab changes the command they receive.
                functionVar(go.name);
                //绑定手机入口特殊诡异处理
                if (go.name.Equals("btn_binding"))
                    Func_CloseCenterPanel(null);
            }
        }


        /// <summary>
        /// Shows the btn child of the chosen entry with its scale tween restarted, and hides the
        /// btn child of every other child of _gameTypeVar.
        /// </summary>
        private void Func_SelectType(GameObject go)
        {
            Transform btnTrs = go.transform.Find("btn");
            if (btnTrs != null)
            {
                btnTrs.gameObject.SetActive(true);
                TweenScale scale = btnTrs.GetComponent<TweenScale>();
                // ResetToBeginning and then enabling the tween replays the scale animation from
                // its first frame each time an entry is selected.
                scale.ResetToBeginning();
                scale.enabled = true;
            }

            foreach (Transform Trs in _gameTypeVar)
            {
                if (Trs != go.transform)
                {
                    Transform btn = Trs.Find("btn");
                    if (btn != null)
                    {
                        btn.gameObject.SetActive(false);
                    }
                }
            }
        }

        private void Func_SelectGame(GameObject go)
        {
        }

        /// <summary>
        /// 更新个人信息
        /// </summary>
        public void Func_UpdateRoleInfo(Player info)
        {
            // Returns early before init. It then refreshes the rank and VIP widgets and rewrites
            // the name, bean, ticket and portrait widgets in the bottom-left panel.
            if (_view == null)
            {
                return;
            }

            Func_SetRank();
            Func_SetVIPGrade();

            UILabel Label_name = _bottomLeftVar.Find("Label_name").GetComponent<UILabel>();
            UILabel Label_gold = _bottomLeftVar.Find("Label_gold").GetComponent<UILabel>();
            UILabel Label_ticket = _bottomLeftVar.Find("Label_bill").GetComponent<UILabel>();

            // With an empty nickname the bean and ticket labels show 0 and the default "-1"
            // portrait and frame are used. The name label keeps whatever it showed before.
            if (string.IsNullOrEmpty(info.NickVar))
            {
                Label_gold.text = "0";
                Label_ticket.text = "0";

                _bottomLeftVar.Find("bg_photo").Find("photo").GetComponent<UITexture>().mainTexture =
                    GAHeadPortraitView.Func_FindHeadIconToID("-1");
                _bottomLeftVar.Find("bg_photo").GetComponent<UISprite>().spriteName = "-1";
            }
            else
            {
                Label_name.text = info.NickVar;
                Label_gold.text = info.MyBeanVar.ToString();
                Label_ticket.text = info.PangXieVar.ToString();

                string headid = string.Empty;
                // Only 8-character head IDs load a portrait, and any other length except "0"
                // leaves the previous portrait in place. For example, "12345678" loads icon
                // "012345678" and sets the frame sprite to "8", its last character.
                if (info.HeadIDVar.Length == 8)
                {
                    headid = "0" + info.HeadIDVar;
                    _bottomLeftVar.Find("bg_photo").Find("photo").GetComponent<UITexture>().mainTexture =
                        GAHeadPortraitView.Func_FindHeadIconToID(headid);
                    _bottomLeftVar.Find("bg_photo").GetComponent<UISprite>().spriteName =
                        info.HeadIDVar.Substring(info.HeadIDVar.Length - 1, 1);
                }

                // A head ID of "0" falls back to the default "-1" icon and frame.
                if (info.HeadIDVar == "0")
                {
                    _bottomLeftVar.Find("bg_photo").Find("photo").GetComponent<UITexture>().mainTexture =
                        GAHeadPortraitView.Func_FindHeadIconToID("-1");
                    _bottomLeftVar.Find("bg_photo").GetComponent<UISprite>().spriteName = "-1";
                }
            }
        }

        /// <summary>
        /// 上方UI是否显示
        /// </summary>
        public void Func_TopActive(bool flag)
        {
            // The lobby and room backgrounds are toggled opposite each other, so exactly one of
            // them is active after the call.
            if (_view != null)
            {
                _bgLobbyVar.SetActive(flag);
                _bgRoomVar.SetActive(!flag);
            }
        }

        public void Func_TopMenuActive(bool flag)
        {
            if (_view != null)
            {
                // Toggles the top-left panel and the listed top-right children, not the top-right
                // root.
                _topLeftVar.gameObject.SetActive(flag);
                _topRightVar.FindChild("btn_gold").gameObject.SetActive(flag);
                _topRightVar.FindChild("btn_gift").gameObject.SetActive(flag);
                _topRightVar.FindChild("btn_set").gameObject.SetActive(flag);
                _topRightVar.FindChild("gifttips").gameObject.SetActive(flag);
                _topRightVar.FindChild("goldtips").gameObject.SetActive(flag);
                _topRightVar.FindChild("btn_mahjong").gameObject.SetActive(flag);
                _topRightVar.FindChild("btn_msg").gameObject.SetActive(flag);

                // The share button goes through SetShareBtnActive, so text entry 260020 can keep
                // it hidden even when flag is true.
                SetShareBtnActive(flag);
            }
        }

        /// <summary>
        /// Does nothing when the object has no UITexture or no material.
        /// </summary>
        private static void Func_SetBgMaterial(GameObject g)
        {
            UITexture tex = g.GetComponent<UITexture>();

            if (tex == null || tex.material == null)
            {
                return;
            }

            Material mt = tex.material;

            // Reassigns the material's shader with the result of Shader.Find on its own shader
            // name, then sets the three _Color*Lightness integers to 5.
            mt.shader = Shader.Find(tex.material.shader.name);
            mt.SetInt("_ColorRLightness", 5);
            mt.SetInt("_ColorGLightness", 5);
            mt.SetInt("_ColorBLightness", 5);
        }


        /// <summary>
        /// 静态类获取内存背景图片
        /// </summary>
        public static Texture2D Func_GetBackGround2Texture()
        {
            // The cast requires the room background's mainTexture to be a Texture2D. The material
            // step runs on that object before the texture is returned.
            Texture2D texture2d = (Texture2D)_bgRoomVar.GetComponent<UITexture>().mainTexture;

            Func_SetBgMaterial(_bgRoomVar);

            return texture2d;
        }

        /// <summary>
        /// 设置默认背景
        /// </summary>
        public static void Func_SetDefaultBackground()
        {
            // Shows the lobby background but disables its own UITexture and hides its Texture
            // child, so the visible image comes from bklist/大底_bk.
            if (_bgLobbyVar == null)
            {
                return;
            }

            _bgLobbyVar.gameObject.SetActive(true);
            _bgLobbyVar.transform.FindChild("Texture").gameObject.SetActive(false);
            // Func_SetBk at the end activates the same bklist entry again and hides every other
            // entry.
            _bgLobbyVar.transform.parent.Find("bklist/大底_bk").gameObject.SetActive(true);
            Func_SetBgMaterial(_bgLobbyVar.transform.parent.Find("bklist/大底_bk").gameObject);
            _bgLobbyVar.GetComponent<UITexture>().enabled = false;

            Func_SetBk("大底_bk");
        }

        /// <summary>
        /// Restores both sidebars and the default bklist image after Func_Setbackground1 has hidden
        /// them.
        /// </summary>
        public static void Func_Backbackground1()
        {
            if (_bgLobbyVar == null) return;
            // Each step has its own try, so an exception in one step, such as a missing child,
            // does not stop the later steps.
            try
            {
                Func_SetBottomSidebar(true);
                Func_SetTopSidebar(true);
                _bgLobbyVar.transform.FindChild("Texture").gameObject.SetActive(false);
            }
            catch
            {
            }

            try
            {
                _bgLobbyVar.transform.parent.Find("bklist/大底_bk").gameObject.SetActive(true);
                Func_SetBgMaterial(_bgLobbyVar.transform.parent.Find("bklist/大底_bk").gameObject);
            }
            catch
            {
            }

            try
            {
                _bgLobbyVar.GetComponent<UITexture>().enabled = false;
            }
            catch
            {
            }

            try
            {
                Func_SetBk("大底_bk");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Hides the bottom-right and top sidebars, then copies the material of the matching bklist
        /// entry onto the lobby UITexture and enables it. For example, "四人麻将房" takes its material
        /// from bklist/四人麻将titel_bk.
        /// </summary>
        public static void Func_Setbackground1(string texture)
        {
            try
            {
                string bgTextureName = Func_ConvertBgName(texture);

                _bottomRightVar.gameObject.SetActive(false);
                Func_SetTopSidebar(false);

                // If no bklist child has the converted name, the exception is swallowed after the
                // sidebars are already hidden.
                _bgLobbyVar.GetComponent<UITexture>().material =
                    _bgLobbyVar.transform.parent.Find("bklist/" + bgTextureName).GetComponent<UITexture>().material;
                _bgLobbyVar.GetComponent<UITexture>().enabled = true;
                Func_SetBgMaterial(_bgLobbyVar);

                _bgLobbyVar.transform.FindChild("Texture").gameObject.SetActive(false);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Activates only the bklist entry matching the converted name and hides the rest;
        /// exceptions are swallowed.
        /// </summary>
        public static void Func_Setbackground2(string texture)
        {
            try
            {
                Func_SetBk(texture);
            }
            catch
            {
            }
        }


        //节目列表相关----------------------------------------------

        public void Func_RefreshPupMsgCount()
        {
            // The loop reads indexes 0 to 4, so pup_msgcount needs at least five entries or an
            // index exception is thrown.
            var count = RenvoVio.BaseCom.MyTableInfo.pup_msgcount;
            for (int i = 0; i < 5; i++)
            {
                var v = count[i];
                // Index 0 is the message badge, 1 the bill badge and 4 the settings badge. Indexes
                // 2 and 3 change nothing.
                switch (i)
                {
                        //节目
                    case 0:
                    {
                        if (v > 0)
                        {
                            //设置节目icon上的数字
                            _topRightVar.Find("btn_msg").Find("tip").gameObject.SetActive(true);
                            Func_SetTtpText(_topRightVar.Find("btn_msg"), v.ToString());
                        }
                        else
                            _topRightVar.Find("btn_msg").Find("tip").gameObject.SetActive(false);
                    }
                        break;
                        //资金数据---账单
                    case 1:
                    {
                        //设置账单icon上的数字
                        if (v > 0)
                        {
                            // A positive bill count marks the award tip flag, sends the "deal
                            // lobby messagebox" notification and shows the count badge on
                            // btn_gold.
                            ishowAwardTips = true;
                            GameFacade.Instance.SendNotification("deal lobby messagebox", null);
                            _topRightVar.Find("btn_gold").Find("tip").gameObject.SetActive(true);
                            Func_SetTtpText(_topRightVar.Find("btn_gold"), v.ToString());
                        }
                        else
                        {
                            // The flag is cleared before the coroutine starts, and
                            // Func_SetAwradTips captures it on entry, so this run sees false.
                            ishowAwardTips = false;
                            Main.instance.StartCoroutine(Func_SetAwradTips());
                            _topRightVar.Find("btn_gold").Find("tip").gameObject.SetActive(false);
                        }
                        break;
                    }
                        //邮箱数据--礼金
                    case 2:
                    { 
                        break;
                    }
                        //私信聊天数量
                    case 3:
                    {
                        break;
                    }
                        //天降财神推送
                    case 4:
                    {
                        // A positive count is shown on both the top-right settings button and the
                        // bug button inside the settings menu. A zero or negative count hides both
                        // badges.
                        if (v > 0)
                        {
                            _topRightVar.Find("btn_set").Find("tip").gameObject.SetActive(true);
                            Func_SetTtpText(_topRightVar.Find("btn_set"), v.ToString());
                            Func_SetTtpText(_centerVar.Find("Panel").Find("menu").Find("btn_bug"), v.ToString());
                        }
                        else
                        {
                            _topRightVar.Find("btn_set").Find("tip").gameObject.SetActive(false);
                            _centerVar.Find("Panel").Find("menu").Find("btn_bug").Find("tip").gameObject.SetActive(
                                false);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Turns on the tip child, then writes the count with a cap. For example, "150" is shown as
        /// "99" and "42" as "42".
        /// </summary>
        private void Func_SetTtpText(Transform go, string text)
        {
            go.Find("tip").gameObject.SetActive(true);
            // int.Parse throws on non-numeric text; the callers here always pass an int's
            // ToString.
            if (int.Parse(text) > 99)
            {
                text = "99";
            }
            go.Find("tip/Label").GetComponent<UILabel>().text = text;
        }

        /// <summary>
        /// Hides the bind-phone button once the phone is bound, then applies the requested
        /// visibility.
        /// </summary>
        public void Func_ShowCenterPanel(bool isshow)
        {
            var pproxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            var info = pproxy.MyInfo;
            _centerVar.Find("Panel/menu/btn_binding").gameObject.SetActive(!info.IsBindingPhoneVar);
            _centerVar.gameObject.SetActive(isshow);

            // Registers the close button with InputMng on every call, so InputMng can route it to
            // Func_CloseCenterPanel.
            InputMng.instance.Add(_centerVar.Find("Panel/menu/close").gameObject, Func_CloseCenterPanel);
        }

        private void Func_CloseCenterPanel(GameObject go)
        {
            _centerVar.gameObject.SetActive(false);
        }

        public void Func_ShowCenterPanelEvent()
        {
            _centerVar.gameObject.SetActive(true);
        }

        //领取救济按钮
        public void Func_UpdateReliefBtn(bool show)
        {
            // Does nothing before init; otherwise shows or hides the relief button.
            if (_view != null)
            {
                _bottomLeftVar.Find("relief").gameObject.SetActive(show);
            }
        }

        public void Func_SetBtnStartShow()
        {
            // Hides the share award button directly before calling Func_Receive_StartBtnState.
            _bottomRightVar.Find("share_award").gameObject.SetActive(false);
            Func_Receive_StartBtnState(false);
        }

        public void Func_SetBtnStartHide()
        {
            Func_Receive_StartBtnState(true);
        }

        public void Func_SetTicketTaskShow()
        {
        }


        /// <summary>
        /// Hides the share award through Func_SetBtnStartHide, then reapplies the share-button rule
        /// used at init, with an extra guard for a missing share button.
        /// </summary>
        public void Func_SetTicketTaskHide()
        {
            if (_view == null)
            {
                return;
            }
            Func_SetBtnStartHide();
            if (_sharebtnVar == null)
            {
                return;
            }
            if (RenvoVio.BaseCom.GameClient.hall_userinfo[9] == 1)
            {
                _sharebtnVar.gameObject.SetActive(false);
            }
            else
            {
                SetShareBtnActive(true);
            }
        }

        public void SetMajhongShow()
        {
            // MakePixelPerfect resizes the sprite to its source size before the button is shown.
            _topRightVar.Find("btn_mahjong").GetComponent<UISprite>().MakePixelPerfect();
            _topRightVar.gameObject.SetActive(true);
            _topRightVar.Find("btn_mahjong").gameObject.SetActive(true);
        }

        public void Func_SetMajhongHide()
        {
            _topRightVar.Find("btn_mahjong").GetComponent<UISprite>().MakePixelPerfect();
            // Hides the whole top-right panel, not just the mahjong button, so every top-right
            // button disappears with it.
            _topRightVar.gameObject.SetActive(false);
            _topRightVar.Find("btn_mahjong").gameObject.SetActive(false);
        }


        public void Func_Active(bool bactive)
        {
            // Unlike most public methods here, this has no null check on _view.
            _view.SetActive(bactive);
        }

        public void Func_CloseSharePage(GameObject go)
        {
            // Takes a GameObject so it matches the InputMng callback signature used in
            // Func_ShowSharePage.
            sharepageVar.gameObject.SetActive(false);
        }

        /// <summary>
        /// Always shows the Windows menu and hides the mobile one. The first call captures the
        /// screen before the page is shown, and later calls reuse the cached capture.
        /// </summary>
        public void Func_ShowSharePage()
        {
            // The QR texture is built from SvrConfig entry 100100025u. When Texture2dQrCode
            // returns null, the QR_code texture is left as it was.
            var icon = Main.instance.Texture2dQrCode(GAAssetsManager.Instance.SvrConfig[100100025u].url);
            sharepageVar.Find("Panel/moblie_menu").gameObject.SetActive(false);
            sharepageVar.Find("Panel/windows_menu").gameObject.SetActive(true);
            UITexture gameicon =
                sharepageVar.Find("Panel/windows_menu/ShareIcon").GetComponent<UITexture>();
            if (icon != null)
            {
                sharepageVar.Find("Panel/windows_menu/QR_code").GetComponent<UITexture>().mainTexture = icon;
            }

            InputMng.instance.Add(_WshareClosebtnVar, Func_CloseSharePage);
            // Without a cached capture, the page is shown by CaptureScreen after the capture, so
            // the capture shows the lobby without the share page on top.
            if (gameicons == null)
            {
                Main.instance.StartCoroutine(CaptureScreen(gameicon));
            }
            else
            {
                gameicon.mainTexture = gameicons;
                sharepageVar.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Allocates a screen-sized RGB24 texture without mipmaps.
        /// </summary>
        IEnumerator CaptureScreen(UITexture gameicon)
        {
            int width = Screen.width;
            int height = Screen.height;
            Texture2D mTexture2d = new Texture2D(width, height, TextureFormat.RGB24, false);
            // ReadPixels reads the current render target, so the coroutine waits for the end of
            // the frame, when rendering is complete.
            yield return new WaitForEndOfFrame();
            try
            {
                mTexture2d.ReadPixels(new Rect(0, 0, width, height), 0, 0);
                mTexture2d.Apply();
                // Caching the capture means a second Func_ShowSharePage skips the coroutine and
                // shows the page at once.
                gameicons = mTexture2d;
                gameicon.mainTexture = gameicons;
            }
            catch
            {
            }

            // The page is shown even when the capture failed and the exception was swallowed,
            // unless the view root is gone by then.
            if (_view != null)
            {
                sharepageVar.gameObject.SetActive(true);
            }
        }


        public void Func_Receive_StartBtnState(bool bshow)
        {
            if (RenvoVio.BaseCom.GameClient.hall_userinfo[9] == 1)
            {
                _bottomRightVar.Find("share_award").gameObject.SetActive(false);
                return;
            }

            _bottomRightVar.Find("share_award").gameObject.SetActive(false);
        }


        /// <summary>
        /// 时间更新---主界面红色提示框消失
        /// </summary>
        private void Func_TimeAwardUpdata()
        {
            // Once the timer reaches 4 seconds, the gold and rank bubbles are hidden if they are
            // showing. For example, after a reset to 0 at 60 fps, about 240 frames pass before
            // they hide.
            if (awardtimerVar >= 4)
            {
                if (_goldTipVar.activeSelf)
                {
                    _goldTipVar.SetActive(false);
                }
                if (rankTipVar.activeSelf)
                {
                    rankTipVar.SetActive(false);
                }
            }
            // The timer keeps counting past the limit, and only a reset to 0 brings a bubble back.
            awardtimerVar += Time.deltaTime;
        }

        /// <summary>
        /// 时间更新---主界面红色提示框消失
        /// </summary>
        private void Func_TimeReceiveUpdata()
        {
            // Same 4-second rule for the gift bubble, timed by receivetimerVar.
            if (receivetimerVar >= 4)
            {
                if (_giftTipVar.activeSelf)
                {
                    _giftTipVar.SetActive(false);
                }
            }
            receivetimerVar += Time.deltaTime;
            // Writes the local time in 24-hour HH:mm to the clock label each frame, then sets the
            // clock object inactive.
            DateTime dt = DateTime.Now;
            string time = dt.ToString("HH:mm");
            _clocktimeVar.GetComponent<UILabel>().text = time;
            _clockVar.SetActive(false);
        }

        /// <summary>
        /// Setting both timers past the 4-second limit hides every timed bubble on the next update
        /// frame.
        /// </summary>
        public void Func_SetTipsTimeHide()
        {
            awardtimerVar = 20;
            receivetimerVar = 20;
        }

        /// <summary>
        /// After a 0.15 s delay, shows the gift bubble at most once per day. The day check uses
        /// dates stored in PlayerPrefs under ReceiveTipsTime and AwradTipsTime.
        /// </summary>
        public IEnumerator Func_SetReceiveTips(bool bshow)
        {
            // Any exit before this first yield has no effect until the wait ends.
            yield return new WaitForSeconds(0.15f);
            if (_view != null)
            {
                bool tipsshow;
                // A missing key reads as an empty string, so the first run always allows the
                // bubble.
                string stime = PlayerPrefs.GetString("ReceiveTipsTime");
                if (stime == string.Empty)
                {
                    tipsshow = true;
                }
                else
                {
                    DateTime lastime = Convert.ToDateTime(stime);
                    tipsshow = Func_DateDiff(lastime, DateTime.Now);
                }
                DateTime _nowtime = DateTime.Now;
                bool ishow;
                // If the stored award time is more than a day from now, the gift bubble is delayed
                // by five seconds through Func_AnimationTime. An empty award time leaves ishow
                // false.
                string awardTipsTime = PlayerPrefs.GetString("AwradTipsTime");
                if (awardTipsTime == string.Empty)
                {
                    _nowtime = DateTime.Now;
                    ishow = false;
                }
                else
                {
                    DateTime awardTime = Convert.ToDateTime(awardTipsTime);
                    ishow = Func_DateDiff(awardTime, _nowtime);
                }
                // Both the caller's request and the once-a-day check must pass before anything
                // happens.
                if (bshow && tipsshow) //邮件倒计时中
                {
                    //显示动画可及时点击
                    receivetimerVar = 0;
                    // On this path the bubble and the stored date are handled by
                    // Func_AnimationTime.
                    if (ishow)
                    {
                        //提醒动画可及时显示
                        Main.instance.StartCoroutine(Func_AnimationTime());
                    }
                    else if (_view.transform.Find("topright/gifttips/gifttips").parent.gameObject.activeSelf)
                    {
                        // This runs only while the gifttips parent is active. The stored time is
                        // written only when the bubble is actually shown, so a hidden parent
                        // leaves it eligible next time.
                        _view.transform.Find("topright/gifttips/gifttips").gameObject.SetActive(bshow);
                        // The date is stored with DateTime.Now.ToString() and read back with
                        // Convert.ToDateTime, and both use the current culture.
                        PlayerPrefs.SetString("ReceiveTipsTime", DateTime.Now.ToString());
                        PlayerPrefs.Save();
                    }
                }
            }
        }

        /// <summary>
        /// After a 0.15 s delay, shows the rank reminder at most once per day, using the
        /// RankTipsTime key.
        /// </summary>
        public IEnumerator Func_SetRankTips()
        {
            yield return new WaitForSeconds(0.15f);
            // The coroutine ends unless text entry 260022 is exactly "0".
            if (GATextManager.Instance.GetByID("260022") != "0") yield break;
            if (_view != null)
            {
                bool tipsshow;
                string stime = PlayerPrefs.GetString("RankTipsTime");
                if (stime == string.Empty)
                {
                    tipsshow = true;
                }
                else
                {
                    DateTime lastime = Convert.ToDateTime(stime);
                    tipsshow = Func_DateDiff(lastime, DateTime.Now);
                }
                // awardtimerVar is reset even when the rank button is hidden, so a visible gold
                // bubble also gets another four seconds.
                if (tipsshow) //邮件倒计时中
                {
                    //显示动画可及时点击
                    awardtimerVar = 0;
                    //提醒动画可及时显示
                    if (_view.transform.Find("bottomcenter/btn_rank").gameObject.activeSelf)
                    {
                        // The reminder text comes from entry 130157, and the date is saved only
                        // after the bubble has been shown.
                        rankTipVar.SetActive(true);
                        _view.transform.Find("bottomcenter/btn_rank/Tip/Tip/Lab_Tip").GetComponent<UILabel>().text =
                            GATextManager.Instance.GetByID("130157");
                        PlayerPrefs.SetString("RankTipsTime", DateTime.Now.ToString());
                        PlayerPrefs.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Same once-a-day rule for the gold bubble, using the AwradTipsTime key.
        /// </summary>
        public IEnumerator Func_SetAwradTips()
        {
            // The flag is captured before the delay, so changes made during the 0.15 s wait do not
            // affect this run.
            bool bshow = ishowAwardTips;
            yield return new WaitForSeconds(0.15f);
            if (_view != null)
            {
                bool tipsshow;
                string stime = PlayerPrefs.GetString("AwradTipsTime");
                if (stime == string.Empty)
                {
                    tipsshow = true;
                }
                else
                {
                    DateTime lastime = Convert.ToDateTime(stime);
                    tipsshow = Func_DateDiff(lastime, DateTime.Now);
                }
                if (bshow && tipsshow)
                {
                    awardtimerVar = 0;
                    // The bubble appears only while its goldtips parent is active; otherwise
                    // nothing is stored and it stays eligible.
                    if (_view.transform.Find("topright/goldtips/goldtips").parent.gameObject.activeSelf)
                    {
                        _view.transform.Find("topright/goldtips/goldtips").gameObject.SetActive(bshow);

                        PlayerPrefs.SetString("AwradTipsTime", DateTime.Now.ToString());
                        PlayerPrefs.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Waits five seconds, restarts the gift timer and shows the gift bubble while the
        /// top-right panel is active.
        /// </summary>
        public IEnumerator Func_AnimationTime()
        {
            yield return new WaitForSeconds(5f);
            receivetimerVar = 0;
            if (_view != null)
            {
                // This checks the parent of gifttips, which is the topright panel itself, not the
                // gifttips container.
                if (_view.transform.Find("topright/gifttips").parent.gameObject.activeSelf)
                {
                    _view.transform.Find("topright/gifttips/gifttips").gameObject.SetActive(true);
                    PlayerPrefs.SetString("ReceiveTipsTime", DateTime.Now.ToString());
                    PlayerPrefs.Save();
                }
            }
        }

        /// <summary>
        /// Copies the share URL label to the system clipboard, then raises a public message alert.
        /// </summary>
        void Func_CopyText()
        {
            // UnityEngine.TextEditor.Copy puts its content on the system clipboard, so no visible
            // input field is needed.
            TextEditor te = new TextEditor();
            te.content = new GUIContent(urlLabelVar.text);
            te.OnFocus();
            te.Copy();
            // The alert's three strings come from text entries 130141, 130142 and 130143.
            GameFacade.Instance.SendNotification("AlertMediatorshow_message_public",
                new AlertInfo(GATextManager.Instance.GetByID("130141"), GATextManager.Instance.GetByID("130142"),
                    GATextManager.Instance.GetByID("130143")));
        }


        /// <summary>
        /// Does nothing before init. Passing true makes the flush button clickable; passing false
        /// disables it and starts a one-second cooldown.
        /// </summary>
        public void Func_UpDateFlushBtnView(bool isClick)
        {
            if (_view == null)
            {
                return;
            }

            if (isClick)
            {
                _bottomLeftVar.Find("btnFlush").GetComponent<Collider>().enabled = true;
                _bottomLeftVar.Find("btnFlush").GetComponent<UISprite>().spriteName = "store_22";
            }
            else
            {
                // Disabling the collider stops presses, and the sprite switches from store_22 to
                // store_33 to show the disabled state.
                _bottomLeftVar.Find("btnFlush").GetComponent<Collider>().enabled = false;
                _bottomLeftVar.Find("btnFlush").GetComponent<UISprite>().spriteName = "store_33";
                // The cooldown ends with a call back to Func_UpDateFlushBtnView(true).
                Func_UpdateFlushBtn();
            }
        }

        public void Func_UpdateFlushBtn()
        {
            // The coroutine runs on Main.instance, so it keeps going even if this view is
            // deactivated.
            Main.instance.StartCoroutine(Func_UpdateEvent(1));
        }

        /// <summary>
        /// Waits dut whole seconds, then re-enables the flush button. _view is checked only before
        /// the wait.
        /// </summary>
        public IEnumerator Func_UpdateEvent(int dut)
        {
            if (_view != null)
            {
                // Each pass waits one second, so dut 3 waits three seconds and dut 0 re-enables at
                // once.
                while (dut != 0)
                {
                    yield return new WaitForSeconds(1f);
                    dut--;
                }
                Func_UpDateFlushBtnView(true);
            }
        }

        private void CopyCallBack(GameObject g)
        {
            Func_CopyText();
        }


        //比较两个日期相差的天的天数
        public bool Func_DateDiff(DateTime DateTime1, DateTime DateTime2)
        {
            // Returns true once the two times are at least a full day apart, in either order. For
            // example, a gap of 23.5 hours gives Days 0 and false, while exactly 24 hours gives
            // Days 1 and true.
            TimeSpan ts1 = new TimeSpan(DateTime1.Ticks);
            TimeSpan ts2 = new TimeSpan(DateTime2.Ticks);
            // Duration makes the difference positive, so a stored time later than now still
            // counts.
            TimeSpan ts = ts1.Subtract(ts2).Duration();
            if (ts.Days > 0)
            {
                return true;
            }
            else
                return false;
        }


        public void Func_SetMonthCardAnimation(bool b)
        {
        }


        //月卡开启,显示状态
        public void Func_SetMonthCardShow()
        {
            // Shows the month card button only when GetVipMonthCard returns a card.
            var monthCard = RenvoVio.BaseCom.GameClient.GetVipMonthCard();
            // Setting the button inactive first means an already visible button goes through a
            // disable and enable cycle when a card exists.
            _bottomRightVar.Find("month_card").gameObject.SetActive(false);
            _bottomRightVar.Find("month_card").gameObject.SetActive(!(monthCard == null));
        }

        //转化背景图
        private static string Func_ConvertBgName(string texturename)
        {
            // Maps a name to its bklist entry name, and any other name passes through unchanged.
            // For example, "二人麻将场" becomes "二人麻将titel_bk".
            string bgTextureName = string.Empty;
            // The checks run in this order, so a name containing two keys maps by the first one
            // that matches.
            if (texturename.Contains("四人麻将"))
            {
                bgTextureName = "四人麻将titel_bk";
            }
            else if (texturename.Contains("二人麻将"))
            {
                bgTextureName = "二人麻将titel_bk";
            }
            else if (texturename.Contains("转轮赛"))
            {
                bgTextureName = "转轮赛titel_bk";
            }
            else if (texturename.Contains("尖子顶"))
            {
                bgTextureName = "尖子顶titel_bk";
            }
            else if (texturename.Contains("斗地主"))
            {
                bgTextureName = "斗地主titel_bk";
            }
            else
            {
                bgTextureName = texturename;
            }
            return bgTextureName;
        }

        /// <summary>
        /// Activates only the bklist child whose name equals the converted name and refreshes its
        /// material. If no child matches, every bklist background ends up hidden.
        /// </summary>
        private static void Func_SetBk(string texturename)
        {
            string bgTextureName = Func_ConvertBgName(texturename);

            // Iterates over every child of bklist under the lobby background's parent.
            for (int i = 0; i < _bgLobbyVar.transform.parent.Find("bklist/").childCount; i++)
            {
                if (bgTextureName == _bgLobbyVar.transform.parent.Find("bklist/").GetChild(i).name)
                {
                    _bgLobbyVar.transform.parent.Find("bklist/").GetChild(i).gameObject.SetActive(true);
                    Func_SetBgMaterial(_bgLobbyVar.transform.parent.Find("bklist/").GetChild(i).gameObject);
                }
                else _bgLobbyVar.transform.parent.Find("bklist/").GetChild(i).gameObject.SetActive(false);
            }
        }

        //设置礼包活动按钮特效
        void Func_SetGiftbtnTexture()
        {
        }

        //设置礼包
        void Func_SetGiftTexture()
        {
        }

        /// <summary>
        /// Toggles each bottom anchor, skipping any that has not been found yet.
        /// </summary>
        public static void Func_SetBottomSidebar(bool bshow)
        {
            if (_bottomRightVar != null)
            {
                _bottomRightVar.gameObject.SetActive(bshow);
            }
            if (_bottomLeftVar != null)
            {
                _bottomLeftVar.gameObject.SetActive(bshow);
            }
            if (_bottomCenterVar != null)
            {
                _bottomCenterVar.gameObject.SetActive(bshow);
            }
        }

        /// <summary>
        /// Toggles the top-right and top-left anchors, skipping any that is still null.
        /// </summary>
        public static void Func_SetTopSidebar(bool bshow)
        {
            if (_topRightVar != null)
            {
                _topRightVar.gameObject.SetActive(bshow);
            }
            if (_topLeftVar != null)
            {
                _topLeftVar.gameObject.SetActive(bshow);
            }
        }

        // 关闭二级界面
        public void Func_CloseSecondUI()
        {
            // Before init this does nothing; after init it hides both the share page and the
            // settings menu.
            if (_view != null)
            {
                sharepageVar.gameObject.SetActive(false);
                _centerVar.gameObject.SetActive(false);
            }
        }
    }
}
