/*
 * Runs the end-of-hand result screen for a four-seat friend table. Func_InitUI finds every child
 * object by path under fourPeopleVar, hides the effect and background objects, and wires the
 * desk-background and button callbacks. It then fills the cancel-room caption before it refreshes
 * the buttons. Func_ShowScore fades in the background and plays a win or loss effect for each
 * seat. Func_ShowSettleMent then sets which buttons show from FriendTable's end score and game
 * state. While the buttons show, UpdateCancerRoomTime stays subscribed to Main.updateEvent to
 * count the cancel-room caption down, and it unsubscribes when the buttons hide or the wait time
 * reaches zero.
 */
using PelleVex;
using RenvoVio.BaseCom;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VeltaVia
{
	public class JzdFourFriendTableSettlementView : JzdFourSettlementView
	{
		/// <summary>
		/// Cancel-room button label; while the countdown runs it is rewritten every frame.
		/// </summary>
		private UILabel cancerRoomLableTextVar;

		/// <summary>
		/// Caption loaded in Func_InitUI; until then it is empty, so labels written earlier would
		/// show no text.
		/// </summary>
		private string cancerRoomText;

		public GameObject setttmentBtnTips;

		public JzdFourFriendTableSettlementView(UIAsset asset) : base(asset)
		{
			this.cancerRoomText = string.Empty;
		}

		protected override void Func_InitView()
		{
			base.Func_InitView();
		}

		public override void Func_InitUI()
		{
			// settlementParentVar and settlementfTableVar name the same object, so every later
			// Find on settlementParentVar resolves under "settlemen_fTable".
			this.baseParentVar = this.fourPeopleVar;
			this.baseParentVar.gameObject.SetActive(true);
			this._settlementVar = this.baseParentVar.transform.Find("settlement").gameObject;
			this.settlementfTableVar = this.baseParentVar.transform.Find("settlemen_fTable").gameObject;
			this.settlementParentVar = this.settlementfTableVar;
			// Indices 0 to 3 match the child paths "0" to "3", one per seat; Func_ShowScore and
			// Func_ShowPingju index these arrays by seat.
			this._failInfoVar[0] = this.settlementParentVar.transform.Find("0/scorefail").gameObject;
			this._failInfoVar[1] = this.settlementParentVar.transform.Find("1/scorefail").gameObject;
			this._failInfoVar[2] = this.settlementParentVar.transform.Find("2/scorefail").gameObject;
			this._failInfoVar[3] = this.settlementParentVar.transform.Find("3/scorefail").gameObject;
			this._sucessInfoVar[0] = this.settlementParentVar.transform.Find("0/scoresucess").gameObject;
			this._sucessInfoVar[1] = this.settlementParentVar.transform.Find("1/scoresucess").gameObject;
			this._sucessInfoVar[2] = this.settlementParentVar.transform.Find("2/scoresucess").gameObject;
			this._sucessInfoVar[3] = this.settlementParentVar.transform.Find("3/scoresucess").gameObject;
			this._youwinParVar = this.settlementParentVar.transform.Find("0/effect/youwin").gameObject;
			this._youwinParVar.SetActive(false);
			this._youWinanmitionVar = this.settlementParentVar.transform.Find("0/effect/youwin/niyingle").gameObject;
			this._youWinanmitionVar.SetActive(false);
			this._pingjuAnmitationVar = this.settlementParentVar.transform.Find("0/effect/pingpai/pingju").gameObject;
			this._pingjuAnmitationVar.SetActive(false);
			this._bgVar = this.settlementParentVar.transform.Find("background/deskbg").gameObject;
			this._bgVar.SetActive(false);
			this.pingjuParVar = this.settlementParentVar.transform.Find("0/effect/pingpai").gameObject;
			this.pingjuParVar.SetActive(false);
			this._pingjuBgVar = this.settlementParentVar.transform.Find("0/effect/pingpai/deskbg_pinju").gameObject;
			this._pingjuBgVar.SetActive(false);
			this._deskBgsVar = this.commonVar.Find("deskbgpanel").gameObject;
			this._deskBgsVar.SetActive(true);
			this._deskBgVar[0] = this._deskBgsVar.transform.Find("xinshoubg").gameObject;
			this._deskBgVar[1] = this._deskBgsVar.transform.Find("chujibg").gameObject;
			this._deskBgVar[2] = this._deskBgsVar.transform.Find("zhongjibg").gameObject;
			this._deskBgVar[3] = this._deskBgsVar.transform.Find("gaojibg").gameObject;
			this._deskBgVar[4] = this._deskBgsVar.transform.Find("champinshigamebg").gameObject;
			this._deskBgVar[5] = this._deskBgsVar.transform.Find("fivepeople").gameObject;
			// Every desk background starts hidden; removing the handler before adding it keeps
			// exactly one Func_OnClick per object if Func_InitUI runs again.
			foreach (GameObject gameObject in this._deskBgVar)
			{
				gameObject.SetActive(false);
				UIEventListener.Get(gameObject).onClick -= new UIEventListener.VoidDelegate(this.Func_OnClick);
				UIEventListener.Get(gameObject).onClick += new UIEventListener.VoidDelegate(this.Func_OnClick);
			}
			this.settlementBtnsVar = this.baseParentVar.transform.Find("fTablebuttons");
			this.btnCancerRoomVar = this.settlementBtnsVar.Find("btnCancerRoom");
			this.btnContinueVar = this.settlementBtnsVar.Find("btnContinue");
			this.settlementBtnsVar.gameObject.SetActive(false);
			// Called only after all six backgrounds have been hidden above.
			this.Func_SeltDeskBg();
			this.roomidVar = this.commonVar.transform.Find("Tips/Roomid").gameObject;
			this.commonVar.transform.Find("Tips").transform.localPosition = new Vector3(0f, 116f, 0f);
			this.commonVar.transform.Find("Tips").GetComponent<UIPanel>().startingRenderQueue = 1100;
			this.roomidVar.GetComponent<UILabel>().text = string.Empty;
			this.roomidVar.transform.Find("specialLabel").GetComponent<UILabel>().text = string.Empty;
			this.roomidVar.GetComponent<UILabel>().text = string.Empty;
			this._settlementVar.SetActive(false);
			this.settlementfTableVar.SetActive(false);
			this.baseParentVar.gameObject.SetActive(true);
			this.settlmentEffectVar = this.settlementParentVar.transform.Find("0/effect").gameObject;
			// The tips object sits under the cancel-room button, so hiding that button also hides
			// its tips.
			this.setttmentBtnTips = this.btnCancerRoomVar.transform.Find("tips").gameObject;
			this.setttmentBtnTips.transform.Find("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("330008");
			this.setttmentBtnTips.SetActive(false);
			// The cancel-room handler fires when the press tween finishes. The continue button
			// also receives OnpressFinish, which deactivates the object it is given.
			EffectButtonEvent.Get(this.btnCancerRoomVar.gameObject).SetTarget(this.btnCancerRoomVar.gameObject, this.btnCancerRoomVar.gameObject);
			EffectButtonEvent.Get(this.btnCancerRoomVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.OnPressfTableSettleMentButtons));
			EffectButtonEvent.Get(this.btnContinueVar.gameObject).SetTarget(this.btnContinueVar.gameObject, this.btnContinueVar.gameObject);
			EffectButtonEvent.Get(this.btnContinueVar.gameObject).SetCallBackfinishWithObj(new ButtonEvent.VoidDelegateObj(this.OnPressfTableSettleMentButtons), new ButtonEvent.VoidDelegatePressFinish(this.OnpressFinish));
			// The settlement script gets a reference to this view only if its instance already
			// exists when the UI is built.
			if (GAJzdSettmentScript.Instance != null)
			{
				GAJzdSettmentScript.Instance.SetPrarm(this);
			}
			this.cancerRoomLableTextVar = this.btnCancerRoomVar.transform.Find("Label").GetComponent<UILabel>();
			this._bgVar.transform.Find("fengdingLabel").gameObject.SetActive(false);
			// Must run after the label lookup above and before
			// Func_UpdateFTableContinueGameButton, because UpdateCancerRoomBtn writes this caption
			// into that label.
			this.cancerRoomText = GATextManager.Instance.GetByID("330009");
			this.Func_UpdateFTableContinueGameButton();
			this.SetGameName(true);
		}

		/// <summary>
		/// The game-type label is always set. Tip_A changes only for PIG_Four with a non-empty
		/// play-way list: 3 takes precedence over 4, and any other list clears it. With a null or
		/// empty list, Tip_A keeps its previous text.
		/// </summary>
		public void SetGameName(bool flag)
		{
			this.commonVar.Find("gametype/Label_gametype").GetComponent<UILabel>().text = "4人尖子顶";
			this.commonVar.Find("gametype").gameObject.SetActive(true);
			GameId_Type gameIdType = GlobalVar.GetGameIdType(GlobalVar.GAME_ID);
			if (gameIdType == GameId_Type.PIG_Four)
			{
				List<int> spePlayWays = FriendTable.GetSpePlayWays();
				if (spePlayWays != null && spePlayWays.Count > 0)
				{
					if (spePlayWays.Contains(3))
					{
						this.commonVar.Find("Tip_A/Label_A").GetComponent<UILabel>().text = "明A";
					}
					else if (spePlayWays.Contains(4))
					{
						this.commonVar.Find("Tip_A/Label_A").GetComponent<UILabel>().text = "暗A";
					}
					else
					{
						this.commonVar.Find("Tip_A/Label_A").GetComponent<UILabel>().text = string.Empty;
					}
				}
			}
		}

		private void OnpressFinish(GameObject go)
		{
			go.SetActive(false);
		}

		public override void Func_ShowSpecialTips()
		{
			this.SetGameName(true);
			// Each play-way value indexes the five text IDs; values of 5 or more are skipped.
			List<int> spePlayWays = FriendTable.GetSpePlayWays();
			string[] array = new string[]
			{
				"310012",
				"310013",
				"310014",
				"310027",
				"310028"
			};
			string[] array2 = new string[]
			{
				"340009",
				"340010",
				"340011"
			};
			string text = string.Empty;
			for (int i = 0; i < spePlayWays.Count; i++)
			{
				int num = spePlayWays[i];
				if (num < array.Length)
				{
					// A newline goes before list positions 2, 4 and so on. Example: ways [0,1,2]
					// give "[a]  [b]  \n[c]  ". The position counts skipped entries too.
					if (spePlayWays.Count > 1 && i > 0 && i % 2 == 0)
					{
						text += "\n";
					}
					text = text + "[" + GATextManager.Instance.GetByID(array[num]) + "]  ";
				}
			}
			// With exactly two ways, the cost text starts on a new line.
			if (spePlayWays.Count == 2)
			{
				text += "\n";
			}
			// The cost way selects one of three text IDs, which is formatted with the current room
			// cost; larger values add no cost text.
			if (FriendTable.GetCurCostWay() < array2.Length)
			{
				string text2 = text;
				text = string.Concat(new string[]
				{
					text2,
					"[",
					GATextManager.Instance.GetByID(array2[FriendTable.GetCurCostWay()], FriendTable.GetCurRoomCost().ToString()),
					"]"
				});
			}
			if (!FriendTable.CanUseDaoJu())
			{
				// For one or three ways, the item note starts on its own line.
				if (spePlayWays.Count == 1 || spePlayWays.Count == 3)
				{
					text += "\n";
				}
				text = text + "  [" + GATextManager.Instance.GetByID("332008") + "]";
			}
			this.roomidVar.transform.Find("specialLabel").GetComponent<UILabel>().text = text;
			this.roomidVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("310005", FriendTable.GetCurFriendTableId());
			this.commonVar.transform.Find("Tips").gameObject.SetActive(true);
			if (FriendTable.GetClubId() > 0)
			{
				// The club id is left-padded to four digits, for example 12 becomes "0012".
				// Without a club the panel is hidden below.
				this.commonVar.Find("RoomClubInfo/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130222", FriendTable.GetClubId().ToString().PadLeft(4, '0'));
			}
			this.commonVar.Find("RoomClubInfo").gameObject.SetActive(FriendTable.GetClubId() > 0);
		}

		public override void Func_HideRoomInfo()
		{
			// Room-info objects are touched only once _view exists.
			if (this._view != null)
			{
				this.commonVar.transform.Find("Tips").gameObject.SetActive(false);
				this.commonVar.Find("RoomClubInfo").gameObject.SetActive(false);
			}
		}

		public override void Func_UpdateFTableContinueGameButton()
		{
			// Reads the site at display seat 0; if it is null, no button changes.
			TableSite tableSiteByDSite = FriendTable.GetTableSiteByDSite(0);
			if (tableSiteByDSite != null)
			{
				// Before any game has been played, the whole button bar stays hidden.
				if (FriendTable.GetGameCount() == 0)
				{
					this.settlementBtnsVar.gameObject.SetActive(false);
				}
				else
				{
					// Site state 6 hides only the continue button; the cancel-room button is still
					// refreshed.
					if (tableSiteByDSite.g_site_state == 6)
					{
						this.btnContinueVar.gameObject.SetActive(false);
					}
					else
					{
						this.btnContinueVar.gameObject.SetActive(true);
					}
					this.UpdateCancerRoomBtn(true);
				}
			}
		}

		private void OnPressfTableSettleMentButtons(GameObject go)
		{
			// The receiver tells the buttons apart only by GameObject name, so renaming
			// "btnCancerRoom" or "btnContinue" in the asset changes its behaviour.
			this.onPressfTableSettleMentButtonsVar(go.name);
		}

		public override void Func_ShowSettleMent(string[] score)
		{
			base.Func_ShowSettleMent(score);
			this.settlementParentVar.SetActive(true);
			// Buttons show when there is no final score yet, or when the friend game state is
			// below 2.
			this.Func_SetFTableButtonsActive(FriendTable.GetFriendEndScore() == null || FriendTable.GetFriendGameState() < 2);
		}

		public override void Func_ShowScore(string[] score)
		{
			this._bgVar.SetActive(true);
			// Resetting tweenFactor to 0 replays the fade from fully transparent on every call.
			this._bgVar.GetComponent<TweenAlpha>().enabled = true;
			this._bgVar.GetComponent<TweenAlpha>().tweenFactor = 0f;
			this._bgVar.GetComponent<TweenAlpha>().PlayForward();
			this.Func_CloseFTableSettlement();
			GAJzdDeskProxy gAJzdDeskProxy = GameFacade.Instance.RetrieveProxy("JzdDeskProxy") as GAJzdDeskProxy;
			this._bgVar.transform.Find("fengdingLabel").gameObject.SetActive(false);
			// Seat count comes from the desk proxy, so score needs at least that many entries.
			// int.Parse throws on a non-numeric entry.
			for (int i = 0; i < gAJzdDeskProxy.SiteCountVar; i++)
			{
				int num = int.Parse(score[i]);
				this._sucessInfoVar[i].SetActive(false);
				this._failInfoVar[i].SetActive(false);
				if (i == 0)
				{
					// Only seat 0 plays a sound: "04" for a positive score, "05" for zero or a
					// loss.
					if (num > 0)
					{
						GAJzdSoundHelper.instance.Func_PlayEffectSound("04");
					}
					else
					{
						GAJzdSoundHelper.instance.Func_PlayEffectSound("05");
					}
				}
				// A zero score shows neither effect, since both were just hidden.
				if (num > 0)
				{
					this.Func_SucessEffect(i, num);
				}
				else if (num < 0)
				{
					this.Func_FailEffect(i, num);
				}
			}
			if (GAJzdSettmentScript.Instance != null)
			{
				GAJzdSettmentScript.Instance.Func_PlayJzdFourSettleMentEffect(score);
			}
		}

		public override void Func_SetFTableButtonsActive(bool flag)
		{
			this.settlementBtnsVar.gameObject.SetActive(flag);
			this.btnContinueVar.gameObject.SetActive(flag);
			this.UpdateCancerRoomBtn(flag);
		}

		private void UpdateCancerRoomBtn(bool flag)
		{
			this.settlementBtnsVar.gameObject.SetActive(flag);
			this.btnCancerRoomVar.gameObject.SetActive(flag);
			this.cancerRoomLableTextVar.text = this.cancerRoomText;
			// The countdown subscribes only when the buttons show and the wait time is 0 or more.
			// Removing first prevents a second subscription.
			if (flag && FriendTable.GetPartEndWaitTime() >= 0)
			{
				Main.updateEvent -= new Action(this.UpdateCancerRoomTime);
				Main.updateEvent += new Action(this.UpdateCancerRoomTime);
			}
			else
			{
				Main.updateEvent -= new Action(this.UpdateCancerRoomTime);
			}
		}

		/// <summary>
		/// Runs every frame and appends the remaining wait time. At 0 or below it fixes the caption
		/// to " 0" and unsubscribes itself.
		/// </summary>
		private void UpdateCancerRoomTime()
		{
			this.cancerRoomLableTextVar.text = this.cancerRoomText + " " + FriendTable.GetPartEndWaitTime();
			if (FriendTable.GetPartEndWaitTime() <= 0)
			{
				this.cancerRoomLableTextVar.text = this.cancerRoomText + " 0";
				Main.updateEvent -= new Action(this.UpdateCancerRoomTime);
			}
		}

		public override void Func_CloseFTableSettlement()
		{
			base.Func_CloseFTableSettlement();
			this.settlementParentVar.gameObject.SetActive(false);
			this.SetEffectChildHide();
			this.settlmentEffectVar.SetActive(false);
		}

		/// <summary>
		/// Hiding every effect child lets the next win or draw presentation start with only its own
		/// effects active.
		/// </summary>
		private void SetEffectChildHide()
		{
			for (int i = 0; i < this.settlmentEffectVar.transform.childCount; i++)
			{
				this.settlmentEffectVar.transform.GetChild(i).gameObject.SetActive(false);
			}
		}

		public override void Func_SetSettmentBtnTipsActive(bool flag)
		{
			this.setttmentBtnTips.SetActive(flag);
		}

		public override void Func_ShowPingju()
		{
			this.Func_CloseFTableSettlement();
			// Func_CloseFTableSettlement above hid this effect root, so it is re-enabled before
			// the draw container is shown.
			this.settlementParentVar.transform.Find("0/effect").gameObject.SetActive(true);
			this._pingjuBgVar.SetActive(false);
			this._bgVar.SetActive(true);
			this._bgVar.GetComponent<TweenAlpha>().enabled = true;
			this._bgVar.GetComponent<TweenAlpha>().tweenFactor = 0f;
			this._bgVar.GetComponent<TweenAlpha>().PlayForward();
			this.pingjuParVar.SetActive(true);
			// Clears a fixed four seats, unlike Func_ShowScore, which uses the proxy's seat count.
			for (int i = 0; i < 4; i++)
			{
				this._sucessInfoVar[i].SetActive(false);
				this._failInfoVar[i].SetActive(false);
			}
			if (GAJzdSettmentScript.Instance != null)
			{
				GAJzdSettmentScript.Instance.Func_StartPlayPingjuAnmition();
			}
		}

		public override void Func_ShowSpecialBgEffect(bool flag)
		{
			// Index 5 is the "fivepeople" background, whose effect child is toggled. Background
			// music starts only when flag is true.
			this._deskBgVar[5].transform.Find("effect").gameObject.SetActive(flag);
			if (flag)
			{
				GAJzdSoundHelper.instance.Func_PlayBgMusic(true);
			}
		}
	}
}
