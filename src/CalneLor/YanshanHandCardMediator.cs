/*
 * Connects a Yanshan mahjong hand-card view to PureMVC notifications and the game proxy. On init
 * it subscribes to three view events and looks up the proxy registered as "MahjongGameProxy". On
 * removal it detaches the same handlers. Incoming notifications go to the base class first, then
 * the switch calls the matching view method. The two kou-selection click handlers build an action
 * list and publish it as UPDATEKOUPAIACTION, a name this mediator also listens for, so the list
 * comes back as the view's kou buttons.
 */
using System;
using Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PelleVex;

namespace CalneLor
{
    public class YanshanHandCardMediator : GAHandCardMediator
    {
        public YanShanMajongProxy _ysproxy;
        /// <summary>
        /// Notification names matched by exact string in HandleNotification and registered in
        /// Func_ListNotificationInterestsExtend; only UPDATEKOUPAIACTION is also sent from this
        /// class.
        /// </summary>
        public const string UPDATEKOUPAIACTION = "HandCardMediatorupdatekoupaiaction";
        public const string UPDATESENDCARD = "HandCardMediatorupdatesendcard";
        public const string UPDATEDOWNCARDS = "HandCardMediatorupdatedowncards";
        public const string SENDCARD = "HandCardMediatorsendcard";
        public const string SHOWKOUCARDTIPS = "HandCardMediatorshowkoucardtips";
        public const string SHOWWAITOTHERKOUCARDTIPS = "HandCardMediatorshowwaitotherkoucardtips";

        public const string HIDEKOUCARDTIPS = "HandCardMediatorhidekoucardtips";
        public const string HIDESENDCARD = "HandCardMediatorhidesendcard";
        public const string PLAYKOUPAIEFFECT = "HandCardMediatorplay kou pai effect";
        public const string SHOWSELTCARDXUARROW = "HandCardMediatorshowseltcardxuarrow";
        public const string HIDESELTCARDXUARROW = "HandCardMediatorhideseltcardxuarrow";
        public const string SETMYSELTXUTIPS = "HandCardMediatorsetmyseltxutips";
        #region Override
        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void Func_InitExtend()
        {
            // These subscriptions pair one-to-one with the -= lines in Func_OnRemoveExtend, so a
            // register/remove cycle leaves no handler attached twice.
            ViewComponent.sendKouPaiAction += SendKouPaiAction;
            ViewComponent.clickXuanKou += ClickXuanKou;
            ViewComponent.clickXuanKouCard += ClickXuanKouCard;

            // The as cast gives null if the proxy under that name is another type, and
            // SendKouPaiAction and ClickXuanKouCard dereference _ysproxy without a check.
            _ysproxy = base.Facade.RetrieveProxy("MahjongGameProxy") as YanShanMajongProxy;
            base.Func_InitExtend();
        }

     
        public override void Func_OnRemoveExtend()
        {

            // These must mirror the += lines exactly, or the view keeps calling into a removed
            // mediator.
            ViewComponent.sendKouPaiAction -= SendKouPaiAction;
            ViewComponent.clickXuanKou -= ClickXuanKou;
            ViewComponent.clickXuanKouCard -= ClickXuanKouCard;
            base.Func_OnRemoveExtend();

        }

        public override void Func_InitViewComponent(Transform root)
        {
            // Assigned through the new ViewComponent setter below, so the value lands in
            // m_viewComponent.
            ViewComponent = new YanshanHandCardView(root);
        }

        public override IList<string> Func_ListNotificationInterestsExtend(IList<string> list)
        {
            list.Add(UPDATEKOUPAIACTION);
            list.Add(UPDATESENDCARD);
            list.Add(UPDATEDOWNCARDS);
            list.Add(SENDCARD);
            list.Add(HIDESENDCARD);

            list.Add(SHOWKOUCARDTIPS);
            list.Add(HIDEKOUCARDTIPS);
            list.Add(SHOWWAITOTHERKOUCARDTIPS);


            list.Add(PLAYKOUPAIEFFECT);

            //设置宣牌箭头
            list.Add(SHOWSELTCARDXUARROW);
            list.Add(HIDESELTCARDXUARROW);
            list.Add(SETMYSELTXUTIPS);
            // The base call receives the list with these names already added and returns the final
            // list.
            return base.Func_ListNotificationInterestsExtend(list);
        }

