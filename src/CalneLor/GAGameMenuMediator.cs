/*
 * Connects the in-game menu view to the rest of the game through PureMVC notifications. A LOAD
 * notification carries the root Transform, and Func_Init then looks up the mahjong proxy, builds
 * the view, subscribes handlers to the view's events and initialises the view. After that,
 * HandleNotification routes each listed notification name to a view method, and view events are
 * turned back into notifications or GameClient calls. DESTROY hides the view, clears the re-signup
 * flag, unregisters the mediator and drops the view, after which every notification except LOAD is
 * ignored. OnRemove undoes the subscriptions that Func_Init added.
 */
using PelleVex;
using UnityEngine;
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using Common;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;

namespace CalneLor
{
    public class GAGameMenuMediator : GAMediatorLocalBase
    {
        /// <summary>
        /// NAME is both the registry key and the prefix of every notification name below, so SHOW
        /// is the string "GameMenuMediatorshow"; strings sent to other mediators later in the file
        /// use the same prefix-plus-suffix pattern.
        /// </summary>
        public const string NAME = "GameMenuMediator";
        public const string LOAD = NAME + "load";
        public const string SHOW = NAME + "show";
        public const string CLOSE = NAME + "close";
        public const string HIDE = NAME + "hide";
        public const string WAITING = NAME + "show waiting";
        public const string START = NAME + "show start";
        public const string DESTROY = NAME + "destroy";
        public const string UPDATE_BUTTON = NAME + "update button";
        public const string SHOW_BACK_LOBBY = NAME + "show back lobby";
        public const string SHOW_EXIT_MATCH = NAME + "show exit match";
        public const string DISCONNECT = NAME + "disconnect";
        public const string RESIGNUP = NAME + "resignup";
        public const string SHOW_INFO = NAME + "show info";
        public const string SHOW_MATCHINFO = NAME + "show match info";
        public const string UPDATE_INFO = NAME + "update info";
        public const string HIDE_INFO = NAME + "hide info";
        public const string SHOWNEXTEXIT = NAME + "show next exit";
        public const string HIDENEXTEXIT = NAME + "hide next exit";
        public const string SHOW_POT_EFFECT = NAME + "show pot effect";
        public const string HIDE_POT = NAME + "hide pot";
        public const string PLAY_AWARD_EFFECT = NAME + "play award effect";
        public const string SHOW_TUISAI_BUTTON = NAME + "show tuisai button";

