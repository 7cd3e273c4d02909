/*
 * Drives a phone binding and unbinding dialog built from named child panels under one root view,
 * and reports the user's choices to outside code through its events. Func_InitView must run first:
 * it looks up the panels, stores them in panelDictVar and wires each button to a handler. Binding
 * starts on the Binding panel, where a valid number raises SetMobile with step "0". The Steps1,
 * ChangeNum and Inspection panels raise steps "1" and "2", and the verification panel raises
 * sendCode, sendUnCode, binding or unbinding. The static currinputphoneVar and _curStateVar are
 * shared between these handlers and decide which event fires and with which number.
 */
using System;
using System.Collections.Generic;
using System.Collections.Generic;

using UnityEngine;


namespace PelleVex
{
	public class GABindingNumView : GAViewBase
	{ 	
		/// <summary>
		/// Func_Exit compares these values with &gt;=, so both success states must stay numbered
		/// above the two in-progress states.
		/// </summary>
		private enum StateVar : uint
		{
			BindingVar = 0,
			UnbindingVar = 1,
			BindingSuccessVar = 2,
            UnBindingSuccessVar = 3
		};

        #region xLuaCode
        /// <summary>
        /// Each event is raised from a button handler below. exit carries whether a success state
        /// was reached before closing.
        /// </summary>
        public event System.Action<bool> exit;
        public event System.Action<string> sendCode;
        public event System.Action<string, string> binding;
        public event System.Action<string, string> unbinding;
        public event System.Action sendUnCode;
        /// <summary>
        /// Arguments are a step string ("0" from the Binding panel, "1" from ChangeNum, "2" from
        /// Inspection), the current phone number and an empty string.
        /// </summary>
        public event System.Action<string, string, string> SetMobile;

        #endregion
        
		/// <summary>
		/// Static, so one value is shared by every instance. CheckNum, Func_SendCode and
		/// Func_ShowVerificationCode set it, and it is passed to sendCode, binding, unbinding and
		/// SetMobile.
		/// </summary>
		public static string currinputphoneVar;
		
		private Transform _panelVar;
		private Transform _panelBindingVar;
        private Transform _panelChangeNumVar;
		private Transform _panelVerificationCodeVar;
		private Transform _panelUnbindingVar;
		private Transform _panelInspcectionVar;
		private Transform _panelSteps1Var;
        private Transform _panelUnbundlingHelpVar;

		/// <summary>
		/// Keys are the names Func_SetPanelShow accepts. Dictionary.Add throws on a duplicate key,
		/// so running Func_InitView twice on one instance fails at the first Add.
		/// </summary>
		public Dictionary<string,Transform> panelDictVar = new Dictionary<string, Transform>();

		private Transform _errorBindingVar;
		private Transform _errorVCodeVar; 
		private UILabel _labelBindingVCodeVar;
        private UILabel _labelTitleVar;
        private UIInput _inputCodeVar;
		private UIInput _inputPhoneVar;
        private Transform _buttonSendVCodeTVar;
        private Transform _buttonSendVCodeFVar;
        private Transform Binding_ErrorInputVar;
        private Transform VerificationCode_ErrorInputVar;

		/// <summary>
		/// Only the exact value "P" selects portrait in Func_DetectionScreen. Empty or any other
		/// value selects landscape.
		/// </summary>
		public string landscapeorportraitVar = string.Empty;

		private string _codeVar;
		
		/// <summary>
		/// Chooses the branch in Func_Send and Func_Submit, and the success flag in Func_Exit. The
		/// enum's default is BindingVar, so it starts in the binding branch until another state is
		/// set.
		/// </summary>
		private StateVar _curStateVar;
        #region xLuaCode

        public GABindingNumView(UIAsset asset) : base(asset)
        {
        }

