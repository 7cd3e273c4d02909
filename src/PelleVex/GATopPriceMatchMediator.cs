/*
 * Drives the top-price match sign-up screen: it builds its view, listens to the view's events and
 * reacts to notifications about sign-up, withdrawal and match start. Sign-up and withdrawal
 * requests lock the UI under the RECEIVESIGNMESSAGE key. Their server results arrive as int[]
 * bodies of [match id, result code], and each result unlocks the UI and shows an alert or view
 * state. A match start either enters the match at once or opens a ten-second countdown alert that
 * is driven by Main.updateEvent. Entering a match releases resources, reloads game assets and
 * finally logs into the match stored in startMatchIdVar.
 */
using Common;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using PureMVC.Interfaces;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using BaseCom = RenvoVio.BaseCom;

namespace PelleVex
{
    public class GATopPriceMatchMediator : GAMediatorBase
    {
        /// <summary>
        /// Every notification name below is prefixed with NAME, so it cannot collide with another
        /// mediator's names. Each name except NAME itself is listed in ListNotificationInterests.
        /// </summary>
        public const string NAME = "TopPriceMatchMediator";
        public const string LOAD = NAME + "load";
        public const string SHOW = NAME + "show";
        public const string HIDE = NAME + "hide";
        public const string DESTROY = NAME + "destroy";

        public const string SHOWSIGNUP = NAME + "show sign up";
        public const string SHOWDESCRIPTION = NAME + "show description";
        public const string RECEIVESIGNMESSAGE = NAME + "receive sign up message";
        public const string RECEIVERETIREMESSAGE = NAME + "receive retire message";
        public const string GIVEUPMATCHMESSAGE = NAME + "giveup match message";
        public const string RECEIVEMATCHSTART = NAME + "receive match start";
        public const string MATCHALREADYSTARTEDTIP = NAME + "match already started tip";
        public const string REFRESHMATCHLIST = NAME + "refresh match list";
        public const string CANCLERETRIEDATA = NAME + "cancle retrie data";
        public const string CANCLECOUNTDOWN = NAME + "cancle countdown";
        public const string REFRESHGOLD = NAME + "refresh gold";

        /// <summary>
        /// Set to true when the match start path begins. It is cleared when that path throws or
        /// when ClearJoinMatchState is called.
        /// </summary>
        private bool isJoinMatchVar = false;

        /// <summary>
        /// Match id of a withdrawal request still in progress. It holds -1 when there is none.
        /// </summary>
        private int _curRetireMatchIdVar;
        public int curRetireMatchIdVar
        {
            get { return _curRetireMatchIdVar; }
            set { _curRetireMatchIdVar = value; }
        }

        /// <summary>
        /// Read only by Func_AlertConfirm_RetireCallBack. Inside this class it is only ever
        /// cleared, on Exit and after a withdrawal alert, so any true value must come through the
        /// public property.
        /// </summary>
        private bool _isWaitingStartVar;
        public bool isWaitingStartVar
        {
            get { return _isWaitingStartVar; }
            set { _isWaitingStartVar = value; }
        }

        /// <summary>
        /// Match id and error code from the last withdrawal result. They are kept so that the alert
        /// callback can still use them after the alert closes, and both are reset to -1 by
        /// Func_CancleRetrie.
        /// </summary>
        private int _retrieMatchCallBackIdVar;
        private int _retrieErrorCodeVar;

        /// <summary>
        /// _timeVar is the realtime clock value when the countdown started. countdownVar is the
        /// number of seconds left on it, and 0 means no countdown is running.
        /// </summary>
        private float _timeVar;
        private float countdownVar;
        /// <summary>
        /// The match that every start, give-up and login step acts on. It is set before any of them
        /// run.
        /// </summary>
        private int startMatchIdVar;

        public bool IsJoinMatchVar
        {
            get
            {
                return isJoinMatchVar;
            }
            set
            {
                isJoinMatchVar = value;
            }
        }

