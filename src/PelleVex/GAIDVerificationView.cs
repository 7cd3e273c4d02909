/*
 * Builds and validates the identity form. On init it finds the exit and finish buttons, two inputs
 * and a title under the panel, clears the inputs, hides their error markers and locks the UI mask.
 * The ID field is filtered as it changes, each field is checked when it loses focus, and the
 * finish button raises finish only when both checks pass. Failed checks put a GATextManager text
 * on the field's "error" child, and Func_CheckCardStr applies the full length, region, date and
 * checksum test.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System;
using System.Collections.Generic;
using System.Text;

namespace PelleVex 
{
	public class GAIDVerificationView : GAViewBase 
	{
		Transform _panelVar;
		UIInput _inputNameVar;
		UIInput _IDVar;
		UILabel _titleVar;
		public event Action<bool> exit;
		public event Action<string,string> finish;
		public event Action<GameObject> exitBox;
		public GAIDVerificationView(UIAsset asset) : base(asset)
		{
		}
		protected override void Func_InitView ()
		{
			base.Func_InitView ();
			_panelVar = _view.transform;
			// The panel sits at depth 15, one above the layer 14 used for the mask lock below.
			_panelVar.GetComponent<UIPanel> ().depth=15;

			EffectButtonEvent.Get(_panelVar.Find("btn_exit").gameObject).SetTarget(_panelVar.Find("btn_exit").gameObject);
			EffectButtonEvent.Get(_panelVar.Find("btn_exit").gameObject).SetPlayTweenFinishCallBackWithObj(Func_ExitVew);
			EffectButtonEvent.Get(_panelVar.Find("btn_exit").gameObject).IsPressTruePlaySound=false;
			InputMng.instance.Add(_panelVar.Find("btn_exit").gameObject,exitBox);

			EffectButtonEvent.Get(_panelVar.Find("btn_finish").gameObject).SetTarget(_panelVar.Find("btn_finish").gameObject);
			EffectButtonEvent.Get(_panelVar.Find("btn_finish").gameObject).SetPlayTweenFinishCallBackWithObj(Func_OKClick);

			_inputNameVar = _panelVar.Find ("input_name").GetComponent<UIInput> ();
			_IDVar = _panelVar.Find ("input_id").GetComponent<UIInput>();
			_titleVar = _panelVar.Find ("title").GetComponent<UILabel> ();
			_titleVar.text=GATextManager.Instance.GetByID("200067");
			EventDelegate.Add (_IDVar.onChange ,Func_OnValueChangeId);

			UIEventListener.Get (_inputNameVar.gameObject).onSelect += Func_SelectName;
			UIEventListener.Get (_IDVar.gameObject).onSelect += Func_SelectID;
			_inputNameVar.value = string.Empty;
			_inputNameVar.transform.Find ("error").gameObject.SetActive (false);
			_IDVar.value = string.Empty;
			_IDVar.transform.Find ("error").gameObject.SetActive (false);

			// This key equals the mediator's NAME, so its unlock calls release this lock.
			GAUIMask.InstanceVar.Func_Lock("IDVersificationMediator", 14);

		}

		void Func_OnValueChangeName()
		{
			string cn=_inputNameVar.value;
			string valueStr = string.Empty;
			cn = _inputNameVar.value;
			string  str = string.Empty;
			str = Regex.Replace (cn, "[^-x00-xff ~!@#$%&*()_+|\\={};:'\"/?.,<>]", "aa");
			string temp = string.Empty;
			Debug.Log(valueStr.Length);
			if (str.Length > 14 && cn.Length < 7) {
				int num = 0;
				// Counts one unit for a character that is one byte in UTF-8 and two otherwise,
				// then cuts the value just before the character that pushes the count past 14.
				for (int i = 0; i < cn.Length; i++) {
					byte[] dd = Encoding.UTF8.GetBytes (cn.Substring (i, 1));
					if (dd.Length == 1) {
						num++;
					} else {
						num += 2;
					}
					if (num > 14) {
						_inputNameVar.value=cn.Substring (0, i);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Runs on every ID change. Under 17 characters it keeps only the leading digits, so "12a4"
		/// becomes "12"; a value of exactly 17 characters passes unchanged.
		/// </summary>
		void Func_OnValueChangeId()
		{
			string value = _IDVar.value;
			if(value.Length<17)
			{
				for(int i=0;i<value.Length;i++)
				{
					char temp  =value[i];
					if (temp >= 48 && temp <= 57) {
						continue;
					} 
					else {
						_IDVar.value=value.Substring (0, i);
						return;
					}
				}
			}
			else if(value.Length ==18)
			{
				for(int i=0;i<value.Length;i++)
				{
					char temp  =value[i];
					if (i==value.Length - 1) {
						if((temp >= 48 && temp <= 57)||(temp >= 97 && temp <= 122)||(temp >= 65 && temp <= 90))
						{
							_IDVar.value=value;
							continue;
						} 
						else {
							_IDVar.value=value.Substring (0, i);
						}
					} 
				}
			}
			// Longer values are cut back to 18 characters.
			if (value.Length>18) {
				_IDVar.value=value.Substring(0,18);
				return;
			}
		}

		/// <summary>
		/// Resets both fields and their error markers before showing, so a reopened panel starts
		/// empty.
		/// </summary>
		public void ShowUI()
		{
			_inputNameVar.value = string.Empty;
			_inputNameVar.transform.Find ("error").gameObject.SetActive (false);
			_IDVar.value = string.Empty;
			_IDVar.transform.Find ("error").gameObject.SetActive (false);
			_view.SetActive (true);
		}

		void Func_Exit(GameObject go,bool ispress)
		{
			if (exit!=null&&ispress)
			{
				exit(true);
			}
		}
		void Func_ExitVew(GameObject go)
		{
			 
			if (exit!=null)
			{		
				exit(true);
			}
		}


		/// <summary>
		/// Validates only on deselect, when state is false.
		/// </summary>
		void Func_SelectName(GameObject go,bool state)
		{
			if (!state)
			{
				Func_CheckName();
			}
		}

		void Func_SelectID(GameObject go,bool state)
		{	
			if (!state)
			{
				Func_CheckID();
			}
		
		}

		bool Func_CheckName()
		{
			bool isTrue=true;
			Transform tr=_inputNameVar.transform.Find("error");
			UILabel errorLab=tr.Find("Label").GetComponent<UILabel>();
			// A name must have at least 2 characters. The marker is only switched on here; ShowUI
			// and init hide it.
			if (string.IsNullOrEmpty(_inputNameVar.value)||_inputNameVar.value.Length<2){
			
				tr.gameObject.SetActive(true);
				errorLab.text=GATextManager.Instance.GetByID("200074");
				isTrue=false;
			}
			return isTrue;
		}

		bool Func_CheckID()
		{
			bool isTrue=true;
			Transform tr=_IDVar.transform.Find("error");
			UILabel errorLab=tr.Find("Label").GetComponent<UILabel>();
			// An empty ID and a malformed ID get different error texts.
			if(string.IsNullOrEmpty(_IDVar.value))
			{
				tr.gameObject.SetActive(true);
				errorLab.text=GATextManager.Instance.GetByID("200076");
				isTrue=false;
			}else if(!Func_CheckCardStr(_IDVar.value))
			{
				tr.gameObject.SetActive(true);
				errorLab.text=GATextManager.Instance.GetByID("200075");
				isTrue=false;
			}
			return isTrue;
		}

		bool Func_CheckCardStr(string cardid)
		{
			//判断证件是不是18位
			if (cardid.Length!=18)
			{
				return false;
			}
			long n = 0;
			//数字验证
			if (!long.TryParse(cardid.Remove(17), out n) || n < Math.Pow(10, 16) || !long.TryParse(cardid.Replace('x', '0').Replace('X', '0'), out n)) 
			{
				return false;
			}

			//省市范围验证
			string address = "11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91";
			// The first two characters must appear in the x-separated list of two-digit codes.
			if (address.IndexOf(cardid.Remove(2)) == -1) 
			{
				return false;
			}

			//出生日期验证
			string  birthday = cardid.Substring(6, 8).Insert(6, "-").Insert(4, "-");
			DateTime time = new DateTime();
			if (!DateTime.TryParse(birthday, out time)) 
			{
				return false;
			}

			//18位校验规则
			string[] ValidateCards ="1,0,x,9,8,7,6,5,4,3,2".Split(new char[]{','});
			string[] Wi = "7,9,10,5,8,4,2,1,6,3,7,9,10,5,8,4,2".Split(new char[]{','});
			char[] Ai = cardid.Remove(17).ToCharArray();

			int sum = 0;
			// Each of the first 17 digits is multiplied by the matching weight in Wi and the
			// products are summed.
			for (int i = 0; i < 17; i++)
			{
				sum += int.Parse(Wi[i]) * int.Parse(Ai[i].ToString());
			}
			int y = -1;
			// The remainder of the sum divided by 11 indexes ValidateCards. A remainder of 2
			// requires "x", and lowercasing the last character lets "X" match as well.
			Math.DivRem(sum, 11, out y);
			if (ValidateCards[y] != cardid.Substring(17, 1).ToLower()) 
			{
				return false;
			}
			return true;
		}

		void Func_OKClick(GameObject go)
		{
			// Short-circuit evaluation means the ID error is not shown while the name check fails,
			// and no check runs when finish has no subscriber.
			if (finish!=null&&Func_CheckName()&&Func_CheckID())
			{
				finish(_inputNameVar.value,_IDVar.value);
			}
		}
	}
}