        public const string FRIEND_MODE = NAME + "friend mode";
        public const string CANCLEAUTOPLAY = NAME + "cancle auto play";
        public const string AUTOPLAY = NAME + "automatic play";
        public const string AUTOPLAY_EFFECT = NAME + "automatic play effect";
        public const string SHOW_CHAMPIONSHIP_INFO = NAME + "show championship info";
        public const string SHOW_FUNNY = NAME + "show funny";
        public const string HIDE_FUNNY = NAME + "hide funny";
        public const string SHOW_SIHU_ALERT = NAME + "show sihu alert";
        public const string HIDE_LEFT_BUTTON = NAME + "hide left button";
        public const string UPDATE_TIME = NAME + "update time";
        public const string UPDATE_FRIEND_BUTTON = NAME + "update friend button";
        public const string HIDE_FRIEND_BUTTON = NAME + "hide friend button";
        public const string UPDATE_SOUND_VOLUME = NAME + "update sound volume";
        public const string SETGIVEBUTTONSTATE = NAME + "set give up button state";
        public const string SETGIVEUPTIP = NAME + "set give up tip";
        public const string SETFRIENDINFO = NAME + "set friend info";
        public const string HIDEFRIENDINFO = NAME + "hide friend info";
        public event Action loadFinish;
        /// <summary>
        /// Set by RESIGNUP and consumed by the next WAITING notification whose body is true, which
        /// is then swallowed; DESTROY also clears it.
        /// </summary>
        private bool _reSignUp = false;
        /// <summary>
        /// Public lookup tables of text IDs read by index through GetWays; the two-way tables below
        /// hold the first twelve entries of these thirteen-entry tables in the same order.
        /// </summary>
        public static string[] wayNames = { "280102", "280104", "280106", "280099", "280100", "280101", "280131", "280075", "280076", "280077", "280136", "280137", "280147" };
        public static string[] wayShareNames = { "280068", "280069", "280070", "280071", "280098", "2800114", "280132", "2800116", "2800115", "371009", "280138", "280139", "280148" };
        public static string[] twoWayNames = { "280102", "280104", "280106", "280099", "280100", "280101", "280131", "280075", "280076", "280077", "280136", "280137" };
        public static string[] twoWayShareNames = { "280068", "280069", "280070", "280071", "280098", "2800114", "280132", "2800116", "2800115", "371009", "280138", "280139" };
        public static int[] twoWayIndex = { 0, 1, 2 };
        /// <summary>
        /// Fetched in Func_Init; AUTOPLAY and AUTOPLAY_EFFECT write TingButtonActive through it, so
        /// those notifications need LOAD to have run first.
        /// </summary>
        protected GAMahjongGameProxy gproxy;
        RenvoVio.BaseCom.GameId_Type type;
        private static Dictionary<string, int> buttonPermission;
        public GAGameMenuMediator() : base(NAME) { }
        /// <summary>
        /// Only registers with the base; the view is not built here but when LOAD arrives.
        /// </summary>
        public override void OnRegister()
        {
            base.OnRegister();
        }
        /// <summary>
        /// Runs once per LOAD. Subscriptions and the Func_InitExtend hook are done before
        /// Func_InitView, so the view is initialised with its handlers already attached.
        /// </summary>
        public void Func_Init(Transform t)
        {
            gproxy = Facade.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;

            Func_InitViewComponent(t);
            ViewComponent.clickButton += Func_ButtonEvent;
            ViewComponent.backToLobby += Func_BackToLobby;
            ViewComponent.exitMatch += Func_ExitMatch;
            ViewComponent.onPress += Func_OnPress;
            ViewComponent.exitWait += Func_ExitWaiting;
            ViewComponent.alert += Func_Alert;
            ViewComponent.potEffectFinish += Func_PotEffectFinish;
            ViewComponent.autoPlay += Func_AutoPlay;
            ViewComponent.giveup += Func_ShowExitAlert;
            ViewComponent.giveupFriend += Func_ShowGiveUpFriendGameAlert;
            ViewComponent.jiesanFriend += Func_ShowJieSanFriendGame;
            ViewComponent.soundPress += Func_SoundPress;
            ViewComponent.cancelPress += Func_CancelSend;
            ViewComponent.showFriendRank += Func_ShowFriendRank;
            ViewComponent.friendTableReady += TableReady;
            ViewComponent.clickGiveUp += Func_GiveUpFriendTable;
            ViewComponent.onPressFanxing += OnPressFanxing;
            ViewComponent.function += Func_Function;
            Func_InitExtend();

            ViewComponent.Func_InitView();
        }

        /// <summary>
        /// The base runs first, then ViewComponent is replaced with a new GAGameMenuView over root;
        /// since the property is typed as GAGameMenuBaseView, an override can supply a different
        /// view.
        /// </summary>
        public override void Func_InitViewComponent(Transform root) {
            base.Func_InitViewComponent( root);
            this.ViewComponent = new GAGameMenuView(root);
        }

