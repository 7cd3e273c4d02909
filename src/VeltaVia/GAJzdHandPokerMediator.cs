/*
 * Connects PureMVC notifications to a hand-card view for the landlord game variants. Func_Init
 * picks a view class from the current game id, hooks the view's load and card-count events back
 * into this mediator, and then hides the view. While the base-class flag waiting is set,
 * HandleNotification passes incoming notifications to Func_Enqueue, running Func_Init when LOAD
 * arrives. Otherwise it sends each notification name to one view call. Card-count events from the
 * view go back out as desk notifications that carry a seat and a count.
 */
using PelleVex;
using RenvoVio.BaseCom;
using PureMVC.Interfaces;
using System;
using System.Collections.Generic;
using XLua;

namespace VeltaVia
{
    [Hotfix]
    public class GAJzdHandPokerMediator : GAMediatorBase
    {
        /// <summary>
        /// NAME is also the prefix of every notification name below, so SHOW becomes
        /// "JzdHandPokerMediatorshow".
        /// </summary>
        public new const string NAME = "JzdHandPokerMediator";
        public GAJzdHandPokerMediator() : base(NAME)
        {
            
        }
        #region Constant
        public new const string LOAD = NAME + "load";
        public const string SHOW = NAME + "show";
        public const string CLOSE = NAME + "close";
        public const string HIDE = NAME + "hide";
        /// <summary>
        /// The space stays in the name, giving "JzdHandPokerMediatorsend poker".
        /// </summary>
        public const string SENDPOKER = NAME + "send poker";
        public const string SETMYPOKERBG = NAME + "setmypokerbg";
        public const string UPDATECARDS = NAME + "updatecards";
        public const string RESTMYPOKERPOSITION = NAME + "restmypokerposition";
        public const string UPDATECLICKPOKERS = NAME + "updateclickpokers";
        public const string DESTROY = NAME + "destroy";

        public const string CLEARMYHANDPOKER = NAME + "clearmyhandpoker";

        public const string RERFESHHANDPOKERS = NAME + "RERFESHHANDPOKERS";
        #endregion

        public event Action loadFinish = null;
        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void Func_Init()
        {
            // The game id picks one of four view classes, all of the shared base view type; any
            // other id leaves ViewComponent as it was.
            GameId_Type game_id = GlobalVar.GetGameIdType(GlobalVar.GAME_ID);
            GameRoom room = GameClient.GetCurGameRoom();
            var ast = GAAssetsManager.Instance.GetUIAsset(GAUILib.Handpoker);
            if (game_id == GameId_Type.LandLord)
            {
                ViewComponent = new GAJzdHandPokerView(ast);
            }
            else if (game_id == GameId_Type.LandLord4)
            {
                ViewComponent = new GAJzdFiveHandPokerView(ast);
            }
            else if (game_id == GameId_Type.LandLord4_1)
            {
                ViewComponent = new JzdFourHandPokerView(ast);
            }
            else if (game_id == GameId_Type.LandLord3)
            {
                ViewComponent = new YsWangSanHandPokerView(ast);
            }
            // Each handler attached here is detached again in OnRemove.
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.refreshPokerNumVar+= Func_RefreshPokerNum;
            ViewComponent.refreshJzdFivePokerNumVar += Func_RefreshJzdFivePokerNum;
            base.Func_Init();
            // The view starts hidden; a later SHOW makes it visible.
            ViewComponent.Func_Show(false);
        }

        public override void OnRemove()
        {
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.refreshPokerNumVar -= Func_RefreshPokerNum;
            ViewComponent.refreshJzdFivePokerNumVar -= Func_RefreshJzdFivePokerNum;
            base.OnRemove();
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string> {
                SHOW,
                LOAD,
                CLOSE,
                HIDE,
                DESTROY,
                SENDPOKER,
                SETMYPOKERBG,
                UPDATECARDS,
                UPDATECLICKPOKERS,
                RESTMYPOKERPOSITION,
                CLEARMYHANDPOKER,
                RERFESHHANDPOKERS,
            };
        }
        public override void HandleNotification(INotification notification)
        {
            // While waiting, nothing is dispatched: LOAD first builds the view through Func_Init,
            // and then every notification, LOAD included, is passed to Func_Enqueue.
            if (waiting)
            {
                if (notification.Name.Equals(LOAD))
                {
                    Func_Init();
                }
                Func_Enqueue(notification);

                return;
            }
            switch (notification.Name)
            {
                case LOAD:
                    this.ViewComponent.Func_Show(false);
                    break;
                case SHOW:
                    this.ViewComponent.Func_Show(true);
                    break;
                case CLOSE:
                    break;
                case HIDE:
                    // HIDE destroys the view but, unlike DESTROY, keeps the reference in
                    // ViewComponent.
                    this.Func_Exit();
                    break;
                case SENDPOKER:
                    // The as-cast turns a Body of any other type into null.
                    ViewComponent.Func_SendPokerForSelf(notification.Body as string[]);
                    break;
                case SETMYPOKERBG:
                    // Body must be a boxed bool; any other type throws an InvalidCastException.
                    ViewComponent.Func_SetPokerBox((bool)notification.Body);
                    break;
                case UPDATECARDS:
                    // Body is converted with ToString, so a null Body throws here.
                    this.ViewComponent.Func_UpdateMypoker(notification.Body.ToString());
                    break;
                case UPDATECLICKPOKERS:
                    this.ViewComponent.Func_UpdateClickPoker(notification.Body.ToString());
                    break;
                case RESTMYPOKERPOSITION:
                    ViewComponent.Func_ResetAllPokerPositionForSelf();
                    break;
                case CLEARMYHANDPOKER:
                    if (this.ViewComponent != null)
                        this.ViewComponent.Func_ClearMyHandPoker();
                    break;
                case DESTROY:
                    if (this.ViewComponent != null)
                    {
                        this.ViewComponent.Func_Destroy();
                        // Clearing the reference makes the null-checked cases skip the view from
                        // then on.
                        this.ViewComponent = null;
                    }
                    break;
                case RERFESHHANDPOKERS:
                    if (this.ViewComponent != null)
                    {
                        ViewComponent.Func_RefreshMyPoker();
                    }
                    break;
            }
        }

        public GAJzdHandPokerBaseView ViewComponent
        {
            // The view is kept in the base field m_viewComponent and cast back to the hand-card
            // base view on each read.
            get { return (GAJzdHandPokerBaseView)m_viewComponent; }
            set { m_viewComponent = value; }
        }
        private void Func_Exit()
        {
            ViewComponent.Func_Destroy();
        }
        /// <summary>
        /// 更新手牌数量
        /// </summary>
        void Func_RefreshPokerNum(int n)
        {
            // The same count n goes to seats 0 and 1, so n = 17 sends GADeskInfo(0, 17) and then
            // GADeskInfo(1, 17).
            SendNotification("JzdDeskMediatorsetpokernumner", new VelneRel.GADeskInfo(0, n));
            SendNotification("JzdDeskMediatorsetpokernumner", new VelneRel.GADeskInfo(1, n));
        }
        /// <summary>
        /// 更新四副牌手牌数量
        /// </summary>
        void Func_RefreshJzdFivePokerNum(int site,int num)
        {
            // Only the given seat is updated, unlike Func_RefreshPokerNum, which updates two
            // seats.
            SendNotification("JzdDeskMediatorsetpokernumner", new VelneRel.GADeskInfo(site, num));
        }
    }
}
