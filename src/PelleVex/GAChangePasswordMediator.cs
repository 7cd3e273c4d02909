/*
 * Runs the change-password screen on the PureMVC side: Func_Init builds a GAChangePasswordView,
 * attaches its exit, submit and get-code events, and shows it. Notifications then drive it: show,
 * hide, destroy, replace the info text or button label, and start a 60-second timer. While the
 * base class reports waiting, notifications are queued instead of handled. The timer stores its
 * start time and remaining seconds on the mediator, not the view, so it survives the view being
 * destroyed. Func_LoadFinish resumes it on the next view. Func_Exit reports the outcome to
 * `finish` subscribers, unlocks the UI mask and drops the view.
 */
using System.Collections.Generic;
using RenvoVio.GameHall;
using LitJson;
using PureMVC.Interfaces;
using UnityEngine;

namespace PelleVex
{
    public class GAChangePasswordMediator : GAMediatorBase
    {
        public new const string NAME = "GetPasswardMediator";
        public const string LOAD = NAME + "load";           //加载ui
        public const string SHOW = NAME + "show";           //显示ui
        public const string CLOSE = NAME + "close";         //关闭ui
        public const string HIDE = NAME + "hide";           //隐藏ui
        public const string DESTROY = NAME + "destroy";     //销毁ui

        public const string UPDATEBTNGETCODELABLE = NAME + "updatebtngetcodelable";//更新获取验证码按钮的文字

        public const string UODATEINFO = NAME + "UODATEINFO";
        public const string STARTDAOJISHI = NAME + "STARTDAOJISHI";
        /// <summary>
        /// Raised from Func_LoadFinish each time a view finishes loading, and never cleared.
        /// </summary>
        private System.Action _loadFinish;
        /// <summary>
        /// Called once by Func_Exit with the success flag and then set to null, so a subscriber
        /// hears at most one exit.
        /// </summary>
        private System.Action<bool> _finish;

        /// <summary>
        /// Time.time when the current 60-second window began; Func_RefreshTime measures the
        /// remaining time from it.
        /// </summary>
        private float _lastSendTime = 0;
        /// <summary>
        /// Whole seconds left in the window, or 0 when none is running; Func_LoadFinish reads it to
        /// decide whether to resume the timer.
        /// </summary>
        private int currentime = 0;

        public GAChangePasswordMediator()
            : base(NAME)
        { }

        public event System.Action loadFinish
        {
            add { _loadFinish += value; }
            remove { _loadFinish -= value; }
        }