        /// <summary>
        /// Removes the same handlers Func_Init added, then runs the extension hook and the base. It
        /// dereferences ViewComponent, so the view must still be set when the mediator is removed.
        /// </summary>
        public override void OnRemove()
        {
            ViewComponent.clickButton -= Func_ButtonEvent;
            ViewComponent.backToLobby -= Func_BackToLobby;
            ViewComponent.exitMatch -= Func_ExitMatch;
            ViewComponent.onPress -= Func_OnPress;
            ViewComponent.exitWait -= Func_ExitWaiting;
            ViewComponent.alert -= Func_Alert;
            ViewComponent.potEffectFinish -= Func_PotEffectFinish;
            ViewComponent.autoPlay -= Func_AutoPlay;
            ViewComponent.giveup -= Func_ShowExitAlert;
            ViewComponent.giveupFriend -= Func_ShowGiveUpFriendGameAlert;
            ViewComponent.jiesanFriend -= Func_ShowJieSanFriendGame;
            ViewComponent.soundPress -= Func_SoundPress;
            ViewComponent.cancelPress -= Func_CancelSend;
            ViewComponent.showFriendRank -= Func_ShowFriendRank;
            ViewComponent.friendTableReady -= TableReady;
            ViewComponent.clickGiveUp -= Func_GiveUpFriendTable;
            ViewComponent.function -= Func_Function;
            ViewComponent.onPressFanxing -= OnPressFanxing;
            Func_OnRemoveExtend();
            base.OnRemove();
        }

        /// <summary>
        /// Maps a press to the start of a chat recording and a release to its end, both on the
        /// "chatrecord" notification.
        /// </summary>
        private void Func_SoundPress(bool pressed)
        {
            if (pressed)
            {
                SendNotification("chatrecord", RecordState.Start);
            }
            else
            {
                SendNotification("chatrecord", RecordState.End);
            }
        }
        /// <summary>
        /// The cancel path sends the third recording state, so a recording can end without being
        /// sent.
        /// </summary>
        private void Func_CancelSend()
        {
            SendNotification("chatrecord", RecordState.Cancer);
        }
        /// <summary>
        /// Every name handled in HandleNotification must be in this list or it never reaches the
        /// mediator; the extension hook receives the list and can append its own names.
        /// </summary>
        public override IList<string> ListNotificationInterests()
        {
            List<string> ls = new List<string>();
            ls.Add(SHOW);
            ls.Add(LOAD);
            ls.Add(CLOSE);
            ls.Add(HIDE);
            ls.Add(WAITING);
            ls.Add(START);
            ls.Add(DESTROY);
            ls.Add(UPDATE_BUTTON);
            ls.Add(SHOW_BACK_LOBBY);
            ls.Add(SHOW_EXIT_MATCH);
            ls.Add(DISCONNECT);
            ls.Add(RESIGNUP);
            ls.Add(SHOW_INFO);
            ls.Add(SHOW_MATCHINFO);
            ls.Add(UPDATE_INFO);
            ls.Add(HIDE_INFO);
            ls.Add(SHOWNEXTEXIT);
            ls.Add(HIDENEXTEXIT);
            ls.Add(SHOW_POT_EFFECT);
            ls.Add(HIDE_POT);
            ls.Add(PLAY_AWARD_EFFECT);
            ls.Add(SHOW_TUISAI_BUTTON);

            ls.Add(FRIEND_MODE);
            ls.Add(CANCLEAUTOPLAY);
            ls.Add(AUTOPLAY);
            ls.Add(SHOW_CHAMPIONSHIP_INFO);
            ls.Add(AUTOPLAY_EFFECT);
            ls.Add(SHOW_FUNNY);
            ls.Add(HIDE_FUNNY);
            ls.Add(SHOW_SIHU_ALERT);
            ls.Add(HIDE_LEFT_BUTTON);
            ls.Add(UPDATE_TIME);
            ls.Add(UPDATE_FRIEND_BUTTON);
            ls.Add(HIDE_FRIEND_BUTTON);
            ls.Add(UPDATE_SOUND_VOLUME);
            ls.Add(SETGIVEBUTTONSTATE);
            ls.Add(SETGIVEUPTIP);
            ls.Add(SETFRIENDINFO);
            ls.Add(HIDEFRIENDINFO);
            return Func_ListNotificationInterestsExtend(ls);
        }

