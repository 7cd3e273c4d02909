/*
 * Builds and fills a wheel-match sign-up panel from a loaded UI asset. Func_InitView finds the
 * close and sign buttons and wires their tween-finish callbacks. The title, prize-pool digits,
 * entry options and the sign button's child labels are filled from the static
 * GAWheelToSignUpProxy.whelldata. Button presses surface as the enterroom and closeevent events. A
 * ShowUI call that arrives before the asset is loaded is remembered in _isShowVar and carried out
 * at the end of Func_InitView.
 */
namespace PelleVex
{
	using UnityEngine;
	using System.Collections.Generic;
	using RenvoVio.BaseCom;

	public class GAWheelToSignUpView:GAViewBase
	{
		public delegate void EnterRoomEvent(string roomid,string gameid,string match_signup,string code = "");
		public delegate void CloseEvent();

		public event EnterRoomEvent enterroom;
		public event CloseEvent closeevent;

		/// <summary>
		/// Set by ShowUI while _view is still null, so the panel is shown once Func_InitView runs.
		/// </summary>
		bool _isShowVar = false;

		private Transform Wheel_bk2Var;
		private Transform WheelToSignUpPanelVar;
		private Transform RegistrationCloseVar;
		private Transform SignBtnVar;

		public GAWheelToSignUpView(UIAsset asset):base(asset)
		{
		}
		protected override void Func_InitView()
		{
			base.Func_InitView();

			WheelToSignUpPanelVar = _view.transform;
			Wheel_bk2Var = WheelToSignUpPanelVar.Find ("WheelToSignUpPanel/bk/bk2");

			RegistrationCloseVar = WheelToSignUpPanelVar.Find ("WheelToSignUpPanel/CloseBtn");
			EffectButtonEvent.Get (RegistrationCloseVar.gameObject).SetTarget (RegistrationCloseVar.gameObject);
			// The close button fires Func_CloseWheelToSignUpPanel after its press tween ends, and
			// Func_ShowRegistrationPanel also registers the same handler with InputMng.
			EffectButtonEvent.Get (RegistrationCloseVar.gameObject).SetPlayTweenFinishCallBackWithObj (Func_CloseWheelToSignUpPanel);

			SignBtnVar = WheelToSignUpPanelVar.Find ("WheelToSignUpPanel/SignBtn");
			EffectButtonEvent.Get (SignBtnVar.gameObject).SetTarget (SignBtnVar.gameObject, SignBtnVar.gameObject);

			// Func_InitRegistrationUI writes gameid, roomid and tickets labels under this button,
			// and Func_EnterRoomBtnEvent reads the same child names from the object passed to it.
			EffectButtonEvent.Get (SignBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj (Func_EnterRoomBtnEvent);

			if (_isShowVar) {
				_view.SetActive (true);
				Func_ShowRegistrationPanel ();
			}
		}

		public void ShowUI()
		{
			if (_view == null) {
				_isShowVar = true;
				return;
			}
			_view.SetActive (true);
			Func_ShowRegistrationPanel ();
		}

		public void Func_SetRenderQueue()
		{
			UIPanel _uip = WheelToSignUpPanelVar.Find ("WheelToSignUpPanel").GetComponent<UIPanel> ();
			_uip.renderQueue = UIPanel.RenderQueue.StartAt;
			// Switches the panel to an explicit starting render queue of 2990 instead of its
			// automatic ordering.
			_uip.startingRenderQueue = 2990;
		}

		void Func_ShowRegistrationPanel()
		{
			InputMng.instance.Add (RegistrationCloseVar.gameObject, Func_CloseWheelToSignUpPanel);
			Func_InitRegistrationUI ();
		}

		void Func_EnterRoomBtnEvent(GameObject go)
		{
			if (enterroom != null) {
				string roomid = go.transform.Find ("roomid").GetComponent<UILabel> ().text;
				string gameid = go.transform.Find ("gameid").GetComponent<UILabel> ().text;
				string tickets;
				// A missing tickets child is tolerated and sent as an empty string.
				if (go.transform.Find ("tickets"))
					tickets = go.transform.Find ("tickets").GetComponent<UILabel> ().text;
				else
					tickets = string.Empty;
				// The tickets text is passed in the match_signup slot, and the optional code keeps
				// its default.
				enterroom (roomid, gameid, tickets);
			}
		}

		void Func_CloseWheelToSignUpPanel(GameObject go)
		{
			if (closeevent != null)
				closeevent ();
		}

		/// <summary>
		/// Draws the prize-pool text right-aligned into five slots: the first 5 minus length slots
		/// show a dice sprite, and the rest show one character each. For "3.5万" (length 4), slot 1
		/// shows a dice and slots 2 to 5 show 3, ., 5 and 万. Child 6 then shows the award icon, a
		/// sprite for types "0" and "2" and a texture for type "1".
		/// </summary>
		void Func_WheelJackpotConversion(string str,string awardType)//用骰子转换文字
		{
			int len = str.Length;

			Transform _t = WheelToSignUpPanelVar.Find ("WheelToSignUpPanel/icon/reward_icon");

			int j = 5 - len;
			int k = 0;
			for (int i = 0; i < 5; i++) {
				GameObject _go = WheelToSignUpPanelVar.Find ("WheelToSignUpPanel/icon/reward_icon/"+(i+1)).gameObject;
				if (i < j) {
					_go.GetComponent<UISprite> ().enabled = true;
					_go.GetComponent<UISprite> ().spriteName = "骰子";
					_go.transform.Find ("text").GetComponent<UILabel> ().enabled = false;
				} else {
					_go.GetComponent<UISprite> ().enabled = false;
					_go.transform.Find ("text").GetComponent<UILabel> ().enabled = true;
					_go.transform.Find ("text").GetComponent<UILabel> ().text = str.Substring(k,1);
					k++;
				}
			}

			UITexture iconmacro = _t.FindChild ("6").GetComponent<UITexture>();
			UISprite icon = _t.FindChild ("6").GetComponent<UISprite>();
			switch(awardType)
			{
			case "0":
				if (iconmacro != null)
					iconmacro.enabled = false;
				icon.enabled = true;
				icon.spriteName = "奖励_快乐豆";
				break;
			case "1":
				// If child 6 has no UITexture yet, one is added, so later calls find and reuse it.
				if (iconmacro != null)
					iconmacro.enabled = true;
				else
					iconmacro = _t.FindChild ("6").gameObject.AddComponent<UITexture> ();
				iconmacro.enabled = true;
				iconmacro.depth = 6;
				iconmacro.mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName ("common_09");
				iconmacro.MakePixelPerfect ();
				icon.enabled = false;
				break;
			case "2":
				if (iconmacro != null)
					iconmacro.enabled = false;
				icon.enabled = true;
				icon.spriteName = "奖励_钻石";
				break;
			}
		}

		void Func_InitRegistrationUI()
		{
			// awardType comes from the proxy's shared data; an unmatched value leaves _at empty,
			// and the title then has no prefix.
			string _aw = GAWheelToSignUpProxy.whelldata.awardType;
			string _at = string.Empty;
			switch (_aw) {
			case "0":
				_at = "快乐豆";
				break;
			case "1":
				_at = "螃蟹";
				break;
			case "2":
				_at = "钻石";
				break;
			}

			///标题
			WheelToSignUpPanelVar.Find ("WheelToSignUpPanel/titel").GetComponent<UILabel> ().text = _at + "转轮赛【" + GAWheelToSignUpProxy.whelldata.titel + "场】";
			///奖池
			Func_WheelJackpotConversion (Func_TransformTextUnit (double.Parse(GAWheelToSignUpProxy.whelldata.score)), _aw);
			///门票与报名条件
			string money = GAWheelToSignUpProxy.whelldata.titel;
			// The ticket count is looked up on every draw and written back into the shared data
			// before it is read.
			GAWheelToSignUpProxy.whelldata.tickets = MyTableInfo.GetMatchTicket(GAWheelToSignUpProxy.whelldata.gameid,int.Parse(GAWheelToSignUpProxy.whelldata.roomid)).ToString();
			string tickets = GAWheelToSignUpProxy.whelldata.tickets;
			if(tickets != string.Empty)
			{
				
				// A positive ticket count greys out the money option and selects the ticket
				// option, and zero or less does the reverse.
				if (int.Parse (tickets) > 0) {
					WheelToSignUpPanelVar.Find ("WheelToSignUpPanel/Tooltip/money").GetComponent<UISprite> ().spriteName = "灰";
					// Remove drops the last character of titel, the suffix InitWheelToSignUpData
					// appended, before the other wording is added.
					WheelToSignUpPanelVar.Find ("WheelToSignUpPanel/Tooltip/money/text").GetComponent<UILabel> ().text = money.Remove (money.Length - 1, 1) + "快乐豆";
					WheelToSignUpPanelVar.Find ("WheelToSignUpPanel/Tooltip/money/text").GetComponent<UILabel> ().color = new Color (0.5f, 0.5f, 0.5f, 1);					
					WheelToSignUpPanelVar.Find ("WheelToSignUpPanel/Tooltip/money/select").gameObject.SetActive (false);
					WheelToSignUpPanelVar.Find ("WheelToSignUpPanel/Tooltip/tickets").GetComponent<UISprite> ().spriteName = "红";
					WheelToSignUpPanelVar.Find ("WheelToSignUpPanel/Tooltip/tickets/text").GetComponent<UILabel> ().text = "转轮赛门票1张";
					WheelToSignUpPanelVar.Find ("WheelToSignUpPanel/Tooltip/tickets/text").GetComponent<UILabel> ().color = Color.white;
					WheelToSignUpPanelVar.Find ("WheelToSignUpPanel/Tooltip/tickets/select").gameObject.SetActive (true);
				} 
				else {
					WheelToSignUpPanelVar.Find ("WheelToSignUpPanel/Tooltip/money").GetComponent<UISprite> ().spriteName = "红";
					WheelToSignUpPanelVar.Find ("WheelToSignUpPanel/Tooltip/money/text").GetComponent<UILabel> ().text = money.Remove (money.Length - 1, 1) + "快乐豆";
					WheelToSignUpPanelVar.Find ("WheelToSignUpPanel/Tooltip/money/text").GetComponent<UILabel> ().color = Color.white;					
					WheelToSignUpPanelVar.Find ("WheelToSignUpPanel/Tooltip/money/select").gameObject.SetActive (true);
					WheelToSignUpPanelVar.Find ("WheelToSignUpPanel/Tooltip/tickets").GetComponent<UISprite> ().spriteName = "灰";
					WheelToSignUpPanelVar.Find ("WheelToSignUpPanel/Tooltip/tickets/text").GetComponent<UILabel> ().text = "转轮赛门票1张";
					WheelToSignUpPanelVar.Find ("WheelToSignUpPanel/Tooltip/tickets/text").GetComponent<UILabel> ().color = new Color (0.5f, 0.5f, 0.5f, 1);
					WheelToSignUpPanelVar.Find ("WheelToSignUpPanel/Tooltip/tickets/select").gameObject.SetActive (false);
				}
				// These labels carry the data that the sign button's click handler sends on.
				WheelToSignUpPanelVar.Find ("WheelToSignUpPanel/SignBtn/gameid").GetComponent<UILabel> ().text = GAWheelToSignUpProxy.whelldata.gameid;
				WheelToSignUpPanelVar.Find ("WheelToSignUpPanel/SignBtn/roomid").GetComponent<UILabel> ().text = GAWheelToSignUpProxy.whelldata.roomid;
				WheelToSignUpPanelVar.Find ("WheelToSignUpPanel/SignBtn/tickets").GetComponent<UILabel> ().text = GAWheelToSignUpProxy.whelldata.tickets;
			}
		}

		private string Func_TransformTextUnit(double var)
		{
			// Same unit rule as the proxy's TransformTextUnit, based on string length: 12345 gives
			// 1.2345 with the 万 suffix.
			int unitInfoLen = var.ToString().Length;

			if(unitInfoLen < 5)
			{
				return var.ToString();
			}
			else if(unitInfoLen >= 5 && unitInfoLen < 9)
			{
				double v = (var / 10000.0);
				return v.ToString() + "万";
			}
			else
			{
				double v = (var / 100000000.0);
				return v.ToString() + "亿";
			}
		}

		public bool Func_GetMatchSignUpActive()
		{
			// Reports whether the panel root is active once its parents are counted, not just its
			// own flag.
			return WheelToSignUpPanelVar.gameObject.activeInHierarchy;
		}
	}
}
