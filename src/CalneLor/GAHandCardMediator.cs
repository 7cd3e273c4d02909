/*
 * Connects the mahjong hand-card view to the game's proxies through PureMVC notifications. A LOAD
 * notification carrying a Transform builds the view, wires its events to private handlers and
 * fetches the player and game proxies. Every other notification is routed by name to a call or
 * property on the view. In the other direction, view events for played cards, actions and
 * auto-play go to the game proxy or are rebroadcast as notifications for other mediators. DESTROY
 * hides the view, unregisters the mediator and clears the view, and after that only LOAD is acted
 * on.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;
using PelleVex;
using RenvoVio.GameHall;
using XLua;

namespace CalneLor
{
    [Hotfix]
    public class GAHandCardMediator : GAMediatorLocalBase
    {
        /// <summary>
        /// Each notification name below is this prefix plus a suffix, so senders must use these
        /// constants rather than retype the text; every one of them also appears in
        /// ListNotificationInterests.
        /// </summary>
        public new const string NAME = "HandCardMediator";
        public const string LOAD = NAME + "load";
        public const string SHOW = NAME + "show";
        public const string CLOSE = NAME + "close";
        public const string HIDE = NAME + "hide";
        public const string GET_CARD = NAME + "get card";
        public const string UPDATE_CARD = NAME + "update card";
        public const string CARD_EVENT = NAME + "card event";
        public const string UPDATE_MY_ACTION = NAME + "update my action";
        public const string HIDE_BUTTON = NAME + "hide button";
        public const string DESTROY = NAME + "destroy";
        public const string CLEAR_DATA = NAME + "clear data";
        public const string START_TIMER = NAME + "start timer";
        public const string STOP_TIMER = NAME + "stop timer";
        public const string START_STORE_TIMER = NAME + "start store timer";
        public const string STOP_STORE_TIMER = NAME + "stop store timer";
        public const string SHOW_AUTO_CANCEL = NAME + "show auto cancel";
        public const string SHOW_DIEFFECT = NAME + "show di effect";
        public const string SHOW_GETCARD_EFFECT = NAME + "show get card effect";
        public const string CANCEL_TING = NAME + "cancel ting";
        public const string SHOW_LOOK_TING = NAME + "show look ting";
        public const string CAN_NOT_PLAY_CARD = NAME + "can not play card";
        public const string UPDATE_PLAY_TIME = NAME + "update play time";
        public const string HIDECANCLETING = NAME + "hidecancleting";
        public const string SHOW_ZIMO_EFFECT = NAME + "show zimo effect";
        public const string RESTITUTION = NAME + "restitution";
        public const string SET_TING_STAR_EFFECT = NAME + "set ting star effect";
        public const string PLAY_LAST_CARD = NAME + "play last card";
        public const string START_PLAY_TING_ALERT_EFFECT = NAME + "start play ting alert effect";
        public const string DESTROY_TING_ALERT_EFFECT = NAME + "destory ting alert effect";
        public const string RESTITUTION_HAVE_NOT_PLAY_CARD = NAME + "restitution have not play card";
        public const string TEST = NAME + "test";
        public const string FENZHANG = NAME + "fenzhang";

        public const string ZHANGMAO_EFFECT = NAME + "zhang mao effect";
        public const string MULIT_WIN_EFFECT = NAME + "mulit win effect";
        public const string RE_SET_UPDATE_CARD = NAME + "re set update card";
        public const string CANCLECARDTOGGLE = NAME + "cancle card toggle";

        /// <summary>
        /// Player proxy, fetched in Init and fetched again on each body-less SHOW.
        /// </summary>
        public PlayerProxy pProxy = null;

        /// <summary>
        /// Game proxy fetched in Init; the view-event handlers that send cards, actions and
        /// auto-play cancels all go through it, so they need Init to have run first.
        /// </summary>
        private GAMahjongGameProxy gproxy = null;


        /// <summary>
        /// Latest set of actions offered to the local player, replaced wholesale by each
        /// UPDATE_MY_ACTION and handed to the view's button update.
        /// </summary>
        protected List<GASendPlayActionType> actions = null;

        public event Action loadFinish;

        public GAHandCardMediator()
            : base(NAME)
        {
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        /// <summary>
        /// Called on LOAD with the Transform from the notification body. It builds the view first,
        /// because every following line dereferences ViewComponent. Then it subscribes seven view
        /// events, fetches both proxies and runs the extension hook, and only last lets the view
        /// initialise itself.
        /// </summary>
        public void Init(Transform t)
        {
            Func_InitViewComponent(t);
            
			ViewComponent.sendCard += this.Func_SendPlayCard;
			ViewComponent.sendAction += this.Func_SendPlayAction;
			ViewComponent.cancelAuto += this.Func_AutoCancelClick;
			ViewComponent.canStartPlay += this.Func_CanStartPlay;
            ViewComponent.tingAlert += this.Func_TingAlertFinished;
            ViewComponent.showAutoButton += this.Func_ShowAutoPlayButton;
			ViewComponent.fenzhangEffect += this.Func_DeskFenZhang;
            pProxy = Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
            gproxy = Facade.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
            Func_InitExtend();
            ViewComponent.Func_InitView();
        }

        /// <summary>
        /// Replaces whatever the base set up with a concrete GAHandCardView over the given root;
        /// the ViewComponent property casts it back to GAHandCardBaseView.
        /// </summary>
        public override void Func_InitViewComponent(Transform root)
        {
            base.Func_InitViewComponent(root);
            ViewComponent = new GAHandCardView(root);
        }

        /// <summary>
        /// Unsubscribes the same seven handlers Init attached, so ViewComponent must still be set
        /// when this runs; Func_Exit relies on that by clearing the view only after RemoveMediator.
        /// </summary>
        public override void OnRemove()
        {
			ViewComponent.sendCard -= this.Func_SendPlayCard;
			ViewComponent.sendAction -= this.Func_SendPlayAction;
			ViewComponent.cancelAuto -= this.Func_AutoCancelClick;
			ViewComponent.canStartPlay -= this.Func_CanStartPlay;
            ViewComponent.tingAlert -= this.Func_TingAlertFinished;
            ViewComponent.showAutoButton -= this.Func_ShowAutoPlayButton;
			ViewComponent.fenzhangEffect -= this.Func_DeskFenZhang;
            Func_OnRemoveExtend();
            base.OnRemove();
        }

        /// <summary>
        /// Only names in the returned list reach HandleNotification; the list goes through the
        /// extension hook, whose return value is the final result.
        /// </summary>
        public override IList<string> ListNotificationInterests()
        {
            List<string> list = new List<string>() {
                SHOW,
                LOAD,
                CLOSE,
                HIDE,
                GET_CARD,
                UPDATE_CARD,
                CARD_EVENT,
                CANCLECARDTOGGLE,
                UPDATE_MY_ACTION,
                HIDE_BUTTON,
                DESTROY,
                CLEAR_DATA,
                START_TIMER,
                STOP_TIMER,
                START_STORE_TIMER,
                STOP_STORE_TIMER,
                SHOW_AUTO_CANCEL,
                SHOW_DIEFFECT,
                SHOW_GETCARD_EFFECT,
                CANCEL_TING,
                SHOW_LOOK_TING,
                CAN_NOT_PLAY_CARD,
                UPDATE_PLAY_TIME,
                HIDECANCLETING,
                SHOW_ZIMO_EFFECT,
                RESTITUTION,
                SET_TING_STAR_EFFECT,
                PLAY_LAST_CARD,
                START_PLAY_TING_ALERT_EFFECT,
                DESTROY_TING_ALERT_EFFECT,
                RESTITUTION_HAVE_NOT_PLAY_CARD,
                TEST,
                FENZHANG,
                ZHANGMAO_EFFECT,
                MULIT_WIN_EFFECT,
                RE_SET_UPDATE_CARD
            };
            return Func_ListNotificationInterestsExtend(list);
        }

        public override void HandleNotification(INotification notification)
        {
            // Before LOAD and after DESTROY the view is null, so anything except LOAD is dropped
            // silently instead of throwing.
            if (!notification.Name.Equals(LOAD) && ViewComponent == null) return;
            switch (notification.Name)
            {
                case LOAD:
                    // The as-cast gives null if the body is not a Transform, and Init passes that
                    // on unchecked.
                    Transform m_Transform = notification.Body as Transform;
                    Init(m_Transform);
                    break;
                case SHOW:
                    // A SHOW carrying any body is ignored; only a body-less SHOW refreshes the
                    // player proxy and shows the UI.
                    if (notification.Body != null) return;
                    pProxy = Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
                    ViewComponent.Func_ShowUI();
                    break;
                case CLOSE:
                    break;
                case HIDE:
                    ViewComponent.Func_Hide();
                    ViewComponent.Func_SetAutoActivate(false);
                    break;
                case GET_CARD:
                    ViewComponent.Func_GetCard();
                    break;
                case UPDATE_CARD:
                    ViewComponent.Func_UpdateCard();
                    break;
                case CANCLECARDTOGGLE:
                    ViewComponent.Func_CancleToggles();
                    break;
                case CARD_EVENT:
                    // The body must be a List<int> with at least two entries: index 0 is cast to a
                    // seat and index 1 is converted to an action type. A null body or a shorter
                    // list throws here.
                    List<int> playInfo = notification.Body as List<int>;
                    GAPlayerSite site = (GAPlayerSite)playInfo[0];
                    GAPlayActionType type = GAPlayActionTypeConvert.ToType(playInfo[1]);
                    ViewComponent.Func_CardEvent(site, type);
                    break;
                case UPDATE_MY_ACTION:
                    if (actions == null)
                    {
                        actions = new List<GASendPlayActionType>();
                    }
                    // The view gets whatever list the body holds; a body of another type becomes
                    // null and is passed on as null.
                    actions = notification.Body as List<GASendPlayActionType>;
                    Func_UpdateButton();
                    break;
                case HIDE_BUTTON:
                    // Hiding the buttons also stops both the play timer and the store timer.
                    ViewComponent.Func_HideButtons();
                    ViewComponent.Func_StopTime();
                    ViewComponent.Func_StopStoreTime();
                    break;
                case DESTROY:
                    Func_Exit();
                    break;
                case CLEAR_DATA:
                    ViewComponent.Func_InitCard();
                    break;
                case START_TIMER:
                    // This is an unboxing cast, so the body must be a boxed int or it throws
                    // InvalidCastException; START_STORE_TIMER uses Convert instead.
                    int ti = (int)notification.Body;
                    ViewComponent.Func_StartTime(ti);
                    break;
                case STOP_TIMER:
                    ViewComponent.Func_StopTime();
                    break;
                case START_STORE_TIMER:
                    // Body and Type both go through Convert.ToInt32, so numeric strings and other
                    // numeric types are accepted; a null Type converts to 0.
                    ViewComponent.Func_StartStoreTime(Convert.ToInt32(notification.Body), Convert.ToInt32(notification.Type));
                    break;
                case STOP_STORE_TIMER:
                    ViewComponent.Func_StopStoreTime();
                    break;
                case SHOW_AUTO_CANCEL:
                    if (ViewComponent != null)
                    {
                        // As in the other bool cases, the body must be a boxed bool or the cast
                        // throws.
                        bool autoActivate = (bool)notification.Body;
                        ViewComponent.Func_SetAutoActivate(autoActivate);
                    }
                    break;
                case SHOW_DIEFFECT:
                    bool good = (bool)notification.Body;
                    ViewComponent.Func_DiEffectActive(good);
                    break;
                case SHOW_GETCARD_EFFECT:
                    ViewComponent.Func_EffectCard();
                    break;
                case CANCEL_TING:
                    ViewComponent.Func_CancelTing();
                    break;
                case SHOW_LOOK_TING:
                    ViewComponent.Func_ShowLookTing();
                    break;
                case CAN_NOT_PLAY_CARD:
                    // Sets a flag on the view directly rather than calling a method; the body must
                    // be a boxed bool.
                    ViewComponent.CanPlayCurCard = (bool)notification.Body;
                    break;
                case UPDATE_PLAY_TIME:
                    ViewComponent.UpdatePlayTime();
                    break;
                case HIDECANCLETING:
                    ViewComponent.HideCancleTing();
                    break;
                case SHOW_ZIMO_EFFECT:
                    ViewComponent.Func_ShowZiMoEffect();
                    break;
                case RESTITUTION:
                    ViewComponent.DealTingRestitution();
                    break;
                case SET_TING_STAR_EFFECT:
                    bool show = (bool)notification.Body;
                    ViewComponent.SetTingAlertEffect(show);
                    break;
                case PLAY_LAST_CARD:
                    ViewComponent.Func_PlayLastCard();
                    break;
                case START_PLAY_TING_ALERT_EFFECT:
                    ViewComponent.Func_StartPlayTingAlertEffect();
                    break;
                case DESTROY_TING_ALERT_EFFECT:
                    ViewComponent.Func_DestoryTingAlert();
                    break;
                case RESTITUTION_HAVE_NOT_PLAY_CARD:
                    // A direct cast: a non-string body throws, and a null body passes null to the
                    // view.
                    string card = (string)notification.Body;
                    ViewComponent.HaveNotPlayCard(card);
                    break;
                case TEST:
                    ViewComponent.test();
                    break;
                case FENZHANG:
                    ViewComponent.Func_FenZhangEffect();
                    break;
                case ZHANGMAO_EFFECT:
                    ViewComponent.ZhangMaoEffect();
                    break;
                case MULIT_WIN_EFFECT:
                    string name = (string)notification.Body;
                    ViewComponent.MulitEffect(name);
                    break;
                case RE_SET_UPDATE_CARD:
                    bool _set = (bool)notification.Body;
                    // Only stores the flag on the view; the view decides when it takes effect.
                    ViewComponent.ResetUpdateCard = _set;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Hides the base property with a typed accessor over the shared m_viewComponent field;
        /// setting it to null is how DESTROY detaches the view.
        /// </summary>
        public new GAHandCardBaseView ViewComponent
        {
            get { return (GAHandCardBaseView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        /// <summary>
        /// Order matters: RemoveMediator triggers OnRemove, which unhooks the view's events, so the
        /// view must still be set at that point and is cleared only afterwards.
        /// </summary>
        private void Func_Exit()
        {
            ViewComponent.Func_Hide();
            Facade.RemoveMediator(NAME);
            ViewComponent = null;
        }

        private void Func_SendPlayCard(string name)
        {
            this.gproxy.Func_SendPlayCard(name);
        }
        private void Func_SendPlayAction(GASendPlayActionType type, string msg)
        {
            this.gproxy.Func_SendPlayAction(type, msg);
        }

        private void Func_AutoCancelClick()
        {
            gproxy.Func_CancelAutoPlay();
        }

        /// <summary>
        /// Runs when the view reports that play can start. The hand length modulo 3 picks the
        /// branch: 14 cards give 2 and skip the notification, while 13 give 1 and send it. The play
        /// action and the lucky-box notification follow in every case. Subclasses may override
        /// this.
        /// </summary>
        protected virtual void Func_CanStartPlay()
        {
            if (gproxy.PlayerModels[GAPlayerSite.MySite].HandCards.Length % 3 != 2)
            {
                SendNotification("DeskPlayerInfoMediatorshow ting");
            }
            GameClient.sendPlayAction("G2");
            SendNotification("openluckybox", LuckyType.Open);
        }

        private void Func_TingAlertFinished()
        {
            // Names for other mediators' notifications are written as literal text in the same
            // prefix-plus-suffix form, so renaming a constant elsewhere does not update them.
            SendNotification("GameMenuMediatorautomatic play effect", true);
        }

        private void Func_UpdateButton()
        {
            if (ViewComponent != null)
            {
                ViewComponent.Func_UpdateButtons(actions);
            }
        }

        private void Func_ShowAutoPlayButton()
        {
            SendNotification("GameMenuMediatorautomatic play", true);
        }

        private void Func_DeskFenZhang()
        {
            SendNotification("DeskMediatorfenzhang effect", true);
        }
    }
}