        public override void HandleNotification(INotification notification)
        {
            // Before LOAD and after DESTROY the view is null, so every other notification is
            // dropped here; LOAD is let through because it is what builds the view.
            if (!notification.Name.Equals(LOAD) && this.ViewComponent == null)
            {
                return;
            }

            switch (notification.Name)
            {
                case GAGameMenuMediator.LOAD:
                    // The body must be a Transform; the as-cast yields null for any other type.
                    Transform t = notification.Body as Transform;
                    Func_Init(t);
                    break;
                case GAGameMenuMediator.SHOW:
                    ViewComponent.Func_ShowUI();
                    break;
                // CLOSE is registered but deliberately handled as a no-op.
                case CLOSE:
                    break;
                case HIDE:
                    {
                        // Before hiding, the start button and the close control are turned off,
                        // and Func_OnPress(false) closes whichever ranking panel matches the
                        // current room type.
                        ViewComponent.Func_ShowStart(false);
                        ViewComponent.ShowClose(false);
                        Func_OnPress(false);
                        ViewComponent.Func_Hide();
                    }
                    break;
                case WAITING:
                    {
                        // The body must be a boxed bool.
                        bool flag = (bool)notification.Body;
                        if (flag)
                        {
                            // After RESIGNUP, exactly one WAITING with true is swallowed:
                            // RESIGNUP, then WAITING true, shows nothing and clears the flag, and
                            // a later WAITING true shows the waiting panel. WAITING false is never
                            // swallowed and leaves the flag set.
                            if (_reSignUp)
                            {
                                _reSignUp = false;
                                return;
                            }
                        }

                        // The waiting panel is shown or hidden only when the settlement view is
                        // not active, so a WAITING notification is ignored while settlement is on
                        // screen. The mediator named "SettlementMediator" must be registered, or
                        // the cast result is null.
                        var meditaor = Facade.RetrieveMediator("SettlementMediator") as GASettlementMediator;
                        if (!meditaor.IsViewActive)
                        {
                            ViewComponent.Func_ShowAWaiting(flag);
                        }
                    }
                    break;
                case START:
                    {
                        bool show = (bool)notification.Body;
                        ViewComponent.Func_ShowStart(show);
                    }
                    break;
                case DESTROY:
                    {
                        // The order matters: RemoveMediator triggers OnRemove, which unsubscribes
                        // from the view, so the view is nulled only afterwards.
                        ViewComponent.Func_Hide();
                        _reSignUp = false;
                        Facade.RemoveMediator(NAME);
                        ViewComponent = null;
                    }
                    break;
                case UPDATE_BUTTON:
                    ViewComponent.Func_UpdateState();
                    break;
                case SHOW_BACK_LOBBY:
                    // A null body counts as false; any other body must be a bool.
                    bool lobby = notification.Body == null ? false : (bool)notification.Body;
                    ViewComponent.Func_ShowBackLobby(lobby);
                    break;
                case SHOW_EXIT_MATCH:
                    ViewComponent.ShowExitMatch();
                    break;
                case DISCONNECT:
                    bool disconnect = (bool)notification.Body;
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_ShowDisconnect(disconnect);
                    }

                    break;
                case RESIGNUP:
                    // Only sets the flag; the effect appears on the next WAITING with true.
                    _reSignUp = true;
                    break;
                case SHOW_INFO:
                    ViewComponent.Func_ShowInfo();
                    break;
                case SHOW_MATCHINFO:
                    // As with SHOW_BACK_LOBBY, a null body means false.
                    bool showMatch = notification.Body == null ? false : (bool)notification.Body;
                    ViewComponent.Func_ShowMatchInfo(showMatch);
                    break;
                case UPDATE_INFO:
                    ViewComponent.Func_UpdateInfo();
                    break;
                case HIDE_INFO:
                    ViewComponent.HideMatchInfo();
                    break;
                case SHOWNEXTEXIT:
                    ViewComponent.Func_ShowNextExit();
                    break;
                case HIDENEXTEXIT:
                    ViewComponent.Func_HideNextExit();
                    break;
                case SHOW_POT_EFFECT:
                    ViewComponent.Func_ShowPot();
                    break;
                case HIDE_POT:
                    ViewComponent.HidePot();
                    break;
                case PLAY_AWARD_EFFECT:
                    ViewComponent.Func_ShowAwardEffect();
                    break;
                case SHOW_TUISAI_BUTTON:
                    ViewComponent.ShowTuisai();
                    break;
                case FRIEND_MODE:
                    ViewComponent.Func_FriendMode();
                    break;

                case CANCLEAUTOPLAY:
                    ViewComponent.CancleAutoPlay();
                    break;
                case AUTOPLAY:
                    {
                        bool flag = (bool)notification.Body;
                        ViewComponent.Func_SetAutoPlay(flag);
                        // The proxy's ting button state mirrors the auto-play flag, which must be
                        // a boxed bool.
                        gproxy.TingButtonActive = flag;
                    }
                    break;
                case SHOW_CHAMPIONSHIP_INFO:
                    ViewComponent.Func_ShowChampionship();
                    break;
                case AUTOPLAY_EFFECT:
                    ViewComponent.SetAutoPlay();
                    // The effect variant always turns the ting button state on, whatever its
                    // previous value.
                    gproxy.TingButtonActive = true;
                    break;
                case SHOW_FUNNY:
                    ViewComponent.ShowFunnyButton();
                    break;
                case HIDE_FUNNY:
                    ViewComponent.Func_HideFunnyButton();
                    break;
                case SHOW_SIHU_ALERT:
                    {
                        // The body must be a boxed bool.
                        bool show = (bool)notification.Body;
                        ViewComponent.Func_ShowSiHuAlert(show);
                    }
                    break;
                case HIDE_LEFT_BUTTON:
                    ViewComponent.HideLeftButton();
                    break;
                case UPDATE_TIME:
                    ViewComponent.UpdateTime();
                    break;
                case UPDATE_FRIEND_BUTTON:
                    ViewComponent.Func_UpdateButtonInfo();
                    break;
                case HIDE_FRIEND_BUTTON:
                    ViewComponent.Func_HideFriendButton();
                    break;
                case UPDATE_SOUND_VOLUME:
                    // The body must be a boxed int; any other type makes the unboxing cast throw.
                    ViewComponent.Volume((int)notification.Body);
                    break;
                case SETGIVEBUTTONSTATE:
                    // Convert.ToBoolean turns a null body into false and also accepts strings such
                    // as "True" or numeric values, unlike the direct casts used above.
                    ViewComponent.Func_SetGiveUpButtonState(Convert.ToBoolean(notification.Body));
                    break;
                case SETGIVEUPTIP:
                    ViewComponent.SetGiveUpButtonTip(Convert.ToBoolean(notification.Body));
                    break;
                case SETFRIENDINFO:
                    ViewComponent.Func_SetFriendTableInfo();
                    break;
                case HIDEFRIENDINFO:
                    ViewComponent.HideFriendInfo();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Wraps the base field m_viewComponent, cast to the menu view type; setting it to null is
        /// what makes HandleNotification ignore later notifications.
        /// </summary>
        public GAGameMenuBaseView ViewComponent
        {
            get
            {
                return (GAGameMenuBaseView)m_viewComponent;
            }
            set
            {
                m_viewComponent = value;
            }
        }

        /// <summary>
        /// Reads through ViewComponent, so it is only usable between LOAD and DESTROY.
        /// </summary>
        public Transform GetLuckBoxTrans
        {
            get { return ViewComponent.GetLuckBoxTrans; }
        }

        /// <summary>
        /// Hides and drops the view without unregistering the mediator, so afterwards only LOAD is
        /// still handled.
        /// </summary>
        void Exit() 
        {
            ViewComponent.Func_Hide();
            ViewComponent = null;
        }

        /// <summary>
        /// Only the button named "btn_funny" is handled; any other name is ignored.
        /// </summary>
        private void Func_ButtonEvent(string name)
        {
            if (name.Equals("btn_funny"))
            {
                SendNotification("InterestingMediatorPopPage");
            }
        }
        /// <summary>
        /// 返回大厅
        /// </summary>
        private void Func_BackToLobby()
        {
            SendNotification("back lobby");
        }

        private void Func_ExitMatch()
        {
           // Gives up the match directly, with no confirmation dialog, unlike the giveup event,
           // which goes through Func_ShowExitAlert.
           GameClient.ClickGiveUpMatch();
        }

        private void Func_ExitWaiting()
        {
            SendNotification("exit match wait");
        }
        private void Func_OnPress(bool flag)
        {
            // Does nothing when there is no current room. Room type 4 sends the championship
            // ranking show or close notification, and any other type sends the rank notification
            // with the flag as body.
            if (GameClient.GetCurGameRoom() != null)
            {
                if (flag)
                {
                    if (GameClient.GetCurGameRoom().room_Type == 4)
                    {
                        SendNotification("ChampinShipRankingMediatorshowchampinshipranking");
                    }
                    else
                    {
                        SendNotification("ZLSMediatorshow rank", true);
                    }
                }
                else
                {
                    if (GameClient.GetCurGameRoom().room_Type == 4)
                    {
                        SendNotification("ChampinShipRankingMediatorcloseranking");
                    }
                    else
                    {
                        SendNotification("ZLSMediatorshow rank", false);
                    }
                }
            }
        }
        private void Func_Alert()
        {
            // Shows an auto-dismissing tween alert whose text comes from the text table by ID.
            SendNotification("deal auto tween alert", new GAAlertTweenInfo(GATextManager.Instance.GetByID("240005"), 2, MsgType.Nomal));
        }

        private void Func_PotEffectFinish()
        {
            // The end of the pot effect is what starts card dealing, so the deal waits for the
            // animation to finish.
            SendNotification("start give cards");
        }

        private void Func_AutoPlay(bool flag)
        {
            // Sets the hand's ting star effect from the flag, then asks the hand-card mediator to
            // play its last card.
            SendNotification("HandCardMediatorset ting star effect", flag);
            SendNotification("HandCardMediatorplay last card");
        }

        /// <summary>
        /// Opens a two-button confirmation dialog: cancel calls Func_CancerExit and confirm calls
        /// Func_ConfirmExit, with text taken from the text table.
        /// </summary>
        private void Func_ShowExitAlert()
        {
            //通知弹出一个消息框
            SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"),//温馨提示
                GATextManager.Instance.GetByID("2301113") , GATextManager.Instance.GetByID("2301118") , GATextManager.Instance.GetByID("2301117"), Func_CancerExit, Func_ConfirmExit, BtnColor.red, BtnColor.green, false));
        }
        /// <summary>
        /// Cancelling only closes the dialog; no state changes.
        /// </summary>
        private void Func_CancerExit()
        {
            //取消按钮
        }
        private void Func_ConfirmExit()
        {
            //退出房间
            GAGameProxy gameProxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            // Game type 4 is the match case, which gives up through the current match room; any
            // other type gives up through GameClient.
            if (gameProxy.GameType == 4)
            {
                var curRoom = XDataMessage.m_GameClient.curMatchRoom;
                var curMatch = curRoom != null ? curRoom.GetMatchObj(gameProxy.MatchID) : null;
                // Gives up only when the room and the match both exist and the match state is
                // below 7. For example, state 3 calls ClickMatchGiveUp and shows the giveup mask,
                // while state 7, a missing match or a missing room sends "back lobby" instead.
                if (curRoom != null && curMatch != null && (int)curMatch.match_state < 7)
                {
                    curRoom.ClickMatchGiveUp(curMatch.match_id);
                    SendNotification("top price match giveup mask",true);
                }
                else
                {
                    SendNotification("back lobby");
                }
            }
            else
            {
                GameClient.ClickGiveUpMatch();
            }
        }
        /// <summary>
        /// Sends the same notification as dissolving the table, but with false; the true variant is
        /// used by Func_ShowJieSanFriendGame and Func_GiveUpFriendTable.
        /// </summary>
        private void Func_ShowGiveUpFriendGameAlert()
        {
            SendNotification("give up friend table", false);
        }
        private void Func_ShowJieSanFriendGame()
        {
            SendNotification("give up friend table", true);
        }
        private void Func_ShowFriendRank()
        {
            // The score data is initialised before the panel is shown, so the panel opens with
            // current scores.
            SendNotification("FriendTableMediatorinit game score");
            SendNotification("FriendTableMediatorshow game score");
        }

