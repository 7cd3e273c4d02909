/*
 * Builds the change-password panel and turns its input into events for GAChangePasswordMediator.
 * Func_InitView finds the child objects, hooks the buttons and the focus changes of the two
 * inputs, and locks the UI mask under the mediator's name. Each input is checked when it loses
 * focus, and both are checked again on submit. Only when both pass is the `changePwdVar` event
 * raised, with the code and password. The mediator pushes back info text, button labels and the
 * seconds left. Func_RefreshTime uses those seconds to switch the get-code button between an
 * enabled and a disabled look.
 */
using System;
using System.Collections.Generic;
using RenvoVio.GameHall;
using UnityEngine;

namespace PelleVex
{
    public class GAChangePasswordView : GAViewBase
    {
        private Transform _panelVar;
        /// <summary>
        /// Error panels for the password and the code; each has a "message" child label that the
        /// validators fill.
        /// </summary>
        private Transform _errorpwdVar;
        private Transform _errorsendVar;
        private UIInput _inputVar;
        private UIInput _inputCodeVar;
        private UILabel _titleVar;
        private UILabel pwdTipsVar;
        private UILabel sendTipsVar;
        private UILabel _infoVar;
        private GameObject _btnGetCodeVar;
        private GameObject _btnFinishVar;

        public delegate void GetCode(GameObject go);
        private Action<bool> _exitVar;
        private Action<List<string>> _changePwdVar;
        /// <summary>
        /// A single list reused for every submit, allocated in Func_InitView.
        /// </summary>
        private List<string> _pwdVar;
        private GetCode _getCodeVar;

        /// <summary>
        /// Retrieved once at construction; Func_ReShowSmsInfo uses it to format the phone number.
        /// </summary>
        private GAChangePasswordproxy cproxyVar;

        public GAChangePasswordView(UIAsset asset)
            : base(asset)
        {
            cproxyVar = GameFacade.Instance.RetrieveProxy("ChangePasswordproxy") as GAChangePasswordproxy;
        }

        #region Event
        public event Action<bool> exitVar
        {
            add { _exitVar += value; }
            remove { _exitVar -= value; }
        }

        public event Action<List<string>> changePwdVar
        {
            add { _changePwdVar += value; }
            remove { _changePwdVar -= value; }
        }

        public event GetCode getCodeVar
        {
            add { _getCodeVar += value; }
            remove { _getCodeVar -= value; }
        }
        #endregion

        protected override void Func_InitView()
        {
            base.Func_InitView();

            // Sized for the two entries Func_FinishClick adds: code, then password.
            _pwdVar = new List<string>(2);
            _panelVar = _view.transform;
            _errorpwdVar = _panelVar.Find("error_pwd");
            _errorsendVar = _panelVar.Find("error_code");
            pwdTipsVar = _panelVar.Find("Label_pwd").GetComponent<UILabel>();
            sendTipsVar = _panelVar.Find("Label_code").GetComponent<UILabel>();

            // The exit button calls Func_ExitClick twice over: through the effect callback after
            // its tween, and through the InputMng registration.
            EffectButtonEvent.Get(_panelVar.Find("btn_exit").gameObject).SetTarget(_panelVar.Find("btn_exit").gameObject);
            EffectButtonEvent.Get(_panelVar.Find("btn_exit").gameObject).SetPlayTweenFinishCallBackWithObj(Func_ExitClick);
            EffectButtonEvent.Get(_panelVar.Find("btn_exit").gameObject).IsPressTruePlaySound = false;
            InputMng.instance.Add(_panelVar.Find("btn_exit").gameObject, Func_ExitClick);
            _btnGetCodeVar = _panelVar.Find("btnGetCode").gameObject;
            _btnFinishVar = _panelVar.Find("btn_finish").gameObject;
            EffectButtonEvent.Get(_btnGetCodeVar).SetTarget(_btnGetCodeVar, _btnGetCodeVar);
            EffectButtonEvent.Get(_btnGetCodeVar).SetPlayTweenFinishCallBackWithObj(Func_GetAccessCode);
            EffectButtonEvent.Get(_btnFinishVar).SetTarget(_btnFinishVar, _btnFinishVar);
            EffectButtonEvent.Get(_btnFinishVar).SetPlayTweenFinishCallBackWithObj(Func_FinishClick);

            _inputVar = _panelVar.Find("input_pwd").GetComponent<UIInput>();
            // A 12-character limit plus the 7-character minimum in Func_ErrorEventPwd allows
            // passwords of 7 to 12 characters.
            _inputVar.characterLimit = 12;
            UILabel inputLabelVar = _inputVar.transform.Find("Label").GetComponent<UILabel>();
            _inputCodeVar = _panelVar.Find("input_code").GetComponent<UIInput>();
            _infoVar = _panelVar.Find("info").GetComponent<UILabel>();

            _infoVar.text = string.Empty;

            // Both error panels start hidden.
            Func_UpdateModel();

            UIEventListener.Get(_inputVar.gameObject).onSelect += Func_SelectInput;
            UIEventListener.Get(_inputCodeVar.gameObject).onSelect += Func_SelectInputCode;

            // The mask lock is keyed by the mediator's NAME, and the mediator unlocks it with the
            // same key in Func_Exit and on DESTROY.
            GAUIMask.InstanceVar.Func_Lock(GAChangePasswordMediator.NAME, 19);
        }

        public void Func_UpdateInfo(string msg)
        {
            // Ignores updates once the view object is gone.
            if (_view != null)
            {
                _infoVar.text = msg;
            }
        }

        public void Func_ShowUI()
        {
            _pwdVar.Clear();
        }

