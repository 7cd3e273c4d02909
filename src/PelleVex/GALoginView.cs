/*
 * Drives a login screen and an in-place registration form built on one UI prefab. Func_InitView
 * finds the panels by path, fills labels with text fetched by ID and wires the click, select and
 * change handlers. Func_ShowUI then loads a name-keyed account dictionary into a popup list and
 * prefills the name, the password and the remember toggle. Remembered names are kept in
 * PlayerPrefs as URL-escaped comma lists, and the toggle, popup and input handlers read and
 * rewrite them. Validators write errors into each input's alert and message children, and login
 * and registration submit through public delegates only after those checks pass.
 */
namespace PelleVex
{

    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using UnityEngine;

    /// <summary>
    /// Most members use transforms and inputs that only Func_InitView assigns, so they assume it
    /// has already run; a prefab child renamed away from the paths used here makes Find return null
    /// and the next dereference throw.
    /// </summary>
    public class GALoginView : GAViewBase
    {
        private Transform _panelVar;
        private Transform _winVar;
        private Transform _phoneVar;
        private Transform _registerVar;
        private Transform _registerFinishVar;
        private Transform _forget_accountVar;
        /// <summary>
        /// Cleared by Func_Hide; Func_InitView activates the whole view only while this flag is
        /// set.
        /// </summary>
        private bool _isShowVar;
        /// <summary>
        /// Login name and password inputs; each has "alert" and "message" children that the check
        /// methods show, hide and fill.
        /// </summary>
        private UIInput _loginNameVar;
        private UIInput _loginPwdVar;
        private GameObject _goLoginNameVar;
        private GameObject _goLoginPwdVar;
        public Action getPwdVar;
        public Action<bool> exitVar;
        /// <summary>
        /// Receives the case-corrected user name, the password (replaced by the full stored hash
        /// when the typed value is a prefix of it) and the remember toggle state.
        /// </summary>
        public Action<string, string, bool> loginVar;
        /// <summary>
        /// Known accounts keyed by user name, each carrying a plain password (PSWVar) and a hash
        /// (MD5PWDVar); Func_ShowUI replaces it wholesale, and ContainsKey lookups are
        /// case-sensitive unless the name is first mapped to a key.
        /// </summary>
        private Dictionary<string, Account> _accountsVar;
        /// <summary>
        /// Popup of recent names, trimmed to five entries in Func_ShowUI and shown only when it
        /// holds more than one.
        /// </summary>
        private UIPopupList _userlistVar;
        private bool isInitVar;
        /// <summary>
        /// Remember toggle; turning it off removes the current name from the "loginname" pref, and
        /// when it is off Func_Change wipes any filled password.
        /// </summary>
        private UIToggle _rememberVar;
        /// <summary>
        /// Agreement toggle on the register panel; Func_OnRegister submits only while it is on.
        /// </summary>
        private UIToggle _readVar;
        public Action onClickFastLoginVar;
        /// <summary>
        /// Registration inputs; Func_ShowRegister links them into a Tab cycle in declaration order.
        /// </summary>
        private UIInput _nickVar;
        private UIInput _passwordVar;
        private UIInput _cpwdVar;
        private UIInput _nameVar;
        private UIInput _idVar;
        private UIInput _phoneNumVar;
        /// <summary>
        /// Called with account, password, name, ID and phone once Func_OnRegister finds every
        /// checked field filled and free of error text.
        /// </summary>
        public Action<RegisterBody> onRegistVar;
        /// <summary>
        /// Receives a nickname only after it has passed the local length and character checks in
        /// Func_CheckUserName.
        /// </summary>
        public Action<string> onCheckNameVar;
        public Action onRegFinishToStartGameVar;
        public GameObject quickStartVar;
        public Action registByWechatVar;
        /// <summary>
        /// Receives the row index and login type parsed from the hidden "id" label of the chosen
        /// row in the account selection panel.
        /// </summary>
        public Action<string, string> btnClickSeltMultAccountVar;
        public Transform btnregistByWechatVar, panel_SelectAccountVar;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="asset"></param>
        public GALoginView(UIAsset asset):base(asset)
        {

        }




        public Dictionary<string, Account> accountsVar
        {
            get
            {
                return _accountsVar;
            }

            set
            {
                _accountsVar = value;
            }
        }

