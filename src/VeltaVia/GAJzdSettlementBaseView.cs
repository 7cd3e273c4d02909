/*
 * Runs the settlement overlay for a three-seat table. Func_InitView hides every seat-count layout,
 * then Func_InitUI binds the three-seat layout's nodes to fields and hides the overlays.
 * Func_ShowSettleMent takes a score array: its first three entries are seat scores and index 3 is
 * a result type. A type of "0" goes to a draw display; any other type goes to Func_ShowScore,
 * which turns each score into a success or fail panel through Func_SucessEffect and
 * Func_FailEffect. Those two methods and the pochan arrays share one seat-index-to-anchor mapping
 * built in Func_InitUI.
 */
using UnityEngine;
using PelleVex;
using System;
using RenvoVio.BaseCom;
using XLua;

namespace VeltaVia {
	/// <summary>
	/// Marked for XLua hotfixing. Each static DelegateBridge field below pairs with one member, and
	/// when that bridge is non-null the method hands the whole call to it instead of running its
	/// own body.
	/// </summary>
	[Hotfix]
	public class GAJzdSettlementBaseView : GAViewLocalBase {
		/// <summary>
		/// 设置用上锚点参数
		/// </summary>
		public Transform _anchorltVar;
		/// <summary>
		/// Anchor transforms under the "settlement" node. Func_InitUI fills lt, rt, center and btm,
		/// and the seat arrays use btm, rt and lt as indices 0, 1 and 2.
		/// </summary>
		public Transform _anchorrtVar;
		public Transform _anchorcenterVar;
		public Transform _anchorrbVar;
		public Transform _anchorlbVar;
		public Transform _anchorbtmVar;
		/// <summary>
		/// 失败分数看片
		/// </summary>
		protected GameObject[] _failInfoVar = new GameObject[3];
		/// <summary>
		/// 胜利图片
		/// </summary>
		protected GameObject[] _sucessInfoVar = new GameObject[3];
		/// <summary>
		/// 春天的动画
		/// </summary>
		public GameObject _chuntianAnmitionVar;
		/// <summary>
		/// Children "chuantian" and "fanchuntian" of _chuntianAnmitionVar, looked up by name in
		/// Func_InitUI.
		/// </summary>
		public GameObject _chuntianVar;
		public GameObject _fanchuntianVar;
		/// <summary>
		/// 背景
		/// </summary>
		public GameObject _bgVar;
		/// <summary>
		/// 平局 后 背景
		/// </summary>
		public GameObject   _pingjuBgVar;
		/// <summary>
		/// 平局
		/// </summary>
		public GameObject pingjuParVar;
		/// <summary>
		/// 小结算
		/// </summary>
		public GameObject _settlementVar;
		/// <summary>
		/// 桌布父类
		/// </summary>
		public GameObject _deskBgsVar;
		/// <summary>
		/// 桌布 集合
		/// </summary>
		protected GameObject[] _deskBgVar = new GameObject[6];
		/// <summary>
		/// 胜利动画
		/// </summary>
		public GameObject _youWinanmitionVar;
		/// <summary>
		/// 胜利
		/// </summary>
		public GameObject _youwinParVar;
		/// <summary>
		/// 平局动画
		/// </summary>
		public GameObject _pingjuAnmitationVar;
		/// <summary>
		/// Receives the GameObject name of a clicked desk background. Func_InitUI subscribes all
		/// six backgrounds to Func_OnClick, which forwards here.
		/// </summary>
		public Action<string> functionVar;
		/// <summary>
		/// The "fTablebuttons" group of the three-seat layout, holding btnCancerRoom and
		/// btnContinue. It is hidden at init, and Func_SetFTableButtonsActive toggles it afterward.
		/// </summary>
		public Transform settlementBtnsVar;
		public Transform btnCancerRoomVar;
		public Transform btnContinueVar;
		public Action<string> onPressfTableSettleMentButtonsVar;
		public GameObject settlementParentVar;
		public GameObject  settlementfTableVar;
		/// <summary>
		/// 显示 房间号
		/// </summary>
		public GameObject roomidVar;
		/// <summary>
		/// Layout roots found by name under the view in Func_InitView, where all four are hidden.
		/// Func_InitUI makes the three-seat root the base parent and re-shows it at its end.
		/// </summary>
		public Transform threePeopleVar;
		public Transform fivePeopleVar;
		public Transform fourPeopleVar;
		public Transform fourPeople_WSVar;
		public Transform baseParentVar;
		public Transform commonVar;
		public GameObject settlmentEffectVar;
		/// <summary>
		/// Index i matches seat i of _failInfoVar and _sucessInfoVar: each entry is the "pochan"
		/// child of that seat's fail or success panel. Func_InitUI hides all six.
		/// </summary>
		public GameObject[] _pochanlogo1Var = new GameObject[3];
		public GameObject[] _pochanlogo2Var = new GameObject[3];
		#region vars
		/// <summary>
		/// Desk proxy fetched in the constructor. Func_ShowScore looks the same proxy up again by
		/// name into a local rather than reading this field.
		/// </summary>
		public GAJzdDeskProxy   jProxyVar;
		#endregion