        #region Panel
        private void Func_ExitClick(GameObject go)
        {
            if (_exitVar != null)
            {
				_exitVar(true);
            }
        }

        /// <summary>
        /// Losing focus validates the password; gaining focus hides both error panels so stale
        /// errors vanish while typing.
        /// </summary>
        private void Func_SelectInput(GameObject go, bool state)
        {
            if (!state)
            {
                this.Func_ErrorEventPwd();
            }
            else
            {
                _errorpwdVar.gameObject.SetActive(false);
                _errorsendVar.gameObject.SetActive(false);
            }
        }

        private void Func_SelectInputCode(GameObject go, bool state)
        {
            if (!state)
            {
                this.Func_ErrorEventCode();
            }
            else
            {
                _errorsendVar.gameObject.SetActive(false);
                _errorpwdVar.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Returns true when there is an error and shows the panel with a message. "abc123" (6
        /// characters) fails the length rule; "abc1234" passes it and then goes to the punctuation
        /// check.
        /// </summary>
        private bool Func_ErrorEventPwd()
        {
            bool flags = false;

            string value = GATextManager.Instance.GetByID("200097");
            if (string.IsNullOrEmpty(_inputVar.value) || _inputVar.value.Length < 7)
            {
                _errorpwdVar.gameObject.SetActive(true);
                _errorpwdVar.Find("message").GetComponent<UILabel>().text = value;
                flags = true;
            }
			else if (Main.instance.IsPwdContainsPunctuation(_inputVar.value))
			{
				_errorpwdVar.gameObject.SetActive(true);
				_errorpwdVar.Find("message").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130138");
				flags = true;
			}
            else
            {
                _errorpwdVar.gameObject.SetActive(false);
                _errorpwdVar.Find("message").GetComponent<UILabel>().text = string.Empty;
                flags = false;
            }

            return flags;

        }

        /// <summary>
        /// Returns true when there is an error. An empty code shows one message. Otherwise the
        /// panel is cleared first, then a code shorter than 4 characters shows another: "123"
        /// fails, "1234" passes.
        /// </summary>
        private bool Func_ErrorEventCode()
        {
            bool flags = false;

            string value = GATextManager.Instance.GetByID("100048");
            if (string.IsNullOrEmpty(_inputCodeVar.value))
            {
                _errorsendVar.gameObject.SetActive(true);
                _errorsendVar.Find("message").GetComponent<UILabel>().text = value;
                flags = true;
            }
            else 
            {
                _errorsendVar.gameObject.SetActive(false);
                _errorsendVar.Find("message").GetComponent<UILabel>().text = string.Empty;
                flags = false;

                if (_inputCodeVar.value.Length < 4)
                {
                value = GATextManager.Instance.GetByID("200096");
                _errorsendVar.gameObject.SetActive(true);
                _errorsendVar.Find("message").GetComponent<UILabel>().text = value;
                flags = true;
                }
            }

            return flags;
        }

        private void Func_UpdateModel()
        {
            _errorpwdVar.gameObject.SetActive(false);
            _errorsendVar.gameObject.SetActive(false);
        }

        private void Func_FinishClick(GameObject go)
        {
            // Both validators run as separate statements, so both error panels update even when
            // the first check fails.
            bool sendBool = Func_ErrorEventCode();
            bool pwdBOol = Func_ErrorEventPwd();

            if (!sendBool && !pwdBOol)
            {
                if (_changePwdVar != null)
                {
                    // Code first, then password. The list is cleared first so each submit carries
                    // only the current pair.
                    _pwdVar.Clear();
                    _pwdVar.Add(_inputCodeVar.value);
                    _pwdVar.Add(_inputVar.value);
                    _changePwdVar(_pwdVar);
                }
            }
        }

        /// <summary>
        /// The handler list is invoked without a null check, so the mediator must have subscribed
        /// to getCodeVar first, as its Func_Init does.
        /// </summary>
        private void Func_GetAccessCode(GameObject go)
        {
            if (go != null)
            {
                _getCodeVar(go);
            }

        }

        public void Func_RefreshTime(uint rTime)
        {
            if (_view != null)
            {
                // Zero re-enables the button's collider, restores its sprite, label and effect,
                // and clears the info text. Any other value disables the button and puts the
                // seconds into the label text.
                if (rTime == 0)
                {
                    _btnGetCodeVar.GetComponent<Collider>().enabled = true;
                    _btnGetCodeVar.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "小小-绿";
                    EffectButtonEvent.Get(_btnGetCodeVar.gameObject).ToggleHuXiEffect(true);
                    _btnGetCodeVar.transform.Find("Lable").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("200037");
                    this.Func_UpdateInfo(string.Empty);
                }
                else
                {
                    _btnGetCodeVar.GetComponent<Collider>().enabled = false;
                    _btnGetCodeVar.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "小-灰";
                    EffectButtonEvent.Get(_btnGetCodeVar.gameObject).ToggleHuXiEffect(false);
                    _btnGetCodeVar.transform.Find("Lable").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("200038", rTime.ToString());
                }
            }
        }

        public void Func_ReShowSmsInfo()
        {
            PlayerProxy myinfo = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            // The info line is shown only when the player record has a phone number;
            // DealPhoneNum's result is put into the text.
            if (!string.IsNullOrEmpty(myinfo.MyInfo.PhoneVar))
            {
                string num = cproxyVar.DealPhoneNum(myinfo.MyInfo.PhoneVar);
                string s = GATextManager.Instance.GetByID("200098", num);
                Func_UpdateInfo(s);
            }
        }

		public void Func_SetBtnGetCodeLable(string msg)
		{
			_btnGetCodeVar.transform.Find("Lable").GetComponent<UILabel>().text = msg;
		}


        #endregion
    }
}
