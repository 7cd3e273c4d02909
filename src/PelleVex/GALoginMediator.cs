/*
 * Drives the login screen through PureMVC-style notifications. Func_Init builds GALoginView from
 * the Login UI asset, wires the view's events to handlers here and shows it. HandleNotification
 * routes the notifications listed in ListNotificationInterests, and queues them while the base
 * class's waiting flag is set. Most login paths (password, fast login, registration finish) show
 * the loading mediator, tear the view down through Func_ExitApp and Func_GoToLoginAndExit, and
 * then send a login notification. Registration and name checks go to GALoginProxy, whose callback
 * answers with HIDEREGVIEW, SHOWREGFINISH or UPDATEUSERNAMEERRORMSG.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DSMLib;
using RenvoVio.GameHall;
using RenvoVio.BaseCom;
using XLua;

namespace PelleVex
{
    public class GALoginMediator : GAMediatorBase
    {
        /// <summary>
        /// Hides the base NAME with new; it is passed to the base constructor, prefixes every
        /// notification name below and is the key for the UI mask lock.
        /// </summary>
        public new const string NAME = "LoginMediator";

        /// <summary>
        /// Each name is NAME plus a suffix, so LOAD is "LoginMediatorload".
        /// </summary>
        public const string LOAD = NAME + "load";
        public const string SHOW = NAME + "show";
        public const string HIDE = NAME + "hide";
        public const string SHOW_MESSAGE = NAME + "show message";
        public const string DESTROY = NAME + "destroy";
        public const string LOGINMSG = NAME + "login msg";
        public const string SETUIMASK = NAME + "set uimask";
        public const string SAVE_PASSWORD = NAME + "save password";
        public const string SHOW_PHONE_LOGIN = NAME + "show phone login";

        public const string LOGINGAME = NAME + "logingame";
        public const string SHOWREGFINISH = NAME + "showregfinish";

        /// <summary>
        /// Set from the view on each password login, written to PlayerPrefs and read back through
        /// Func_KeyPassword.
        /// </summary>
        bool _keepPwd = false;
        /// <summary>
        /// Resolved in Func_Init; Func_Login, Func_CallBackFastlogin and
        /// Func_BtnClickSeltMultAccount read _loading.ViewComponent, so Func_Init must run before
        /// them.
        /// </summary>
        GALoadingMediator _loading = null;
        public event Action loadFinish;
        /// <summary>
        /// Raised with true by Func_GoToLoginAndExit and then set to null, so each subscription
        /// fires at most once.
        /// </summary>
        public event Action<bool> finish;
        /// <summary>
        /// Holds { name, pwd, "0" } from Func_OnLogin and is the body of the "elteno login"
        /// notification.
        /// </summary>
        string[] login = null;

        
        public const string UPDATEUSERNAMEERRORMSG = NAME + "updateusernameerrormsg";
        public const string HIDEREGVIEW = NAME + "hideregview";
        public const string SHOWMULTIPLEACCOUNT = NAME + "showmultipleaccount";
        /// <summary>
        /// Written as a literal, but it equals NAME + "pause hide userlist", so it matches the
        /// naming scheme of the other constants.
        /// </summary>
        public const string PAUSEHIDEUSERLIST = "LoginMediatorpause hide userlist";
        static Dictionary<string, int> s_on_click_times;

        public GALoginMediator() : base(NAME)
        {
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        /// <summary>
        /// Order matters: the loading mediator is fetched and the view is created and subscribed
        /// before Func_Show, and base.Func_Init runs last.
        /// </summary>
        public override void Func_Init()
        {
            this._loading = GameFacade.Instance.RetrieveMediator(GALoadingMediator.NAME) as GALoadingMediator;
            ViewComponent = new GALoginView(GAAssetsManager.Instance.GetUIAsset(GAUILib.Login));
            this.ViewComponent.exitVar += Func_ExitApp;
            this.ViewComponent.onClickFastLoginVar += Func_OnClickFastLogin;
            this.ViewComponent.getPwdVar += Func_GetClick;
            this.ViewComponent.loginVar += Func_OnLogin;
            this.ViewComponent.onRegistVar += Func_OnRegist;
            this.ViewComponent.loadFinish += Func_LoadFinish;
            this.ViewComponent.onRegFinishToStartGameVar += Func_OnRegFinishToStartGame;
            this.ViewComponent.onCheckNameVar += Func_OnCheckName;
            ViewComponent.registByWechatVar += Func_RegistByWechat;
            ViewComponent.btnClickSeltMultAccountVar += Func_BtnClickSeltMultAccount;
            this.ViewComponent.Func_Show();
            base.Func_Init();
        }

        /// <summary>
        /// The loadFinish subscribers run before the base class handles the finish.
        /// </summary>
        protected override void Func_LoadFinish()
        {
            if (loadFinish != null)
            {
                loadFinish();
            }

            base.Func_LoadFinish();
        }

        public override void OnRemove()
        {
            ViewComponent.exitVar -= Func_ExitApp;
            ViewComponent.onClickFastLoginVar -= Func_OnClickFastLogin;
            ViewComponent.getPwdVar -= Func_GetClick;
            ViewComponent.loginVar -= Func_OnLogin;
            ViewComponent.onRegistVar -= Func_OnRegist;
            ViewComponent.onCheckNameVar -= Func_OnCheckName;
            ViewComponent.onRegFinishToStartGameVar -= Func_OnRegFinishToStartGame;
            ViewComponent.registByWechatVar -= Func_RegistByWechat;
            ViewComponent.btnClickSeltMultAccountVar -= Func_BtnClickSeltMultAccount;
            base.OnRemove();
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>()
            {
                LOAD,
                SHOW,
                HIDE,
                SHOW_MESSAGE,
                DESTROY,
                LOGINMSG,
                SETUIMASK,
                SHOW_PHONE_LOGIN,
                UPDATEUSERNAMEERRORMSG,
                LOGINGAME,
                SHOWREGFINISH,
                HIDEREGVIEW,
                SHOWMULTIPLEACCOUNT,
                PAUSEHIDEUSERLIST
            };
        }

        /// <summary>
        /// While waiting, nothing is handled directly; a SHOW also runs Func_Init, and then SHOW is
        /// queued as well.
        /// </summary>
        public override void HandleNotification(PureMVC.Interfaces.INotification notification)
        {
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
                    Func_Init();
                    break;
                case SHOW:
				    // Fills the view with AccountProxy's saved accounts, then
				    // Func_LoadFinishSucess resets hall and alert state.
				    AccountProxy res = Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy;
                    ViewComponent.Func_ShowUI(res.Accounts);
                    Func_LoadFinishSucess();
                    break;
                case HIDE:
                    ViewComponent.Func_Hide();
                    break;
                case SHOW_MESSAGE:
                    // The body must be a string; any other type makes the cast throw.
                    string msg = (string)notification.Body;
                    Func_ShowMessage(msg);
                    break;
                case DESTROY:
                    Func_ExitApp(true);
                    break;
                case LOGINMSG:
                    break;
                case SETUIMASK:
                    if (ViewComponent != null)
                    {
                        // The lock is keyed by NAME and is released in Func_GoToLoginAndExit.
                        GAUIMask.InstanceVar.Func_Lock(NAME, 9);
                    }
                    break;
                case SHOW_PHONE_LOGIN:
                    ViewComponent.Func_ShowLogin(null);
                    break;
                case UPDATEUSERNAMEERRORMSG:
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_UpdateCheckUserNameMsg(notification.Body.ToString());
                    }
                    break;
                case LOGINGAME:
                    // The body must be a list with the name at index 0 and the password at index
                    // 1.
                    List<string> ac = notification.Body as List<string>;
                    Func_OnLogin(ac);
                    break;
                case SHOWREGFINISH:
                    if (ViewComponent != null)
                    {
                        // The body is unboxed as a bool.
                        ViewComponent.Func_ShowRegFinsh((bool)notification.Body);
                    }
                    break;
                case HIDEREGVIEW:
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_HideRegView();
                    }
                    break;
                case SHOWMULTIPLEACCOUNT:
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_ShowMultipleAccount();
                    }
                    break;
                case PAUSEHIDEUSERLIST:
                    if(ViewComponent != null)
                    {
                        ViewComponent.Func_PauseHideUserlist();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Closes the login view first, then raises a public alert titled by text 260008, with
        /// Func_OkClick as its callback.
        /// </summary>
        private void Func_ShowMessage(string msg)
        {
            Func_ExitApp(true);
            SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), msg, Func_OkClick));
        }

        private void Func_OkClick()
        {
            var res = Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy;
            ViewComponent.Func_ShowUI(res.Accounts);
        }

        /// <summary>
        /// Casts the base m_viewComponent to GALoginView on each read; the setter stores the value
        /// without a check.
        /// </summary>
        new public GALoginView ViewComponent
        {
            get { return (GALoginView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        void Func_Loading(bool flag)
        {
        }


        /// <summary>
        /// Matches the typed name against the saved account keys without regard to case, so "abc"
        /// becomes a stored "ABC"; if several keys match, the last one enumerated wins.
        /// </summary>
        void Func_OnLogin(string name, string pwd, bool keepPwd)
        {
            _keepPwd = keepPwd;
            //微信登录的帐号包含大写字母，加入容错处理。
            foreach (string key in ViewComponent.accountsVar.Keys)
            {
                if (key.ToLower() == name.ToLower())
                {
                    name = key;
                }
            }
            // Stored as the URL-escaped name, a comma and the bool text, e.g. name "abc" with
            // keepPwd true gives "abc,True".
            string s = WWW.EscapeURL(name) + "," + _keepPwd.ToString();

            PlayerPrefs.SetString(STORAGE_KEY.input_user_name.ToString(), s);
            PlayerPrefs.Save();
            login = new string[] { name, pwd, "0" };

            // The loading mediator is shown before Func_Login, which uses its view.
            GameFacade.Instance.SendNotification("LoadingMediatorshow");
            Func_Login();
        }

        /// <summary>
        /// Needs at least two elements, and always passes keepPwd false, which overwrites the
        /// stored flag.
        /// </summary>
        public void Func_OnLogin(List<string> ac)
        {
            Func_OnLogin(ac[0], ac[1], false);
        }

        /// <summary>
        /// Prepares the loading view and sets its progress to 1.0 when GARoomMediator.isNull is
        /// false, closes the login view, then sends "elteno login" with the array built in
        /// Func_OnLogin.
        /// </summary>
        void Func_Login()
        {
            _loading.ViewComponent.NothingStr();

            GARoomMediator mediator = GameFacade.Instance.RetrieveMediator(GARoomMediator.NAME) as GARoomMediator;
            if (mediator.isNull == false)
            {
                _loading.ViewComponent.SetProgressValue(1.0F);
            }

            Func_ExitApp(true);
            SendNotification("elteno login", login);
        }

        /// <summary>
        /// Releases the mask, raises finish once, then destroys the view and clears it; later calls
        /// skip the destroy because ViewComponent is null.
        /// </summary>
        void Func_GoToLoginAndExit()
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);

            if (finish != null)
            {
                finish(true);
                finish = null;
            }

            if (ViewComponent != null)
            {
                ViewComponent.Func_Destroy();
                ViewComponent = null;
                InputMng.instance.Start("LoginReg");
            }
        }

        /// <summary>
        /// Every path that closes the login view runs through here to Func_GoToLoginAndExit.
        /// </summary>
        void Func_ExitApp(bool success)
        {
            Func_GoToLoginAndExit();
        }

        void Func_BackClick()
        {
            Func_ExitApp(true);

            SendNotification(SHOW);
        }

        void Func_GetClick()
        {
            SendNotification("open get password");
        }

        /// <summary>
        /// Logs out of the hall, clears client messages, the alert queue, open alerts and the
        /// loading view; InitComplete is set only after all of these.
        /// </summary>
        void Func_LoadFinishSucess()
        {
            XDataMessage.LogoutHall();
            ClientMessageEvent.ClearMessage();

            GAAlertProxy res = GameFacade.Instance.RetrieveProxy(GAAlertProxy.NAME) as GAAlertProxy;
            res.ClearQuenevent();
            SendNotification("AlertMediatorexitallalert");
            SendNotification("LoadingMediatordestroy");
            ClientMessageEvent.InitComplete = true;
        }

        /// <summary>
        /// Same sequence as the password login, but it ends with "fast_login" and no body.
        /// </summary>
        void Func_OnClickFastLogin()
        {
            GameFacade.Instance.SendNotification("LoadingMediatorshow");
            Func_CallBackFastlogin();
        }

        void Func_CallBackFastlogin()
        {
            _loading.ViewComponent.NothingStr();
            GARoomMediator mediator = GameFacade.Instance.RetrieveMediator(GARoomMediator.NAME) as GARoomMediator;
            if (mediator.isNull == false)
            {
                _loading.ViewComponent.SetProgressValue(1.0F);
            }
            Func_ExitApp(true);
            SendNotification("fast_login");
        }

        public bool Func_KeyPassword
        {
            get { return _keepPwd; }
        }

        /// <summary>
        /// The proxy locks the UI mask and shows loading until its callback runs.
        /// </summary>
        public void Func_OnRegist(RegisterBody body)
        {
            GALoginProxy proxy = GameFacade.Instance.RetrieveProxy(GALoginProxy.NAME) as GALoginProxy;
            proxy.Regist(body);
        }

        void Func_OnCheckName(string uname)
        {
            GALoginProxy proxy = GameFacade.Instance.RetrieveProxy(GALoginProxy.NAME) as GALoginProxy;
            proxy.CheckUserNameFromServer(uname);
        }

        /// <summary>
        /// regFinishMsg holds [account, password] parsed by the proxy from the registration reply,
        /// which fits the two-element list that Func_OnLogin expects.
        /// </summary>
        void Func_OnRegFinishToStartGame()
        {
            GALoginProxy proxy = GameFacade.Instance.RetrieveProxy(GALoginProxy.NAME) as GALoginProxy;
            Func_OnLogin(proxy.regFinishMsg);
        }

        /// <summary>
        /// If IsInstallWechat returns true, sends "openwechatauth" tagged "RegistByWechatToLogin";
        /// otherwise shows an alert built from texts 330031 to 330033 whose callback is
        /// Func_Clicknown.
        /// </summary>
        void Func_RegistByWechat()
        {
            if (PelleVex.Main.instance.IsInstallWechat())
            {
                SendNotification("openwechatauth", "RegistByWechatToLogin");
            }
            else
            {
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("330031"), GATextManager.Instance.GetByID("330032"), GATextManager.Instance.GetByID("330033"), () => { Func_Clicknown(); }, false));
            }
        }       

        void Func_Clicknown()
        {
        }

        /// <summary>
        /// index is parsed with Convert.ToInt32, so non-numeric text throws; each list entry is
        /// comma-separated, and fields 1 and 2 are the user name and password, e.g. "x,alice,pw"
        /// logs in alice with pw.
        /// </summary>
        void Func_BtnClickSeltMultAccount(string index, string type)
        {
            int indexNum = Convert.ToInt32(index);
            List<string> accoutList = WxLoginAccount.accountList;
            if (accoutList != null && accoutList.Count > 0 && indexNum < accoutList.Count)
            {
                string likeClickAccountMsg = accoutList[indexNum];
                string[] singleAccountMsg = likeClickAccountMsg.Split(',');

                GALoginProxy proxy = GameFacade.Instance.RetrieveProxy(GALoginProxy.NAME) as GALoginProxy;

                LoginData login = new LoginData();
                login.server_ip = GameSdkConfig.LoginSvr_Ip;
                login.server_port = GameSdkConfig.LoginSvr_Port;
                login.machinecode = GAEntry.DeviceID;
                login.os_type = GAEntry.SystemType;
                login.device_type = (int)GAEntry.MobileType;
                login.username = singleAccountMsg[1];
                login.userpsw = singleAccountMsg[2];
                // Type "4" sends login_type 4 with the proxy's wx fields and type "6" sends 0; any
                // other type leaves login_type at LoginData's default.
                if (type == "4")
                {
                    login.login_type = 4;
                    login.openid = proxy.wxopenId;
                    login.wx_nickname = proxy.wxnick;                    
                    login.wx_userimg = proxy.wxheadimg;
                    login.wx_unionid = proxy.wxunionId;

                }
                else if (type == "6")
                {
                    login.login_type = 0;
                }
                // Unlike the other login paths, this one starts the hall login directly and keeps
                // the login view open.
                XDataMessage.StartLoginGameHall(login);
                proxy.isShowWeChatAccount = false;

                GameFacade.Instance.SendNotification("LoadingMediatorshow");
                _loading.ViewComponent.NothingStr();
                GARoomMediator mediator = GameFacade.Instance.RetrieveMediator(GARoomMediator.NAME) as GARoomMediator;
                if (mediator.isNull == false)
                {
                    _loading.ViewComponent.SetProgressValue(1.0F);
                }
            }
        }
    }
}
