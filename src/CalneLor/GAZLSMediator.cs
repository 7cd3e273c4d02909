//	说    明:	助力赛

namespace CalneLor
{
    using System;
    using System.Collections.Generic;
    using PelleVex;
    using PureMVC.Interfaces;
    using PureMVC.Patterns;

    /// <summary>
    /// Mediator for the ZLS panel: it turns incoming notifications into calls on GAZLSView and
    /// turns the view's button and effect events into outgoing notifications, and it builds the
    /// view only when LOAD arrives while the base class reports waiting.
    /// </summary>
    public class GAZLSMediator : GAMediatorBase
    {

        /// <summary>
        /// Registered mediator name, passed to the base constructor; the same text also prefixes
        /// every notification name below.
        /// </summary>
        public const string NAME = "ZLSMediator";

        #region 通知类型

        public const string LOAD = "ZLSMediatorload";

        public const string SHOW = "ZLSMediatorshow";

        public const string CLOSE = "ZLSMediatorclose";

        public const string HIDE = "ZLSMediatorhide";

        public const string PLAY_EFFECT    = "ZLSMediatorplay effect";

        public const string UPDATE_SCORE    = "ZLSMediatorupdate score";

        public const string SHOW_RANK       = "ZLSMediatorshow rank";

        public const string DESTROY         = "ZLSMediatordestroy";

        public const string SHOW_CONTINUE   = "ZLSMediatorshow continue";

        public const string HIDE_MATCH_INFO = "ZLSMediatorhide match info";

        public const string HIDE_AWARD      = "ZLSMediatorhide award";

        #endregion

        #region 事件

        /// <summary>
        /// Raised from Func_LoadFinish before the base class handles the finished load; it is null
        /// when no listener is attached, hence the null check there.
        /// </summary>
        public event Action loadFinish;

        #endregion

        #region 方法

        public GAZLSMediator() : base(NAME)
        {
        }

        // 注册
        public override void OnRegister()
        {
            base.OnRegister();
        }

        /// <summary>
        /// The view must exist before its six events can be hooked, so Func_InitViewComponent stays
        /// first; the extension hook and base initialisation follow, and the panel is left hidden.
        /// </summary>
        public void Func_Init()
        {
            Func_InitViewComponent();
            ViewComponent.loadFinish += new Action(Func_LoadFinish);
            ViewComponent.share += new Action(Func_ButtonShare);
            ViewComponent.next += new Action(Func_ButtonNext);
            ViewComponent.exit += new Action(Func_ButtonExit);
            ViewComponent.updateInfo += new Action(Func_UpdateInfo);
            ViewComponent.effectFinish += new Action(EffectFinish);

            Func_InitExtend();
            base.Func_Init();

            ViewComponent.Func_Show(false);
        }

        // 初始化视图 
        public override void Func_InitViewComponent()
        {
            base.Func_InitViewComponent();

            // Base initialisation runs before the view is built from the ZLS UI asset.
            ViewComponent = new GAZLSView(GAAssetsManager.Instance.GetUIAsset(GAUILib.ZLS));
        }

        // 销毁
        public override void OnRemove()
        {
            // Removing a newly created delegate still works because delegates compare equal by
            // target and method, so each line undoes the matching subscription made in Func_Init.
            ViewComponent.loadFinish -= new Action(Func_LoadFinish);
            ViewComponent.share -= new Action(Func_ButtonShare);
            ViewComponent.next -= new Action(Func_ButtonNext);
            ViewComponent.exit -= new Action(Func_ButtonExit);
            ViewComponent.updateInfo -= new Action(Func_UpdateInfo);
            ViewComponent.effectFinish -= new Action(EffectFinish);

            base.OnRemove();
        }

        // 加载完成
        protected override void Func_LoadFinish()
        {
            if (loadFinish != null)
            {
                loadFinish();
            }

            base.Func_LoadFinish();
        }