        /// <summary>
        /// -1 is the "no match / no code" value that Func_CancleRetrie also restores.
        /// </summary>
        public GATopPriceMatchMediator()
            : base(NAME)
        {
            _curRetireMatchIdVar = -1;
            _retrieMatchCallBackIdVar = -1;
            _retrieErrorCodeVar = -1;
        }

        /// <summary>
        /// Builds the view from the sign-up UI asset and gives it a back-reference to this
        /// mediator. It then wires its load, exit and withdraw events before showing it, so that no
        /// event is raised before a handler exists.
        /// </summary>
        public override void Func_Init()
        {
            ViewComponent= new GATopPriceMatchView(GAAssetsManager.Instance.GetUIAsset(GAUILib.TopPriceMatchSignUp));
            ViewComponent.Func_SetMediator(this);
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.Exit += this.Exit;
            ViewComponent.RetrieCallBack += Func_Retrie;
            ViewComponent.Func_Show();

            base.Func_Init();
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        /// <summary>
        /// Unhooks the three view events added in Func_Init.
        /// </summary>
        public override void OnRemove()
        {
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.Exit -= this.Exit;
            ViewComponent.RetrieCallBack -= Func_Retrie;
           
            base.OnRemove();
        }

        /// <summary>
        /// The base stores the view untyped, so this property casts it. Setting it to null marks
        /// the screen as gone, and the null checks below rely on that.
        /// </summary>
        public GATopPriceMatchView ViewComponent
        {
            get { return (GATopPriceMatchView)m_viewComponent; }
            set { m_viewComponent = value; }
        }
        public void ClearJoinMatchState()
        {
            isJoinMatchVar = false;
        }

        /// <summary>
        /// Lists fifteen names, one for each constant apart from NAME.
        /// </summary>
        public override IList<string> ListNotificationInterests()
        {
            return new List<string>()
            { 
                SHOW, LOAD, HIDE, DESTROY,
                SHOWSIGNUP, SHOWDESCRIPTION, RECEIVESIGNMESSAGE, RECEIVERETIREMESSAGE, GIVEUPMATCHMESSAGE, 
                RECEIVEMATCHSTART, MATCHALREADYSTARTEDTIP, REFRESHMATCHLIST,
                CANCLERETRIEDATA, CANCLECOUNTDOWN, REFRESHGOLD
            };
        }

        /// <summary>
        /// The first group of names is handled at once, even while the base is waiting. The
        /// remaining names are queued while it waits, or else dispatched through the switch.
        /// </summary>
        public override void HandleNotification(INotification notification)
        {
            // Stops the countdown without starting the match. The handler is unsubscribed so that
            // Func_UpdateTime stops ticking.
            if (notification.Name == CANCLECOUNTDOWN)
            {
                countdownVar = 0;
                Main.updateEvent -= Func_UpdateTime;
                return;
            }
            else if (notification.Name == CANCLERETRIEDATA)
            {
                Func_CancleRetrie();
                return;
            }
            else if (notification.Name == RECEIVEMATCHSTART)
            {
                // If the view is showing this very match, the player enters it at once. Otherwise
                // a countdown alert is offered.
                int matchid = Convert.ToInt32(notification.Body);
                if (this.ViewComponent != null && ViewComponent.Func_IsCurrentMatch(matchid))
                {
                    startMatchIdVar = matchid;
                    Func_StartMatchCallBack();
                }
                else
                {
                    // The handler is removed before it is added, so a repeated start notification
                    // leaves exactly one subscription. Func_MatchStartAlert may then remove it
                    // again when the match is less than 10 seconds away.
                    countdownVar = 10;
                    _timeVar = Time.realtimeSinceStartup;
                    Main.updateEvent -= Func_UpdateTime;
                    Main.updateEvent += Func_UpdateTime;
                    Func_MatchStartAlert(matchid);
                }
                return;
            }
            else if (notification.Name == GIVEUPMATCHMESSAGE)
            {
                Func_GiveupMatchCallBack(System.Convert.ToInt32(notification.Body));
                return;
            }
            else if (notification.Name == MATCHALREADYSTARTEDTIP)
            {
                // The alert callback reloads the sign-up list if the view still exists.
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public",
                    new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("250029"), GATextManager.Instance.GetByID("260007"), Func_RefreshSignList));
                return;
            }