        public override void HandleNotification(INotification notification)
        {

            // The base runs before the switch, so a name handled in both places gets the base
            // behaviour first.
            base.HandleNotification(notification);
            switch (notification.Name)
            {
                case UPDATEDOWNCARDS:
                    ViewComponent.UpdateMyDownCards();
                    break;
                case UPDATEKOUPAIACTION:
                    if (actions == null)
                        actions = new List<GASendPlayActionType>();
                    // The body replaces actions and must be a List<GASendPlayActionType>, or the
                    // cast throws. With ClickXuanKou as sender, this is the same list instance it
                    // filled.
                    actions = (List<GASendPlayActionType>)notification.Body;
                    if (ViewComponent != null)
                    {
                        ViewComponent.UpdateKouPaiButtons(actions);
                    }
                    break;
                case UPDATESENDCARD:
                    if (ViewComponent != null)
                    {
                        ViewComponent.UpdateSendCard();
                    }
                    break;
                case SENDCARD:
                    ViewComponent.SendCard();
                    break;
                case HIDESENDCARD:
                    ViewComponent.HideSendCard();
                    break;
                case SHOWKOUCARDTIPS:
                    ViewComponent.SetKouCardTips();
                    break;
                case SHOWWAITOTHERKOUCARDTIPS:
                    // The body must be a boxed bool, or the unboxing cast throws; the same holds
                    // for SETMYSELTXUTIPS.
                    ViewComponent.SetWaitOtherKouCardTips((bool)notification.Body);
                    break;
                case HIDEKOUCARDTIPS:
                    ViewComponent.HideKouCardTips();
                    break;
                case PLAYKOUPAIEFFECT:
                    ViewComponent.PlayKouPaiEffect();
                    break;
                case SHOWSELTCARDXUARROW:
                    ViewComponent.ShowSeltCardXuArrow();
                    break;
                case HIDESELTCARDXUARROW:
                    ViewComponent.HideSeltCardXuArrow();
                    break;
                case SETMYSELTXUTIPS:
                    ViewComponent.SetMySeltXuTips((bool)notification.Body);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Hides the base property with a typed view. The getter casts m_viewComponent, so a stored
        /// view of any other type throws on access.
        /// </summary>
        public new YanshanHandCardView ViewComponent
        {
            get
            {
                return (YanshanHandCardView)m_viewComponent;
            }
            set { m_viewComponent = value; }
        }

        #region 自定义消息回调
        private void SendKouPaiAction(GASendPlayActionType type, string card)
        {
            // The action index is set to "0" before the kou action goes out through the proxy, and
            // the send card is hidden afterward.
            _ysproxy.ActionIndex = "0";
            _ysproxy.SendKouPaiAction(type, card);
            ViewComponent.HideSendCard();
        }
        private void ClickXuanKou()
        {
            // The list is reused when it exists and cleared, so earlier buttons never carry over.
            if (actions == null)
                actions = new List<GASendPlayActionType>();
            else
                actions.Clear();

            // The result is always two entries: Confirm, then CancerKou.
            actions.Add(GASendPlayActionType.Confirm);
            actions.Add(GASendPlayActionType.CancerKou);
            SendNotification(YanshanHandCardMediator.UPDATEKOUPAIACTION, actions);
        }
        private void ClickXuanKouCard()
        {
            if (actions == null)
                actions = new List<GASendPlayActionType>();
            else
                actions.Clear();

            // Confirm is only enabled when at least one kou card is selected. For example, two
            // selected cards give [Confirm, CancerKou]; a null or empty selection gives
            // [ConfirmUneable, CancerKou].
            if (_ysproxy.SelectXuanKouCard != null)
            {
                if (_ysproxy.SelectXuanKouCard.Count > 0)
                {
                    actions.Add(GASendPlayActionType.Confirm);
                }
                else
                {
                    actions.Add(GASendPlayActionType.ConfirmUneable);
                }
            }
            else
            {
                actions.Add(GASendPlayActionType.ConfirmUneable);
            }

            actions.Add(GASendPlayActionType.CancerKou);
            // Published through GameFacade.Instance rather than this mediator's own
            // SendNotification, unlike ClickXuanKou.
            GameFacade.Instance.SendNotification(UPDATEKOUPAIACTION, actions);

        }
        #endregion

        #endregion
        #region Func
        /// <summary>
        /// GAGameProxy开启游戏
        /// </summary>
        protected override void Func_CanStartPlay()
        {
            // The game-specific start hook on CurGame runs before the base start logic. The as
            // cast yields null if "GameProxy" is not a GAGameProxy.
            GAGameProxy gameProxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            gameProxy.CurGame.Func_CanStartPlay();
            base.Func_CanStartPlay();
        }
        #endregion
    }
}