        // 列出与该中介者相关的通知
        public override IList<string> ListNotificationInterests()
        {
            // Each name here has a case in HandleNotification's switch; the extension hook may
            // change the list before it is returned.
            List<string> list = new List<string>();
            list.Add(SHOW);
            list.Add(LOAD);
            list.Add(CLOSE);
            list.Add(HIDE);
            list.Add(PLAY_EFFECT);
            list.Add(UPDATE_SCORE);
            list.Add(SHOW_RANK);
            list.Add(DESTROY);
            list.Add(SHOW_CONTINUE);
            list.Add(HIDE_MATCH_INFO);
            list.Add(HIDE_AWARD);

            return Func_ListNotificationInterestsExtend(list);
        }

        // 处理消息
        public override void HandleNotification(INotification notification)
        {
            // 缓存处理
            if (waiting)
            {
                // While waiting, every notification is queued through Func_Enqueue instead of
                // being handled; LOAD also builds the view before it is queued.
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
                    IsActive = false;
                    ViewComponent.Func_Show(false);
                    break;

                case SHOW:
                    // A null body is read as false; any other body must be a boxed bool or the
                    // cast throws.
                    bool show = notification.Body == null ? false : (bool)notification.Body;
                    ViewComponent.Func_ShowUI(show);
                    break;

                case CLOSE:
                    break;

                case HIDE:
                    Exit();
                    break;

                case PLAY_EFFECT:
                    ViewComponent.Func_ShowAwardValue();
                    break;

                case UPDATE_SCORE:
                    break;

                case SHOW_RANK:
                    // The body must be a boxed bool here; unlike SHOW, a null body is not turned
                    // into false and the unboxing fails.
                    bool isRank = (bool)notification.Body;
                    ViewComponent.Func_ShowRank(isRank);
                    break;

                case DESTROY:
                    IsActive = false;
                    ViewComponent.Func_Destroy();
                    // After this the mediator has no view until Func_InitViewComponent runs again.
                    ViewComponent = null;
                    break;

                case SHOW_CONTINUE:
                    bool contiune = (bool)notification.Body;
                    ViewComponent.Func_Settlement(contiune);
                    // The active flag follows the settlement choice; within this class, this is
                    // the only place where IsActive can become true.
                    IsActive = contiune;
                    break;

                case HIDE_MATCH_INFO:
                    ViewComponent.Func_HideMatchInfo();
                    break;

                case HIDE_AWARD:
                    ViewComponent.Func_HideAward();
                    break;

                default:
            	    break;
            }
        }

        /// <summary>
        /// 游戏视图组件
        /// </summary>
        public GAZLSView ViewComponent
        {
            // Casts the base-class view field, which holds what Func_InitViewComponent or the
            // setter stored, or null after DESTROY.
            get { return (GAZLSView)m_viewComponent; }
            set { m_viewComponent = value;}
        }

        /// <summary>
        /// 退出
        /// </summary>
        private void Exit()
        {
            IsActive = false;
            ViewComponent.Func_Hide();
        }

        /// <summary>
        /// 继续挑战
        /// </summary>
        private void Func_ButtonNext()
        {
            // The sign-up request goes out before the settlement panel is closed with false.
            IsActive = false;

            // 重新报名
            SendNotification("start match singup");

            ViewComponent.Func_Settlement(false);
        }

        /// <summary>
        /// 退出
        /// </summary>
        private void Func_ButtonExit()
        {
            // Unlike Exit, this leaves the view as it is and only asks for the lobby.
            IsActive = false;
            SendNotification("back lobby");
        }

        /// <summary>
        /// 分享
        /// </summary>
        private void Func_ButtonShare()
        {
            // The share notification is sent before the view hides itself.
            SendNotification("SettlementMediatorshare match");

            ViewComponent.Func_Hide();
        }

        private void Func_UpdateInfo()
        {
            SendNotification("GameMenuMediatorupdate info");
        }

        private void EffectFinish()
        {
            // Info is refreshed first, then the award and pot effects are triggered in that order.
            Func_UpdateInfo();
            SendNotification("GameMenuMediatorplay award effect");
            SendNotification("GameMenuMediatorshow pot effect");
        }

        /// <summary>
        /// Set false by LOAD, HIDE, DESTROY and the next and exit buttons.
        /// </summary>
        public bool IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }

        private bool isActive     = false;

        #endregion
    }
}