        /// <summary>
        /// Runs as the view's init override: caches panel transforms, sets starting visibility and
        /// texts, subscribes every handler and finally sets the mask state the login screen
        /// expects.
        /// </summary>
        protected override void Func_InitView()
        {
            base.Func_InitView();
            _panelVar = _view.transform;
            _winVar = _panelVar.Find("Panel_win");
            _phoneVar = _panelVar.Find("Panel_phone");
            _registerVar = _panelVar.Find("Panel_reg");
            _registerFinishVar = _panelVar.Find("PanelRegFinish");
            _forget_accountVar = _panelVar.Find("forget_account");

            // The forget_account button shares Func_GetClick with both getpwd buttons; because its
            // parent is the root rather than Panel_win, it does not change the mask alpha.
            UIEventListener.Get(_forget_accountVar.gameObject).onClick += Func_GetClick;

            // Always 0 here; it only becomes the suffix of the version argument below, so the text
            // receives VERSION_ID followed by "_0".
            int temState = 0;

            _rememberVar = _winVar.Find("btn_rem").GetComponent<UIToggle>();
            // The account-and-password window starts visible and the phone panel hidden.
            _winVar.gameObject.SetActive(true);
            _phoneVar.gameObject.SetActive(false);
            _loginNameVar = _winVar.Find("input_name").GetComponent<UIInput>();
            // Each input starts with the same text that is written to its child label, so the
            // field shows that text until Func_ShowUI or Func_Change overwrites the value.
            _loginNameVar.value = GATextManager.Instance.GetByID("220038");
            _loginPwdVar = _winVar.Find("input_pwd").GetComponent<UIInput>();
            _loginPwdVar.value = GATextManager.Instance.GetByID("220039");

            _winVar.Find("input_name/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("220038");
            _winVar.Find("input_pwd/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("220039");
            _userlistVar = _winVar.Find("list_user").GetComponent<UIPopupList>();
            _userlistVar.fontSize = 24;

            UIEventListener.Get(_rememberVar.gameObject).onActivate += Func_OnUIToggleChange;
            // InitRegister uses _winVar for its btn_reg lookup, so it must stay after the _winVar
            // assignment above.
            InitRegister();
            UIEventListener.Get(_winVar.Find("btn_getpwd").gameObject).onClick += Func_GetClick;
            UIEventListener.Get(_phoneVar.Find("login/btn_getpwd").gameObject).onClick += Func_GetClick;

            // Login buttons fire their callback when the button tween finishes, not on the raw
            // click; the window and the phone panel share Func_LoginClick.
            GameObject go = _winVar.Find("btn_login").gameObject;
            EffectButtonEvent.Get(go).SetTarget(go, go);
            EffectButtonEvent.Get(go).SetPlayTweenFinishCallBackWithObj(Func_LoginClick);
            GameObject goP = _phoneVar.Find("login/btn_login").gameObject;
            EffectButtonEvent.Get(goP).SetTarget(goP, goP);
            EffectButtonEvent.Get(goP).SetPlayTweenFinishCallBackWithObj(Func_LoginClick);


            // Only a newly added navigation component gets onDown pointing at the password field;
            // one already on the prefab keeps its own setting.
            var nav = _loginNameVar.GetComponent<UIKeyNavigation>();
            if (nav == null)
            {
                nav = _loginNameVar.gameObject.AddComponent<UIKeyNavigation>();
                nav.onDown = _loginPwdVar.gameObject;
            }

            // Select handlers clear feedback on focus and validate on blur; change handlers cut
            // input at a newline, clear a stale password and sync the popup choice into the
            // fields.
            UIEventListener.Get(_loginNameVar.gameObject).onSelect += Func_OnSelectName;
            UIEventListener.Get(_loginPwdVar.gameObject).onSelect += Func_OnSelectPwd;
            EventDelegate.Add(_loginNameVar.onChange, Func_OnValueChange);
            EventDelegate.Add(_loginPwdVar.onChange, Func_OnPasswordValueChange);
            EventDelegate.Add(_userlistVar.onChange, Func_PopListCallBack);
            if (_isShowVar)
            {
                _view.SetActive(true);
            }
            // Starts empty so handlers that query accounts work before Func_ShowUI supplies the
            // real dictionary.
            _accountsVar = new Dictionary<string, Account>();

            GameObject goding = _phoneVar.Find("btn_Show").gameObject;
            EffectButtonEvent.Get(goding).SetTarget(goding, goding);
            EffectButtonEvent.Get(goding).SetPlayTweenFinishCallBackWithObj(Func_ShowLogin);
            // Quick start is exposed publicly so other code can reach the button object.
            quickStartVar = _phoneVar.Find("btn_quickstart").gameObject;
            EffectButtonEvent.Get(quickStartVar).SetTarget(quickStartVar, quickStartVar);
            EffectButtonEvent.Get(quickStartVar).SetPlayTweenFinishCallBackWithObj(Func_QuickStart);


            // The WeChat button is looked up here but deactivated a few lines below.
            btnregistByWechatVar = _phoneVar.Find("btn_WX");
            panel_SelectAccountVar = _panelVar.Find("Panel_SelectAccount");
            panel_SelectAccountVar.gameObject.SetActive(false);

            string temTexts = GATextManager.Instance.GetByID("260046");
            string[] temstr = temTexts.Split(';');
            btnregistByWechatVar.gameObject.SetActive(false);
            _phoneVar.Find("login/background").gameObject.SetActive(true);

            UILabel temCompanylabel = _panelVar.Find("Label_company").GetComponent<UILabel>();
            string tVerStr = GATextManager.Instance.GetByID("220053", GAEntry.instance.VERSION_ID + "_" + temState);
            temCompanylabel.text = tVerStr;

            UILabel temPhoneumlabel = _panelVar.Find("Label_phonenum").GetComponent<UILabel>();
            temPhoneumlabel.text = GATextManager.Instance.GetByID("220054");

            // Releases the mask and loading screen held under the "elteno login" key, then takes a
            // mask lock under "LoginMediator", which Func_HideRegView, Func_ExitRegister and
            // Func_ShowRegFinsh(false) release.
            GAUIMask.InstanceVar.Func_UnLock("elteno login");
            GAUILoading.InstanceVar.Func_Hide("elteno login");
            GAUIMask.InstanceVar.Func_Lock("LoginMediator", 9);
        }

        /// <summary>
        /// 加载手机注册页面
        /// </summary>
        private void InitRegister()
        {
            // Wires the register panel: its open, exit and protocol buttons, the agreement toggle,
            // all label texts, the six inputs with their blur validators and the register button
            // driven by Func_OnRegister.
            UIEventListener.Get(_winVar.Find("btn_reg").gameObject).onClick += Func_ShowRegister;     
            UIEventListener.Get(_registerVar.Find("btn_exit").gameObject).onClick += Func_ExitRegister;
            UIEventListener.Get(_registerVar.Find("btn_protocol").gameObject).onClick += Func_ShowProtocol;
            _readVar = _registerVar.Find("btn_read").GetComponent<UIToggle>();
            // startsActive sets the toggle's initial state, so the agreement box begins ticked.
            _readVar.startsActive = true;
            // The finish panel stays hidden until Func_ShowRegFinsh(true) shows it after a
            // successful registration.
            _registerFinishVar.gameObject.SetActive(false);
            GameObject go = _registerFinishVar.Find("bg/btnStartGame").gameObject;
            EffectButtonEvent.Get(go).SetTarget(go, go);
            EffectButtonEvent.Get(go).SetPlayTweenFinishCallBackWithObj(Func_StartGame);


            _registerVar.Find("background/title").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130095");
            _registerVar.Find("Label_zc").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130097");
            _registerVar.Find("Label_zcdesc").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130098");
            _registerVar.Find("Label_attention").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130105");
            _registerVar.Find("Label_lj").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130113");
            _registerVar.Find("Label_ljesc").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130114");
            _registerVar.Find("Label_account").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130106");
            _registerVar.Find("Label_pwd").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130107");
            _registerVar.Find("Label_cpwd").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130108");
            _registerVar.Find("Label_name").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130110");
            _registerVar.Find("Label_id").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130111");
            _registerVar.Find("Label_phone").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130112");
            _registerVar.Find("Label_safe").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130109");
            _registerVar.Find("btn_read/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130115");
            _registerVar.Find("btn_register/Sprite").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130116");
            _registerVar.Find("btn_protocol").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130117");
            _registerFinishVar.Find("bg/top/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130132");
            _registerFinishVar.Find("bg/down/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130133");
            _registerFinishVar.Find("bg/down/award1/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130134");
            _registerFinishVar.Find("bg/down/award2/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130135");
            _registerFinishVar.Find("bg/down/award3/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130136");
            _registerFinishVar.Find("bg/btnStartGame/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130137");
            _registerFinishVar.Find("title").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130140");
                
            // Every input except the phone field gets a select handler; the password also gets a
            // change handler that redraws the strength bars.
            _nickVar = _registerVar.Find("input_account").GetComponent<UIInput>();    //输入id
            UIEventListener.Get(_nickVar.gameObject).onSelect += Func_OnRegisterName;
            _passwordVar = _registerVar.Find("input_pwd").GetComponent<UIInput>();         //输入密码
            UIEventListener.Get(_passwordVar.gameObject).onSelect += Func_OnRegisterPwd;
            EventDelegate.Add(_passwordVar.onChange, Func_OnPasswordChange);
            _cpwdVar = _registerVar.Find("input_cpwd").GetComponent<UIInput>();            //确认密码
            UIEventListener.Get(_cpwdVar.gameObject).onSelect += Func_OnRegisterConfirm;
            _nameVar = _registerVar.Find("input_name").GetComponent<UIInput>();            //输入昵称
            UIEventListener.Get(_nameVar.gameObject).onSelect += Func_OnRegisterNick;
            _idVar = _registerVar.Find("input_id").GetComponent<UIInput>();                //输入身份证
            UIEventListener.Get(_idVar.gameObject).onSelect += Func_OnRegisterID;
            _phoneNumVar = _registerVar.Find("input_phone").GetComponent<UIInput>();       //输入手机号码
            // Run once so the strength bars match the empty password: an empty value scores 0,
            // which shows only bar 1.
            Func_OnPasswordChange();
            GameObject goReg = _registerVar.Find("btn_register").gameObject;
            EffectButtonEvent.Get(goReg).SetTarget(goReg, goReg);
            EffectButtonEvent.Get(goReg).SetPlayTweenFinishCallBackWithObj(Func_OnRegister);
        }

        /// <summary>
        /// 隐藏注册面板
        /// </summary>
        public void Func_HideRegView()
        {
            // Same effect as Func_ExitRegister but public: hides the register panel and releases
            // the LoginMediator lock taken when it opened.
            _registerVar.gameObject.SetActive(false);
            GAUIMask.InstanceVar.Func_UnLock("LoginMediator");
        }

        //注册成功显示面板
        public void Func_ShowRegFinsh(bool flag)
        {
            // True takes the LoginMediator mask lock and stops the "LoginReg" input context; false
            // releases the lock and starts the context again. Panel visibility follows the flag
            // after that.
            if (flag)
            {
                GAUIMask.InstanceVar.Func_Lock("LoginMediator", 13);
                InputMng.instance.Stop("LoginReg");
            }
            else
            {
                GAUIMask.InstanceVar.Func_UnLock("LoginMediator");
                InputMng.instance.Start("LoginReg");
            }
            _registerFinishVar.gameObject.SetActive(flag);
        }

        /// <summary>
        /// 开始游戏
        /// </summary>
        /// <param name="go"></param>
        private void Func_StartGame(GameObject go)
        {
            // Invoked without a null check, so onRegFinishToStartGameVar must be assigned before
            // the finish panel's button can be used.
            onRegFinishToStartGameVar();
        }

        /// <summary>
        /// 得到焦点时取消提示
        /// </summary>
        /// <param name="go"></param>
        /// <param name="state"></param>
        private void Func_OnSelectName(GameObject go, bool state)
        {
            // state is true when the field gains focus and false when it loses it; losing focus
            // validates, gaining it hides the alert and empties the message.
            if (!state)
            {
                Func_CheckeName();
            }
            else
            {
                go.transform.Find("alert").gameObject.SetActive(false);
                _loginNameVar.transform.Find("message").GetComponent<UILabel>().text = string.Empty;
            }
        }

        private void Func_OnSelectPwd(GameObject go, bool state)
        {
            if (!state)
            {
                Func_CheckPwd();
            }
            else
            {
                go.transform.Find("alert").gameObject.SetActive(false);
                _loginPwdVar.transform.Find("message").GetComponent<UILabel>().text = string.Empty;
                // Collapses the selection to the end of the prefilled password so the caret sits
                // after the existing text on focus.
                _loginPwdVar.selectionStart = _loginPwdVar.value.Length;
                _loginPwdVar.selectionEnd = _loginPwdVar.value.Length;
            }
        }

        private void Func_PopListCallBack()
        {
            // Copies the chosen popup entry into the name field, then sets the remember toggle
            // from whether that name is in the "loginname" pref list.
            _loginNameVar.value = _userlistVar.value;
            _loginNameVar.transform.Find("message").GetComponent<UILabel>().text = string.Empty;

            List<string> strListVar = null;
            if (PlayerPrefs.HasKey("loginname"))
            {
                string tmpStr = WWW.UnEscapeURL(PlayerPrefs.GetString("loginname"));
                // The pref is URL-unescaped and split on commas with empty entries dropped, so the
                // trailing comma Func_OnUIToggleChange writes adds no blank name.
                strListVar = new List<string>(tmpStr.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                _rememberVar.value = strListVar.Contains(_loginNameVar.value);
            }
            Func_CheckeName();
            // The password is restored only for a known account whose name is also remembered;
            // strListVar stays null when the pref is missing, which sends control to the clearing
            // branch.
            if (_accountsVar.ContainsKey(_loginNameVar.value) && null != strListVar && strListVar.Contains(_loginNameVar.value))
            {
                // A stored plain password wins; when it is empty the stored hash is put in the
                // field instead, which Func_CheckPwd accepts through its prefix-of-hash branch
                // when the hash is longer than 16 characters.
                if (_accountsVar[_loginNameVar.value].PSWVar == string.Empty)
                {
                    _loginPwdVar.value = _accountsVar[_loginNameVar.value].MD5PWDVar;
                }
                else
                {
                    _loginPwdVar.value = _accountsVar[_loginNameVar.value].PSWVar;
                }
                Func_CheckPwd();
            }
            else
            {
                _loginPwdVar.value = string.Empty;
                _loginPwdVar.transform.Find("message").GetComponent<UILabel>().text = string.Empty;
            }
        }

        /// <summary>
        /// Exposes the root GameObject of the view.
        /// </summary>
        public GameObject View
        {
            get
            {
                return _view;
            }
        }

        /// <summary>
        /// 打开登陆界面
        /// </summary>
        /// <param name="accounts"></param>
        public void Func_ShowUI(Dictionary<string, Account> accounts)
        {
            // Rebuilds the popup from the given accounts and picks the starting name: a saved
            // "input_user_name" entry first, then the player's nick, then the last account
            // enumerated.
            _accountsVar = accounts;
            _view.SetActive(true);
            AccountProxy proxy = GameFacade.Instance.RetrieveProxy("AccountProxy") as AccountProxy;

            _userlistVar.ambigiousFont = GAGameFont.InstanceVar.fontVar;

            _userlistVar.items.Clear();
            string str = string.Empty;
            List<Account> accList = new List<Account>(accounts.Values);
            PlayerProxy playerProxy = (GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy);
            foreach (Account a in accList)
            {
                // Inserting at index 0 reverses the enumeration order, so trimming from the end
                // keeps the last five enumerated; with A to G enumerated in order the list becomes
                // G, F, E, D, C, and str ends as G.
                _userlistVar.items.Insert(0, a.UserNameVar);
                str = a.UserNameVar;
            }
            while (_userlistVar.items.Count > 5)
            {
                _userlistVar.items.RemoveAt(_userlistVar.items.Count - 1);       //只显示最近登录的5个账号
            }
            string playerName = string.Empty;
            
            string remember = string.Empty;
            // The pref holds "name,remember" URL-escaped; "user1,True" gives playerName "user1"
            // and remember "True", while a value without a comma leaves remember as "false".
            if (PlayerPrefs.HasKey("input_user_name"))
            {
                string user = WWW.UnEscapeURL(PlayerPrefs.GetString("input_user_name"));
                var strs = user.Split(new char[] { ',' });
                playerName = strs[0];
                if (strs.Length > 1)
                {
                    remember = strs[1];
                }
                else
                {
                    remember = "false";
                }
            }
            if (string.IsNullOrEmpty(playerName))
            {
                if (!string.IsNullOrEmpty(playerProxy.MyInfo.NickVar))
                {
                    _loginNameVar.value = playerProxy.MyInfo.NickVar;
                }
                else{
                    _loginNameVar.value = str;
                }
            }
            else
            {
                _loginNameVar.value = playerName;
            }
            // With no saved name the toggle reflects membership in the "loginname" list; otherwise
            // it is on when the saved flag contains "true" in any letter case.
            if (string.IsNullOrEmpty(playerName))
            {
                if (PlayerPrefs.HasKey("loginname"))
                {
                    string tmpStr = WWW.UnEscapeURL(PlayerPrefs.GetString("loginname"));
                    List<string> strListVar = new List<string>(tmpStr.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                    _rememberVar.value = strListVar.Contains(_loginNameVar.value);
                }
            }
            else
            {
                _rememberVar.value = remember.ToLower().Contains("true");
            }

            // Func_Change then fixes the name's casing, fills or clears the password and may
            // delete the "input_user_name" entry.
            Func_Change(_loginNameVar.value);
            // A single name gives nothing to pick, so the popup is hidden unless it has at least
            // two entries.
            if (_userlistVar.items.Count > 1)
            {
                _userlistVar.transform.gameObject.SetActive(true);
            }
            else
            {
                _userlistVar.transform.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 是否存在下拉列表中
        /// </summary>
        /// <param name="username"></param>
        /// <returns></returns>
        private bool isExistPopuplist(string username)
        {
            // Case-sensitive exact comparison against the trimmed popup entries.
            for (int i = 0; i < _userlistVar.items.Count; i++) {
                if (_userlistVar.items[i] == username) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 切换登录界面
        /// </summary>
        /// <param name="name"></param>
        public void Func_Change(string name)
        {
            // Maps the name to the stored key ignoring case; if several keys match, the last one
            // enumerated wins, so "PLAYER1" becomes "Player1" when that key exists.
            foreach (string key in _accountsVar.Keys)
            {
                if (key.ToLower() == name.ToLower())
                {
                    name = key;
                }
            }

            if (_accountsVar.ContainsKey(name))
            {
                // Known accounts that fell out of the five-entry popup get an empty password
                // rather than a prefilled one.
                if (isExistPopuplist(name))
                {
                    if (string.IsNullOrEmpty(_accountsVar[name].PSWVar))
                    {
                        _loginPwdVar.value = _accountsVar[name].MD5PWDVar;
                    }
                    else
                    {
                        _loginPwdVar.value = _accountsVar[name].PSWVar;
                    }
                }
                else
                {
                    _loginPwdVar.value = string.Empty;
                }
                _loginNameVar.value = name;
            }
            else
            {
                // For an unknown name with no saved entry both fields are cleared; otherwise the
                // saved entry is deleted and written out, and only the password is cleared,
                // keeping the name on screen.
                if (!PlayerPrefs.HasKey("input_user_name"))
                {
                    _loginPwdVar.value = string.Empty;
                    _loginNameVar.value = string.Empty;
                }
                else
                {
                    PlayerPrefs.DeleteKey("input_user_name");
                    PlayerPrefs.Save();
                    _loginPwdVar.value = string.Empty;
                }
            }

            // Remember off overrides everything above: whatever password was filled is wiped.
            if (!_rememberVar.value)
            {
                _loginPwdVar.value = string.Empty;
            }
        }

        private void Func_LoginClick(GameObject go)
        {
            // Clears the static UIInput selection so no field keeps focus when login fires.
            UIInput.selection = null;
            Func_LoginClick();
        }

        private void Func_LoginClick()
        {
            // The && stops at the first failure, so a bad name leaves the password feedback as it
            // was.
            if(Func_CheckeName() && Func_CheckPwd())
            {
                string username = _loginNameVar.value;
                string pwd = _loginPwdVar.value;

                // If the field holds a prefix of the stored hash, such as a prefilled hash, the
                // full stored hash is sent instead of the field text.
                if (_accountsVar.ContainsKey(username) && _accountsVar[username].MD5PWDVar.StartsWith(pwd))
                {
                    pwd = _accountsVar[username].MD5PWDVar;
                }


                if (loginVar != null)
                {
                    var name = Func_namechange(username);
                    loginVar(name, pwd, _rememberVar.value);
                }
            }
        }

        /// <summary>
        /// Returns the account's own casing for a name that matches ignoring case, or the input
        /// unchanged; "abc" with a stored account "ABC" yields "ABC".
        /// </summary>
        private string Func_namechange(string name)
        {
            foreach (var item in _accountsVar.Values)
            {
                if (name.ToLower() == item.UserNameVar.ToLower())
                {
                    name = item.UserNameVar.ToString();
                }
            }
            return name;
        }

        /// <summary>
        /// Does nothing unless getPwdVar is set; the mask alpha changes only when the button sits
        /// directly under Panel_win, not for the phone panel's button or forget_account.
        /// </summary>
        private void Func_GetClick(GameObject go)
        {
            if (getPwdVar != null)
            {
                if (go.transform.parent.name.Equals("Panel_win"))
                {
                    GAUIMask.InstanceVar.Func_SetMaskAlpha(200);
                }
                getPwdVar();
            }
        }

        /// <summary>
        /// Collapses the phone login back to its show button before the base hide runs.
        /// </summary>
        public override void Func_Hide()
        {
            _isShowVar = false;
            Func_SetLoginState(_isShowVar);
            base.Func_Hide();
        }

        /// <summary>
        /// 初始化登录界面
        /// </summary>
        private void Func_InitLogin()
        {
            _loginPwdVar.value = string.Empty;
        }

        /// <summary>
        /// 检测用户名的合法性
        /// </summary>
        /// <returns></returns>
        private bool Func_CheckeName()
        {
            // Returns true for any non-empty name; on failure it shows the alert and message, on
            // success it hides both and empties the text.
            bool result = false;

            GameObject alertGo = _loginNameVar.transform.Find("alert").gameObject;
            UILabel message = _loginNameVar.transform.Find("message").GetComponent<UILabel>();
            if (string.IsNullOrEmpty(_loginNameVar.value))       //账号不能为空
            {
                alertGo.SetActive(true);
                message.text = GATextManager.Instance.GetByID("220060");
                message.gameObject.SetActive(true);
            }
            else
            {
                message.gameObject.SetActive(false);
                alertGo.SetActive(false);
                message.text = string.Empty;
                result = true;
            }

            return result;
        }

        /// <summary>
        /// 检测密码合法性
        /// </summary>
        /// <returns></returns>
        private bool Func_CheckPwd()
        {
            // Accepts 7 to 16 characters, or a longer value when the current name is a known
            // account whose stored hash starts with it. An empty value also falls into the length
            // branch below, so the length message is the one left showing.
            bool result = false;
            GameObject alertGo = _loginPwdVar.transform.Find("alert").gameObject;
            UILabel message = _loginPwdVar.transform.Find("message").GetComponent<UILabel>();
            if (string.IsNullOrEmpty(_loginPwdVar.value))
            {
                message.gameObject.SetActive(true);
                alertGo.SetActive(true);
                message.text = GATextManager.Instance.GetByID("220061");

            }
            if (_loginPwdVar.value.Length < 7 || _loginPwdVar.value.Length > 16)
            {
                // For example, a stored hash longer than 16 characters prefilled by Func_Change is
                // its own prefix, so it passes here while a 17-character typed password does not.
                if (_loginPwdVar.value.Length > 16 && _accountsVar.ContainsKey(_loginNameVar.value) && _accountsVar[_loginNameVar.value].MD5PWDVar.StartsWith(_loginPwdVar.value))
                {
                    message.gameObject.SetActive(false);
                    alertGo.SetActive(false);
                    message.text = string.Empty;
                    result = true;
                }
                else
                {
                    message.gameObject.SetActive(true);
                    alertGo.SetActive(true);
                    message.text = GATextManager.Instance.GetByID("220062");
                }
            }
            else
            {
                message.gameObject.SetActive(false);
                alertGo.SetActive(false);
                message.text = string.Empty;
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 输入检测
        /// </summary>
        private void Func_OnValueChange()
        {
            // Runs on every name edit: a name not in the remembered list clears the password, so
            // typing over a remembered name drops the password that was filled for it.
            string username = _loginNameVar.value;
            if (PlayerPrefs.HasKey("loginname"))
            {
                string tmpStr = WWW.UnEscapeURL(PlayerPrefs.GetString("loginname"));
                List<string> strListVar = new List<string>(tmpStr.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                if (!strListVar.Contains(_loginNameVar.value))
                {
                    _loginPwdVar.value = string.Empty;
                }
            }
            else
            {
                _loginPwdVar.value = string.Empty;
            }

            if (username.Length > 0)
            {
                // Enter inserts a newline into the field; the value is cut before it, so "abc\n"
                // becomes "abc".
                for (int i = 0; i < username.Length; i++)
                {
                    char temp = username[i];
                    if (temp == '\n')
                    {
                        _loginNameVar.value = username.Substring(0, i);
                    }
                }
            }
        }

        /// <summary>
        /// 隐藏返回按钮
        /// </summary>
        public void Func_HideBackAndExitBtn()
        {
            // Guarded on _view so it is harmless to call before the view exists.
            if (_view != null)
            {
                _panelVar.Find("btn_return").gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 显示传统登录
        /// </summary>
        /// <param name="go"></param>
        public void Func_ShowLogin(GameObject go)
        {
            Func_SetLoginState(true);
        }

        /// <summary>
        /// 设置登录面板的状态
        /// </summary>
        /// <param name="flag"></param>
        public void Func_SetLoginState(bool flag)
        {
            // flag true shows the login group and hides btn_Show, false does the reverse; the
            // login background is set active in both cases.
            GameObject goShow = _phoneVar.Find("btn_Show").gameObject;
            goShow.gameObject.SetActive(!flag);
            _phoneVar.Find("login").gameObject.SetActive(flag);
            _phoneVar.Find("login/background").gameObject.SetActive(true);
        }

        private void Func_OnUIToggleChange(GameObject go, bool state)
        {
            // Only turning the toggle off edits the pref: the current name is removed and the
            // others are rewritten each followed by a comma, so "a,b,c," minus "b" becomes "a,c,".
            // Turning it on writes nothing here.
            if (!state && PlayerPrefs.HasKey("loginname"))
            {
                string tmpStr = WWW.UnEscapeURL(PlayerPrefs.GetString("loginname"));
                List<string> strListVar = new List<string>(tmpStr.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                string username = _loginNameVar.value;
                if (strListVar.Contains(username))
                {
                    string after = string.Empty;
                    foreach (string str in strListVar)
                    {
                        if (!str.Equals(username))
                        {
                            after += str + ",";
                        }
                    }
                    PlayerPrefs.SetString("loginname", WWW.EscapeURL(after));
                    PlayerPrefs.Save();
                }
            }
        }

        /// <summary>
        /// 快速开始
        /// </summary>
        /// <param name="go"></param>
        private void Func_QuickStart(GameObject go)
        {
            // Fires the quick-login delegate only when called with a sender object; the delegate
            // itself is invoked without a null check.
            if (go != null)
            {
                onClickFastLoginVar();

            }
        }

        #region 注册界面

        /// <summary>
        /// 检测密码安全等级
        /// </summary>
        /// <param name="pwd"></param>
        /// <returns></returns>
        private int Func_CheckPasswordSafe(string pwd)
        {
            // Scores a password by how many of four classes it uses: digits, lowercase, uppercase
            // and everything else. Six characters or fewer score 0; "abc12345" scores 2 and
            // "Abc123!" scores 4.
            int result = 0;

            if (pwd.Length <= 6)
            {
                return 0;
            }
            if (pwd.Length >= 6)
            {
                int[] levels = new int[4];

                foreach (Char ch in pwd)
                {
                    // Classes are plain ASCII ranges, so letters outside a to z and A to Z count
                    // in the fourth class.
                    if (ch >= '0' && ch <= '9')
                    {
                        levels[0] = 1;
                    }
                    else if (ch >= 'a' && ch <= 'z')
                    {
                        levels[1] = 1;
                    }
                    else if (ch >= 'A' && ch <= 'Z')
                    {
                        levels[2] = 1;
                    }
                    else
                    {
                        levels[3] = 1;
                    }
                }
                result = levels[0] + levels[1] + levels[2] + levels[3];

            }
            return result;
        }

        private void Func_ShowProtocol(GameObject go)
        {
            // Opens the URL stored in the server config entry under this key.
            GAAssetsManager.Asset tmpAsset = GAAssetsManager.Instance.SvrConfig[100100021u];
            Application.OpenURL(tmpAsset.url);
        }

        private bool Func_CheckRegularMessage(string msg, string regularstr)
        {
            // The callers pass anchored patterns and a single character, so a match means that one
            // character belongs to the class.
            Match mc = Regex.Match(msg, regularstr);
            return mc.Success;
        }

        /// <summary>
        /// 昵称检查
        /// </summary>
        public string Func_CheckUserName(string str)
        {
            // Returns an error text, or null once the name passes and onCheckNameVar has been
            // called. The raw length must be 2 to 14; then letters, digits and underscore add 1
            // each, characters in either listed range add 2, and anything else rejects at once.
            // Eight characters from the first range reach 16 and fail, while "ab" plus five of
            // them counts 12 and passes.
            if (str.Length < 2 || str.Length > 14)
            {
                return GATextManager.Instance.GetByID("130118");
            }
            int count = 0;
            for (int i = 0; i < str.Length; i++)
            {
                string item = str.Substring(i, 1);
                //英文字母、数字或下划线
                if (Func_CheckRegularMessage(item, "^[0-9a-zA-Z_]+$")) 
                {
                    count += 1;
                }
                    //汉字
                else if (Func_CheckRegularMessage(item, "^[一-龥]+$")) 
                {
                    count += 2;
                }
                    //繁体字
                else if (Func_CheckRegularMessage(item, "^[豈-鶴]+$")) 
                {
                    count += 2;
                }
                else
                {
                    return GATextManager.Instance.GetByID("130119");
                }

                // Checked after each character, so the method returns as soon as the weighted
                // total exceeds 14.
                if (count > 14)
                {
                    return GATextManager.Instance.GetByID("130118");
                }
            }

            if (onCheckNameVar != null)
            {
                onCheckNameVar(str);
            }

            return null;
        }

        /// <summary>
        /// Shows nickname feedback for a status string; values other than "0", "1" and "2" leave
        /// the display unchanged. It uses the same alert and message as Func_OnRegisterName, so
        /// whichever runs last decides what is shown.
        /// </summary>
        public void Func_UpdateCheckUserNameMsg(string state)
        {
            GameObject alertGo = _nickVar.transform.Find("alert").gameObject;
            UILabel message = _nickVar.transform.Find("message").GetComponent<UILabel>();
            switch (state)
            {
                case "0"://昵称检测不通过
                    alertGo.SetActive(true);
                    message.gameObject.SetActive(true);
                    message.text = GATextManager.Instance.GetByID("130119");
                    break;
                case "1"://已经存在
                    alertGo.SetActive(true);
                    message.gameObject.SetActive(true);
                    message.text = GATextManager.Instance.GetByID("130139");
                    break;
                case "2"://昵称ok
                    alertGo.SetActive(false);
                    message.gameObject.SetActive(false);
                    message.text = string.Empty;
                    break;
                default:
                    break;
            }
        }

        //检查密码
        private string Func_CheckPwd(string pwd)
        {
            // Registration rule: 7 to 12 characters and no punctuation as judged by Main.instance;
            // returns string.Empty when everything passes, which Func_OnRegisterPwd compares
            // against. The punctuation check runs last and its message replaces an earlier one.
            string check = string.Empty;

            if (string.IsNullOrEmpty(pwd))
            {
                check = GATextManager.Instance.GetByID("130121");
            }
            else if (pwd.Length < 7 || pwd.Length > 12)
            {
                check = GATextManager.Instance.GetByID("130122");
            }

            //判断密码是否含非法字符
            if (Main.instance.IsPwdContainsPunctuation(pwd))
            {
                check = GATextManager.Instance.GetByID("130138");
            }
            return check;
        }

        #region 输入检测
        private void Func_OnPasswordValueChange()
        {
            // Pressing Enter in the password field cuts the value before the newline and sends
            // OnPress(true) to the window's login button as if it had been pressed.
            string password = _loginPwdVar.value;
            if (password.Length > 0)
            {
                for (int i = 0; i < password.Length; i++)
                {
                    char temp = password[i];
                    if (temp == '\n')
                    {
                        _loginPwdVar.value = password.Substring(0, i);
                        GameObject goLogin = _winVar.Find("btn_login").gameObject;
                        goLogin.SendMessage("OnPress", true);
                    }
                }
            }
        }

        private void Func_OnPasswordChange()
        {
            // Maps the strength score to one bar: 0 or 1 shows bar 1, 2 shows bar 2, 3 or 4 shows
            // bar 3, so exactly one bar is active for any score.
            Transform safeLevelTf = _registerVar.Find("safelevel");
            GameObject level1 = safeLevelTf.Find("1").gameObject;
            GameObject level2 = safeLevelTf.Find("2").gameObject;
            GameObject level3 = safeLevelTf.Find("3").gameObject;

            int level = Func_CheckPasswordSafe(_passwordVar.value);

            level1.gameObject.SetActive(level <= 1 ? true : false);
            level2.gameObject.SetActive(level == 2 ? true : false);
            level3.gameObject.SetActive(level >= 3 ? true : false);
        }
        #endregion

        #region 检查注册信息
        /// <summary>
        /// Losing focus runs Func_CheckUserName, which can also pass the name on through
        /// onCheckNameVar; gaining focus clears the feedback.
        /// </summary>
        private void Func_OnRegisterName(GameObject go, bool state)
        {
            GameObject alertGo = _nickVar.transform.Find("alert").gameObject;
            UILabel message = _nickVar.transform.Find("message").GetComponent<UILabel>();
            if (!state)
            {
                string check = Func_CheckUserName(_nickVar.value);
                if (!string.IsNullOrEmpty(check))
                {
                    message.text = check;
                    message.gameObject.SetActive(true);
                    alertGo.SetActive(true);
                }
                else
                {
                    message.text = string.Empty;
                    message.gameObject.SetActive(false);
                    alertGo.SetActive(false);
                }
            }
            else
            {
                message.text = string.Empty;
                message.gameObject.SetActive(false);
                alertGo.SetActive(false);
            }
        }

        /// <summary>
        /// Only sets the empty-name message and never clears it, so a message left by the blur
        /// check stays in place for Func_OnRegister to see.
        /// </summary>
        private void Func_CheckRegisterName()
        {
            GameObject alertGo = _nickVar.transform.Find("alert").gameObject;
            UILabel message = _nickVar.transform.Find("message").GetComponent<UILabel>();
            if (string.IsNullOrEmpty(_nickVar.value))
            {
                message.text = GATextManager.Instance.GetByID("220032");
                message.gameObject.SetActive(true);
                alertGo.SetActive(true);
            }
        }

        /// <summary>
        /// Losing focus validates with the string overload of Func_CheckPwd; gaining focus clears
        /// the feedback.
        /// </summary>
        private void Func_OnRegisterPwd(GameObject go, bool state)
        {
            GameObject alertGo = _passwordVar.transform.Find("alert").gameObject;
            UILabel message = _passwordVar.transform.Find("message").GetComponent<UILabel>();
            if (!state)
            {
                string check = Func_CheckPwd(_passwordVar.value);
                if (string.Empty.Equals(check))
                {
                    message.text = string.Empty;
                    message.gameObject.SetActive(false);
                    alertGo.SetActive(false);
                }
                else
                {
                    message.text = check;
                    message.gameObject.SetActive(true);
                    alertGo.SetActive(true);
                }
            }
            else
            {
                message.text = string.Empty;
                message.gameObject.SetActive(false);
                alertGo.SetActive(false);
            }
        }

        private void Func_OnRegisterConfirm(GameObject go, bool state)
        {
            GameObject alertGo = _cpwdVar.transform.Find("alert").gameObject;
            UILabel message = _cpwdVar.transform.Find("message").GetComponent<UILabel>();
            if (!state)
            {
                // Passes only when the password is non-empty and the confirmation matches it
                // exactly, letter case included.
                if (_passwordVar.value != string.Empty && _passwordVar.value.Equals(_cpwdVar.value))
                {
                    message.text = string.Empty;
                    message.gameObject.SetActive(false);
                    alertGo.SetActive(false);
                }
                else
                {
                    message.text = GATextManager.Instance.GetByID("130123");
                    message.gameObject.SetActive(true);
                    alertGo.SetActive(true);
                }
            }
            else
            {
                message.text = string.Empty;
                message.gameObject.SetActive(false);
                alertGo.SetActive(false);
            }
        }

        private void Func_OnRegisterNick(GameObject go, bool state)
        {
            GameObject alertGo = _nameVar.transform.Find("alert").gameObject;
            UILabel message = _nameVar.transform.Find("message").GetComponent<UILabel>();
            if (!state)
            {
                // Empty and one-character names get separate messages; two or more characters
                // pass, with no upper bound here.
                if (string.Empty.Equals(_nameVar.value))
                {
                    message.text = GATextManager.Instance.GetByID("130126");
                    message.gameObject.SetActive(true);
                    alertGo.SetActive(true);
                }
                else if (_nameVar.value.Length < 2)
                {
                    message.text = GATextManager.Instance.GetByID("130127");
                    message.gameObject.SetActive(true);
                    alertGo.SetActive(true);
                }
                else
                {
                    message.text = string.Empty;
                    message.gameObject.SetActive(false);
                    alertGo.SetActive(false);
                }
            }
            else
            {
                message.text = string.Empty;
                message.gameObject.SetActive(false);
                alertGo.SetActive(false);
            }
        }

        private void Func_OnRegisterID(GameObject go, bool state)
        {
            GameObject alertGo = _idVar.transform.Find("alert").gameObject;
            UILabel message = _idVar.transform.Find("message").GetComponent<UILabel>();
            if (!state)
            {
                // Empty input gets its own message; otherwise the card format is judged by
                // GATextManager.CheckCardStr.
                string check = string.Empty;
                if (string.IsNullOrEmpty(_idVar.value))
                {
                    check = GATextManager.Instance.GetByID("200076");
                }
                else if (!GATextManager.Instance.CheckCardStr(_idVar.value))
                {
                    check = GATextManager.Instance.GetByID("200075");
                }
                if (string.IsNullOrEmpty(check))
                {
                    message.text = string.Empty;
                    message.gameObject.SetActive(false);
                    alertGo.SetActive(false);
                }
                else
                {
                    message.text = check;
                    message.gameObject.SetActive(true);
                    alertGo.SetActive(true);
                }
            }
            else
            {
                message.text = string.Empty;
                message.gameObject.SetActive(false);
                alertGo.SetActive(false);
            }
        }
        //手机注册
        private void Func_OnRegisterPhone(GameObject go, bool state)
        {
            GameObject alertGo = _phoneNumVar.transform.Find("alert").gameObject;
            UILabel message = _phoneNumVar.transform.Find("message").GetComponent<UILabel>();
            if (!state)
            {
                string check = string.Empty;
                if (string.IsNullOrEmpty(_phoneNumVar.value))
                {
                    check = GATextManager.Instance.GetByID("200032");
                }
                else if (_phoneNumVar.value.Length < 11)
                {
                    check = GATextManager.Instance.GetByID("200033");
                }
                if (check.Equals(string.Empty))
                {
                    message.text = string.Empty;
                    message.gameObject.SetActive(false);
                    alertGo.SetActive(false);
                }
                else
                {
                    message.text = check;
                    message.gameObject.SetActive(true);
                    alertGo.SetActive(true);
                }
            }
            else
            {
                message.text = string.Empty;
                message.gameObject.SetActive(false);
                alertGo.SetActive(false);
            }
        }
        #endregion
        #region 注册
        private void Func_OnRegister(GameObject go)
        {
            // Runs each field's blur validation so the message labels are current, then submits
            // only if every field except phone is filled, the agreement is ticked and none of
            // those message labels holds text. The phone value is passed as entered.
            Func_CheckRegisterName();
            Func_OnRegisterPwd(_passwordVar.gameObject, false);
            Func_OnRegisterConfirm(_cpwdVar.gameObject, false);
            Func_OnRegisterNick(_nameVar.gameObject, false);
            Func_OnRegisterID(_idVar.gameObject, false);
            if (!string.IsNullOrEmpty(_nickVar.value)
                && !string.IsNullOrEmpty(_passwordVar.value)
                && !string.IsNullOrEmpty(_cpwdVar.value)
                && !string.IsNullOrEmpty(_nameVar.value)
                && !string.IsNullOrEmpty(_idVar.value)
                && _readVar.value)
            {
                UILabel accountMsg = _nickVar.transform.Find("message").GetComponent<UILabel>();
                UILabel pwdMsg = _passwordVar.transform.Find("message").GetComponent<UILabel>();
                UILabel cpwdMsg = _cpwdVar.transform.Find("message").GetComponent<UILabel>();
                UILabel nameMsg = _nameVar.transform.Find("message").GetComponent<UILabel>();
                UILabel idMsg = _idVar.transform.Find("message").GetComponent<UILabel>();
                UILabel phoneMsg = _phoneNumVar.transform.Find("message").GetComponent<UILabel>();
                // Any leftover error text stops submission without a further message; the labels
                // already show why.
                if (!string.IsNullOrEmpty(accountMsg.text))
                {
                    return;
                }
                if (!string.IsNullOrEmpty(pwdMsg.text))
                {
                    return;
                }
                if (!string.IsNullOrEmpty(cpwdMsg.text))
                {
                    return;
                }
                if (!string.IsNullOrEmpty(nameMsg.text))
                {
                    return;
                }
                if (!string.IsNullOrEmpty(idMsg.text))
                {
                    return;
                }
                if (onRegistVar != null)
                {
                    onRegistVar(new RegisterBody(this._nickVar.value,this._passwordVar.value, this._nameVar.value, this._idVar.value, this._phoneNumVar.value));
                }
            }
        }
        #endregion
        #region 显示注册界面
        private void Func_ShowRegister(GameObject go)
        {
            // Opens the register panel with every field emptied and its alert hidden, resets the
            // strength bars, then links the inputs into a Tab cycle that returns to the account
            // field.
            _registerVar.gameObject.SetActive(true);
            Func_CancleInput(_nickVar);
            Func_CancleInput(_passwordVar);
            Func_CancleInput(_cpwdVar);
            Func_CancleInput(_nameVar);
            Func_CancleInput(_idVar);
            Func_CancleInput(_phoneNumVar);
            Func_OnPasswordChange();
            // Navigation components must exist before the onTab assignments below fetch them with
            // GetComponent.
            Func_AddUIKeyNavigation(_nickVar);
            Func_AddUIKeyNavigation(_passwordVar);
            Func_AddUIKeyNavigation(_cpwdVar);
            Func_AddUIKeyNavigation(_nameVar);
            Func_AddUIKeyNavigation(_idVar);
            Func_AddUIKeyNavigation(_phoneNumVar);

            _nickVar.GetComponent<UIKeyNavigation>().onTab = _passwordVar.gameObject;
            _passwordVar.GetComponent<UIKeyNavigation>().onTab = _cpwdVar.gameObject;
            _cpwdVar.GetComponent<UIKeyNavigation>().onTab = _nameVar.gameObject;
            _nameVar.GetComponent<UIKeyNavigation>().onTab = _idVar.gameObject;
            _idVar.GetComponent<UIKeyNavigation>().onTab = _phoneNumVar.gameObject;
            _phoneNumVar.GetComponent<UIKeyNavigation>().onTab = _nickVar.gameObject;

            // Takes the LoginMediator mask lock and registers the exit button with InputMng
            // together with Func_ExitRegister.
            GAUIMask.InstanceVar.Func_Lock("LoginMediator", 12);
            GAUIMask.InstanceVar.Func_SetMaskAlpha(180);
            InputMng.instance.Add(_registerVar.Find("btn_exit").gameObject, Func_ExitRegister);
        }

        private void Func_AddUIKeyNavigation(UIInput obj)
        {
            // Adds the component only when absent, so opening the panel again does not stack
            // duplicates.
            if (!obj.GetComponent<UIKeyNavigation>())
                obj.gameObject.AddComponent<UIKeyNavigation>();
        }

        public void Func_CancleInput(UIInput inputText)
        {
            // Empties the value and message text and hides the alert; the message object's active
            // state is left as it was.
            inputText.value = string.Empty;
            GameObject alertGo = inputText.transform.Find("alert").gameObject;
            UILabel message = inputText.transform.Find("message").GetComponent<UILabel>();
            alertGo.SetActive(false);
            message.text = string.Empty;
        }

        private void Func_ExitRegister(GameObject go)
        {
            // Reached from the exit button click and from the InputMng entry added in
            // Func_ShowRegister; releases the LoginMediator lock.
            _registerVar.gameObject.SetActive(false);
            GAUIMask.InstanceVar.Func_UnLock("LoginMediator");
        }
        #endregion
        #endregion

        /// <summary>
        /// 重用使用改界面
        /// </summary>
        /// <param name="name"></param>
        public void Func_ShowRelogin(string name)
        {
            // Only the name field is set here; the password and remember toggle are not touched by
            // this method.
            _loginNameVar.value = name;
        }

        public void Func_PauseHideUserlist()
        {
            if (_view != null && _userlistVar != null)
            {
                // Looks for an object named "Drop-down List" beside the popup and destroys it;
                // nothing happens when none exists.
                Transform tf = _userlistVar.transform.parent.Find("Drop-down List");
                if (tf !=null)
                {
                    UnityEngine.Object.Destroy(tf.gameObject);
                }
            }
        }

        /// <summary>
        /// 展示多账号选择界面
        /// </summary>
        public void Func_ShowMultipleAccount()
        {
            // Releases the mask and loading screen held under the "registByWechat" key before
            // showing the choices.
            GAUIMask.InstanceVar.Func_UnLock("registByWechat");
            GAUILoading.InstanceVar.Func_Hide("registByWechat");
            AccountProxy proxy = GameFacade.Instance.RetrieveProxy("AccountProxy") as AccountProxy;
            List<string> accounts = RenvoVio.BaseCom.WxLoginAccount.accountList;
            if (accounts != null && accounts.Count > 0)
            {
                Transform tlist = panel_SelectAccountVar.Find("AccountInfo/List");
                // All five rows are hidden first so rows from an earlier call do not linger when
                // fewer accounts arrive; entries past the fifth are ignored.
                for (int i = 0; i < 5; i++)
                {
                    tlist.Find("Account_" + i).gameObject.SetActive(false);
                }

                for (int i = 0; i < accounts.Count; i++)
                {
                    if (i < 5)
                    {
                        string str = accounts[i];      //格式 id,昵称,头像id,金币,钻石,螃蟹,最后登录时间
                        // Fields are read by position; index 2 is not displayed and is only passed
                        // to SavePlayerInfo below. An entry with fewer than seven fields throws at
                        // the first missing index.
                        var strs = str.Split(new char[] { ',' });
                        tlist.Find("Account_" + i + "/Lab_id").GetComponent<UILabel>().text = "ID:" + strs[0];
                        tlist.Find("Account_" + i + "/Lab_PlayerName").GetComponent<UILabel>().text = strs[1];
                        tlist.Find("Account_" + i + "/Lab_money").GetComponent<UILabel>().text = strs[3];
                        tlist.Find("Account_" + i + "/Lab_diamond").GetComponent<UILabel>().text = strs[4];
                        tlist.Find("Account_" + i + "/Lab_crab").GetComponent<UILabel>().text = strs[5];
                        // An empty result from GetTimeDifference falls back to the raw field;
                        // otherwise the difference is shown with a prefix.
                        string lastLoginTime = DateConvert.GetTimeDifference(strs[6]);
                        if (string.IsNullOrEmpty(lastLoginTime))
                        {
                            lastLoginTime = strs[6];
                        }
                        else
                        {
                            lastLoginTime = "最后登录:" + lastLoginTime;
                        }
                        tlist.Find("Account_" + i + "/Time_LastLogin").GetComponent<UILabel>().text = lastLoginTime;
                        GameObject btngo = tlist.Find("Account_" + i + "/btn_Select").gameObject;
                        // The hidden label carries "index_loginType", for example "2_" followed by
                        // the type, which Func_OnClickFastLoginSeltAccount splits back into its
                        // two parts.
                        btngo.transform.Find("id").GetComponent<UILabel>().text = i + "_" + RenvoVio.BaseCom.WxLoginAccount.login_type;//赋文本 序号_登录类型
                        EffectButtonEvent.SetButtonCallBack(btngo, true, Func_OnClickFastLoginSeltAccount);
                        tlist.Find("Account_" + i).gameObject.SetActive(true);

                        if (RenvoVio.BaseCom.WxLoginAccount.login_type == 6)
                        {
                            //这一句是更改微信或Q账号登录
                            proxy.SavePlayerInfo(strs[1],string.Empty,strs[2]);

                        }
                    }
                }
                // For this login type the login UI is rebuilt from the proxy's accounts after the
                // rows have been saved.
                if (RenvoVio.BaseCom.WxLoginAccount.login_type == 6)
                {
                    Func_ShowUI(proxy.Accounts);                    
                }

                EffectButtonEvent.SetButtonCallBack(panel_SelectAccountVar.Find("btn_backoff").gameObject, false, Func_OnCloseMultAcountUi);
                panel_SelectAccountVar.Find("btn_backoff");

                panel_SelectAccountVar.gameObject.SetActive(true);
            }
            else
            {
                panel_SelectAccountVar.gameObject.SetActive(false);
            }

            // Records whether the selection panel ended up visible, so the proxy sees false when
            // the account list was null or empty.
            GALoginProxy loginProxy = GameFacade.Instance.RetrieveProxy("LoginProxy") as GALoginProxy;
            loginProxy.isShowWeChatAccount = panel_SelectAccountVar.gameObject.activeSelf;
        }

        void Func_OnCloseMultAcountUi(GameObject go)
        {
            // Guarded so a late click after the view or panel is gone does nothing.
            if (_view != null && panel_SelectAccountVar != null)
            {
                panel_SelectAccountVar.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 重新选择账后的回调方法
        /// </summary>
        /// <param name="go"></param>
        void Func_OnClickFastLoginSeltAccount(GameObject go)
        {
            // Splits the row's id label on '_' and forwards the parts only when there are exactly
            // two; the panel closes whenever a handler is set, even if parsing fails.
            if (btnClickSeltMultAccountVar!=null)
            {
                string id = go.transform.Find("id").GetComponent<UILabel>().text;
                var strs = id.Split(new char[] { '_' });
                if (strs != null && strs.Length == 2)
                {
                    btnClickSeltMultAccountVar(strs[0], strs[1]);
                }
                panel_SelectAccountVar.gameObject.SetActive(false);
            }
        }

        void Func_OnClickregistByWechat(GameObject go)
        {
            if (registByWechatVar != null)
            {
                registByWechatVar();
            }
        }
    }    
}