        public Transform Func_GetMicPosition()
        {
            return ViewComponent.MicPosition;
        }

        /// <summary>
        /// Forwards the ready state of the friend table, with the view's flag as the body.
        /// </summary>
        private void TableReady(bool flag)
        {
            SendNotification("ready friend table", flag);
        }
        private void Func_GiveUpFriendTable()
        {
            SendNotification("give up friend table", true);
        }

        private void OnPressFanxing()
        {
            // Stores the game id type of the current game, then registers LoadFinish as
            // HelpMediator's callback before asking it to show, so the callback is in place before
            // loading starts.
            type = GlobalVar.GetGameIdType(GlobalVar.GAME_ID);
            GAMediatorBase.Func_SetMediatorCallBack("HelpMediator", LoadFinish);
            SendNotification("HelpMediatorshow");
        }
        private void LoadFinish(GAMediatorBase mediator)
        {
            // Unsubscribes itself from the mediator it was called with, so it runs at most once
            // per registration.
            mediator.loadFinishWithMediator -= LoadFinish;
        }

        private void Func_Function(string name)
        {
            // "btn_share" invites with type 1 and "btn_friend" with type 0; other names are
            // ignored.
            switch (name)
            {
                case "btn_share":
                    Func_ShareRoomNumberToWx();
                    break;
                case "btn_friend":
                    Func_ShareLinkToWx();
                    break;
            }
        }

