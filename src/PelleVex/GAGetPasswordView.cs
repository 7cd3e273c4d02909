/*
 * Runs a password recovery screen with five panels: a main chooser, a name entry, a phone entry, a
 * code confirmation and a finish panel for the new password. Func_InitView finds every panel,
 * input and error label under the view and wires the buttons, so it must run before any Show
 * method or handler. Each Next-style button checks its input through a Func_Error method and
 * raises the matching event with the entered text only when no error is reported. The owner then
 * moves the flow on by calling Func_ShowCode, Func_UpdatePhoneNum, Func_SetID and Func_ShowFinish.
 * Each Show method turns one panel on and the other four off.
 */
namespace PelleVex
{
    using System;
    using System.Text;
    using System.Text.RegularExpressions;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class GAGetPasswordView : GAViewBase
    {
        public Transform _panelVar;
        public Transform _errorVar;
        public Transform _pMainVar;
        public Transform _pNameVar;
        public Transform _pFinishVar;
        public Transform _pPhoneVar;
        public Transform _pConfirmVar;
        private UIInput _inputPhoneVar;
        private UIInput _inputNameVar;
        private UIInput _inputFinishVar;
        private UIInput _inputCodeVar;
        private Transform _errorPhoneVar;
        private Transform _errorNameVar;
        private Transform _errorPwdVar;
        private Transform _errorCodeVar;
        /// <summary>
        /// These hold the last name or phone passed on by a Next button, so Func_REGetCode can send
        /// it again. Starting the other route through Func_ClickName or Func_ClickPhone clears the
        /// value, and Func_ShowName or Func_ShowPhone clears its own.
        /// </summary>
        private string _sPhoneVar = string.Empty;
        private string _sNameVar = string.Empty;
        /// <summary>
        /// This class only ever sets this public flag to false: in Func_ShowMain, Func_FinishClick
        /// and Func_ExitClick.
        /// </summary>
        public bool _waitVar;
        /// <summary>
        /// Set by Func_SetID and formatted into the finish panel's message. It stays empty until
        /// Func_SetID is called.
        /// </summary>
        private string getidVar = string.Empty;

        /// <summary>
        /// Func_ExitClick raises this with true from every exit button and from the main panel's
        /// back button.
        /// </summary>
        public event Action<bool> exitVar;

        /// <summary>
        /// nameNextVar and phoneNextVar get the name or phone that passed its check, checkCodeVar
        /// gets the code and finishVar gets the new password. Each is raised only when it has a
        /// subscriber and its check reports no error.
        /// </summary>
        public event Action<string> nameNextVar;

        public event Action<string> phoneNextVar;

        public event Action<string> finishVar;

        public event Action<string> checkCodeVar;

        public GAGetPasswordView(UIAsset asset) : base(asset)
        {
        }

        /// <summary>
        /// Inserts at most one line break into str. Characters that encode to one UTF-8 byte count
        /// 1 and all others count 2, and the break goes before the first character that takes the
        /// running total past 44. If the total never passes 44, str comes back unchanged.
        /// </summary>
        private string Func_AddWrap(string str)
        {
            int count = 0;
            string result = str;
            for (int i = 0; i < str.Length; i++)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(str.Substring(i, 1));
                if (bytes.Length == 1)
                {
                    count++;
                }
                else
                {
                    count += 2;
                }
                // With 45 single-byte characters the count reaches 45 at i = 44, so the first 44
                // characters stay on line one. With 23 two-byte characters the count reaches 46 at
                // i = 22, so 22 characters stay on line one.
                if (count > 44)
                {
                    string head = str.Substring(0, i);
                    // The tail starts at index i and runs for str.Length - i characters, so no
                    // character is dropped.
                    result = head + "\n" + str.Substring(i, str.Length - head.Length);
                    return result;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns true when the code input is invalid and shows the reason on the confirm panel's
        /// error label. It returns false, and hides and empties the label, for any code of 4 or
        /// more characters. This method sets no upper length.
        /// </summary>
        private bool Func_ErrorCode()
        {
            bool isError = false;
            // This default message covers the empty case, and the short-code branch replaces it.
            string msg = GATextManager.Instance.GetByID("220022");
            if (string.IsNullOrEmpty(_inputCodeVar.value))
            {
                isError = true;
                _errorCodeVar.gameObject.SetActive(true);
                _errorCodeVar.Find("Label").GetComponent<UILabel>().text = msg;
            }
            else if (_inputCodeVar.value.Length < 4)
            {
                msg = GATextManager.Instance.GetByID("220025");
                _errorCodeVar.gameObject.SetActive(true);
                _errorCodeVar.Find("Label").GetComponent<UILabel>().text = msg;
                isError = true;
            }
            else
            {
                _errorCodeVar.gameObject.SetActive(false);
                _errorCodeVar.Find("Label").GetComponent<UILabel>().text = string.Empty;
            }
            return isError;
        }

        /// <summary>
        /// The name is only checked for being empty, so any non-empty text passes and hides the
        /// error label.
        /// </summary>
        private bool Func_ErrorName()
        {
            bool isError = false;
            if (string.IsNullOrEmpty(_inputNameVar.value))
            {
                isError = true;
                string msg = GATextManager.Instance.GetByID("220050");
                _errorNameVar.gameObject.SetActive(true);
                _errorNameVar.Find("Label").GetComponent<UILabel>().text = msg;
            }
            else
            {
                isError = false;
                _errorNameVar.gameObject.SetActive(false);
                _errorNameVar.Find("Label").GetComponent<UILabel>().text = string.Empty;
            }
            return isError;
        }

        /// <summary>
        /// Empty input and input shorter than 11 characters get different messages. This method
        /// does not check the characters, so any 11 or more characters pass.
        /// </summary>
        private bool Func_ErrorPhone()
        {
            bool isError = false;
            if (string.IsNullOrEmpty(_inputPhoneVar.value))
            {
                isError = true;
                string msg = GATextManager.Instance.GetByID("220051");
                _errorPhoneVar.gameObject.SetActive(true);
                _errorPhoneVar.Find("Label").GetComponent<UILabel>().text = msg;
            }
            else if (_inputPhoneVar.value.Length < 11)
            {
                _errorPhoneVar.gameObject.SetActive(true);
                _errorPhoneVar.Find("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("220052");
                isError = true;
            }
            else
            {
                _errorPhoneVar.gameObject.SetActive(false);
                _errorPhoneVar.Find("Label").GetComponent<UILabel>().text = string.Empty;
                isError = false;
            }
            return isError;
        }

        /// <summary>
        /// Empty and too-short passwords share one message. With characterLimit 12 set in
        /// Func_InitView, a valid password has 7 to 12 characters.
        /// Main.instance.IsPwdContainsPunctuation is checked only once the length passes, and a
        /// true result is reported as an error.
        /// </summary>
        private bool Func_ErrorPwd()
        {
            bool isError = false;
            if (string.IsNullOrEmpty(_inputFinishVar.value))
            {
                isError = true;
                string msg = GATextManager.Instance.GetByID("220037");
                _errorPwdVar.gameObject.SetActive(true);
                _errorPwdVar.Find("Label").GetComponent<UILabel>().text = msg;
            }
            else if (_inputFinishVar.value.Length < 7)
            {
                string msg = GATextManager.Instance.GetByID("220037");
                _errorPwdVar.gameObject.SetActive(true);
                _errorPwdVar.Find("Label").GetComponent<UILabel>().text = msg;
                isError = true;
            }
            else if (Main.instance.IsPwdContainsPunctuation(_inputFinishVar.value))
            {
                _errorPwdVar.gameObject.SetActive(true);
                _errorPwdVar.Find("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130138");
                isError = true;
            }
            else
            {
                _errorPwdVar.gameObject.SetActive(false);
                _errorPwdVar.Find("Label").GetComponent<UILabel>().text = string.Empty;
                isError = false;
            }
            return isError;
        }

        /// <summary>
        /// The flag is cleared before the check, so it is false even when the password is rejected
        /// and finishVar is not raised.
        /// </summary>
        private void Func_FinishClick(GameObject go)
        {
            _waitVar = false;
            if (!this.Func_ErrorPwd() && this.finishVar != null)
            {
                this.finishVar(_inputFinishVar.value);
            }
        }

        /// <summary>
        /// Adds GetpwdScript only when the view lacks one, so repeated calls never stack
        /// components, and passes it this view. Func_ShowCode and Func_StopUpdateCoroutine fetch
        /// the component without a null check, so this must run first.
        /// </summary>
        private void Func_InitGetPwdScript()
        {
            if (_view.GetComponent<GetpwdScript>() == null)
            {
                _view.AddComponent<GetpwdScript>();
            }
            _view.GetComponent<GetpwdScript>().SetParam(this);
        }

        /// <summary>
        /// On a valid name, stores it for resending and raises nameNextVar.
        /// </summary>
        private void Func_NameNext(GameObject go)
        {
            if (!this.Func_ErrorName() && this.nameNextVar != null)
            {
                _sNameVar = _inputNameVar.value;
                this.nameNextVar(_inputNameVar.value);
                // Points the confirm panel's back button at Func_ShowName, in place of the
                // Func_ShowMain callback set in Func_InitView, so that back returns to the name
                // panel for this route.
                GameObject backBtn = _pConfirmVar.Find("btn_back").gameObject;
                EffectButtonEvent.Get(backBtn).SetTarget(backBtn);
                EffectButtonEvent.Get(backBtn).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_ShowName));
                EffectButtonEvent.Get(backBtn).IsPressTruePlaySound = false;
                InputMng.instance.Add(backBtn, new Action<GameObject>(this.Func_ShowName));
            }
        }

        /// <summary>
        /// Typing in the phone field hides the old error at once. A full check waits until the
        /// field loses focus or Next is pressed.
        /// </summary>
        private void Func_OnPhoneValueChange()
        {
            _errorPhoneVar.gameObject.SetActive(false);
            _errorPhoneVar.Find("Label").GetComponent<UILabel>().text = string.Empty;
        }

        /// <summary>
        /// Trims the name field when it gets too wide. Truncation runs only when the regex-replaced
        /// text is longer than 14 and the raw text is longer than 7 characters.
        /// </summary>
        private void Func_OnValueChange()
        {
            string value = _inputNameVar.value;
            string replaced = Regex.Replace(value, "[^-x00-xff ~!@#$%&*()_+|\\={};:'\"/?.,<>]", "aa");
            if (replaced.Length > 14 && value.Length > 7)
            {
                // Width counts 1 for a single-byte UTF-8 character and 2 otherwise. The field is
                // cut before the character that takes the width past 14.
                int count = 0;
                for (int i = 0; i < value.Length; i++)
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(value.Substring(i, 1));
                    if (bytes.Length == 1)
                    {
                        count++;
                    }
                    else
                    {
                        count += 2;
                    }
                    // With eight two-byte characters the width reaches 16 at i = 7, so the field
                    // keeps the first 7. With 15 single-byte characters it keeps 14.
                    if (count > 14)
                    {
                        _inputNameVar.value = value.Substring(0, i);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors Func_NameNext for the phone route. It stores the phone and points the confirm
        /// back button at Func_ShowPhone.
        /// </summary>
        private void Func_PhoneNext(GameObject go)
        {
            if (!this.Func_ErrorPhone() && this.phoneNextVar != null)
            {
                _sPhoneVar = _inputPhoneVar.value;
                this.phoneNextVar(_inputPhoneVar.value);
                GameObject backBtn = _pConfirmVar.Find("btn_back").gameObject;
                EffectButtonEvent.Get(backBtn).SetTarget(backBtn);
                EffectButtonEvent.Get(backBtn).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_ShowPhone));
                EffectButtonEvent.Get(backBtn).IsPressTruePlaySound = false;
                InputMng.instance.Add(backBtn, new Action<GameObject>(this.Func_ShowPhone));
            }
        }

        /// <summary>
        /// Sends the stored name and phone again through their events. Entering a route through
        /// Func_ClickName or Func_ClickPhone clears the other stored value, so along those paths
        /// only the active route's event fires.
        /// </summary>
        private void Func_REGetCode(GameObject go)
        {
            if (!string.IsNullOrEmpty(_sNameVar) && this.nameNextVar != null)
            {
                this.nameNextVar(_sNameVar);
            }
            if (!string.IsNullOrEmpty(_sPhoneVar) && this.phoneNextVar != null)
            {
                this.phoneNextVar(_sPhoneVar);
            }
        }

        /// <summary>
        /// These onSelect handlers get false when their input loses focus, and they run the
        /// matching check then. Gaining focus does nothing.
        /// </summary>
        private void Func_SelectCode(GameObject go, bool state)
        {
            if (!state)
            {
                this.Func_ErrorCode();
            }
        }

        private void Func_SelectName(GameObject go, bool state)
        {
            if (!state)
            {
                this.Func_ErrorName();
            }
        }

        private void Func_SelectPhone(GameObject go, bool state)
        {
            if (!state)
            {
                this.Func_ErrorPhone();
            }
        }

        private void Func_SelectPwd(GameObject go, bool state)
        {
            if (!state)
            {
                this.Func_ErrorPwd();
            }
        }

        private void Func_UpdateModel()
        {
        }

        /// <summary>
        /// Masks characters at indexes 3 to 8 with '*' and keeps the rest. For example,
        /// "12345678901" becomes "123******01", and a 5-character input becomes "123**". Null,
        /// empty and "-" all return an empty string.
        /// </summary>
        public string Func_DealPhoneNum(string msg)
        {
            if (!string.IsNullOrEmpty(msg) && msg != "-")
            {
                string result = string.Empty;
                for (int i = 0; i < msg.Length; i++)
                {
                    char ch = msg[i];
                    if (i > 2 && i < 9)
                    {
                        ch = '*';
                    }
                    result += ch;
                }
                return result;
            }
            return string.Empty;
        }

        /// <summary>
        /// Raises checkCodeVar only for a code of at least 4 characters, as judged by
        /// Func_ErrorCode.
        /// </summary>
        private void Func_CheckCode(GameObject go)
        {
            if (!this.Func_ErrorCode() && this.checkCodeVar != null)
            {
                this.checkCodeVar(_inputCodeVar.value);
            }
        }

        /// <summary>
        /// Opens the name route. It registers the name panel's back button with InputMng to return
        /// to main, clears _sPhoneVar so a resend cannot use the phone route, and resets the input
        /// and its error.
        /// </summary>
        private void Func_ClickName(GameObject go)
        {
            InputMng.instance.Add(_pNameVar.Find("btn_back").gameObject, new Action<GameObject>(this.Func_ShowMain));
            _pMainVar.gameObject.SetActive(false);
            _pNameVar.gameObject.SetActive(true);
            _sPhoneVar = string.Empty;
            _inputNameVar.value = string.Empty;
            _errorNameVar.gameObject.SetActive(false);
        }

        /// <summary>
        /// Opens the phone route in the same way as Func_ClickName, clearing _sNameVar instead.
        /// </summary>
        private void Func_ClickPhone(GameObject go)
        {
            InputMng.instance.Add(_pPhoneVar.Find("btn_back").gameObject, new Action<GameObject>(this.Func_ShowMain));
            _pMainVar.gameObject.SetActive(false);
            _pPhoneVar.gameObject.SetActive(true);
            _sNameVar = string.Empty;
            _inputPhoneVar.value = string.Empty;
            _errorPhoneVar.gameObject.SetActive(false);
        }

        /// <summary>
        /// The flag is cleared before raising exitVar, and nothing else is reset here.
        /// </summary>
        private void Func_ExitClick(GameObject go)
        {
            _waitVar = false;
            if (this.exitVar != null)
            {
                this.exitVar(true);
            }
        }

        /// <summary>
        /// Looks up every panel by child name, so renaming a child in the view's hierarchy breaks
        /// the matching Find. Phone, name and finish panels start hidden. Main and confirm panels
        /// are not toggled here, so Func_ShowUI or another Show method sets the final visibility.
        /// </summary>
        protected override void Func_InitView()
        {
            base.Func_InitView();
            _panelVar = _view.transform;
            _pMainVar = _panelVar.Find("Panel_main");
            _pMainVar.Find("title").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("220006");

            _pPhoneVar = _panelVar.Find("Panel_phone");
            _pPhoneVar.gameObject.SetActive(false);
            _pPhoneVar.Find("title").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("220006");
            _inputPhoneVar = _pPhoneVar.Find("input_phone").GetComponent<UIInput>();
            _errorPhoneVar = _pPhoneVar.Find("error");
            UIEventListener.Get(_inputPhoneVar.gameObject).onSelect += new UIEventListener.BoolDelegate(this.Func_SelectPhone);
            EventDelegate.Add(_inputPhoneVar.onChange, new EventDelegate.Callback(this.Func_OnPhoneValueChange));

            _pNameVar = _panelVar.Find("Panel_name");
            _pNameVar.Find("title").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("220006");
            _pNameVar.gameObject.SetActive(false);
            _pNameVar.Find("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("220010");
            _pPhoneVar.Find("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("220015");
            _pMainVar.Find("btn_phone/Sprite").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("220007");
            _pMainVar.Find("btn_user/Sprite").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("220008");
            _pMainVar.Find("title").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("220006");
            _inputNameVar = _pNameVar.Find("input_phone").GetComponent<UIInput>();
            _errorNameVar = _pNameVar.Find("error");
            UIEventListener.Get(_inputNameVar.gameObject).onSelect += new UIEventListener.BoolDelegate(this.Func_SelectName);

            _pFinishVar = _panelVar.Find("Panel_finish");
            _pFinishVar.gameObject.SetActive(false);
            _pFinishVar.Find("title").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("220006");
            _inputFinishVar = _pFinishVar.Find("input_phone").GetComponent<UIInput>();
            // Together with the 7-character minimum in Func_ErrorPwd, this limits a valid password
            // to 7 to 12 characters.
            _inputFinishVar.characterLimit = 12;
            _errorPwdVar = _pFinishVar.Find("error");
            UIEventListener.Get(_inputFinishVar.gameObject).onSelect += new UIEventListener.BoolDelegate(this.Func_SelectPwd);

            // On the main panel, both back and exit run Func_ExitClick, but only the exit button
            // is also registered with InputMng.
            GameObject btn = _pMainVar.Find("btn_back").gameObject;
            EffectButtonEvent.Get(btn).SetTarget(btn);
            EffectButtonEvent.Get(btn).IsPressTruePlaySound = false;
            EffectButtonEvent.Get(btn).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_ExitClick));

            btn = _pMainVar.Find("btn_exit").gameObject;
            EffectButtonEvent.Get(btn).SetTarget(btn);
            EffectButtonEvent.Get(btn).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_ExitClick));
            EffectButtonEvent.Get(btn).IsPressTruePlaySound = false;
            InputMng.instance.Add(btn, new Action<GameObject>(this.Func_ExitClick));

            btn = _pMainVar.Find("btn_phone").gameObject;
            EffectButtonEvent.Get(btn).SetTarget(btn, btn);
            EffectButtonEvent.Get(btn).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_ClickPhone));