        /// <summary>
        /// Each Find or FindChild path must exist in the view's hierarchy. A missing child leaves a
        /// null Transform, and the following Add or property access then fails.
        /// </summary>
        protected override void Func_InitView()
		{
            base.Func_InitView();
			_panelVar = _view.transform;

			_panelBindingVar = _panelVar.FindChild("Binding");
			panelDictVar.Add("_panelBinding",_panelBindingVar);

			_panelChangeNumVar = _panelVar.FindChild("ChangeNum");
			panelDictVar.Add("_panelChangeNum",_panelChangeNumVar);

			_panelSteps1Var = _panelVar.FindChild("Steps1");
			panelDictVar.Add("_panelSteps1",_panelSteps1Var);

			_panelVerificationCodeVar = _panelVar.FindChild("VerificationCode");
			panelDictVar.Add("_panelVerificationCode",_panelVerificationCodeVar);

			_panelUnbindingVar = _panelVar.FindChild("Unbundling");
			panelDictVar.Add("_panelUnbinding",_panelUnbindingVar);

			_panelInspcectionVar = _panelVar.FindChild("Inspection");
			panelDictVar.Add("_panelInspcection",_panelInspcectionVar);

            _panelUnbundlingHelpVar = _panelVar.FindChild("UnbundlingHelp");
            panelDictVar.Add("_panelUnbundlingHelp", _panelUnbundlingHelpVar);

			//绑定手机
			_panelBindingVar.Find("LabelMsg").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("200029");
            _panelUnbundlingHelpVar.Find("LabelMsg1").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("200048");

			// Every button follows the same pattern: SetTarget, then a tween-finish callback, so
			// each handler runs after the press animation. Close buttons have IsPressTruePlaySound
			// set to false.
			EffectButtonEvent.Get(_panelVar.Find("Binding/ButtonNext").gameObject).SetTarget(_panelVar.Find("Binding/ButtonNext").gameObject,_panelVar.Find("Binding/ButtonNext").gameObject);
			EffectButtonEvent.Get(_panelVar.Find("Binding/ButtonNext").gameObject).SetPlayTweenFinishCallBackWithObj(Func_SendCode);
			EffectButtonEvent.Get(_panelVar.Find("Binding/ButtonClose").gameObject).SetTarget(_panelVar.Find("Binding/ButtonClose").gameObject);			
			EffectButtonEvent.Get(_panelVar.Find("Binding/ButtonClose").gameObject).SetPlayTweenFinishCallBackWithObj(Func_Exit);
			EffectButtonEvent.Get(_panelVar.Find("Binding/ButtonClose").gameObject).IsPressTruePlaySound = false;
            EffectButtonEvent.Get(_panelSteps1Var.Find("ButtonNext").gameObject).SetTarget(_panelSteps1Var.Find("ButtonNext").gameObject, _panelSteps1Var.Find("ButtonNext").gameObject);
            EffectButtonEvent.Get(_panelSteps1Var.Find("ButtonNext").gameObject).SetPlayTweenFinishCallBackWithObj(Func_OpenChangeNum);
            EffectButtonEvent.Get(_panelSteps1Var.Find("ButtonClose").gameObject).SetTarget(_panelSteps1Var.Find("ButtonClose").gameObject);
            EffectButtonEvent.Get(_panelSteps1Var.Find("ButtonClose").gameObject).SetPlayTweenFinishCallBackWithObj(Func_BackBindingPage);
            EffectButtonEvent.Get(_panelSteps1Var.Find("ButtonClose").gameObject).IsPressTruePlaySound = false;

            // Func_Exit is also registered with InputMng for both close buttons, besides the tween
            // callback.
            InputMng.instance.Add(_panelVar.Find("Binding/ButtonClose").gameObject, Func_Exit);

			//发送验证码    
			EffectButtonEvent.Get(_panelVerificationCodeVar.Find("ButtonClose").gameObject).SetTarget(_panelVerificationCodeVar.Find("ButtonClose").gameObject);		
			EffectButtonEvent.Get(_panelVerificationCodeVar.Find("ButtonClose").gameObject).SetPlayTweenFinishCallBackWithObj(Func_Exit);
			EffectButtonEvent.Get(_panelVerificationCodeVar.Find("ButtonClose").gameObject).IsPressTruePlaySound = false;
            Binding_ErrorInputVar = _panelBindingVar.Find("Error");

            InputMng.instance.Add(_panelVerificationCodeVar.Find("ButtonClose").gameObject, Func_Exit);

			EffectButtonEvent.Get(_panelVerificationCodeVar.Find("ButtonNext").gameObject).SetTarget(_panelVerificationCodeVar.Find("ButtonNext").gameObject,_panelVerificationCodeVar.Find("ButtonNext").gameObject);
			EffectButtonEvent.Get(_panelVerificationCodeVar.Find("ButtonNext").gameObject).SetPlayTweenFinishCallBackWithObj(Func_Submit);


            // The phone field is validated when it loses focus, through onSelect with state false
            // in Func_PhoneInput_OnValueChange, and also by CheckNum when Next is pressed.
            _inputPhoneVar = _panelBindingVar.Find("Input").GetComponent<UIInput>();
            UIEventListener.Get(_inputPhoneVar.gameObject).onSelect += Func_PhoneInput_OnValueChange;

            // The T and F send buttons share one slot: Func_RefreshTime and Func_UpdateTime keep
            // exactly one of them active.
            _buttonSendVCodeTVar = _panelVerificationCodeVar.Find("ButtonSendVCodeT");
            _buttonSendVCodeFVar = _panelVerificationCodeVar.Find("ButtonSendVCodeF");
            EffectButtonEvent.Get(_buttonSendVCodeTVar.gameObject).SetTarget(_buttonSendVCodeTVar.gameObject, _buttonSendVCodeTVar.gameObject);
            EffectButtonEvent.Get(_buttonSendVCodeTVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_Send);
            // Func_Send is wired only as the tween-finish callback, so one press raises sendCode
            // or sendUnCode once.
            VerificationCode_ErrorInputVar = _panelVerificationCodeVar.Find("Error");

            _inputCodeVar = _panelVerificationCodeVar.Find("Input").GetComponent<UIInput>();
            UIEventListener.Get(_inputCodeVar.gameObject).onSelect += Func_CodeInput_OnValueChange;

			// Binding_ErrorInputVar and _errorBindingVar both come from "Error" under the Binding
			// panel, so the focus check and CheckNum toggle the same object. The same holds for
			// the two verification-code error fields.
			_errorBindingVar = _panelVar.Find("Binding/Error");
			_errorBindingVar.gameObject.SetActive(false);

			_labelTitleVar = _panelVerificationCodeVar.FindChild("LabelTitle").GetComponent<UILabel>();
			_errorVCodeVar = _panelVerificationCodeVar.FindChild("Error");
			_labelBindingVCodeVar = _panelVerificationCodeVar.FindChild("LabelMsg").GetComponent<UILabel>(); ;

			_panelInspcectionVar.Find("ButtonNext").Find("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("200105");


			EffectButtonEvent.Get(_panelChangeNumVar.Find("ButtonClose").gameObject).SetTarget(_panelChangeNumVar.Find("ButtonClose").gameObject,_panelChangeNumVar.Find("ButtonClose").gameObject);
			EffectButtonEvent.Get(_panelChangeNumVar.Find("ButtonClose").gameObject).SetPlayTweenFinishCallBackWithObj(Func_BackBindingPage);	
			EffectButtonEvent.Get(_panelChangeNumVar.Find("ButtonClose").gameObject).IsPressTruePlaySound = false;
			EffectButtonEvent.Get(_panelChangeNumVar.Find("ButtonNext").gameObject).SetTarget(_panelChangeNumVar.Find("ButtonNext").gameObject,_panelChangeNumVar.Find("ButtonNext").gameObject);
			EffectButtonEvent.Get(_panelChangeNumVar.Find("ButtonNext").gameObject).SetPlayTweenFinishCallBackWithObj(Func_SendSteps1);
			
			EffectButtonEvent.Get(_panelInspcectionVar.Find("ButtonClose").gameObject).SetTarget(_panelInspcectionVar.Find("ButtonClose").gameObject,_panelInspcectionVar.Find("ButtonClose").gameObject);
			EffectButtonEvent.Get(_panelInspcectionVar.Find("ButtonClose").gameObject).SetPlayTweenFinishCallBackWithObj(Func_BackBindingPage);	
			EffectButtonEvent.Get(_panelInspcectionVar.Find("ButtonClose").gameObject).IsPressTruePlaySound = false;
			EffectButtonEvent.Get(_panelInspcectionVar.Find("ButtonNext").gameObject).SetTarget(_panelInspcectionVar.Find("ButtonNext").gameObject,_panelInspcectionVar.Find("ButtonNext").gameObject);
			EffectButtonEvent.Get(_panelInspcectionVar.Find("ButtonNext").gameObject).SetPlayTweenFinishCallBackWithObj(Func_SendSteps2);

            EffectButtonEvent.Get(_panelUnbundlingHelpVar.Find("ButtonNext").gameObject).SetTarget(_panelUnbundlingHelpVar.Find("ButtonNext").gameObject, _panelUnbundlingHelpVar.Find("ButtonNext").gameObject);
            EffectButtonEvent.Get(_panelUnbundlingHelpVar.Find("ButtonNext").gameObject).SetPlayTweenFinishCallBackWithObj(Func_ShowVerificationCode);


			// Uses the same key string that Func_ShowVerificationCode passes to
			// InputMng.instance.Start.
			GAUIMask.InstanceVar.Func_Lock("BindingNumMediator",20);
		}

		/// <summary>
		/// Hides every direct child of the root, including children not registered in panelDictVar.
		/// </summary>
		private void Func_Hide()
		{
			foreach(Transform tran in _panelVar)
			{
				tran.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Activates only the panel whose dictionary key matches and hides the other registered
		/// panels. An unknown name hides all of them, and unregistered children keep their current
		/// state.
		/// </summary>
		public void Func_SetPanelShow(string panelname)
		{           
			foreach(KeyValuePair<string,Transform> kv in panelDictVar)
			{
				if(kv.Key == panelname)
				{
					kv.Value.gameObject.SetActive(true);
				}
				else
				{
					kv.Value.gameObject.SetActive(false);
				}
			}
		}

		private void Func_ShowBinding(GameObject go)
		{
			Func_ShowUI(true);
		}

		private void Func_ShowUnbinding(GameObject go)
		{
			Func_ShowUI(false);
		}

		/// <summary>
		/// Binding mode clears the phone field and its error and sets BindingVar. Unbinding mode
		/// only sets UnbindingVar and leaves panel visibility to later calls.
		/// </summary>
		public void Func_ShowUI(bool binding)
		{	
            base.Func_Show();
            
			// base.Func_Show runs first; if no view exists afterwards, nothing else is touched and
			// the state is unchanged.
			if (_view == null)
				return;
			
			_view.SetActive(true);
			
			if(binding)
			{
				_panelBindingVar.gameObject.SetActive(true);
				_inputPhoneVar.value = string.Empty;
				_errorBindingVar.gameObject.SetActive (false);
				_curStateVar = StateVar.BindingVar;
			}
			else
			{
				_curStateVar = StateVar.UnbindingVar;
			}
			
			Func_DetectionScreen();
		}

		public void Func_SetLandscape()
		{
		}

		public void Func_SetPortrait()
		{
		}
		
		/// <summary>
		/// Shows the verification panel for binding. The masked number is built from
		/// currinputphoneVar, not from str, so currinputphoneVar must already hold the number.
		/// </summary>
		public void Func_ShowBindingVCode(string str)
		{
			Func_Hide();
			_view.SetActive(true);			
			_panelVerificationCodeVar.gameObject.SetActive(true);
			_inputCodeVar.value = string.Empty;
			_errorVCodeVar.gameObject.SetActive (false);
			
			// Keeps the first 3 and the 10th–11th characters, so "12345678901" becomes
			// "123******01". Substring(9,2) needs at least 11 characters, or it throws
			// ArgumentOutOfRangeException.
			string s=GATextManager.Instance.GetByID("200035",currinputphoneVar.Substring(0,3)+"******"+currinputphoneVar.Substring(9,2));
			
			_labelBindingVCodeVar.text=s;
			
			_panelVerificationCodeVar.Find("ButtonNext").Find("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("200040");

			// Resetting to BindingVar makes the panel's send and submit buttons raise sendCode and
			// binding.
			_curStateVar=StateVar.BindingVar;
			
			_labelTitleVar.text = GATextManager.Instance.GetByID("200034");

			Func_DetectionScreen();
        }
		
		/// <summary>
		/// Unbinding counterpart of Func_ShowBindingVCode: it masks str, uses different title and
		/// message texts, and sets UnbindingVar so the buttons raise sendUnCode and unbinding.
		/// </summary>
		public void Func_ShowUnBindingVCode(string str)
		{
			Func_Hide();			
			_panelVerificationCodeVar.gameObject.SetActive(true);
			_inputCodeVar.value = string.Empty;
			_errorVCodeVar.gameObject.SetActive (false);
			
			// Same masking as the binding panel, with the same 11-character minimum on str.
			string s=GATextManager.Instance.GetByID("200051",str.Substring(0,3)+"******"+str.Substring(9,2));
			
			_labelBindingVCodeVar.text=s;

			_panelVerificationCodeVar.Find("ButtonNext").Find("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("200040");

			_curStateVar=StateVar.UnbindingVar;
			
			_labelTitleVar.text = GATextManager.Instance.GetByID("200050");

			Func_DetectionScreen();
        }

		/// <summary>
		/// state is true on focus and false on blur. Focusing always hides the error; on blur any
		/// length other than 11 shows it, so "123" and "123456789012" both show it.
		/// </summary>
		public void Func_PhoneInput_OnValueChange(GameObject go,bool state)
		{
			if(!state)
			{
				var  text = _inputPhoneVar.value;
				if((text.Length!=11)||(text == string.Empty))
				{
                    Binding_ErrorInputVar.gameObject.SetActive(true);
				}
				else
				{
                    Binding_ErrorInputVar.gameObject.SetActive(false);
				}
			}
			else
			{
                Binding_ErrorInputVar.gameObject.SetActive(false);
			}
		}
		
		/// <summary>
		/// Focus hides both error objects; on blur an empty field shows them. The 4-character
		/// length rule is applied only in Func_Submit.
		/// </summary>
		public void Func_CodeInput_OnValueChange(GameObject go,bool state)
		{
			if(state)
			{
                VerificationCode_ErrorInputVar.gameObject.SetActive(false);
				_errorVCodeVar.gameObject.SetActive(false);
            }
			else
			{
				var curstr = _inputCodeVar.value;	
				if(curstr.Length==0)
				{
                    VerificationCode_ErrorInputVar.gameObject.SetActive(true);
					_errorVCodeVar.gameObject.SetActive(true);
				}
				else
				{
                    VerificationCode_ErrorInputVar.gameObject.SetActive(false);
					_errorVCodeVar.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Returns to the Binding panel and clears the number, so the user must type it again.
		/// </summary>
		public void Func_BackBindingPage(GameObject go)
		{
			Func_SetPanelShow("_panelBinding");
			_inputPhoneVar.value = string.Empty;
		}

		public void Func_BackChangeNumPage(GameObject go)
		{
			Func_SetPanelShow("_panelChangeNum");
		}
		
        /// <summary>
        /// Fetches the player's stored phone from PlayerProxy and opens the unbinding verification
        /// panel with it. The value must have at least 11 characters for the masking step.
        /// </summary>
        public void Func_ShowVerificationCode(GameObject go)
		{
			InputMng.instance.Start("BindingNumMediator");			
			var playerproxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
			currinputphoneVar = playerproxy.MyInfo.PhoneVar;
			Func_ShowUnBindingVCode(playerproxy.MyInfo.PhoneVar);
		}

		public void Func_ShowInspcetion(string str)
		{
			Func_SetPanelShow("_panelInspcection");
            _panelInspcectionVar.Find("LabelMsg1").GetComponent<UILabel>().text = str;
		}

		/// <summary>
		/// Registers the Steps1 close button with InputMng each time this is called, then shows the
		/// panel with str as its message.
		/// </summary>
		public void Func_ShowSteps1(string str)
		{
			InputMng.instance.Add(_panelSteps1Var.Find("ButtonClose").gameObject, Func_BackBindingPage);
			Func_SetPanelShow("_panelSteps1");
			_panelSteps1Var.Find("LabelMsg1").GetComponent<UILabel>().text = str;
        }

		/// <summary>
		/// Only the exact strings "Binding" and "Unbinding" change the state. Any other message
		/// leaves _curStateVar as it was.
		/// </summary>
		public void Func_ShowResult(string msg)
		{
			if(msg.Equals("Binding"))
			{
				_curStateVar = StateVar.BindingSuccessVar;
			}
			else if(msg.Equals("Unbinding"))
			{
                _curStateVar = StateVar.UnBindingSuccessVar;
            }
			
			Func_DetectionScreen();
		}
		
		private void Func_DetectionScreen()
		{
			if(landscapeorportraitVar == "P")
			{
				Func_SetPortrait();
			}
			else
			{
				Func_SetLandscape();
			}
		}
		
		/// <summary>
		/// Sends step "0" only when CheckNum reports the number as valid. Note that CheckNum
		/// returns true for an invalid number.
		/// </summary>
		private void Func_SendCode(GameObject go)
		{
			if (!CheckNum())
			{
				// go is Binding/ButtonNext, so its parent is the Binding panel and "Input" is the
				// same field CheckNum just read.
				currinputphoneVar = go.transform.parent.Find("Input").GetComponent<UIInput>().value;               
                SetMobile("0", currinputphoneVar, String.Empty);
				
			}			
		}

		/// <summary>
		/// Uses the number saved by the earlier Func_SendCode, since the ChangeNum panel has no
		/// input of its own.
		/// </summary>
		private void Func_SendSteps1(GameObject go)
		{
            SetMobile("1", currinputphoneVar, String.Empty);
            InputMng.instance.Start();
        }

		private void Func_SendSteps2(GameObject go)
		{
            SetMobile("2", currinputphoneVar, String.Empty);
        }

		/// <summary>
		/// Reached from the Steps1 Next button. It stops InputMng before switching to ChangeNum,
		/// and Func_SendSteps1 starts it again.
		/// </summary>
		private void Func_OpenChangeNum(GameObject go)
		{
             InputMng.instance.Stop();
			Func_SetPanelShow("_panelChangeNum");  
		}

		private void Func_SendUnCode(GameObject go)
		{
            if (sendUnCode != null)
            {
                sendUnCode();
            }
		}

		/// <summary>
		/// In binding state, sendCode is skipped while currinputphoneVar is null. In either success
		/// state, pressing the button does nothing.
		/// </summary>
		private void Func_Send(GameObject go)
		{
			if(_curStateVar==StateVar.BindingVar)
			{
				if (sendCode != null && currinputphoneVar != null)
				{
					sendCode(currinputphoneVar);
				}
			}
			else if(_curStateVar==StateVar.UnbindingVar)
			{
                if (sendUnCode != null)
                {
                    sendUnCode();
                }
            }
		}

		/// <summary>
		/// A code of exactly 4 characters goes on to binding or unbinding with the current number.
		/// Any other length shows an error and returns without raising an event.
		/// </summary>
		private void Func_Submit(GameObject go)
		{
			_codeVar = _inputCodeVar.value;			
			// Example: "" or "  " trims to empty and gets the first message; "12" or "12345" gets
			// the second.
			if (_codeVar.Length != 4)
			{
				if(_codeVar.Trim().Length == 0)
				{
                    _errorVCodeVar.gameObject.SetActive(true);
					_errorVCodeVar.FindChild("LabelError").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("200036");                   
				}
				else
				{
                    _errorVCodeVar.gameObject.SetActive(true);
					_errorVCodeVar.FindChild("LabelError").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("200099");                   
				}
				return;
			}			
			
			// In either success state no event is raised, even with a valid code.
			if(_curStateVar==StateVar.BindingVar)
			{
				if (binding != null)
				{
                    binding(currinputphoneVar, _codeVar);
				}
			}
			else if(_curStateVar==StateVar.UnbindingVar)
			{
				if (unbinding != null)
				{
                    unbinding(currinputphoneVar, _codeVar);
				}
			}
		}

		/// <summary>
		/// A countdown value of 0 shows the active send button with its fixed label. Any other
		/// value shows the other button with the remaining count, for example 30 gives the label
		/// built from "30".
		/// </summary>
		public void Func_RefreshTime(uint rTime)
		{
			if(rTime == 0)
			{
                _buttonSendVCodeTVar.transform.gameObject.SetActive(true);
                _buttonSendVCodeTVar.transform.FindChild("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("200037");
                _buttonSendVCodeFVar.transform.gameObject.SetActive(false);
			}
			else
			{
                _buttonSendVCodeFVar.transform.gameObject.SetActive(true);
                _buttonSendVCodeFVar.transform.FindChild("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("200038", rTime.ToString());
                _buttonSendVCodeTVar.transform.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Hides all root children, then shows ChangeNum with msg as its content label.
		/// </summary>
		public void Func_ChangeNum(string msg)
		{
			Func_Hide();			
			_panelChangeNumVar.gameObject.SetActive(true);
			_panelChangeNumVar.FindChild("LabelContent").GetComponent<UILabel>().text = msg;
			Func_DetectionScreen();
		}

		/// <summary>
		/// With no subscriber nothing happens. Otherwise the flag is true only after
		/// Func_ShowResult set a success state.
		/// </summary>
		private void Func_Exit(GameObject go)
		{
			if (exit != null)
			{
				if(_curStateVar >= StateVar.BindingSuccessVar)
				{
					exit(true);
				}
				else
				{
					exit(false);
				}
			}
		}

		/// <summary>
		/// On blur, re-runs CheckNum only for its error display and ignores the returned flag.
		/// </summary>
		private void SelectInput(GameObject go, bool state)
		{
			if(!state)
			{
				CheckNum();
			}
		}

		/// <summary>
		/// Returns true when the number is invalid. Only empty and shorter than 11 characters are
		/// rejected, each with its own message. The error object is never hidden here, and the
		/// field value is copied into currinputphoneVar before the check.
		/// </summary>
		private bool CheckNum()
		{
			bool isIllegalvar = false;
			currinputphoneVar = _inputPhoneVar.value;
			if(currinputphoneVar.Equals(string.Empty))
			{
				_errorBindingVar.gameObject.SetActive(true);
                _errorBindingVar.FindChild("LabelError").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("200032");
                isIllegalvar = true;
			}
			else if(currinputphoneVar.Length < 11)
			{
				_errorBindingVar.gameObject.SetActive(true);
                _errorBindingVar.FindChild("LabelError").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("200033");
                isIllegalvar = true;
			}
			
			Func_DetectionScreen();
			return isIllegalvar;
		}

		/// <summary>
		/// Same button swap as Func_RefreshTime for a signed value, and it also re-applies the
		/// screen orientation. A negative time counts as non-zero and shows the countdown button.
		/// </summary>
		public void Func_UpdateTime(int time)
		{
			if (time == 0)
			{
				_buttonSendVCodeTVar.transform.gameObject.SetActive(true);
				_buttonSendVCodeFVar.transform.gameObject.SetActive(false);
				_buttonSendVCodeTVar.transform.FindChild("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("200037");
			}
			else
			{
				_buttonSendVCodeFVar.transform.gameObject.SetActive(true);
				_buttonSendVCodeTVar.transform.gameObject.SetActive(false);
				_buttonSendVCodeFVar.transform.FindChild("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("200038", time.ToString());
			}
			Func_DetectionScreen();
		}

        #endregion
    }
}