        private void Func_ShareRoomNumberToWx()
        {
            Func_InviteFriend(1);
        }

        private void Func_ShareLinkToWx()
        {
            Func_InviteFriend(0);
        }

        /// <summary>
        /// Virtual so that subclasses can supply their own invite behaviour. This version reads a
        /// URL from the server config table, appends "room=" and the current friend table ID (a URL
        /// ending in "?" and table 123 give "...?room=123"), then shows a public alert with a fixed
        /// title and message.
        /// </summary>
        protected virtual void Func_InviteFriend(int type)
        {
            GAMahjongGameProxy _GameProxy = Facade.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
            GAAssetsManager.Asset urladdress= GAAssetsManager.Instance.SvrConfig[100100026u];
            string url = urladdress.url;
            string data = url + "room=" + FriendTable.GetCurFriendTableId();

            string title = string.Empty;
            string content = string.Empty;
            string descript = string.Empty;
            SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), 
                                GATextManager.Instance.GetByID("280026")));
        }

        /// <summary>
        /// Returns the entry at index, or an empty string when the table is null or the index is at
        /// or past its end; with a thirteen-entry table, index 12 returns the last entry and index
        /// 13 returns an empty string.
        /// </summary>
        protected string GetWays(string[] ways, int index)
        {
            if (ways != null && index < ways.Length)
            {
                return ways[index];
            }
            return string.Empty;
        }

        protected void AlertKnown() 
        {
        }
    }
}