            btn = _pMainVar.Find("btn_user").gameObject;
            EffectButtonEvent.Get(btn).SetTarget(btn, btn);
            EffectButtonEvent.Get(btn).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_ClickName));

            btn = _pNameVar.Find("btn_back").gameObject;
            EffectButtonEvent.Get(btn).SetTarget(btn);
            EffectButtonEvent.Get(btn).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_ShowMain));
            EffectButtonEvent.Get(btn).IsPressTruePlaySound = false;

            btn = _pNameVar.Find("btn_exit").gameObject;
            EffectButtonEvent.Get(btn).SetTarget(btn);
            EffectButtonEvent.Get(btn).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_ExitClick));
            EffectButtonEvent.Get(btn).IsPressTruePlaySound = false;
            InputMng.instance.Add(btn, new Action<GameObject>(this.Func_ExitClick));

            btn = _pNameVar.Find("btn_next").gameObject;
            EffectButtonEvent.Get(btn).SetTarget(btn, btn);
            EffectButtonEvent.Get(btn).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_NameNext));

            btn = _pPhoneVar.Find("btn_back").gameObject;
            EffectButtonEvent.Get(btn).SetTarget(btn);
            EffectButtonEvent.Get(btn).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_ShowMain));
            EffectButtonEvent.Get(btn).IsPressTruePlaySound = false;

            btn = _pPhoneVar.Find("btn_exit").gameObject;
            EffectButtonEvent.Get(btn).SetTarget(btn);
            EffectButtonEvent.Get(btn).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_ExitClick));
            EffectButtonEvent.Get(btn).IsPressTruePlaySound = false;
            InputMng.instance.Add(btn, new Action<GameObject>(this.Func_ExitClick));

            btn = _pPhoneVar.Find("btn_next").gameObject;
            EffectButtonEvent.Get(btn).SetTarget(btn, btn);
            EffectButtonEvent.Get(btn).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_PhoneNext));

            btn = _pFinishVar.Find("btn_finish").gameObject;
            EffectButtonEvent.Get(btn).SetTarget(btn, btn);
            EffectButtonEvent.Get(btn).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_FinishClick));

            btn = _pFinishVar.Find("btn_exit").gameObject;
            EffectButtonEvent.Get(btn).SetTarget(btn);
            EffectButtonEvent.Get(btn).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_ExitClick));
            EffectButtonEvent.Get(btn).IsPressTruePlaySound = false;
            InputMng.instance.Add(btn, new Action<GameObject>(this.Func_ExitClick));

            btn = _pFinishVar.Find("btn_back").gameObject;
            EffectButtonEvent.Get(btn).SetTarget(btn);
            EffectButtonEvent.Get(btn).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_ShowMain));
            EffectButtonEvent.Get(btn).IsPressTruePlaySound = false;

            // Error labels start hidden, so nothing shows until a check fails.
            _errorNameVar.gameObject.SetActive(false);
            _errorPhoneVar.gameObject.SetActive(false);
            _errorPwdVar.gameObject.SetActive(false);

            _pConfirmVar = _panelVar.Find("Panel_confirm");
            _pConfirmVar.Find("title").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("220006");
            _inputCodeVar = _pConfirmVar.Find("input_confirm").GetComponent<UIInput>();
            _errorCodeVar = _pConfirmVar.Find("error");
            _errorCodeVar.gameObject.SetActive(false);

            // Defaults the confirm back button to the main panel. Func_NameNext and Func_PhoneNext
            // later set it to return to their own panel.
            btn = _pConfirmVar.Find("btn_back").gameObject;
            EffectButtonEvent.Get(btn).SetTarget(btn);
            EffectButtonEvent.Get(btn).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_ShowMain));
            EffectButtonEvent.Get(btn).IsPressTruePlaySound = false;

            btn = _pConfirmVar.Find("btn_exit").gameObject;
            EffectButtonEvent.Get(btn).SetTarget(btn);
            EffectButtonEvent.Get(btn).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_ExitClick));
            EffectButtonEvent.Get(btn).IsPressTruePlaySound = false;
            InputMng.instance.Add(btn, new Action<GameObject>(this.Func_ExitClick));

            btn = _pConfirmVar.Find("btn_next").gameObject;
            EffectButtonEvent.Get(btn).SetTarget(btn, btn);
            EffectButtonEvent.Get(btn).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_CheckCode));

            // This button resends through Func_REGetCode and does not check the code. btn_next
            // checks the code first.
            btn = _pConfirmVar.Find("btn_confirm").gameObject;
            EffectButtonEvent.Get(btn).SetTarget(btn, btn);
            EffectButtonEvent.Get(btn).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_REGetCode));

            UIEventListener.Get(_inputCodeVar.gameObject).onSelect += new UIEventListener.BoolDelegate(this.Func_SelectCode);
            // The GetpwdScript component must be set up before Func_ShowCode can start its wait.
            this.Func_InitGetPwdScript();
            GAUIMask.InstanceVar.Func_Lock("GetPassworldMediator", 19);
        }

        /// <summary>
        /// Shows the confirm panel with an empty code field and starts GetpwdScript's wait with
        /// argument 1. Func_StopUpdateCoroutine stops that wait.
        /// </summary>
        public void Func_ShowCode()
        {
            _pMainVar.gameObject.SetActive(false);
            _pFinishVar.gameObject.SetActive(false);
            _pNameVar.gameObject.SetActive(false);
            _pPhoneVar.gameObject.SetActive(false);
            _pConfirmVar.gameObject.SetActive(true);
            _inputCodeVar.value = string.Empty;
            _view.GetComponent<GetpwdScript>().StartWaitForMinute(1);
        }

        /// <summary>
        /// Resets the password field and builds the finish message from getidVar, so Func_SetID
        /// should be called before this.
        /// </summary>
        public void Func_ShowFinish()
        {
            _inputFinishVar.defaultText = string.Empty;
            _inputFinishVar.value = string.Empty;
            UILabel msgLabel = _pFinishVar.Find("Label_msg").GetComponent<UILabel>();
            string msg = GATextManager.Instance.GetByID("220027", getidVar);
            int length = GATextManager.Instance.GetStringLength(msg);
            // A wrap is added only when both the measured length passes 44 and the raw character
            // count passes 22. For example, a 30-character message measured at 50 gets one break
            // from Func_AddWrap, and a 20-character message is left as is whatever its measure.
            if (length > 44 && msg.Length > 22)
            {
                msgLabel.text = this.Func_AddWrap(msg);
            }
            else
            {
                msgLabel.text = msg;
            }
            _pMainVar.gameObject.SetActive(false);
            _pFinishVar.gameObject.SetActive(true);
            // Hides any password error left from an earlier attempt on the finish panel.
            _pFinishVar.Find("error").gameObject.SetActive(false);
            _pNameVar.gameObject.SetActive(false);
            _pPhoneVar.gameObject.SetActive(false);
            _pConfirmVar.gameObject.SetActive(false);
        }

        /// <summary>
        /// Returns to the chooser. The stored name and phone are not cleared here, and the go
        /// argument is not used.
        /// </summary>
        public void Func_ShowMain(GameObject go)
        {
            _waitVar = false;
            _pMainVar.gameObject.SetActive(true);
            _pFinishVar.gameObject.SetActive(false);
            _pNameVar.gameObject.SetActive(false);
            _pPhoneVar.gameObject.SetActive(false);
            _pConfirmVar.gameObject.SetActive(false);
        }

        /// <summary>
        /// Clears _sNameVar, so after going back a resend cannot repeat a name the user may now
        /// change.
        /// </summary>
        public void Func_ShowName(GameObject go)
        {
            _pMainVar.gameObject.SetActive(false);
            _pFinishVar.gameObject.SetActive(false);
            _pNameVar.gameObject.SetActive(true);
            _pPhoneVar.gameObject.SetActive(false);
            _pConfirmVar.gameObject.SetActive(false);
            _sNameVar = string.Empty;
        }

        public void Func_ShowPhone(GameObject go)
        {
            _pMainVar.gameObject.SetActive(false);
            _pFinishVar.gameObject.SetActive(false);
            _pNameVar.gameObject.SetActive(false);
            _pPhoneVar.gameObject.SetActive(true);
            _pConfirmVar.gameObject.SetActive(false);
            _sPhoneVar = string.Empty;
        }

        /// <summary>
        /// Passes the panel object only to satisfy Func_ShowMain's signature, then activates the
        /// whole view.
        /// </summary>
        public void Func_ShowUI()
        {
            this.Func_ShowMain(_panelVar.gameObject);
            _view.SetActive(true);
        }

        public void Func_StopUpdateCoroutine()
        {
            _view.GetComponent<GetpwdScript>().StopWaitForMinute();
        }

        /// <summary>
        /// Puts the masked number from Func_DealPhoneNum into the confirm panel's message. An
        /// empty, null or "-" number gives an empty masked string.
        /// </summary>
        public void Func_UpdatePhoneNum(string num)
        {
            UILabel msgLabel = _pConfirmVar.Find("Label_msg").GetComponent<UILabel>();
            string masked = this.Func_DealPhoneNum(num);
            msgLabel.text = GATextManager.Instance.GetByID("220021", masked);
        }

        /// <summary>
        /// Stores the value that Func_ShowFinish formats into its message. Calling this after
        /// Func_ShowFinish does not update a message that is already shown.
        /// </summary>
        public void Func_SetID(string name)
        {
            getidVar = name;
        }
    }
}