            else if (this.ViewComponent == null && notification.Name.Equals(DESTROY))
            {
                return;
            }

            // While waiting, a SHOW builds the view through Func_Init. Every name in this group,
            // SHOW included, is then queued through Func_Enqueue instead of being handled.
            if (waiting)
            {
                if (notification.Name.Equals(SHOW))
                {
                    Func_Init();
                }
                Func_Enqueue(notification);
                return;
            }
            switch (notification.Name)
            {
                case LOAD:
                    // LOAD shows the view with false. HIDE has no action here.
                    this.ViewComponent.Func_Show(false);
                    break;
                case SHOW:
                    this.ViewComponent.Func_ShowSignUpList();
                    break;
                case SHOWSIGNUP:
                    this.ViewComponent.Func_ShowSignUp(Convert.ToInt32(notification.Body));
                    break;
                case SHOWDESCRIPTION:
                    this.ViewComponent.Func_ShowDescription(notification.Body.ToString());
                    break;
                case HIDE:
                    break;
                case DESTROY:
                    this.Exit();
                    break;
                case RECEIVESIGNMESSAGE:
                    {
                        // The body must be an int[] of [match id, result code]. The same layout is
                        // used for withdrawal results.
                        var matchlist = notification.Body as int[];
                        Func_ShowSignUpCallBack(matchlist[0], matchlist[1]);
                    }
                    break;
                case RECEIVERETIREMESSAGE:
                    {
                        var matchlist = notification.Body as int[];
                        Func_RetireCallBack(matchlist[0], matchlist[1]);
                    }
                    break;
                case REFRESHMATCHLIST:
                    {
                        Func_RefreshSignList();
                    }
                    break;
                case REFRESHGOLD:
                    {
                        this.ViewComponent.Func_RefreshGold();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Tears the view down in order: hide it, stop its update event, destroy it, then drop the
        /// reference so later notifications see null. The withdrawal state and the waiting flag are
        /// reset even when no view exists.
        /// </summary>
        public void Exit()
        {
            if (this.ViewComponent != null)
            {
                this.ViewComponent.Func_HideUI();
                this.ViewComponent.Func_DectroyUpdateEvent();
                this.ViewComponent.Func_Destroy();
                this.ViewComponent = null;
            }
            isWaitingStartVar = false;
            Func_CancleRetrie();
        }
        /// <summary>
        /// Asks the store to open, with -10 as the notification body.
        /// </summary>
        public void Func_ShowRecharge()
        {
            SendNotification("open store", -10);
        }
        /// <summary>
        /// The description request goes through the TopPriceMatchProxy registered with the facade.
        /// </summary>
        public void Func_ShowMatchDescription(string matchId)
        {
            TopPriceMatchProxy proxy = Facade.RetrieveProxy("TopPriceMatchProxy") as TopPriceMatchProxy;
            proxy.RequestDescription(matchId);
        }
        #region 报名
        /// <summary>
        /// Both the loading indicator and the mask use the RECEIVESIGNMESSAGE key. Because of this,
        /// the sign-up and withdrawal result handlers can release them with that same key.
        /// </summary>
        public void Func_SignUpLock()
        {
            GAUILoading.InstanceVar.Func_Show(RECEIVESIGNMESSAGE, 21);
            GAUIMask.InstanceVar.Func_Lock(RECEIVESIGNMESSAGE, 20);
        }
        /// <summary>
        /// 报名请求返回处理
        /// </summary>
        /// <param name="matchid">比赛ID</param>
        /// <param name="msgType">返回结果类型</param>
        public void Func_ShowSignUpCallBack(int matchid, int msgType)
        {
            // Releases the lock from Func_SignUpLock first, so that every result code, even one
            // not listed below, unlocks the UI.
            GAUILoading.InstanceVar.Func_Hide(RECEIVESIGNMESSAGE);
            GAUIMask.InstanceVar.Func_UnLock(RECEIVESIGNMESSAGE);

            // champMatchObj is only read in the success branch, to format the match start time.
            BaseCom.MatchRoom matchRoom = XDataMessage.m_GameClient.curMatchRoom;
            ChampMatchObj champMatchObj = matchRoom.GetMatchObj(matchid);

            // The ticket input is hidden for every result. The input-error branches below then
            // show their message through the view.
            ViewComponent.Func_HideInputTickets(null);
            switch (msgType)
            {
                case (int)SignUpResultType.success:
                    {
                        // On success the button switches to withdraw, and role info is refreshed
                        // because the sign-up may have changed the player's balance. The alert
                        // text is formatted with the start time the view has converted.
                        DateTime startTime = Convert.ToDateTime(champMatchObj.match_start_time);
                        string startTimeString = ViewComponent.Func_ConvertDate(startTime);
                        ViewComponent.Func_SetBtnSignUpState((int)SignUpBtnState.retire);
                        GameFacade.Instance.SendNotification("update role info");
                        GameFacade.Instance.SendNotification("AlertMediatorshow_message_public",
                            new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("250021", startTimeString),
                            GATextManager.Instance.GetByID("250088"), Func_AlertConfirm_CallBack));
                    }
                    break;
                // A closed or ended match leads to an alert whose callback tells the view that
                // sign-up came too late.
                case (int)SignUpResultType.end:
                    GameFacade.Instance.SendNotification("AlertMediatorshow_message_public",
                        new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("250022"),
                        GATextManager.Instance.GetByID("250088"), Func_AlertMatchEnd_CallBack));
                    break;
                case (int)SignUpResultType.notsigntime:
                    ViewComponent.Func_AlertNotSignUpTime();
                    break;
                case (int)SignUpResultType.closed:
                    GameFacade.Instance.SendNotification("AlertMediatorshow_message_public",
                        new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("250024"),
                        GATextManager.Instance.GetByID("250088"), Func_AlertMatchEnd_CallBack));
                    break;
                case (int)SignUpResultType.hascheckin:
                    GameFacade.Instance.SendNotification("AlertMediatorshow_message_public",
                        new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("250045"), GATextManager.Instance.GetByID("250088"), Func_AlertConfirm_CallBack));
                    break;
                case (int)SignUpResultType.scoreless:
                    GameFacade.Instance.SendNotification("AlertMediatorshow_message_public",
                        new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("250025"), GATextManager.Instance.GetByID("250088"), Func_AlertConfirm_CallBack));
                    break;
                case (int)SignUpResultType.inputerror:
                    ViewComponent.Func_ShowInputTicketsError(GATextManager.Instance.GetByID("250044"));
                    break;
                case (int)SignUpResultType.goldless:
                    GameFacade.Instance.SendNotification("AlertMediatorshow_message_public",
                        new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("250026"), GATextManager.Instance.GetByID("250088"), Func_AlertConfirm_CallBack));
                    break;
                case (int)SignUpResultType.chipnotenough:
                    ViewComponent.Func_ShowInputTicketsError(GATextManager.Instance.GetByID("250016"));
                    break;
                case (int)SignUpResultType.chipoverunit:
                    ViewComponent.Func_ShowInputTicketsError(GATextManager.Instance.GetByID("250043"));
                    break;
                // This result opens the view's recharge prompt for this match instead of an alert.
                case (int)SignUpResultType.gold_less_backup:
                    ViewComponent.Func_ShowRecharge(matchid);
                    break;
                case (int)SignUpResultType.level_less_backup:
                    {
                        GameFacade.Instance.SendNotification("AlertMediatorshow_message_public",
                            new AlertInfo(GATextManager.Instance.GetByID("260008"),
                                                                GATextManager.Instance.GetByID("250027"),
                                                                 GATextManager.Instance.GetByID("250088"),
                                                                 Func_AlertConfirm_CallBack)
                                                                 );
                    }
                    break;
                case (int)SignUpResultType.hglevel_less_backup:
                    {
                        GameFacade.Instance.SendNotification("AlertMediatorshow_message_public",
                            new AlertInfo(GATextManager.Instance.GetByID("260008"),
                                                                GATextManager.Instance.GetByID("250028"),
                                                                 GATextManager.Instance.GetByID("250088"),
                                                                 Func_AlertConfirm_CallBack)
                                                                 );
                    }
                    break;
            }
        }
        #endregion

        #region 退赛
        /// <summary>
        /// Called through the view's RetrieCallBack event. It records the match, sends the quit
        /// request, and locks the UI under the sign-up key until Func_RetireCallBack arrives.
        /// </summary>
        private void Func_Retrie(int matchid)
        {
            _curRetireMatchIdVar = matchid;
            BaseCom.MatchRoom matchRoom = XDataMessage.m_GameClient.curMatchRoom;
            matchRoom.ClickMatchQuit(matchid);
            Func_SignUpLock();
        }
        /// <summary>
        /// The match id and code are stored before any alert opens, so the alert callbacks can read
        /// them later. Codes 0 to 3 close with a plain clear of the state. Codes 4 and 5 use
        /// Func_AlertConfirm_RetireCallBack, which may fire a match start. Any other code only
        /// unlocks the UI.
        /// </summary>
        public void Func_RetireCallBack(int matchid, int err_code)
        {
            _retrieMatchCallBackIdVar = matchid;
            _retrieErrorCodeVar = err_code;

            GAUILoading.InstanceVar.Func_Hide(RECEIVESIGNMESSAGE);
            GAUIMask.InstanceVar.Func_UnLock(RECEIVESIGNMESSAGE);
            switch (err_code)
            {
                case 0:
                    // Code 0 is a successful withdrawal: the button goes back to sign-up, role
                    // info is refreshed, and the alert text depends on how the entry was paid (see
                    // Func_GetRetireTipInfo).
                    this.ViewComponent.Func_SetBtnSignUpState((int)SignUpBtnState.signup);
                    GameFacade.Instance.SendNotification("update role info");
                    GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), Func_GetRetireTipInfo(matchid), GATextManager.Instance.GetByID("250088"), Func_AlertConfirm_RetireClearCallBack));
                    break;
                case 1:
                    GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("250034"), GATextManager.Instance.GetByID("250088"), Func_AlertConfirm_RetireClearCallBack));
                    break;
                case 2:
                    GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("250035"), GATextManager.Instance.GetByID("250088"), Func_AlertConfirm_RetireClearCallBack));
                    break;
                case 3:
                    GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("250036"), GATextManager.Instance.GetByID("250088"), Func_AlertConfirm_RetireClearCallBack));
                    break;
                case 4:
                    GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("250037"), GATextManager.Instance.GetByID("250088"), Func_AlertConfirm_RetireCallBack));
                    break;
                case 5:
                    GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("250028"), GATextManager.Instance.GetByID("250088"), Func_AlertConfirm_RetireCallBack));
                    break;
            }
        }

        /// <summary>
        /// Clears the waiting flag and all withdrawal state without starting anything.
        /// </summary>
        void Func_AlertConfirm_RetireClearCallBack()
        {
            isWaitingStartVar = false;
            _curRetireMatchIdVar = -1;
            Func_CancleRetrie();
        }
        /// <summary>
        /// If a start was being waited on, the stored match id is passed to On_ChampMatchStart with
        /// 1. This must happen before Func_CancleRetrie, because that call resets the stored id to
        /// -1.
        /// </summary>
        void Func_AlertConfirm_RetireCallBack()
        {
            if (isWaitingStartVar)
            {
                isWaitingStartVar = false;
                _curRetireMatchIdVar = -1;

                XDataMessage.clientMsgEvent.On_ChampMatchStart(_retrieMatchCallBackIdVar, 1);
            }
            Func_CancleRetrie();
        }

        /// <summary>
        /// Resets all three withdrawal fields to -1. The countdown and isJoinMatchVar are left
        /// untouched.
        /// </summary>
        public void Func_CancleRetrie()
        {
            _retrieMatchCallBackIdVar = -1;
            _retrieErrorCodeVar = -1;
            _curRetireMatchIdVar = -1;
        }
        #endregion

        #region 开赛前弹出放弃参赛
        /// <summary>
        /// Handles GIVEUPMATCHMESSAGE. It gives input back, stops the countdown, and shows an alert
        /// whose callback reloads the sign-up list.
        /// </summary>
        void Func_GiveupMatchCallBack(int matchid)
        {
            InputMng.instance.Start();
            countdownVar = 0;
            Main.updateEvent -= Func_UpdateTime;

            GameFacade.Instance.SendNotification("AlertMediatorshow_message_public",
                        new AlertInfo(GATextManager.Instance.GetByID("250071"),
                                             GATextManager.Instance.GetByID("250072"),
                                             GATextManager.Instance.GetByID("250073"), Func_RefreshSignList));
        }
        /// <summary>
        /// Picks the withdrawal message from bm_type. Type 1 uses fixed text, types 2 and 3 insert
        /// bm_value after the view's unit conversion, and any other type uses a fallback text.
        /// </summary>
        string Func_GetRetireTipInfo(int matchid)
        {
            BaseCom.MatchRoom matchRoom = XDataMessage.m_GameClient.curMatchRoom;
            ChampMatchObj champMatchObj = matchRoom.GetMatchObj(matchid);

            StringBuilder sb = new StringBuilder();
            switch (champMatchObj.bm_type)
            {
                case 1:
                    sb.Append(GATextManager.Instance.GetByID("250107"));
                    break;
                case 2:
                    sb.Append(GATextManager.Instance.GetByID("250032", ViewComponent.Func_ConvertUnits(champMatchObj.bm_value)));
                    break;
                case 3:
                    sb.Append(GATextManager.Instance.GetByID("250033", ViewComponent.Func_ConvertUnits(champMatchObj.bm_value)));
                    break;
                default:
                    sb.Append(GATextManager.Instance.GetByID("250108"));
                    break;
            }
            return sb.ToString();
        }
        /// <summary>
        /// Shows the two-button start alert for a match. If the match's game part starts in less
        /// than 10 seconds, no alert is shown and the countdown is cancelled, so no automatic start
        /// happens from this path.
        /// </summary>
        public void Func_MatchStartAlert(int matchid)
        {
            startMatchIdVar = matchid;
            BaseCom.MatchRoom matchRoom = XDataMessage.m_GameClient.curMatchRoom;
            ChampMatchObj champMatchObj = matchRoom.GetMatchObj(matchid);
            if (champMatchObj.GetGamePartStartTime() < 10)
            {
                countdownVar = 0;
                Main.updateEvent -= Func_UpdateTime;
                return;
            }
            string matchName = champMatchObj.match_name;
            // Game ids outside the listed cases leave the name empty, and the alert text is then
            // formatted with an empty game name.
            string gameName = string.Empty;
            switch (GlobalVar.GetGameIdType(champMatchObj.gameid))
            {
                case GameId_Type.GAMEID_NGFK_MJ:
                case GameId_Type.GAMEID_NJHD_MJ:
                case GameId_Type.GAMEID_HNQY_MJ:
                case GameId_Type.GAMEID_HN_MJ:
                    gameName = "麻将";
                    break;
                case GameId_Type.GAMEID_EG_TABLE:
                    gameName = "斗地主";
                    break;
                case GameId_Type.GAMEID_JZD_TABLE:
                    gameName = "尖子顶";
                    break;
                case GameId_Type.GAMEID_DC_MJ:
                    break;
                case GameId_Type.GAMEID_PFC:
                    break;
            }
            // Input is stopped while the alert is open. Both the start path and the give-up
            // notification turn it back on.
            InputMng.instance.Stop();

            // The red button gives up and the green button starts. The green label starts as the
            // countdown in seconds, for example " (10)" right after a match-start notification.
            // Func_GetRefreshText is passed along to supply later text.
            GameFacade.Instance.SendNotification("AlertMediatorshow_message_middle",
                                                  new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("250040", gameName, matchName),
                                        GATextManager.Instance.GetByID("250042"), GATextManager.Instance.GetByID("250041") + " (" + countdownVar + ")",
                                        Func_GiveupMatchCallBack, Func_StartMatchCallBack, BtnColor.red, BtnColor.green, false, Func_GetRefreshText));
        }

        /// <summary>
        /// Runs on every Main.updateEvent while subscribed. For example, 3.4 seconds after _timeVar
        /// the countdown is 6.6. After more than 10 seconds it turns negative, is clamped to 0, and
        /// the match starts on its own.
        /// </summary>
        void Func_UpdateTime()
        {
            countdownVar = 10 - (Time.realtimeSinceStartup - _timeVar);
            if (countdownVar < 0)
            {
                countdownVar = 0;
                Func_StartMatchCallBack();
                Main.updateEvent -= Func_UpdateTime;
            }
        }

        /// <summary>
        /// Returns an empty label once the countdown is 0. Otherwise it rounds the seconds left, so
        /// 6.6 shows as (7).
        /// </summary>
        string Func_GetRefreshText()
        {
            if (countdownVar == 0)
                return string.Empty;
            return GATextManager.Instance.GetByID("250041") + " (" + Mathf.RoundToInt(countdownVar) + ")";
        }
        /// <summary>
        /// Entry point for entering startMatchIdVar, used by the alert, by the countdown expiring,
        /// by Func_StartMatch and by the immediate-start branch.
        /// </summary>
        void Func_StartMatchCallBack()
        {
            isJoinMatchVar = true;

            // Earlier keyed locks, such as the sign-up lock, are force-cleared first. A single
            // opaque mask and loading screen under "login match" then cover the switch.
            GAUILoading.InstanceVar.Func_ForceHide();
            GAUIMask.InstanceVar.Func_ForceUnLock();

            GAUIMask.InstanceVar.Func_SetMaskAlpha(255);
            GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230006"));
            GAUILoading.InstanceVar.Func_Show("login match");
            GAUIMask.InstanceVar.Func_Lock("login match", 99);

            InputMng.instance.Start();

            // The countdown is stopped here, so that a start from the button does not fire a
            // second start when the timer runs out.
            countdownVar = 0;
            Main.updateEvent -= Func_UpdateTime;
            // Any exception in the resource switch and asset start is logged. On failure, the
            // "login match" mask and loading screen are released so the player is not left locked.
            try
            {
                BaseCom.MatchRoom matchRoom = XDataMessage.m_GameClient.curMatchRoom;
                ChampMatchObj champMatchObj = matchRoom.GetMatchObj(startMatchIdVar);
                // Resources are only released when a scene exists. Switching to another game, or
                // staying in one of the three listed table games, destroys the game resources. Any
                // other same-game case releases only the current game's exclusive resources.
                if (Main.instance.scene != null)
                {
                    if (GlobalVar.GAME_ID != champMatchObj.gameid)
                    {
                        GameFacade.Instance.SendNotification("destorygamereresource");
                    }
                    else if (GlobalVar.GAME_ID == GameId_Type.GAMEID_JZD_TABLE.ToString()
                        || GlobalVar.GAME_ID == GameId_Type.GAMEID_WG_TABLE.ToString()
                        || GlobalVar.GAME_ID == GameId_Type.GAMEID_EG_TABLE.ToString())
                    {
                        GameFacade.Instance.SendNotification("destorygamereresource");
                    }
                    else
                    {
                        GAGameProxy gameProxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
                        gameProxy.CurGame.Func_DestoryExclusiveResource();
                    }
                }
                // The game id is switched to the match's game before asset updating starts.
                // Func_LoginMatch is handed over as the step to run afterwards.
                XDataMessage.InitGameID(champMatchObj.gameid);
                SendNotification("startupdategameassets", new UpdateAssetsInfo(Func_LoginMatch));
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                isJoinMatchVar = false;
                GAUILoading.InstanceVar.Func_Hide("login match");
                GAUIMask.InstanceVar.Func_UnLock("login match");
            }
        }

        /// <summary>
        /// The red button of the start alert. If the match part has already started (time below 0),
        /// only an already-started alert appears. When bm_type is 0 the give-up is sent at once.
        /// Any other bm_type first asks for confirmation.
        /// </summary>
        void Func_GiveupMatchCallBack()
        {
            BaseCom.MatchRoom matchRoom = XDataMessage.m_GameClient.curMatchRoom;
            ChampMatchObj champMatchObj = matchRoom.GetMatchObj(startMatchIdVar);

            //小于0秒直接放弃
            if (champMatchObj.GetGamePartStartTime() < 0)
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public",
                        new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("250029"), GATextManager.Instance.GetByID("260007"), Func_RefreshSignList));
                return;
            }

            // 不是自动取消直接放弃
            if (champMatchObj.bm_type == 0)
            {
                // The countdown keeps running while the confirmation dialog in the else branch is
                // open, because only this branch stops it.
                countdownVar = 0;
                Main.updateEvent -= Func_UpdateTime;

                matchRoom.ClickMatchGiveUp(startMatchIdVar);
                this.SendNotification("top price match giveup mask", true);
            }
            else
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_middle",
                                                                     new AlertInfo(GATextManager.Instance.GetByID("250067"), GATextManager.Instance.GetByID("250068"),
                        GATextManager.Instance.GetByID("250070"), GATextManager.Instance.GetByID("250069"),
                        Func_GiveupCancle, Func_GiveupConfirm, BtnColor.red, BtnColor.green, false));
            }
        }

        /// <summary>
        /// Runs after the game assets are updated. It logs into startMatchIdVar and releases the
        /// loading and mask locks held under "DownDescriptionPic" and SHOWSIGNUP.
        /// </summary>
        void Func_LoginMatch()
        {
            BaseCom.MatchRoom matchRoom = XDataMessage.m_GameClient.curMatchRoom;
            matchRoom.LoginMatch(startMatchIdVar);
            GAUILoading.InstanceVar.Func_Hide("DownDescriptionPic");
            GAUIMask.InstanceVar.Func_UnLock("DownDescriptionPic");

            GAUILoading.InstanceVar.Func_Hide(SHOWSIGNUP);
            GAUIMask.InstanceVar.Func_UnLock(SHOWSIGNUP);
        }
        void Func_ExitGame_CallBack()
        {
            RenvoVio.GameHall.XDataMessage.ExitApp();
        }

        /// <summary>
        /// Confirmed give-up: sends the give-up request for the stored match and raises the give-up
        /// mask notification with true.
        /// </summary>
        void Func_GiveupConfirm()
        {
            BaseCom.MatchRoom matchRoom = XDataMessage.m_GameClient.curMatchRoom;
            matchRoom.ClickMatchGiveUp(startMatchIdVar);
            this.SendNotification("top price match giveup mask", true);
        }
        /// <summary>
        /// Cancelling the give-up reopens the start alert. The countdown is not reset, so the label
        /// continues from the seconds that are left.
        /// </summary>
        void Func_GiveupCancle()
        {
            Func_MatchStartAlert(startMatchIdVar);
        }

        /// <summary>
        /// Starts a match directly, with no alert or countdown.
        /// </summary>
        public void Func_StartMatch(int matchid)
        {
            startMatchIdVar = matchid;
            Func_StartMatchCallBack();
        }

        void Func_AlertConfirm_CallBack()
        {

        }
        /// <summary>
        /// The view handles a sign-up that arrives after the match has ended or closed.
        /// </summary>
        void Func_AlertMatchEnd_CallBack()
        {
            ViewComponent.Func_AlertSignUpLate_CallBack();
        }
        #endregion
        /// <summary>
        /// Used as the callback of several alerts. It does nothing once the view has been
        /// destroyed, and otherwise calls the view's back-to-sign-up handler with null.
        /// </summary>
        void Func_RefreshSignList()
        {
            //刷新
            if (this.ViewComponent != null)
            {
                ViewComponent.Func_BtnBackSignUp_CallBack(null);
            }
        }
    }
}
