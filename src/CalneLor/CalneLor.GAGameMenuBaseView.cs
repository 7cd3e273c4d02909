/*
 * Drives the in-game menu overlay of a table game. It finds children under a "gamemenu" node,
 * wires their buttons, and shows or hides panels for the menu, exit choices, disconnect notice,
 * base-score animation, match and championship info, friend-table readiness and voice recording.
 * The constructor only finds and hides the root. Func_InitView must run next, because most other
 * methods use the transforms and proxies it caches. Clicks are passed on through the public Action
 * fields, each one invoked only when something has subscribed. Display data is read on demand from
 * GameClient, XDataMessage, FriendTable, TableMessageEvent and the two proxies, so the refresh
 * methods can be called as often as needed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PelleVex;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using XLua;
using GameClient = RenvoVio.BaseCom.GameClient;

namespace CalneLor
{
	/// <summary>
	/// XLua's Hotfix attribute marks this class so its methods can be patched from Lua at runtime.
	/// The class is a plain object rather than a MonoBehaviour, so nothing here gets Unity
	/// lifecycle callbacks of its own.
	/// </summary>
	[Hotfix]
    public class GAGameMenuBaseView
    {
        private string _msgClose = "[000000]本局结束后退出房间？[-]";
        private string _msgCancel = "[000000][660000]取消[-]“本局结束后退出房间”？[-]";

        /// <summary>
        /// Invoked with the clicked button's GameObject name, so subscribers tell buttons apart by
        /// name. Func_InitView wires it to btn_funny.
        /// </summary>
        public Action<string> clickButton;
        public Action onPressFanxing;

        public Action backToLobby;

        public Action exitMatch;

        public Action exitWait;

        public Action alert;

        public Action potEffectFinish;

        public Action giveup;

        public Action friendRank;

        public Action giveupFriend;

        public Action jiesanFriend;

        public Action showFriendRank;

        public Action cancelPress;

        public Action clickGiveUp;

        /// <summary>
        /// Receives the rank button's press state: true on press, after Func_UpdateInfo has
        /// refreshed the top-left info, and false on release.
        /// </summary>
        public Action<bool> onPress;

        /// <summary>
        /// Raised from ClickAutoPlay with the toggle's new state, after the proxy's LocalAutoPlay
        /// has been brought in line with it.
        /// </summary>
        public Action<bool> autoPlay;

        /// <summary>
        /// Raised with true when the speak button goes down. It is raised with false when a
        /// recording should be sent, either on release outside the cancel area or when the
        /// recording countdown ends.
        /// </summary>
        public Action<bool> soundPress;

        /// <summary>
        /// Raised with true by the ready button, after the optional GPS check, and with false by
        /// the cancel button.
        /// </summary>
        public Action<bool> friendTableReady;

        /// <summary>
        /// Receives the name of the clicked share or friend-link button through Func_Function.
        /// </summary>
        public Action<string> function;

        protected Transform _panelMenu;
        protected Transform _menuHelpBtn;

        protected Transform _panelExit;
        protected Transform _panelClose;
        protected Transform _panelAlert;
        protected Transform _panelDisconnect;
        protected Transform _panelPot;

        protected Transform _panelFriend;
        protected Transform _FriendHelpBtn;

        /// <summary>
        /// Mahjong proxy fetched in Func_InitView. Its WaitForOut drives the leave-after-round
        /// toggle, and its LocalAutoPlay mirrors the auto-play toggle.
        /// </summary>
        protected GAMahjongGameProxy _gProxy;

        private UILabel _labelMsg;

        private Transform _tuisai;
        private Transform _back;

        private Transform _btnExit;

        /// <summary>
        /// The toggle component is disabled in Func_InitView, so its checked look is carried
        /// instead by the alpha of its "Sprite" child: 1 means selected and 0 means not.
        /// Func_SetButtonState writes that alpha and Func_SelectNextClose reads it.
        /// </summary>
        private UIToggle _utExit;

        private bool _isWaiting = false;

        private Transform _topleft;
        private Transform _tJiangchi;
        private Transform _tPot;
        private Transform _tJushu;
        private Transform _championship;

        private UILabel _jiangchi;
        private UILabel _pot;
        private UILabel _jushu;

        private UILabel _lPx;

        private UILabel _gameinfo;
        private UILabel _changci;

        protected UILabel _fRoomNumber;
        protected UILabel _fDiFen;
        protected UILabel _fInfo;
        protected UILabel _fWanFa;

        private Transform _lTwo;
        private Transform _lFour;
        private Transform _lInvite;
        private Transform _lZls;

        /// <summary>
        /// Real time of the last alert raised by ExitAlert. Because it starts at 0, the first alert
        /// can only fire once more than three seconds have passed since startup.
        /// </summary>
        private float _alertTime = 0;

        private GameObject _autoPlay;

        protected GameObject _fTableInfoTop;
        protected GameObject _fAlert;

        /// <summary>
        /// Generic game proxy that supplies GameType, MatchID, SeatCount and the count of games
        /// played at the table.
        /// </summary>
        private Common.GAGameProxy _proxy;

        private GameObject _sihu;

        /// <summary>
        /// Root "gamemenu" object. Many public methods check it for null before touching any
        /// children.
        /// </summary>
        protected GameObject _view;

        private GameObject _btnGiveUp;
        private UILabel _lbGiveUp;

        private Transform _btnReady;

        private Transform _btnCancel;

        private Transform _btnSpeak;

        private Transform _panelVoiceAlert;
        private Transform _sendVoice;
        private Transform _cancelVoice;
        private Transform _errorTime;
        private Transform _errorAuthority;

        private Transform _btnFanXing;

        private GameObject _btnFriendLink;
        private GameObject _btnFriendCode;

        /// <summary>
        /// Club-info node inside the friend panel. It is set only by Func_InitFriend, so
        /// ShowClubInfo and Func_HideClubInfo do nothing while it is null.
        /// </summary>
        private GameObject clubInfo;

        /// <summary>
        /// Set in Func_InitView and returned by GetLuckBoxTrans, so that property gives null before
        /// initialisation.
        /// </summary>
        private Transform luckBox;

        /// <summary>
        /// Only locates the "gamemenu" child and hides it. Transform.Find returns null for a
        /// missing child, so the next line would then throw a NullReferenceException.
        /// </summary>
        public GAGameMenuBaseView(Transform root)
        {
            _view = root.Find("gamemenu").gameObject;
            _view.SetActive(false);
        }

        /// <summary>
        /// Caches every transform, label and proxy that the other methods use and wires the button
        /// callbacks, so it must run once before them. Order matters in places: _utExit is found
        /// before Func_UpdateState reads it, and the ready, cancel and give-up buttons are found
        /// before Func_InitFriend wires them. Most panels start hidden. Panel_alert stays active
        /// with only its children hidden, so its waiting, back and withdraw parts can be shown one
        /// at a time later.
        /// </summary>
        public void Func_InitView()
        {
            _view.SetActive(true);
            _proxy = GameFacade.Instance.RetrieveProxy("GameProxy") as Common.GAGameProxy;
            _gProxy = GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
            _panelMenu = _view.transform.Find("Panel_menu");
            _panelMenu.gameObject.SetActive(false);
            _menuHelpBtn = _panelMenu.Find("btn_help");

            EffectButtonEvent.Get(_menuHelpBtn.gameObject).SetTarget(_menuHelpBtn.gameObject);
            EffectButtonEvent.Get(_menuHelpBtn.gameObject).SetPlayTweenFinishCallBackWithObj(Func_openHelpView);
            _panelExit = _view.transform.Find("Panel_menu_exit");
            _panelExit.gameObject.SetActive(false);
            _panelClose = _view.transform.Find("Panel_close");
            _panelDisconnect = _view.transform.Find("Panel_disconnect");
            // NGUI draws panels with a higher depth on top, so the disconnect panel at 60 covers
            // the close-confirmation panel at 35.
            _panelDisconnect.GetComponent<UIPanel>().depth = 60;
            _panelClose.gameObject.SetActive(false);
            _panelClose.GetComponent<UIPanel>().depth = 35;
            _labelMsg = _panelClose.Find("Label_msg").GetComponent<UILabel>();
            _labelMsg.color = Color.white;
            _labelMsg.text = GATextManager.Instance.GetByID("2301113");
            _panelPot = _view.transform.Find("Panel_potRaise");
            _panelPot.gameObject.SetActive(false);
            _panelFriend = _view.transform.Find("Panel_friend");
            _panelFriend.gameObject.SetActive(false);
            luckBox = _panelFriend.Find("topright/luckbox");

            _FriendHelpBtn = _panelFriend.Find("btn_help_friend");
            EffectButtonEvent.Get(_FriendHelpBtn.gameObject).SetTarget(_FriendHelpBtn.gameObject);
            EffectButtonEvent.Get(_FriendHelpBtn.gameObject).SetPlayTweenFinishCallBackWithObj(Func_openHelpView);
            _sihu = _panelMenu.Find("tingjue").gameObject;
            _sihu.SetActive(false);
            _panelClose.Find("btn_finish/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("2301118");
            _panelClose.Find("btn_next/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("2301117");
            GameObject oneBtn = _panelClose.Find("btn_finish").gameObject;
            EffectButtonEvent evbt1 = EffectButtonEvent.Get(oneBtn);
            evbt1.SetTarget(oneBtn, oneBtn);
            // Both close-panel buttons share ClickClose, which tells them apart by GameObject
            // name.
            evbt1.SetPlayTweenFinishCallBackWithObj(ClickClose);
            GameObject twoBtn = _panelClose.Find("btn_next").gameObject;
            EffectButtonEvent evbt2 = EffectButtonEvent.Get(twoBtn);
            evbt2.SetTarget(twoBtn, twoBtn);
            evbt2.SetPlayTweenFinishCallBackWithObj(ClickClose);
            _panelAlert = _view.transform.Find("Panel_alert");
            _panelAlert.gameObject.SetActive(true);
            _panelAlert.Find("waiting").gameObject.SetActive(false);
            _panelMenu.Find("bg_mission").gameObject.SetActive(false);
            _back = _panelAlert.Find("btn_back");
            _back.gameObject.SetActive(false);
            // The back click is attached to the button's Sprite child, not to the button root.
            UIEventListener.Get(_back.Find("Sprite").gameObject).onClick = Func_ClickBack;
            _tuisai = _panelAlert.Find("btn_tuisai");
            // The countdown, delayed-activation and fade components on the withdraw button start
            // disabled. ShowExitMatch later reactivates the button and hooks
            // Func_ButtonEffectFinish onto its countdown.
            _tuisai.GetComponent<DelayActive>().enabled = false;
            _tuisai.GetComponent<CountLabel>().enabled = false;
            _tuisai.GetComponent<TweenAlpha>().enabled = false;
            _tuisai.Find("Label").GetComponent<UILabel>().text = "退赛";
            EffectButtonEvent ev = EffectButtonEvent.SetButtonCallBack(_tuisai.Find("Sprite").gameObject, true, ClickExitMatch, false);

            UILabel text = _panelMenu.Find("bg_mission/Label").GetComponent<UILabel>();
            text.text = string.Empty;
            GameObject funnybtn = _panelMenu.Find("Funny/btn_funny").gameObject;
            GameObject rankbtn = _panelMenu.Find("btn_rank").gameObject;
            rankbtn.SetActive(false);
            // The rank button stays hidden here; Func_UpdateMatchButton shows it only in match
            // rooms. Its press goes through OnToolTip, which refreshes the info before forwarding.
            UIEventListener.Get(rankbtn).onPress = OnToolTip;

            EffectButtonEvent evt = EffectButtonEvent.Get(funnybtn);
            evt.IsPressTruePlaySound = false;
            evt.SetPlayTweenFinishCallBackWithObj(Func_ClickButton);
            evt.SetTarget(funnybtn);

            _utExit = _panelExit.Find("btn_state").GetComponent<UIToggle>();
            // With the toggle disabled, NGUI does not flip it on click. Func_SelectNextClose
            // handles the press itself and keeps the state in the sprite's alpha.
            _utExit.enabled = false;
            Func_SetButtonState(_utExit.gameObject, _gProxy.WaitForOut);
            UIEventListener.Get(_utExit.gameObject).onPress = Func_SelectNextClose;
            _btnExit = _panelExit.Find("btn_exit");
            EffectButtonEvent evtExit = EffectButtonEvent.Get(_btnExit.gameObject);
            evtExit.IsPressTruePlaySound = false;
            evtExit.SetTarget(evtExit.gameObject);
            evtExit.SetPlayTweenFinishCallBack(this.Func_ShowPanelClose);
            _topleft = _view.transform.Find("topleft");
            _topleft.gameObject.SetActive(false);
            _tJiangchi = _topleft.Find("bg_jiangchi");
            _tJiangchi.gameObject.SetActive(false);
            _tJiangchi.Find("effect").gameObject.SetActive(false);
            // When the prize-pool animation reports that it has finished, Func_ShowMatchAwardInfo
            // picks which award icon and label to show.
            _tJiangchi.GetComponent<AnimationEventListener>().finish += Func_ShowMatchAwardInfo;
            _tPot = _topleft.Find("bg_difen");
            _tPot.gameObject.SetActive(false);
            _championship = _topleft.Find("championship");
            _championship.gameObject.SetActive(false);
            _tJushu = _topleft.Find("bg_jushu");
            _jiangchi = _tJiangchi.Find("Label_jc").GetComponent<UILabel>();
            _lPx = _tJiangchi.Find("Label_px").GetComponent<UILabel>();
            _pot = _tPot.Find("Label_df").GetComponent<UILabel>();
            _jushu = _tJushu.Find("Label_js").GetComponent<UILabel>();
            _gameinfo = _topleft.Find("bg_gameinfo/Label").GetComponent<UILabel>();
            _changci = _topleft.Find("bg_changci/Label").GetComponent<UILabel>();
            // Must come after the _utExit lookup above, because Func_UpdateState writes to that
            // toggle's sprite.
            Func_UpdateState();
            GameObject voiceBtn = _panelMenu.Find("btn_voice").gameObject;
            GameObject listBtn = _panelMenu.Find("btn_list").gameObject;
            _autoPlay = _panelMenu.Find("btn_auto").gameObject;
            _autoPlay.SetActive(false);
            // The listener's activate event passes a bool to ClickAutoPlay. startsActive is seeded
            // from the proxy so the toggle opens in the last local auto-play setting.
            UIEventListener.Get(_autoPlay).onActivate = ClickAutoPlay;
            _autoPlay.GetComponent<UIToggle>().startsActive = _gProxy.LocalAutoPlay;
            _btnReady = _panelFriend.Find("bottomright/btn_ready");
            _btnCancel = _panelFriend.Find("bottomright/btn_cancel");
            _btnGiveUp = _panelFriend.Find("bottomleft/btn_giveup").gameObject;
            _lbGiveUp = _btnGiveUp.transform.Find("Label").GetComponent<UILabel>();
            _fAlert = _panelFriend.Find("tableinfo/alert").gameObject;
            _fTableInfoTop = _panelFriend.Find("tableinfo/top").gameObject;
            _fRoomNumber = _fTableInfoTop.transform.Find("roominfo/lbNumber").GetComponent<UILabel>();
            _fDiFen = _fTableInfoTop.transform.Find("difen/Label").GetComponent<UILabel>();
            _fWanFa = _fTableInfoTop.transform.Find("lbWanfa").GetComponent<UILabel>();
            _fInfo = _fTableInfoTop.transform.Find("lbInfo").GetComponent<UILabel>();
            Func_SetRankState(false);
            // Relies on _btnReady, _btnCancel and _btnGiveUp having been found just above.
            Func_InitFriend();
            RenvoVio.BaseCom.GameRoom room = GameClient.GetCurGameRoom();
            // In friend-table rooms (RT_Table), the friend panel's help button takes the place of
            // the menu's help button.
            if (room != null && room.room_Type == (int)RenvoVio.BaseCom.RoomType.RT_Table)
            {
                _FriendHelpBtn.gameObject.SetActive(true);
                _menuHelpBtn.gameObject.SetActive(false);

            }
        }

        //获取福袋位置
        public Transform GetLuckBoxTrans
        {
            get
            {
                return luckBox;
            }
        }


        /// <summary>
        /// Picks a help section for the current game and room kind and stores it in
        /// GARoomProxy.SelectGameTypeVar. It then sends the "open help" notification with
        /// "FriendTableGame" for RT_Table rooms or "Normal" otherwise. Games not listed leave the
        /// section as an empty string. The two mappings are the same except for Gid_Zipai, which
        /// maps to "-20" at a friend table and to "-1" elsewhere.
        /// </summary>
        private void Func_openHelpView(GameObject go)
        {
            string tableType = string.Empty, mTable = string.Empty;
            RenvoVio.BaseCom.GameRoom room = GameClient.GetCurGameRoom();
            if (room != null && room.room_Type == (int)RenvoVio.BaseCom.RoomType.RT_Table)
            {
                tableType = "FriendTableGame";
                switch (GlobalVar.GetGameIdType(GlobalVar.GAME_ID))
                {
                    case GameId_Type.Gid_Chuanzhou:
                    case GameId_Type.Gid_CZZipai:
                        mTable = "-1";
                        break;
                    case GameId_Type.Gid_Zhuanzhuan:
                    case GameId_Type.Gid_ZZZipai:
                        mTable = "-17";
                        break;
                    case GameId_Type.Gid_Paohuzi:
                    case GameId_Type.Gid_PHZZipai:
                        mTable = "-15";
                        break;
                    case GameId_Type.Gid_Zipai:
                        mTable = "-20";
                        break;
                    default:
                        break;
                }
            }
            else
            {
                tableType = "Normal";
                switch (GlobalVar.GetGameIdType(GlobalVar.GAME_ID))
                {
                    case GameId_Type.Gid_Chuanzhou:
                    case GameId_Type.Gid_CZZipai:
                        mTable = "-1";
                        break;
                    case GameId_Type.Gid_Zhuanzhuan:
                    case GameId_Type.Gid_ZZZipai:
                        mTable = "-17";
                        break;
                    case GameId_Type.Gid_Paohuzi:
                    case GameId_Type.Gid_PHZZipai:
                        mTable = "-15";
                        break;
                    case GameId_Type.Gid_Zipai:
                        mTable = "-1";
                        break;
                    default:
                        break;
                }
            }
            GARoomProxy.SelectGameTypeVar = mTable;
            PelleVex.GameFacade.Instance.SendNotification("open help", tableType);
        }


        /// <summary>
        /// Shows the menu, exit panel and top-left info, hides the game-info and hall-name labels,
        /// and sets up the match buttons. In championship rooms it registers Func_UpdateInfo with
        /// CoroutineManager, with a 60-second argument and bound to the top-left object. If that
        /// match has not yet reached CMSTATE_PLAYING, it hides the menu and top-left info again. It
        /// ends by refreshing the clock.
        /// </summary>
        public void Func_ShowUI()
        {
            _view.SetActive(true);
            _panelMenu.gameObject.SetActive(true);
            _panelExit.gameObject.SetActive(true);

            _topleft.gameObject.SetActive(true);
            _gameinfo.gameObject.SetActive(false);
            _changci.gameObject.SetActive(false);
            Func_UpdateMatchButton();
            if (GameClient.GetCurGameRoom() != null && GameClient.GetCurGameRoom().IsMatchRoom())
            {
                if (GameClient.GetCurGameRoom().room_Type == (int)RenvoVio.BaseCom.RoomType.RT_ChampMatch)
                { //锦标赛信息
                    CoroutineManager.Instance.UpdateEvent(60f, Func_UpdateInfo, _topleft.gameObject);
                    ChampMatchObj obj = XDataMessage.m_GameClient.curMatchRoom.GetMatchObj(_proxy.MatchID);
                    if (obj != null)
                    {
                        ChampMatch_State state = obj.match_state;
                        // The cast comparison relies on every state before play having a lower
                        // enum value than CMSTATE_PLAYING.
                        if ((int)state < (int)ChampMatch_State.CMSTATE_PLAYING)
                        {
                            _panelMenu.gameObject.SetActive(false);

                            _topleft.gameObject.SetActive(false);
                        }
                    }
                }
            }
            UpdateTime();

        }

        /// <summary>
        /// 退出对战
        /// </summary>
        void Func_ShowPanelClose()
        {
            // Wired to the exit button in Func_InitView. It only forwards to the giveup action,
            // and does nothing when no one has subscribed.
            if (this.giveup != null)
            {
                this.giveup.Invoke();
            }

        }

        /// <summary>
        /// 退出对战
        /// </summary>

        public void Func_HideNextExit()
        {
            // Unchecks and hides the leave-after-round toggle. In ZLS rooms it also hides the exit
            // button, so no exit control is left on screen.
            _utExit.value = false;
            Func_SelectNextClose(_utExit.gameObject, _utExit.value);
            _utExit.gameObject.SetActive(false);
            GAGameRoomType type = (GAGameRoomType)_proxy.GameType;
            bool val = type == GAGameRoomType.ZLS;
            if (val)
            {
                _btnExit.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 显示对战
        /// </summary>

        public void Func_ShowNextExit()
        {
            _panelExit.gameObject.SetActive(true);
            Func_UpdateMatchButton();

        }

        /// <summary>
        /// Hides both exit controls first, then picks one. In a match room the exit button and the
        /// rank button are shown and the toggle is hidden. Otherwise the toggle is shown with its
        /// value taken from WaitForOut, and its sprite is made transparent when not waiting so it
        /// looks unchecked. With no current room, the room is treated as a non-match room.
        /// </summary>
        private void Func_UpdateMatchButton()
        {
            bool state = false;
            _btnExit.gameObject.SetActive(state);
            _utExit.gameObject.SetActive(state);
            if (GameClient.GetCurGameRoom() != null)
            {
                state = GameClient.GetCurGameRoom().IsMatchRoom();
            }
            _btnExit.gameObject.SetActive(state);
            _utExit.gameObject.SetActive(!state);
            if (!state)
            {
                if (!_gProxy.WaitForOut)
                {
                    UISprite spr = _utExit.transform.Find("Sprite").GetComponent<UISprite>();
                    spr.alpha = 0;
                }
                _utExit.value = _gProxy.WaitForOut;
            }
            _panelExit.gameObject.SetActive(true);
            GameObject rankButton = _panelMenu.Find("btn_rank").gameObject;
            rankButton.SetActive(state);
        }

        /// <summary>
        /// Shows or hides the waiting indicator and keeps the whole view active. Passing false also
        /// hides the back and withdraw buttons, including the withdraw button's Sprite child; only
        /// ShowTuisai turns that child back on. Passing true hides the menu panel so it does not
        /// sit over the waiting state.
        /// </summary>
        public void Func_ShowAWaiting(bool flag)
        {
            this._view.SetActive(true);
            this._panelAlert.Find("waiting").gameObject.SetActive(flag);
            if (!flag)
            {
                this._back.gameObject.SetActive(false);

                this._tuisai.gameObject.SetActive(false);
                this._tuisai.Find("Sprite").gameObject.SetActive(false);

            }
            else
            {
                this._panelMenu.gameObject.SetActive(false);
            }
        }

        public void Func_ShowStart(bool flag)
        {
        }

        /// <summary>
        /// 进入按钮回调
        /// </summary>
        /// <param name="go">Go.</param>

        private void Func_ClickButton(GameObject go)
        {
            if (this.clickButton != null)
            {
                this.clickButton(go.name);
            }
        }

        /// <summary>
        /// Either button closes the panel. Only btn_next goes further: it shows the loading
        /// indicator and the input mask under the key "exitgametable", then raises exitMatch.
        /// btn_finish only dismisses the panel.
        /// </summary>
        private void ClickClose(GameObject go)
        {
            _panelClose.gameObject.SetActive(false);
            if (go.name.Equals("btn_next"))
            {

                GAUILoading.InstanceVar.Func_Show("exitgametable", 30);
                GAUIMask.InstanceVar.Func_Lock("exitgametable", 29);
                if (exitMatch != null)
                {
                    exitMatch();
                }

            }

        }

        /// <summary>
        /// 是否选中下局离开
        /// </summary>
        /// <param name="go">Go.</param>
        /// <param name="state">If set to <c>true</c> state.</param>

        private void Func_SelectNextClose(GameObject go, bool state)
        {
            // Acts only on press; the release call, with state false, changes nothing. It reads
            // the sprite's alpha as the current choice and flips it. When alpha is 1, v is true,
            // so the sprite goes to alpha 0 and SetExitAfterPartEnd(false) is called. When alpha
            // is 0, the sprite goes to 1, ExitAlert may fire, and SetExitAfterPartEnd(true) is
            // called.
            if (state)
            {
                var v = go.transform.Find("Sprite").GetComponent<UISprite>().alpha == 1;
                this.Func_SetButtonState(_utExit.gameObject, !v);
                if (!v)
                    this.ExitAlert();

                RenvoVio.GameHall.GameClient.SetExitAfterPartEnd(!v);
            }
        }

        /// <summary>
        /// Shows the checked state by setting the Sprite child's alpha to 1 or 0. go must have a
        /// direct child named "Sprite".
        /// </summary>
        void Func_SetButtonState(GameObject go, bool state)
        {
            go.transform.Find("Sprite").GetComponent<UISprite>().alpha = state ? 1 : 0;

        }


        /// <summary>
        /// Throttles the alert to once every three seconds of real time, and only when a subscriber
        /// exists. For example, an alert at 10.0 s blocks a press at 12.5 s, but a press at 13.1 s
        /// fires again. realtimeSinceStartup ignores Time.timeScale, so slowing game time does not
        /// lengthen the gap.
        /// </summary>
        private void ExitAlert()
        {
            if (this.alert != null && Time.realtimeSinceStartup - _alertTime > 3)
            {
                this._alertTime = Time.realtimeSinceStartup;
                this.alert();
            }
        }

        /// <summary>
        /// 更新状态
        /// </summary>

        public void Func_UpdateState()
        {
            // Re-syncs the leave-after-round toggle's look with the proxy's WaitForOut flag, for
            // example after the server changes it.
            this.Func_SetButtonState(_utExit.gameObject, _gProxy.WaitForOut);
        }

        public bool HasView
        {
            get
            {
                return this._view != null;
            }
        }

        /// <summary>
        /// The _view check does not cover _panelClose, which is only set in Func_InitView.
        /// </summary>
        public void ShowClose(bool flag)
        {
            if (this._view != null)
            {
                _panelClose.gameObject.SetActive(flag);
            }
        }

        /// <summary>
        /// Acts only while the waiting indicator is visible. It hides the back button, stops its
        /// fade and resets its alpha to the tween's start value. It turns delayed activation and
        /// the countdown on only when flag is false, so flag true leaves the button hidden with no
        /// countdown. The finish handler is assigned with =, which replaces any handler already on
        /// that countdown.
        /// </summary>
        public void Func_ShowBackLobby(bool flag)
        {
            if (_panelAlert.Find("waiting").gameObject.activeSelf)
            {
                _back.gameObject.SetActive(false);
                TweenAlpha tweenA = _back.GetComponent<TweenAlpha>();
                tweenA.enabled = false;
                tweenA.GetComponent<UIWidget>().alpha = tweenA.from;
                _back.GetComponent<DelayActive>().enabled = !flag;
                CountLabel labe = _back.GetComponent<CountLabel>();
                labe.enabled = !flag;
                _back.Find("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("2301114");
                labe.aFinish = Func_ButtonEffectFinish;
            }
        }

        /// <summary>
        /// Shared by the back-button and withdraw-button countdowns. It removes itself from both
        /// and makes both buttons fully opaque, whichever countdown ended.
        /// </summary>
        private void Func_ButtonEffectFinish()
        {
            CountLabel labe = _back.GetComponent<CountLabel>();
            labe.aFinish -= Func_ButtonEffectFinish;

            UIWidget widget = _back.GetComponent<UIWidget>();
            widget.alpha = 1;

            labe = _tuisai.GetComponent<CountLabel>();
            labe.aFinish -= Func_ButtonEffectFinish;

            UIWidget widget1 = _tuisai.GetComponent<UIWidget>();
            widget1.alpha = 1;
        }

        /// <summary>
        /// Works only while the waiting indicator is visible. Turning the withdraw button off and
        /// then on makes its components go through disable and enable again even if it was already
        /// active, while its Sprite child is left inactive. Assigning aFinish with = replaces any
        /// earlier finish handler.
        /// </summary>
        public void ShowExitMatch()
        {
            if (this._view != null)
            {
                _view.SetActive(true);
            }
            if (_panelAlert.Find("waiting").gameObject.activeSelf)
            {
                _tuisai.gameObject.SetActive(false);
                _tuisai.Find("Sprite").gameObject.SetActive(false);

                _tuisai.gameObject.SetActive(true);
                CountLabel labe = _tuisai.GetComponent<CountLabel>();
                labe.aFinish = Func_ButtonEffectFinish;
            }
        }

        /// <summary>
        /// Coroutine that activates go one frame after it starts, so the activation lands on the
        /// next frame rather than the current one.
        /// </summary>
        IEnumerator Func_ShowWaitEffect(GameObject go)
        {
            yield return null;
            go.SetActive(true);
        }

        /// <summary>
        /// 后退按钮
        /// </summary>
        /// <param name="go">Go.</param>

        private void Func_ClickBack(GameObject go)
        {
            if (this.backToLobby != null)
            {
                this.backToLobby();
            }
        }

        /// <summary>
        /// 退赛按钮
        /// </summary>
        /// <param name="go">Go.</param>
        private void ClickExitMatch(GameObject go)
        {
            if (this.exitWait != null)
            {
                this.exitWait();
            }
        }

        /// <summary>
        /// Refreshes the top-left info on press, before the press state is forwarded. With no
        /// onPress subscriber, it neither refreshes nor forwards anything.
        /// </summary>
        private void OnToolTip(GameObject go, bool flag)
        {
            if (onPress != null)
            {
                if (flag)
                {
                    Func_UpdateInfo();
                }
                onPress(flag);
            }
        }

        /// <summary>
        /// Turns the whole view on or off together with the disconnect panel, so false hides every
        /// menu element. Showing it also closes the close-confirmation panel so the two do not
        /// overlap.
        /// </summary>
        public void Func_ShowDisconnect(bool flag)
        {
            if (this._view != null)
            {
                this._view.SetActive(flag);
                _panelDisconnect.gameObject.SetActive(flag);
                if (flag)
                {
                    _panelClose.gameObject.SetActive(false);
                }
            }
        }


        /// <summary>
        /// 奖池动画播完
        /// </summary>
        public void Func_ShowMatchAwardInfo()
        {
            GameRoom room = GameClient.GetCurGameRoom();
            //default
            _jiangchi.gameObject.SetActive(false);
            _tJiangchi.Find("Sprite_jc").gameObject.SetActive(false);
            _lPx.gameObject.SetActive(false);
            _tJiangchi.Find("Sprite_px").gameObject.SetActive(false);
            switch (room.match_award_type)
            {
                case (int)MatchAward_Type.MAT_KLDB:
                    _jiangchi.gameObject.SetActive(true);
                    _tJiangchi.Find("Sprite_jc").gameObject.SetActive(true);
                    _tJiangchi.Find("Sprite_jc").GetComponent<UISprite>().spriteName = "左上角-快乐豆";
                    break;
                case (int)MatchAward_Type.MAT_ZS:
                    _jiangchi.gameObject.SetActive(true);
                    _tJiangchi.Find("Sprite_jc").gameObject.SetActive(true);
                    _tJiangchi.Find("Sprite_jc").GetComponent<UISprite>().spriteName = "左上角-钻石";
                    break;
                case (int)MatchAward_Type.MAT_HD:
                    _lPx.gameObject.SetActive(true);
                    _tJiangchi.Find("Sprite_px").gameObject.SetActive(true);
                    _tJiangchi.Find("Sprite_px").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_09");
                    break;
            }
        }

        /// <summary>
        /// Clears both award labels first, so passing false leaves them empty. With flag set, it
        /// repeats the award-type choice made in Func_ShowMatchAwardInfo. It then snaps the icons
        /// and labels to their TweenPosition end points so they sit where the entry animation would
        /// leave them, and fills in the award amount. Either way it sets the base score and round
        /// counter and shows the pool, score and round blocks, with the championship block hidden.
        /// </summary>
        public void Func_ShowMatchInfo(bool flag)
        {
            MatchInfo info = GameClient.GetCurMatchInfo();
            _jiangchi.text = string.Empty;
            _lPx.text = string.Empty;
            if (flag)
            {
                GameRoom room = GameClient.GetCurGameRoom();
                //default
                _jiangchi.gameObject.SetActive(false);
                _tJiangchi.Find("Sprite_jc").gameObject.SetActive(false);
                _lPx.gameObject.SetActive(false);
                _tJiangchi.Find("Sprite_px").gameObject.SetActive(false);
                switch (room.match_award_type)
                {
                    case (int)MatchAward_Type.MAT_KLDB:
                        _jiangchi.gameObject.SetActive(true);
                        _tJiangchi.Find("Sprite_jc").gameObject.SetActive(true);
                        _tJiangchi.Find("Sprite_jc").GetComponent<UISprite>().spriteName = "左上角-快乐豆";
                        break;
                    case (int)MatchAward_Type.MAT_ZS:
                        _jiangchi.gameObject.SetActive(true);
                        _tJiangchi.Find("Sprite_jc").gameObject.SetActive(true);
                        _tJiangchi.Find("Sprite_jc").GetComponent<UISprite>().spriteName = "左上角-钻石";
                        break;
                    case (int)MatchAward_Type.MAT_HD:
                        _lPx.gameObject.SetActive(true);
                        _tJiangchi.Find("Sprite_px").gameObject.SetActive(true);
                        _tJiangchi.Find("Sprite_px").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_09");
                        break;
                }
                _tJiangchi.Find("Sprite_jc").localPosition = _tJiangchi.Find("Sprite_jc").GetComponent<TweenPosition>().to;
                _jiangchi.transform.localPosition = _jiangchi.GetComponent<TweenPosition>().to;
                _tJiangchi.Find("Sprite_px").localPosition = _tJiangchi.Find("Sprite_jc").GetComponent<TweenPosition>().to;
                _lPx.transform.localPosition = _jiangchi.GetComponent<TweenPosition>().to;
                // _jiangchi gets the amount shortened by GetString, while _lPx shows the raw
                // number. For 123456, that gives "12万3千" against "123456".
                _jiangchi.text = "x   " + GetString(info.award_value);
                _lPx.text = "x   " + info.award_value;

                // When the proxy's GameType is 3, the room's own award description replaces the
                // formatted amount.
                if (_proxy.GameType == 3)
                {
                    _jiangchi.text = info.cur_game_room.match_award_desc;
                }
            }
            _pot.text = info.cur_difen.ToString();
            // The round is shown counting from one against a fixed total of 4: cur_gamecount 0
            // gives "1/4" and 2 gives "3/4".
            _jushu.text = (info.cur_gamecount + 1) + "/" + 4;
            _tJiangchi.gameObject.SetActive(true);
            _tPot.gameObject.SetActive(true);
            _tJushu.gameObject.SetActive(true);
            _championship.gameObject.SetActive(false);
        }

        /// <summary>
        /// Non-match layout: only the base-score block stays visible. For RT_FullIdea rooms it
        /// shows the room name with one prefix when site_count is 2 and another for any other
        /// count. Other rooms show the entry requirement, formatted from max_lose_win by GetTakeIn,
        /// followed by a fixed suffix.
        /// </summary>
        public void Func_ShowInfo()
        {
            _tJiangchi.gameObject.SetActive(false);
            _tPot.gameObject.SetActive(true);
            _tJushu.gameObject.SetActive(false);
            _championship.gameObject.SetActive(false);
            _pot.text = XDataMessage.m_GameClient.onebase_score.ToString();
            GameRoom room = GameClient.GetCurGameRoom();
            if (room != null)
            {
                if (room.room_Type == (int)RoomType.RT_FullIdea)
                {
                    _changci.transform.parent.gameObject.SetActive(true);
                    _changci.gameObject.SetActive(true);
                    _changci.text = (room.site_count == 2 ? "二人" : "四人") + room.room_name;
                }
                else
                {
                    _gameinfo.transform.parent.gameObject.SetActive(true);
                    _gameinfo.gameObject.SetActive(true);
                    string info = GetTakeIn(room.max_lose_win) + "入场";
                    _gameinfo.text = info;
                }
            }
        }

        /// <summary>
        /// Abbreviates an amount with Chinese units that match the divisors: 万 for ten thousand and
        /// 亿 for a hundred million. Integer division drops the remainder. So 9999 gives "9999",
        /// 25000 gives "2万", 150000 gives "15万" and 300000000 gives "3亿". Values below 10000,
        /// negatives included, are printed as they are.
        /// </summary>
        string GetTakeIn(int val)
        {
            string str = string.Empty;
            if (val < 10000)
            {
                str = val.ToString();
            }
            else if (val >= 100000000)
            {
                int tmp = val / 100000000;
                str = tmp.ToString() + "亿";
            }
            else
            {
                int tmp = val / 10000;
                str = tmp.ToString() + "万";
            }
            return str;
        }

        /// <summary>
        /// 显示锦标赛信息
        /// </summary>

        public void Func_ShowChampionship()
        {
            if (_view == null)
            {
                return;
            }
            _tJiangchi.gameObject.SetActive(false);
            _tPot.gameObject.SetActive(false);
            _tJushu.gameObject.SetActive(false);
            _championship.gameObject.SetActive(false);

            MatchRoom mRoom = XDataMessage.m_GameClient.curMatchRoom;
            if (mRoom != null)
            {
                ChampMatchObj obj = mRoom.GetMatchObj(_proxy.MatchID);
                if (obj != null)
                {
                    ChampMatch_Ranking rank = obj.champmatch_Ranking;
                    UILabel my_score = _championship.Find("bg_score/Label").GetComponent<UILabel>();
                    my_score.text = rank.my_score.ToString();
                    UILabel my_ranking = _championship.Find("bg_rank/Label").GetComponent<UILabel>();
                    my_ranking.text = rank.my_ranking.ToString();
                    UILabel my_totle = _championship.Find("bg_rank/Label_totle").GetComponent<UILabel>();
                    my_totle.gameObject.SetActive(false);
                    my_totle.text = "/" + rank.live_count.ToString().Trim();
                    // The total is never shown below the player's rank. Rank 12 with live_count 10
                    // shows "/12".
                    if (rank.my_ranking > rank.live_count)
                    {
                        my_totle.text = "/" + rank.my_ranking.ToString().Trim();
                    }
                    // The total label is kept inactive while its text changes and is resized with
                    // MakePixelPerfect, and only then shown again.
                    my_totle.MakePixelPerfect();
                    my_totle.gameObject.SetActive(true);
                    UILabel my_difen = _championship.Find("bg_difen/Label").GetComponent<UILabel>();
                    int difen = XDataMessage.m_GameClient.onebase_score;
                    // Uses the client's onebase_score unless it is at least rank.cur_difen, or the
                    // user's match state is still before MatchWait; in those cases cur_difen is
                    // used. Example: 200 against cur_difen 100 shows 100, while 50 against 100, at
                    // or after MatchWait, shows 50.
                    if (difen >= rank.cur_difen || (int)obj.user_mstate < (int)ChampMatchStateInfo.MatchWait)
                    {
                        difen = rank.cur_difen;
                    }
                    // A base score of 1 or less counts as not yet known, so a waiting text is
                    // shown instead of the number.
                    if (difen <= 1)
                    {
                        my_difen.text = "请等待...";
                    }
                    else
                    {
                        my_difen.text = difen.ToString();
                    }
                }
            }
            _championship.gameObject.SetActive(true);
        }

        /// <summary>
        /// 更新底分等信息
        /// </summary>

        public void Func_UpdateInfo()
        {
            if (GameClient.GetCurGameRoom() == null || _view == null)
            {
                return;
            }
            if (GameClient.GetCurGameRoom().IsMatchRoom())
            {
                if (GameClient.GetCurGameRoom().room_Type == (int)RoomType.RT_ChampMatch)
                { //锦标赛
                    Func_ShowChampionship();
                }
                else
                { //快速
                    MatchInfo info = GameClient.GetCurMatchInfo();
                    info = GameClient.GetCurMatchInfo();
                    GameRoom room = GameClient.GetCurGameRoom();
                    //default
                    _jiangchi.gameObject.SetActive(false);
                    _tJiangchi.Find("Sprite_jc").gameObject.SetActive(false);
                    _lPx.gameObject.SetActive(false);
                    _tJiangchi.Find("Sprite_px").gameObject.SetActive(false);
                    switch (room.match_award_type)
                    {
                        case (int)MatchAward_Type.MAT_KLDB:
                            _jiangchi.gameObject.SetActive(true);
                            _tJiangchi.Find("Sprite_jc").gameObject.SetActive(true);
                            _tJiangchi.Find("Sprite_jc").GetComponent<UISprite>().spriteName = "左上角-快乐豆";
                            break;
                        case (int)MatchAward_Type.MAT_ZS:
                            _jiangchi.gameObject.SetActive(true);
                            _tJiangchi.Find("Sprite_jc").gameObject.SetActive(true);
                            _tJiangchi.Find("Sprite_jc").GetComponent<UISprite>().spriteName = "左上角-钻石";
                            break;
                        case (int)MatchAward_Type.MAT_HD:
                            _lPx.gameObject.SetActive(true);
                            _tJiangchi.Find("Sprite_px").gameObject.SetActive(true);
                            _tJiangchi.Find("Sprite_px").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_09");
                            break;
                    }
                    _jiangchi.text = "x   " + GetString(info.award_value);
                    _lPx.text = "x   " + info.award_value;

                    // Sprite_jc and _jiangchi are snapped to their TweenPosition end points so
                    // they appear in place without the slide-in animation.
                    _tJiangchi.Find("Sprite_jc").localPosition = _tJiangchi.Find("Sprite_jc").GetComponent<TweenPosition>().to;
                    _jiangchi.transform.localPosition = _jiangchi.GetComponent<TweenPosition>().to;
                    _tJiangchi.Find("Sprite_px").localPosition = _tJiangchi.Find("Sprite_jc").GetComponent<TweenPosition>().to;
                    _lPx.transform.localPosition = _jiangchi.GetComponent<TweenPosition>().to;
                    if (_proxy.GameType == 3)
                    {
                        _jiangchi.text = info.cur_game_room.match_award_desc;
                    }
                    _pot.text = info.cur_difen.ToString();
                    _jushu.text = (info.cur_gamecount + 1) + "/" + 4;
                }
            }
            else
            {
                _pot.text = XDataMessage.m_GameClient.onebase_score.ToString();
                if (GameClient.GetCurGameRoom().room_Type == (int)RoomType.RT_Table)
                {
                    Func_UpdateFriendRound();
                }
            }
        }

        public void HideMatchInfo()
        {
            if (this._view != null)
            {
                this._topleft.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Virtual, so subclasses can hide more. It hides the menu, auto-play button, top-left
        /// info, pot panel, pool effect, disconnect panel and info backgrounds, and the whole view.
        /// It looks up these children again from _view and stores them back into the fields,
        /// instead of trusting the cached values. It finishes by refreshing the clock and clearing
        /// the friend-table buttons.
        /// </summary>
        public virtual void Func_Hide()
        {
            if (this._view != null)
            {
                _panelMenu = _view.transform.Find("Panel_menu");
                _panelMenu.gameObject.SetActive(false);
                _autoPlay = _panelMenu.Find("btn_auto").gameObject;
                _autoPlay.SetActive(false);
                _panelExit = _view.transform.Find("Panel_menu_exit");
                _topleft = _view.transform.Find("topleft");
                _topleft.gameObject.SetActive(false);
                if (_panelPot != null)
                {
                    _panelPot.gameObject.SetActive(false);
                }
                _tJiangchi = _topleft.Find("bg_jiangchi");
                _tJiangchi.Find("effect").gameObject.SetActive(false);
                this._view.SetActive(false);
                _panelDisconnect = _view.transform.Find("Panel_disconnect");
                _panelDisconnect.gameObject.SetActive(false);
                _topleft.Find("bg_gameinfo").gameObject.SetActive(false);
                _topleft.Find("bg_changci").gameObject.SetActive(false);
                UpdateTime();
                Func_HideFriendButton();
            }
        }

        /// <summary>
        /// The null check lets this run before Func_InitView has cached the pot panel.
        /// </summary>
        public void HidePot()
        {
            if (_panelPot != null)
            {
                _panelPot.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Starts a timed chain. The appear clip plays first. After the clip's length, PlayPotNum
        /// rolls the points to cur_difen over 0.5 s. When the roll ends, Func_EndPotAppear waits 1
        /// s, and then Func_EndPotEffect hides the panel and pulses the base-score block. Table
        /// messages are held back for the clip length plus one second; a 1.5 s clip gives 2.5 s.
        /// The title text depends on whether cur_gamecount is 0.
        /// </summary>
        public void Func_ShowPot()
        {
            this._panelPot.gameObject.SetActive(true);
            AnimationClip clip1 = _panelPot.Find("potRaise").GetComponent<Animation>().GetClip("potRaiseAppear");
            _panelPot.Find("potRaise").GetComponent<Animation>().Play(clip1.name);

            UILabel pointsLabel = _panelPot.Find("potRaise/labelPoints").GetComponent<UILabel>();
            pointsLabel.text = string.Empty;
            MatchInfo info = GameClient.GetCurMatchInfo();
            UILabel title = _panelPot.Find("potRaise/labelTitle").GetComponent<UILabel>();
            title.text = info.cur_gamecount == 0 ? "本局底分：" : "底分升高：";
            TableMessageEvent.SetMessageDelayTime(clip1.length + 1);
            CoroutineManager.Instance.Play(clip1.length, PlayPotNum);
        }
        /// <summary>
        /// Reuses the RollNumber on the points label or adds one if it is missing, so repeated pot
        /// animations do not stack components. Init must run before Play so the new values take
        /// effect.
        /// </summary>
        void PlayPotNum()
        {
            UILabel pointsLabel = _panelPot.Find("potRaise/labelPoints").GetComponent<UILabel>();
            RollNumber num = pointsLabel.transform.GetComponent<RollNumber>();
            if (num == null)
            {
                num = pointsLabel.gameObject.AddComponent<RollNumber>();
            }
            num.time = 0.5f;
            MatchInfo info = GameClient.GetCurMatchInfo();
            num.cur = info.cur_difen;
            num.offset = info.cur_difen;
            num.finish = Func_EndPotAppear;
            num.Init();
            num.Play();
        }

        /// <summary>
        /// Keeps the rolled number on screen for one second before the disappear step.
        /// </summary>
        private void Func_EndPotAppear()
        {
            CoroutineManager.Instance.Play(1f, Func_EndPotEffect);
        }

        /// <summary>
        /// Plays the disappear clip and shows the base-score block. Resetting the TweenScale before
        /// Play makes the pulse start from its first frame each time. potEffectFinish is raised
        /// last, once the panel has begun hiding.
        /// </summary>
        private void Func_EndPotEffect()
        {
            _panelPot.Find("potRaise").GetComponent<Animation>().Play("potRaiseDisappear");
            _tPot.gameObject.SetActive(true);
            TweenScale scale = _tPot.GetComponent<TweenScale>();
            scale.ResetToBeginning();
            scale.Play();
            if (potEffectFinish != null)
            {
                potEffectFinish();
            }
        }

        /// <summary>
        /// 返回冠军分
        /// </summary>
        /// <param name="val">Value.</param>
        string GetString(int val)
        {
            string _result = string.Empty;
            if (val >= 100000)
            {
                int val1 = val / 10000;
                int val2 = val % 10000 / 1000;
                if (val1 >= 10000)
                {
                    int temp1 = val1 / 10000;
                    int temp2 = val1 % 10000 / 1000;
                    _result = temp1.ToString() + "亿";
                    if (temp2 != 0)
                    {
                        _result += temp2.ToString() + "千万";
                    }
                }
                else
                {
                    _result = val1.ToString() + "万";
                    if (val2 != 0)
                    {
                        _result += val2.ToString() + "千";
                    }
                }
            }
            else
            {
                _result = val.ToString();
            }
            return _result;
        }

        /// <summary>
        /// Shows the top-left area if it is hidden and plays the pool animation. Switching the
        /// effect child off and on again makes it re-enter the active state even when it was
        /// already showing.
        /// </summary>
        public void Func_ShowAwardEffect()
        {
            if (!_topleft.gameObject.activeSelf)
            {
                _topleft.gameObject.SetActive(true);
            }
            _tJiangchi.GetComponent<Animation>().Play("bg_jiangchi0");
            _tJiangchi.Find("effect").gameObject.SetActive(false);
            _tJiangchi.Find("effect").gameObject.SetActive(true);
        }

        /// <summary>
        /// Looks up the alert panel and withdraw button again, then activates both the button and
        /// its Sprite child. Func_ShowAWaiting(false) and ShowExitMatch leave that child hidden.
        /// </summary>
        public void ShowTuisai()
        {
            if (this._view != null)
            {
                _panelAlert = _view.transform.Find("Panel_alert");
                _tuisai = _panelAlert.Find("btn_tuisai");
                this._tuisai.gameObject.SetActive(true);
                this._tuisai.Find("Sprite").gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// Only checks that the view exists before showing the friend-table layout;
        /// Func_ShowFriendTableUI makes its own checks after that.
        /// </summary>
        public void Func_FriendMode()
        {
            if (this._view != null)
            {
                Func_ShowFriendTableUI();
            }

        }

        /// <summary>
        /// Dims the auto-play sprite to half alpha when it is off. The proxy is written only when
        /// its value differs, and subscribers are told either way.
        /// </summary>
        void ClickAutoPlay(GameObject go, bool flag)
        {
            UISprite sprite = go.GetComponent<UISprite>();
            sprite.alpha = flag ? 1f : 0.5f;
            if (_gProxy.LocalAutoPlay != flag)
            {
                _gProxy.LocalAutoPlay = flag;
            }
            if (autoPlay != null)
            {
                autoPlay(flag);
            }
        }

        /// <summary>
        /// Shows or hides the auto-play button with its explosion effect off. Turning auto-play on
        /// also hides the sihu alert, so the two are never shown together.
        /// </summary>
        public void Func_SetAutoPlay(bool state)
        {
            _autoPlay.SetActive(state);
            _autoPlay.transform.Find("fireExplosion").gameObject.SetActive(false);
            if (state) Func_ShowSiHuAlert(false);
        }

        /// <summary>
        /// Shows the auto-play button with its explosion effect on, unlike Func_SetAutoPlay, which
        /// always turns that effect off.
        /// </summary>
        public void SetAutoPlay()
        {
            _autoPlay.SetActive(true);
            _autoPlay.transform.Find("fireExplosion").gameObject.SetActive(true);
        }

        /// <summary>
        /// Unchecks the auto-play toggle and clears the proxy flag. Each step has its own null
        /// check, so it can be called before Func_InitView has run.
        /// </summary>
        public void CancleAutoPlay()
        {
            if (_autoPlay != null)
            {
                _autoPlay.GetComponent<UIToggle>().value = false;
            }
            if (_gProxy != null)
            {
                _gProxy.LocalAutoPlay = false;
            }
        }

        /// <summary>
        /// Activates the menu panel too, because the funny button sits inside it and would stay
        /// invisible under an inactive parent.
        /// </summary>
        public void ShowFunnyButton()
        {
            _panelMenu.gameObject.SetActive(true);
            _panelMenu.Find("Funny/btn_funny").gameObject.SetActive(true);
        }

        public void Func_HideFunnyButton()
        {
            _panelMenu.Find("Funny/btn_funny").gameObject.SetActive(false);
        }

        public void Func_ShowSiHuAlert(bool flag)
        {
            _sihu.SetActive(flag);
        }

        public void HideLeftButton()
        {
            _panelMenu.gameObject.SetActive(false);
        }

        /// <summary>
        /// Asks the clock label's UITime to refresh. The null check covers a label without that
        /// component, since Unity's GetComponent returns null when the component is missing.
        /// </summary>
        public void UpdateTime()
        {
            if (this._view != null)
            {
                UITime time = _view.transform.Find("Panel_time/Sprite/Label").GetComponent<UITime>();
                if (time != null)
                {
                    time.UpdateTime();
                }
            }
        }
        /// <summary>
        /// Passes the clicked button's name on to the function action, so the share and friend-link
        /// buttons can share this one handler.
        /// </summary>
        public void Func_Function(GameObject go)
        {
            if (function != null)
            {
                function(go.name);
            }
        }

        /// <summary>
        /// 朋友桌初始化界面
        /// </summary>
        void Func_InitFriend()
        {
            clubInfo = _panelFriend.Find("center/RoomClubInfo").gameObject;
            _btnFriendLink = _panelFriend.Find("center/btn_friend").gameObject;
            _btnFriendCode = _panelFriend.Find("center/btn_share").gameObject;

            EffectButtonEvent.SetButtonCallBack(_btnFriendCode, true, Func_Function, false);
            EffectButtonEvent.SetButtonCallBack(_btnFriendLink, true, Func_Function, false);
            ShareBtnEnable();

            GameObject btnBack = _panelFriend.Find("topright/btn_back").gameObject;
            EffectButtonEvent evb = EffectButtonEvent.Get(btnBack);
            evb.IsPressTruePlaySound = false;
            evb.SetTarget(btnBack);
            evb.SetPlayTweenFinishCallBack(GiveUpFriendTable);
            GameObject btnJiesan = _panelFriend.Find("topright/btn_jiesan").gameObject;
            EffectButtonEvent evj = EffectButtonEvent.Get(btnJiesan);
            evj.IsPressTruePlaySound = false;
            evj.SetTarget(btnJiesan);
            evj.SetPlayTweenFinishCallBack(Func_JieSanFriendTable);

            EffectButtonEvent evr = EffectButtonEvent.Get(_btnReady.gameObject);
            evr.IsPressTruePlaySound = false;
            evr.SetTarget(evr.gameObject);
            evr.SetPlayTweenFinishCallBack(this.Ready);

            EffectButtonEvent eve = EffectButtonEvent.Get(_btnCancel.gameObject);
            eve.IsPressTruePlaySound = false;
            eve.SetTarget(eve.gameObject);
            eve.SetPlayTweenFinishCallBack(this.Cancel);

            _btnCancel.gameObject.SetActive(false);

            EffectButtonEvent.SetButtonCallBack(_btnGiveUp, false, Func_ClickGiveUp, false);

            Func_SetReadyState(false);
            _btnGiveUp.SetActive(false);
        }

        /// <summary>
        /// 是否显示分享和建房口令按钮
        /// </summary>
        /// <param name="state">If set to <c>true</c> state.</param>
        void ToggleShareBtnState(bool state)
        {
            if (_btnFriendLink != null)
            {
                _btnFriendLink.SetActive(false);
            }
            if (_btnFriendCode != null)
            {
                _btnFriendCode.SetActive(false);
            }
            ShareBtnEnable();
        }
        /// <summary>
        /// 显示分享
        /// </summary>
        void ShareBtnEnable()
        {
        }

        /// <summary>
        /// 检查是否所有人都已经准备
        /// </summary>
        void Func_CheckAllPersonReady()
        {
            if (isAllPersonReady())
            {
                Func_SetGiveUpButtonState(false);
            }
            else
            {
                Func_SetGiveUpButtonState(true);
            }
        }

        /// <summary>
        /// 检测是否所有人都准备了 但不能检测自己是否发送了443包
        /// </summary>
        /// <returns><c>true</c>, if all person ready was ised, <c>false</c> otherwise.</returns>
        bool isAllPersonReady()
        {
            RenvoVio.BaseCom.GameTable table = TableMessageEvent.m_gameTable;
            if (table == null)
            {
                return false;
            }
            int readyCount = 0;
            for (int i = 0; i < _proxy.SeatCount; i++)
            {
                TableSite tableSite = table.GetTableSiteByDSite(i);
                if (tableSite != null && tableSite.g_site_state == (int)RenvoVio.BaseCom.GameState.GS_Waitting)
                {
                    readyCount++;
                }
            }

            if (_proxy.SeatCount == readyCount)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 设置放弃解散按钮的提示文本
        /// </summary>
        /// <param name="state">If set to <c>true</c> state.</param>
        public void SetGiveUpButtonTip(bool state)
        {
            _btnGiveUp.transform.Find("tip").gameObject.SetActive(state);
            _btnGiveUp.transform.Find("tip/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("330008");
        }

        /// <summary>
        /// 设置放弃解散的状态
        /// </summary>
        /// <param name="state">If set to <c>true</c> state.</param>
        public void Func_SetGiveUpButtonState(bool state)
        {
            if (GameClient.IsOnPlaying() == true)
            {
                if (_btnGiveUp != null)
                {
                    _btnGiveUp.SetActive(false);
                }

                return;
            }

            int time = FriendTable.GetPartEndWaitTime();
            if (_btnGiveUp != null)
            {
                _btnGiveUp.SetActive(state);
            }
            SetGiveUpButtonTip(false);
            if (state)
            {
                // Removing the handler before adding it keeps exactly one copy on
                // Main.updateEvent, even if this is called several times with true.
                Main.updateEvent -= UpdateGiveUpLabel;
                Main.updateEvent += UpdateGiveUpLabel;
            }
            else
            {
                Func_StopGiveUpUpdate();
            }
        }

        /// <summary>
        /// 关闭放弃解散按钮计时器
        /// </summary>
        public void Func_StopGiveUpUpdate()
        {
            // Stops the per-frame label update. Removing a handler that is not subscribed does
            // nothing, so it can be called at any time.
            Main.updateEvent -= UpdateGiveUpLabel;
        }

        /// <summary>
        /// 更新放弃解散按钮上的文字
        /// </summary>
        public void UpdateGiveUpLabel()
        {
            int time = FriendTable.GetPartEndWaitTime();
            if (time == -1)
            {
                _lbGiveUp.text = GATextManager.Instance.GetByID("330009");
                Func_StopGiveUpUpdate();
            }

            else
            {
                _lbGiveUp.text = GATextManager.Instance.GetByID("330009") + " " + time;
                if (time == 0)
                {
                    Func_StopGiveUpUpdate();
                }
            }
        }

        /// <summary>
        /// 显示朋友桌相关的UI
        /// </summary>
        public void Func_ShowFriendTableUI()
        {
            if (TableMessageEvent.m_gameTable == null)
            {
                return;
            }

            this._view.SetActive(true);
            this._panelMenu.gameObject.SetActive(true);
            var funny = this._panelMenu.Find("Funny/btn_funny").gameObject;
            funny.SetActive(false);
            var rank = _panelMenu.Find("btn_rank").gameObject;
            rank.SetActive(false);
            this._panelExit.gameObject.SetActive(false);
            this._topleft.gameObject.SetActive(false);
            this._panelFriend.gameObject.SetActive(true);
            this._FriendHelpBtn.gameObject.SetActive(true);
            bool isRoomOwner = FriendTable.MyIsRoomOwner();
            Func_SetCancleReadyState(false);
            int gameCount = _proxy.GetGameCount;
            if (gameCount == 0)
            {
                if (FriendTable.MyIsRoomOwner())
                {
                    string res = GATextManager.Instance.GetByID("260040");
                    bool state = true;
                    // If the text entry is missing, state stays true. The exact text "0" hides the
                    // room owner's leave button; any other value lets it show while not in play.
                    if (res != null)
                    {
                        state = res == "0" ? false : true;
                    }
                    if (state)
                    {
                        _panelFriend.Find("topright/btn_back").gameObject.SetActive(!GameClient.IsOnPlaying());
                    }
                    else
                    {
                        _panelFriend.Find("topright/btn_back").gameObject.SetActive(false);
                    }
                }
                else
                {
                    _panelFriend.Find("topright/btn_back").gameObject.SetActive(!GameClient.IsOnPlaying());
                }

                if (isRoomOwner)
                {
                    // Only the room owner gets the dissolve button, and only while no game is
                    // being played.
                    _panelFriend.Find("topright/btn_jiesan").gameObject.SetActive(!GameClient.IsOnPlaying());
                }
                else
                {
                    _panelFriend.Find("topright/btn_jiesan").gameObject.SetActive(false);
                }
                if (!GameClient.IsOnPlaying())
                {
                    ShowClubInfo();
                }
                else
                {
                    Func_HideClubInfo();
                }

                Func_SetRankState(GameClient.IsOnPlaying());
                ToggleShareBtnState(!GameClient.IsOnPlaying());

                Func_SetGiveUpButtonState(false);
            }
            bool isOnPlaying = GameClient.IsOnPlaying();

            if (gameCount != 0)
            {
                Func_CheckAllPersonReady();
                Func_UpdateFriendRound();

                this.Func_SetRankState(true);
                _panelFriend.Find("topright/btn_back").gameObject.SetActive(false);
                _panelFriend.Find("topright/btn_jiesan").gameObject.SetActive(false);
            }
            GameTable gameTable = TableMessageEvent.m_gameTable;
            if (gameTable != null)
            {
                TableSite tableSite = gameTable.GetTableSiteByDSite(0);

                if (tableSite != null)
                {
                    // Ready is offered when not in play and display seat 0 is not yet GS_Waitting.
                    // Cancel is offered in the opposite case, though Func_SetCancleReadyState
                    // still hides it once every seat is ready.
                    bool mySitePostion = !isOnPlaying && tableSite.g_site_state != (int)GameState.GS_Waitting;
                    Func_SetReadyState(mySitePostion);
                    Func_SetCancleReadyState(!mySitePostion);

                    //局数不为空，表示游戏开始过
                    if (gameCount > 0)
                    {
                        // Once at least one game has been played, cancel is never offered; only
                        // the ready button can appear.
                        Func_SetReadyState(mySitePostion);
                        Func_SetCancleReadyState(false);
                    }
                }
            }
            else
            {
                Func_SetReadyState(false);
                Func_SetCancleReadyState(false);
            }
            //开始打牌 按钮隐藏
            if (isOnPlaying)
            {
                Func_SetReadyState(false);
                Func_SetCancleReadyState(false);
                Func_SetGiveUpButtonState(false);
            }
            UpdateTime();
        }

        /// <summary>
        /// 离开 点击按钮
        /// </summary>
        void GiveUpFriendTable()
        {
            if (this.giveupFriend != null)
            {
                this.giveupFriend();
            }
        }

        /// <summary>
        /// 解散按钮点击事件
        /// </summary>
        void Func_JieSanFriendTable()
        {
            if (this.jiesanFriend != null)
            {
                this.jiesanFriend();
            }
        }

        /// <summary>
        /// 准备按钮事件
        /// </summary>
        void Ready()
        {
            if (this.friendTableReady != null)
            {
                GPS_proxy gProxy = GameFacade.Instance.RetrieveProxy("GPS_proxy") as GPS_proxy;
                if (gProxy != null && gProxy.Check)
                {
                    GPSManager.Instance.Check_inRoom_and_RS(true);
                }
                this.friendTableReady(true);
            }
        }

        /// <summary>
        /// 取消按钮事件。
        /// </summary>
        void Cancel()
        {
            if (this.friendTableReady != null)
            {
                this.friendTableReady(false);
            }
        }

        /// <summary>
        /// When the proxy reports that everyone has joined, it counts the other seats (every
        /// GAPlayerSite value except MySite) whose state equals 6. It raises friendTableReady(true)
        /// when the proxy's IsAllPersonReadyOk accepts that count.
        /// </summary>
        void Start()
        {
            GameTable table = XDataMessage.m_GameClient.getGameTable(XDataMessage.tableId);
            if (_gProxy.IsAllPersonJoin == true)
            {
                int readyCount = 0;
                foreach (GAPlayerSite s in Enum.GetValues(typeof(GAPlayerSite)))
                {
                    if (s == GAPlayerSite.MySite) continue;
                    TableSite tableSite = table.GetTableSiteByDSite((int)s);
                    if (tableSite.g_site_state == 6)
                    {
                        readyCount++;
                    }
                }

                if (_gProxy.IsAllPersonReadyOk(readyCount) == true)//所有人都准备了，并且自己也发送了443包 关闭界面
                {
                    if (this.friendTableReady != null)
                    {
                        this.friendTableReady(true);
                    }
                }
            }
        }

        /// <summary>
        /// 放弃解散点击事件
        /// </summary>
        /// <param name="go">Go.</param>
        void Func_ClickGiveUp(GameObject go)
        {
            if (clickGiveUp != null)
            {
                clickGiveUp();
            }
        }

        /// <summary>
        /// Set while the finger is dragged out to the cancel area and cleared when it moves back.
        /// On release, PressSpeak reads it to choose between cancelling and sending.
        /// </summary>
        private bool _isCancelSound;

        /// <summary>
        /// 按下说话按钮
        /// </summary>
        /// <param name="go">Go.</param>
        /// <param name="flag">If set to <c>true</c> flag.</param>
        void PressSpeak(GameObject go, bool flag)
        {
            if (soundPress != null)
            {
                if (flag)
                {
                    _isCancelSound = false;
                    soundPress(flag);
                    _panelVoiceAlert.gameObject.SetActive(true);
                    _sendVoice.gameObject.SetActive(true);
                    CountLabel cd = _sendVoice.Find("Label_time").GetComponent<CountLabel>();
                    cd.aFinish += Func_RecordEnd;
                }
                else if (_panelVoiceAlert.gameObject.activeInHierarchy)
                {
                    if (_isCancelSound)
                    {
                        if (cancelPress != null)
                        {
                            cancelPress();
                        }
                    }
                    else
                    {
                        soundPress(flag);
                    }
                    _panelVoiceAlert.gameObject.SetActive(false);
                    _sendVoice.gameObject.SetActive(false);
                    _cancelVoice.gameObject.SetActive(false);
                    _errorTime.gameObject.SetActive(false);
                    _errorAuthority.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Func_s the record end.
        /// </summary>
        void Func_RecordEnd()
        {
            if (_panelVoiceAlert.gameObject.activeInHierarchy)
            {
                _panelVoiceAlert.gameObject.SetActive(false);
                _sendVoice.gameObject.SetActive(false);
                _cancelVoice.gameObject.SetActive(false);
                _errorTime.gameObject.SetActive(false);
                _errorAuthority.gameObject.SetActive(false);
                if (soundPress != null)
                {
                    soundPress(false);
                }
            }
        }

        /// <summary>
        /// 拖到取消范围
        /// </summary>
        /// <param name="go">Go.</param>
        void Func_OnDragOut(GameObject go)
        {
            _isCancelSound = true;
            _sendVoice.gameObject.SetActive(false);
            _cancelVoice.gameObject.SetActive(true);
        }

        /// <summary>
        /// 拖到取消范围外
        /// </summary>
        /// <param name="go">Go.</param>
        void Func_OnDragOver(GameObject go)
        {
            _isCancelSound = false;
            _sendVoice.gameObject.SetActive(true);
            _cancelVoice.gameObject.SetActive(false);
        }

        /// <summary>
        /// Sends the error.
        /// </summary>
        /// <param name="type">Type.</param>
        public void SendError(int type)
        {
            if (type == 0)
            {
                _errorTime.gameObject.SetActive(true);
            }
            else
            {
                _errorAuthority.gameObject.SetActive(true);
            }
        }


        /// <summary>
        /// 音量大小显示
        /// </summary>
        /// <param name="cur">Current.</param>
        public void Volume(int cur)
        {
            if (_view == null)
            {
                return;
            }
            UISprite progress = _sendVoice.Find("progress").GetComponent<UISprite>();
            progress.fillAmount = cur * 1f / 100;
        }
        /// <summary>
        /// 显示rank界面
        /// </summary>
        void Func_ClickRank()
        {
            if (showFriendRank != null)
            {
                showFriendRank();
            }
        }

        /// <summary>
        /// 更新朋友桌按钮显示状态
        /// </summary>
        public void Func_UpdateButtonInfo()
        {
            if (TableMessageEvent.m_gameTable == null)
            {
                return;
            }
            TableSite tableSite = TableMessageEvent.m_gameTable.GetTableSiteByDSite(0);
            if (tableSite == null)
            {
                return;
            }
            int gameCount = _proxy.GetGameCount;
            bool mySitePosition = tableSite.g_site_state == (int)GameState.GS_Waitting;
            if (this.isAllPersonReady())
            {
                Func_SetReadyState(false);
                Func_SetCancleReadyState(false);
                _panelFriend.Find("topright/btn_back").gameObject.SetActive(false);
                _panelFriend.Find("topright/btn_jiesan").gameObject.SetActive(false);
                Func_SetRankState(true);
                Func_HideClubInfo();
                ToggleShareBtnState(false);
            }
            else
            {
                Func_SetReadyState(!mySitePosition);
                Func_SetCancleReadyState(mySitePosition);
            }

            if (gameCount > 0)
            {
                Func_CheckAllPersonReady();
                Func_SetReadyState(!mySitePosition);
                Func_SetCancleReadyState(false);
            }
            else
            {
                Func_SetRankState(false);
            }
        }

        void Func_SetRankState(bool state)
        {
        }

        /// <summary>
        /// 显示牌友群信息
        /// </summary>
        void ShowClubInfo()
        {
            if (clubInfo == null)
            {
                return;
            }
            if (FriendTable.GetClubId() > 0)
            {
                int clubId = FriendTable.GetClubId();
                string clubIdStr = clubId.ToString().PadLeft(4, '0');
                clubInfo.SetActive(true);
                clubInfo.transform.Find("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130222", clubIdStr);
            }
        }

        /// <summary>
        /// 隐藏牌友群信息
        /// </summary>
        void Func_HideClubInfo()
        {
            if (clubInfo == null)
            {
                return;
            }
            clubInfo.SetActive(false);
        }

        /// <summary>
        /// 设置朋友桌按钮${btn_ready}显示状态
        /// </summary>
        /// <param name="state">If set to <c>true</c> state.</param>
        void Func_SetReadyState(bool state)
        {
            _btnReady.gameObject.SetActive(state);
        }

        /// <summary>
        /// 设置朋友桌按钮${btn_cancel}显示状态
        /// </summary>
        /// <param name="state">If set to <c>true</c> state.</param>
        void Func_SetCancleReadyState(bool state)
        {
            if (isAllPersonReady())
            {
                _btnCancel.gameObject.SetActive(false);
            }
            else
            {
                _btnCancel.gameObject.SetActive(state);
            }

        }

        /// <summary>
        /// 隐藏对战里的朋友桌按钮
        /// </summary>
        public void Func_HideFriendButton()
        {
            if (this._view == null)
            {
                return;
            }

            Func_SetReadyState(false);
            Func_SetCancleReadyState(false);
            _panelFriend.Find("topright/btn_back").gameObject.SetActive(false);
            _panelFriend.Find("topright/btn_jiesan").gameObject.SetActive(false);
            Func_HideClubInfo();
            this.ToggleShareBtnState(false);
        }

        /// <summary>
        /// 更新显示朋友对战的局数信息
        /// </summary>
        void Func_UpdateFriendRound()
        {
            Transform parent = _panelFriend.Find("topleft/bg_jushu");
            UILabel maxLabel = parent.Find("Label_all").GetComponent<UILabel>();
            maxLabel.gameObject.SetActive(true);
            maxLabel.text = "/" + FriendTable.GetMaxGameCount();
            UILabel ruleLabel = parent.Find("Label_cur").GetComponent<UILabel>();
            ruleLabel.gameObject.SetActive(true);
            ruleLabel.text = FriendTable.GetGameCount().ToString();
            parent.gameObject.SetActive(FriendTable.GetGameCount() == 0 ? false : true);
            parent.Find("Label").gameObject.SetActive(false);
        }

        /// <summary>
        /// 设置朋友桌准备UI上的信息
        /// </summary>
        public virtual void Func_SetFriendTableInfo()
        {
            GAMahjongGameProxy gproxy = GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
            List<int> ways = FriendTable.GetSpePlayWays();
            _fTableInfoTop.SetActive(true);
            int difen = FriendTable.GetCurDifen();
            int costWay = FriendTable.GetCurCostWay();
            string tableId = FriendTable.GetCurFriendTableId();
            int cost = FriendTable.GetCurRoomCost();
            bool dj = FriendTable.CanUseDaoJu();
            Transform parent = _panelFriend.Find("topleft/bg_jushu");
            parent.gameObject.SetActive(true);
            parent.Find("Label_all").gameObject.SetActive(false);
            parent.Find("Label_cur").gameObject.SetActive(false);
            parent.Find("Label").gameObject.SetActive(true);
            parent.Find("Label").GetComponent<UILabel>().text = FriendTable.GetMaxGameCount().ToString();
            _fRoomNumber.text = tableId;
            _fDiFen.text = difen.ToString();
            _fInfo.gameObject.SetActive(true);
            _fInfo.text = string.Empty;
            if (ways == null || ways.Count == 0)
            {
                return;
            }
            string[] arr = null;
            // For two players only the rule at index 1 goes into the info text, and the main-rule
            // label is hidden.
            if (_gProxy.isTwoPeople)
            {
                arr = GAGameMenuMediator.twoWayNames;
                _fInfo.text += GATextManager.Instance.GetByID(GetWays(arr, ways[1]));
                _fWanFa.gameObject.SetActive(false);
            }
            else
            {
                arr = GAGameMenuMediator.wayNames;
                // Rules from index 1 onward are joined with newlines. Index 0 is shown separately
                // as the clickable main-rule label that opens the rules popup.
                for (int i = 1; i < ways.Count; i++)
                {
                    if (i == 1)
                    {
                        _fInfo.text += GATextManager.Instance.GetByID(GetWays(arr, ways[i]));
                    }
                    else
                    {
                        _fInfo.text += "\n" + GATextManager.Instance.GetByID(GetWays(arr, ways[i]));
                    }
                }

                _fWanFa.text = GATextManager.Instance.GetByID(GetWays(arr, ways[0]));
                _fWanFa.gameObject.SetActive(true);

                UILabel line = _fWanFa.transform.Find("lbline").GetComponent<UILabel>();
                UIEventListener.Get(_fWanFa.gameObject).onClick = Func_ShowWanFaFanXing;
                // Builds an underline from NGUI [u] markup around spaces: four spaces per
                // character of the rule text, minus one. A 5-character rule gives 20, so 19
                // spaces.
                int len = _fWanFa.text.Length * 4;
                string temp = "[u]";
                for (int i = 1; i < len; i++)
                {
                    temp += " ";
                }
                line.text = temp + "[/u]";
            }
            // Cost ways 0 and 1 use different prefixes with the cost and a unit suffix. Way 2 puts
            // the cost into a template text. Any other value adds no cost line.
            switch (costWay)
            {
                case 0:
                    _fInfo.text += "\n" + GATextManager.Instance.GetByID("280110") + cost + "钻" + GATextManager.Instance.GetByID("280123");
                    break;
                case 1:
                    _fInfo.text += "\n" + GATextManager.Instance.GetByID("280111") + cost + "钻" + GATextManager.Instance.GetByID("280123");
                    break;
                case 2:
                    _fInfo.text += "\n" + GATextManager.Instance.GetByID("340011", cost.ToString());
                    break;
            }
            // When props cannot be used, an extra line saying so is appended.
            if (!dj)
            {
                _fInfo.text += "\n" + GATextManager.Instance.GetByID("332008");
            }
        }

        /// <summary>
        /// Returns an empty string when the array is null or the index is past its end. The text
        /// lookup in the callers then receives an empty id.
        /// </summary>
        public string GetWays(string[] ways, int index)
        {
            if (ways != null && index < ways.Length)
            {
                return ways[index];
            }
            return string.Empty;
        }

        /// <summary>
        /// Virtual. It opens the rules popup, registers the close button with InputMng, and makes
        /// both the mask and the close button call Func_CloseWanFaFanXing. It then fills the three
        /// rows with their titles and details from the text table.
        /// </summary>
        public virtual void Func_ShowWanFaFanXing(GameObject go)
        {
            _fAlert.SetActive(true);
            InputMng.instance.Add(_fAlert.transform.Find("btnClose").gameObject, Func_CloseWanFaFanXing);
            UIEventListener.Get(_fAlert.transform.Find("mask").gameObject).onClick = Func_CloseWanFaFanXing;
            GameObject close = _fAlert.transform.Find("btnClose").gameObject;
            EffectButtonEvent.SetButtonCallBack(close, false, Func_CloseWanFaFanXing, false);
            _fAlert.transform.Find("tiao0/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("280117");
            _fAlert.transform.Find("tiao0/lbDetail").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("280118");
            _fAlert.transform.Find("tiao1/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("280119");
            _fAlert.transform.Find("tiao1/lbDetail").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("280120");
            _fAlert.transform.Find("tiao2/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("280121");
            _fAlert.transform.Find("tiao2/lbDetail").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("280122");

        }

        /// <summary>
        /// Ignores its argument, so the click handlers and HideFriendInfo can all share it.
        /// </summary>
        protected void Func_CloseWanFaFanXing(GameObject g)
        {
            _fAlert.SetActive(false);
        }

        /// <summary>
        /// Passes null, since the close handler never reads its argument.
        /// </summary>
        public void HideFriendInfo()
        {
            this.Func_CloseWanFaFanXing(null);
        }

        /// <summary>
        /// Looks up the speak node on every access, with no caching. It gives null when the node
        /// does not exist.
        /// </summary>
        public Transform MicPosition
        {
            get
            {
                Transform trans = _panelFriend.Find("leftpc/speak");
                return trans;
            }
        }
    }
}