        public event System.Action<bool> finish
        {
            add { _finish += value; }
            remove { _finish -= value; }
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void Func_Init()
        {
            ViewComponent = new GAChangePasswordView(GAAssetsManager.Instance.GetUIAsset(GAUILib.ChangePassword));
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.exitVar += Func_Exit;
            ViewComponent.changePwdVar += Func_ChangePassword;
            ViewComponent.getCodeVar += Func_GetCode;
            ViewComponent.Func_Show();
			base.Func_Init();
        }

        public override void OnRemove()
        {
            // Detaches the same four handlers that Func_Init attached.
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.exitVar -= Func_Exit;
            ViewComponent.getCodeVar -= Func_GetCode;
            ViewComponent.changePwdVar -= Func_ChangePassword;
            base.OnRemove();
        }

        protected override void Func_LoadFinish()
        {
            if (_loadFinish != null)
            {
                _loadFinish();
            }

            base.Func_LoadFinish();

            // A nonzero value means a window started under an earlier view is still open. The new
            // view gets the phone info text back, and the refresh handler is attached again
            // because DESTROY detached it.
            if (currentime != 0)
            {
                if (ViewComponent != null)
                {
                    ViewComponent.Func_ReShowSmsInfo();
                }
                Main.updateEvent += Func_RefreshTime;
            }
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>()
            {
                SHOW,
                LOAD,
                CLOSE,
                HIDE,
                DESTROY,
                UODATEINFO,
                UPDATEBTNGETCODELABLE,
                STARTDAOJISHI,
            };
        }

        public override void HandleNotification(INotification notification)
        {
            // SHOW received while waiting calls Func_Init at once and is also queued.
            if (waiting)
            {
                //需要立即显示
                if (notification.Name.Equals(SHOW))
                {
                    this.Func_Init();
                }

                this.Func_Enqueue(notification);

                return;
            }

            switch (notification.Name)
            {
                case LOAD:
                    {
                        this.Func_Init();
                    }
                    break;
                case SHOW:
                    {
                        // Assumes ViewComponent is set, which holds after LOAD or a queued SHOW
                        // has run Func_Init.
                        ViewComponent.Func_Show();
                        ViewComponent.Func_ShowUI();
                    }
                    break;
                case CLOSE:
                    break;
                case HIDE:
                    {
                        // HIDE takes the same path as the view's exit button, always reporting
                        // success.
                        this.Func_Exit(true);
                    }
                    break;
                case DESTROY:
                    {
                        // Detaching the timer here pauses it: currentime keeps its last value, and
                        // Func_LoadFinish reattaches the handler when a view loads again.
                        Main.updateEvent -= Func_RefreshTime;

                        if (ViewComponent != null)
                        {
                            ViewComponent.Func_Destroy();
                            ViewComponent = null;
                        }

                        GAUIMask.InstanceVar.Func_UnLock(GAChangePasswordMediator.NAME);
                    }
                    break;
                case STARTDAOJISHI:
                    {
                        Func_StartTime();
                    }
                    break;
				case UPDATEBTNGETCODELABLE:
					{
                        // The body is expected to be a string; `as` yields null for anything else.
                        ViewComponent.Func_SetBtnGetCodeLable(notification.Body as string);
                    }
                    break;
                case UODATEINFO:
                    {
                        string msg = notification.Body as string;
                        ViewComponent.Func_UpdateInfo(msg);
                    }

                    break;
                default:
                    break;
            }
        }

        #region View
        public new GAChangePasswordView ViewComponent
        {
            get { return (GAChangePasswordView)m_viewComponent; }
            set { m_viewComponent = value; }
        }
        #endregion

        #region Function
        private void Func_Exit(bool sucess)
        {
           // A null or empty user name makes this also send the login mediator's show notification
           // before the normal teardown.
           string UserId = XDataMessage.m_GameClient.GetMyUserName();
            if (string.IsNullOrEmpty(UserId))
            {
                SendNotification("LoginMediatorshow");
            }

            if (this._finish != null)
            {
                this._finish(sucess);
                this._finish = null;
            }

            GAUIMask.InstanceVar.Func_UnLock(GAChangePasswordMediator.NAME);

            // The update handler is not detached here, so Func_RefreshTime keeps counting while
            // the view is null; its null check skips the UI update.
            ViewComponent.Func_Destroy();
            ViewComponent = null;
        }

        private void Func_ChangePassword(List<string> pwd)
        {
            // The list holds the code at index 0 and the password at index 1, as built by the
            // view's Func_FinishClick.
            SendNotification("change password", pwd);
        }

        private void Func_GetCode(GameObject go)
        {
            // The proxy is looked up by name on every click; the `as` cast gives null if a proxy
            // of another type is registered under that name.
            var proxy = base.Facade.RetrieveProxy("ChangePasswordproxy") as GAChangePasswordproxy;
            proxy.GetCheckCode();
        }

        private void Func_StartTime()
        {
            // Restarts the window from the current frame time.
            _lastSendTime = Time.time;
            Main.updateEvent += Func_RefreshTime;
        }

        private void Func_RefreshTime()
        {
            // Remaining time is start + 60 - now. With start 100 and now 130.4, f is 29.6 and the
            // view shows 29. The cast truncates toward zero, so f between -1 and 0 still gives 0.
            // The handler stays attached, sending 0 each frame, until f drops to -1 or below.
            float f = _lastSendTime + 60 - Time.time;
            currentime = (int)f;
            if (currentime < 0)
            {
                currentime = 0;
                Main.updateEvent -= Func_RefreshTime;
            }

            if (ViewComponent != null)
            {
                ViewComponent.Func_RefreshTime((uint)currentime);
            }
        }
        #endregion
    }
}