		/// <summary>
		/// The base constructor runs first. The proxy lookup comes before the constructor bridge,
		/// so a hotfix replacement already sees jProxyVar set.
		/// </summary>
		public GAJzdSettlementBaseView(UIAsset asset) : base(asset)
		{
			this.jProxyVar = (PelleVex.GameFacade.Instance.RetrieveProxy("JzdDeskProxy") as GAJzdDeskProxy);
			DelegateBridge hotfix = _c__Hotfix0_ctor;
			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp17(this, asset);
			}
		}

		private static DelegateBridge _c__Hotfix0_ctor;

		private static DelegateBridge __Hotfix0_Func_InitView;

		/// <summary>
		/// The Find calls read base._view, so they must follow base.Func_InitView. The layouts are
		/// hidden before Func_InitUI, which re-shows only the one it binds.
		/// </summary>
		protected override void Func_InitView()
		{
			DelegateBridge hotfix = __Hotfix0_Func_InitView;
			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp6(this);
			}
			else
			{
				base.Func_InitView();
				// Transform.Find returns null for a missing child, so each of these names must
				// exist under the view or the SetActive calls below throw.
				this.threePeopleVar = base._view.transform.Find("ThreePeople");
				this.fivePeopleVar = base._view.transform.Find("FivePeople");
				this.fourPeopleVar = base._view.transform.Find("FourPeople");
				this.fourPeople_WSVar = base._view.transform.Find("FourPeople_WS");
				this.commonVar = base._view.transform.Find("common");
				this.threePeopleVar.gameObject.SetActive(false);
				this.fivePeopleVar.gameObject.SetActive(false);
				this.fourPeopleVar.gameObject.SetActive(false);
				this.fourPeople_WSVar.gameObject.SetActive(false);
				this.Func_InitUI();
			}
		}

		private static DelegateBridge __Hotfix0_Func_InitUI;

		/// <summary>
		/// 初始化界面
		/// </summary>
		public virtual void Func_InitUI()
		{
			DelegateBridge hotfix = __Hotfix0_Func_InitUI;
			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp6(this);
			}
			else
			{
				// Always binds the three-seat layout, and settlementParentVar ends up as the same
				// object as _settlementVar. The method is virtual, so another layout needs an
				// override.
				this.baseParentVar = this.threePeopleVar;
				this._settlementVar = this.baseParentVar.transform.Find("settlement").gameObject;
				this.settlementfTableVar = this.baseParentVar.transform.Find("settlemen_fTable").gameObject;
				this.settlementParentVar = this._settlementVar;
				this._anchorltVar = _settlementVar.transform.Find("anchorlt");
				this._anchorrtVar = _settlementVar.transform.Find("anchorrt");
				this._anchorcenterVar = _settlementVar.transform.Find("anchorcenter");
				this._anchorbtmVar = _settlementVar.transform.Find("anchorbtm");
				// Seat index to anchor: 0 is anchorbtm, 1 is anchorrt, 2 is anchorlt.
				// Func_FailEffect, Func_SucessEffect and the pochan arrays all rely on this order.
				this._failInfoVar[0] = this._anchorbtmVar.Find("scorefail").gameObject;
				this._failInfoVar[1] = this._anchorrtVar.Find("scorefail").gameObject;
				this._failInfoVar[2] = this._anchorltVar.Find("scorefail").gameObject;
				this._sucessInfoVar[0] = this._anchorbtmVar.Find("scoresucess").gameObject;
				this._sucessInfoVar[1] = this._anchorrtVar.Find("scoresucess").gameObject;
				this._sucessInfoVar[2] = this._anchorltVar.Find("scoresucess").gameObject;
				this._youwinParVar = this._anchorcenterVar.Find("youwin").gameObject;
				this._youwinParVar.SetActive(false);
				this._youWinanmitionVar = this._anchorcenterVar.Find("youwin/niyingle").gameObject;
				this._youWinanmitionVar.SetActive(false);
				// Path lookups reach nested nodes directly; the draw animation and its background
				// both sit under anchorcenter/pingpai, so hiding pingjuParVar hides them as well.
				this._pingjuAnmitationVar = this._settlementVar.transform.Find("anchorcenter/pingpai/pingju").gameObject;
				this._pingjuAnmitationVar.SetActive(false);
				this._bgVar = this._settlementVar.transform.Find("background/deskbg").gameObject;
				this._bgVar.SetActive(false);
				this.pingjuParVar = this._settlementVar.transform.Find("anchorcenter/pingpai").gameObject;
				this.pingjuParVar.SetActive(false);
				this._pingjuBgVar = this._settlementVar.transform.Find("anchorcenter/pingpai/deskbg_pinju").gameObject;
				this._pingjuBgVar.SetActive(false);
				this._chuntianAnmitionVar = this._settlementVar.transform.Find("chuntiananmition/chuntian").gameObject;
				this._chuntianVar = this._chuntianAnmitionVar.transform.Find("chuantian").gameObject;
				this._fanchuntianVar = this._chuntianAnmitionVar.transform.Find("fanchuntian").gameObject;
				this._deskBgsVar = this.commonVar.Find("deskbgpanel").gameObject;
				this._deskBgsVar.SetActive(true);
				this._deskBgVar[0] = this._deskBgsVar.transform.Find("xinshoubg").gameObject;
				this._deskBgVar[1] = this._deskBgsVar.transform.Find("chujibg").gameObject;
				this._deskBgVar[2] = this._deskBgsVar.transform.Find("zhongjibg").gameObject;
				this._deskBgVar[3] = this._deskBgsVar.transform.Find("gaojibg").gameObject;
				this._deskBgVar[4] = this._deskBgsVar.transform.Find("champinshigamebg").gameObject;
				this._deskBgVar[5] = this._deskBgsVar.transform.Find("fivepeople").gameObject;
				// Each of the six backgrounds is hidden and its handler removed before it is added
				// again. Running Func_InitUI twice therefore still leaves one Func_OnClick
				// subscription per object.
				for (int lni = 0; lni < _deskBgVar.Length; lni++)
				{
					var item = _deskBgVar[lni];
					item.SetActive(false);
					UIEventListener.Get(item).onClick -= Func_OnClick;
					UIEventListener.Get(item).onClick += Func_OnClick;
				}
				this.settlementBtnsVar = this.baseParentVar.transform.Find("fTablebuttons");
				this.btnCancerRoomVar = this.settlementBtnsVar.Find("btnCancerRoom");
				this.btnContinueVar = this.settlementBtnsVar.Find("btnContinue");
				this.settlementBtnsVar.gameObject.SetActive(false);
				// Runs after every background is hidden, so an override can switch on just the one
				// it wants; the base version does nothing.
				this.Func_SeltDeskBg();
				roomidVar = commonVar.transform.Find("Tips/Roomid").gameObject;
				roomidVar.GetComponent<UILabel>().text = string.Empty;
				roomidVar.transform.Find("specialLabel").GetComponent<UILabel>().text = string.Empty;
				// Hands this view to the settlement script singleton only after the fields above
				// are bound. The call is skipped when no instance exists.
				if (GAJzdSettmentScript.Instance != null)
					GAJzdSettmentScript.Instance.SetPrarm(this);
				// Both overlays start hidden; Func_ShowSettleMent later activates
				// settlementParentVar to bring the settlement back.
				this._settlementVar.SetActive(false);
				this.settlementfTableVar.SetActive(false);
				// Same seat order as _failInfoVar and _sucessInfoVar: the btm, rt and lt anchors
				// give indices 0, 1 and 2.
				_pochanlogo1Var[0] = _anchorbtmVar.FindChild("scorefail").FindChild("pochan").gameObject;
				_pochanlogo1Var[1] = _anchorrtVar.FindChild("scorefail").FindChild("pochan").gameObject;
				_pochanlogo1Var[2] = _anchorltVar.FindChild("scorefail").FindChild("pochan").gameObject;
				_pochanlogo2Var[0] = _anchorbtmVar.FindChild("scoresucess").FindChild("pochan").gameObject;
				_pochanlogo2Var[1] = _anchorrtVar.FindChild("scoresucess").FindChild("pochan").gameObject;
				_pochanlogo2Var[2] = _anchorltVar.FindChild("scoresucess").FindChild("pochan").gameObject;
				for (int lni = 0; lni < _pochanlogo1Var.Length; lni++)
				{
					_pochanlogo1Var[lni].SetActive(false);
					_pochanlogo2Var[lni].SetActive(false);
				}
				// Re-shows the three-seat root that Func_InitView hid.
				baseParentVar.gameObject.SetActive(true);
			}
		}

		private static DelegateBridge __Hotfix0_Func_OnClick;

		/// <summary>
		/// Forwards the clicked object's name to functionVar; a null object is ignored.
		/// </summary>
		public void Func_OnClick(GameObject go)
		{
			DelegateBridge hotfix = __Hotfix0_Func_OnClick;
			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp17(this, go);
			}
			else if (go != null)
			{
				this.functionVar(go.name);
			}
		}

		private static DelegateBridge __Hotfix0_Func_SeltDeskBg;

		/// <summary>
		/// 设置 桌布
		/// </summary>
		public virtual void Func_SeltDeskBg()
		{
			DelegateBridge hotfix = __Hotfix0_Func_SeltDeskBg;
			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp6(this);
			}
			else
			{
			}
		}

		private static DelegateBridge __Hotfix0_Func_ShowSettleMent;

		/// <summary>
		/// 显示小结算界面
		/// </summary>
		public virtual void Func_ShowSettleMent(string[] score)
		{
			DelegateBridge hotfix = __Hotfix0_Func_ShowSettleMent;
			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp17(this, score);
			}
			else if (base._view == null)
			{
			}
			else
			{
				this.settlementParentVar.SetActive(true);
				this._bgVar.SetActive(false);
				this._pingjuBgVar.SetActive(false);
				this.pingjuParVar.SetActive(false);
				if (score[3] == "0")
				{
					this.Func_ShowPingju();
				}
				else
				{
					this.Func_ShowScore(score);
				}
			}
		}

		private static DelegateBridge __Hotfix0_Func_ShowScore;

		/// <summary>
		/// 显示结算
		/// </summary>
		public virtual void Func_ShowScore(string[] score)
		{
			DelegateBridge hotfix = __Hotfix0_Func_ShowScore;
			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp17(this, score);
			}
			else
			{
				// Resetting tweenFactor to 0 before PlayForward restarts the fade from the
				// beginning on every call.
				this._bgVar.SetActive(true);
				this._bgVar.GetComponent<TweenAlpha>().enabled = true;
				this._bgVar.GetComponent<TweenAlpha>().tweenFactor = 0f;
				this._bgVar.GetComponent<TweenAlpha>().PlayForward();
				GAJzdDeskProxy jz_proxy = PelleVex.GameFacade.Instance.RetrieveProxy("JzdDeskProxy") as GAJzdDeskProxy;
				var myroom = GameClient.GetCurGameRoom();
				if (myroom != null)
				{
					// The cap label shows the room's max_lose_win and is visible only when that
					// value is non-zero. With no current room the label keeps its previous state.
					_bgVar.transform.Find("fengdingLabel").GetComponent<UILabel>().text = "本房封顶：" + myroom.max_lose_win;
					_bgVar.transform.Find("fengdingLabel").gameObject.SetActive(myroom.max_lose_win != 0);
				}

				//显示对应的结算特效
				bool isWin = false;
				int type = Convert.ToInt32(score[3]);
				// Loops over every entry but the last, so a four-entry array covers seats 0 to 2.
				// The array must not exceed four entries, because the panel arrays hold three
				// slots.
				for (int lni = 0; lni < score.Length - 1; lni++)
				{
					// int.Parse throws on a non-numeric entry, and Convert.ToInt32 above does the
					// same for index 3.
					int nscore = int.Parse(score[lni]);
					_sucessInfoVar[lni].SetActive(false);
					_failInfoVar[lni].SetActive(false);
					// Seat 0 alone decides the sound and isWin. A score above zero plays "04" and
					// sets isWin; zero or below plays "05".
					if (lni == 0)
					{
						if (nscore > 0)
						{
							GAJzdSoundHelper.instance.Func_PlayEffectSound("04");
							isWin = true;
						}
						else
						{
							GAJzdSoundHelper.instance.Func_PlayEffectSound("05");
							isWin = false;
						}
					}
					if (nscore > 0)
					{
						this.Func_SucessEffect(lni, nscore);
					}
					else if (nscore < 0)
					{
						this.Func_FailEffect(lni, nscore);
					}
					else if (nscore == 0)
					{
						if (lni != jz_proxy.NDizhuSiteVar)
						{
							if (type == 1)
							{
								this.Func_FailEffect(lni, nscore);
							}
							else
							{
								this.Func_SucessEffect(lni, nscore);
							}
						}
						else
						{
							if (type == 1)
							{
								this.Func_SucessEffect(lni, nscore);
							}
							else
							{
								this.Func_FailEffect(lni, nscore);
							}
						}
					}
				}
				// Sent after all panels are set. The settlement script then receives seat 0's
				// isWin and starts its lucky-box check, but only when an instance exists.
				GameFacade.Instance.SendNotification("JzdDeskMediatorupdatemybean");
				if (GAJzdSettmentScript.Instance != null)
				{
					GAJzdSettmentScript.Instance.Func_StartCheckIswin(isWin);
					GAJzdSettmentScript.Instance.Func_StartCheckLuckyBox();
				}
			}
		}

		private static DelegateBridge __Hotfix0_Func_FailEffect;

		/// <summary>
		/// 播放失败特效
		/// </summary>
		public virtual void Func_FailEffect(int i, int nscore)
		{
			DelegateBridge hotfix = __Hotfix0_Func_FailEffect;
			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp41(this, i, nscore);
			}
			else
			{
				this._failInfoVar[i].SetActive(true);
				string text = "-";
				if (nscore != 0)	
					text = "";
				this._failInfoVar[i].transform.Find("Label").GetComponent<UILabel>().text = text + nscore.ToString();
				this._failInfoVar[i].transform.Find("Labelbg").GetComponent<UILabel>().text = text + nscore.ToString();
				this._failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenAlpha>().tweenFactor = 0f;
				this._failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenPosition>().tweenFactor = 0f;
				this._failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenScale>().tweenFactor = 0f;
				this._failInfoVar[i].transform.Find("Label").GetComponent<TweenAlpha>().tweenFactor = 0f;
				this._failInfoVar[i].transform.Find("Label").GetComponent<TweenPosition>().tweenFactor = 0f;
				this._failInfoVar[i].transform.Find("Label").GetComponent<TweenScale>().tweenFactor = 0f;
				this._failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenAlpha>().PlayForward();
				this._failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenPosition>().PlayForward();
				this._failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenScale>().PlayForward();
				this._failInfoVar[i].transform.Find("Label").GetComponent<TweenAlpha>().PlayForward();
				this._failInfoVar[i].transform.Find("Label").GetComponent<TweenPosition>().PlayForward();
				this._failInfoVar[i].transform.Find("Label").GetComponent<TweenScale>().PlayForward();
			}
		}

		private static DelegateBridge __Hotfix0_Func_SucessEffect;

		/// <summary>
		/// 播放 成功 特效
		/// </summary>
		public virtual void Func_SucessEffect(int i, int nscore)
		{
			DelegateBridge hotfix = __Hotfix0_Func_SucessEffect;
			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp41(this, i, nscore);
			}
			else
			{
				this._sucessInfoVar[i].SetActive(true);
				this._sucessInfoVar[i].transform.Find("Label").GetComponent<UILabel>().text = "+" + nscore.ToString();
				this._sucessInfoVar[i].transform.Find("Labelbg").GetComponent<UILabel>().text = "+" + nscore.ToString();
				this._sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenAlpha>().tweenFactor = 0f;
				this._sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenPosition>().tweenFactor = 0f;
				this._sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenScale>().tweenFactor = 0f;
				this._sucessInfoVar[i].transform.Find("Label").GetComponent<TweenAlpha>().tweenFactor = 0f;
				this._sucessInfoVar[i].transform.Find("Label").GetComponent<TweenPosition>().tweenFactor = 0f;
				this._sucessInfoVar[i].transform.Find("Label").GetComponent<TweenScale>().tweenFactor = 0f;
				this._sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenAlpha>().PlayForward();
				this._sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenPosition>().PlayForward();
				this._sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenScale>().PlayForward();
				this._sucessInfoVar[i].transform.Find("Label").GetComponent<TweenAlpha>().PlayForward();
				this._sucessInfoVar[i].transform.Find("Label").GetComponent<TweenPosition>().PlayForward();
				this._sucessInfoVar[i].transform.Find("Label").GetComponent<TweenScale>().PlayForward();
			}
		}

		private static DelegateBridge __Hotfix0_Func_ShowPingju;

		/// <summary>
		/// 显示平局特效
		/// </summary>
		public virtual void Func_ShowPingju()
		{
			DelegateBridge hotfix = __Hotfix0_Func_ShowPingju;
			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp6(this);
			}
			else
			{
				this._pingjuBgVar.SetActive(true);
				this._pingjuBgVar.GetComponent<TweenAlpha>().enabled = true;
				this._pingjuBgVar.GetComponent<TweenAlpha>().tweenFactor = 0f;
				this._pingjuBgVar.GetComponent<TweenAlpha>().PlayForward();
				this.pingjuParVar.SetActive(true);
				for (int lni = 0; lni < 3; lni++)
				{
					this._sucessInfoVar[lni].SetActive(false);
					this._failInfoVar[lni].SetActive(false);
				}
				if (GAJzdSettmentScript.Instance != null)
				{
					GAJzdSettmentScript.Instance.Func_StartPlayPingjuAnmition();
				}

			}
		}

		private static DelegateBridge __Hotfix0_Func_CloseFTableSettlement;

		/// <summary>
		/// 私人房间 结算 关闭界面
		/// </summary>
		public virtual void Func_CloseFTableSettlement()
		{
			DelegateBridge hotfix = __Hotfix0_Func_CloseFTableSettlement;
			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp6(this);
			}
			else
			{
			}
		}

		private static DelegateBridge __Hotfix0_Func_SetFTableButtonsActive;

		/// <summary>
		/// 设置 按钮 显示
		/// </summary>
		public virtual void Func_SetFTableButtonsActive(bool flag)
		{
			DelegateBridge hotfix = __Hotfix0_Func_SetFTableButtonsActive;
			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp12(this, flag);
			}
			else
			{
				this.settlementBtnsVar.gameObject.SetActive(flag);
			}
		}

		private static DelegateBridge __Hotfix0_Func_UpdateFTableContinueGameButton;

		/// <summary>
		/// 更新继续游戏按钮 状态
		/// </summary>
		public virtual void Func_UpdateFTableContinueGameButton()
		{
			DelegateBridge hotfix = __Hotfix0_Func_UpdateFTableContinueGameButton;
			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp6(this);
			}
			else
			{
			}
		}

		private static DelegateBridge __Hotfix0_Func_Closesettlement;

		/// <summary>
		/// 关闭小结算
		/// </summary>
		public virtual void Func_Closesettlement()
		{
			DelegateBridge hotfix = __Hotfix0_Func_Closesettlement;
			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp6(this);
			}
			else if (base._view != null&& this._settlementVar != null)
			{
				this._settlementVar.SetActive(false);
			}
		}

		private static DelegateBridge __Hotfix0_Func_ShowSpecialBgEffect;

		/// <summary>
		/// 播放 特殊桌布效果
		/// </summary>
		public virtual void Func_ShowSpecialBgEffect(bool flag)
		{
			DelegateBridge hotfix = __Hotfix0_Func_ShowSpecialBgEffect;
			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp12(this, flag);
			}
			else
			{
			}
		}

		private static DelegateBridge __Hotfix0_Func_ShowSpecialTips;

		/// <summary>
		/// 显示特殊提示
		/// </summary>
		public virtual void Func_ShowSpecialTips()
		{
			DelegateBridge hotfix = __Hotfix0_Func_ShowSpecialTips;
			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp6(this);
			}
			else
			{
			}
		}

		private static DelegateBridge __Hotfix0_Func_SetSettmentBtnTipsActive;

		/// <summary>
		/// 设置结算上面 状态
		/// </summary>
		public virtual void Func_SetSettmentBtnTipsActive(bool flag)
		{
			DelegateBridge hotfix = __Hotfix0_Func_SetSettmentBtnTipsActive;
			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp12(this, flag);
			}
			else
			{
			}
		}

		private static DelegateBridge __Hotfix0_Func_HideRoomInfo;

		/// <summary>
		/// 结算时 隐藏房间 信息
		/// </summary>
		public virtual void Func_HideRoomInfo()
		{
			DelegateBridge hotfix = __Hotfix0_Func_HideRoomInfo;
			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp6(this);
			}
			else
			{
			}
		}
	}
}
