/*
 * Drives the game's alert dialogs as a PureMVC mediator: it subscribes to a fixed set of
 * notification names, builds a GAAlertView in Func_Init and routes the view's button events back
 * into private handlers. While the mediator is waiting or loading, notifications are queued, and
 * plain messages are drawn on Main.instance.deaufltAlert instead. Afterwards HandleNotification
 * dispatches each name to a view call or a handler. Lobby messages are peeked from the AlertProxy
 * queue and switched on MessageBoxType. Most flows lock GAUIMask and stop InputMng under a string
 * key, then release both through Func_CloseAlert or Func_Callback, which also raises dealFinish to
 * report that the alert step ended.
 */
using Common;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;
using PureMVC.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XLua;
namespace PelleVex
{
	/// <summary>
	/// Mediator whose view is created in Func_Init, not in the constructor, so the
	/// HandleNotification cases that touch ViewComponent without a null check assume Func_Init has
	/// already run.
	/// </summary>
	public class GAAlertMediator : GAMediatorBase
	{
		/// <summary>
		/// Signature of dealFinish. Func_Callback passes its flag straight through, and every call
		/// to Func_Callback in this class passes true or forwards the bool it was given.
		/// </summary>
		public delegate void DealFinishCallBack(bool flag);

		/// <summary>
		/// Hides the base NAME. The same string is given to the base constructor and is used as the
		/// main GAUIMask lock key and InputMng key throughout this class.
		/// </summary>
		public new const string NAME = "AlertMediator";

		/// <summary>
		/// The notification names below are repeated as string literals in
		/// ListNotificationInterests and HandleNotification, so renaming a constant means changing
		/// all three places.
		/// </summary>
		public const string LOAD = "AlertMediatorload";

		public const string SHOW = "AlertMediatorshow";

		public const string CLOSE = "AlertMediatorclose";

		public const string DESTROY = "AlertMediatordestroy";

		public const string DEALLOBBYMESSAGE = "AlertMediatordeallobbymessage";

		/// <summary>
		/// Backing delegate for the loadFinish event. Func_LoadFinish invokes it once the view
		/// reports that it has loaded.
		/// </summary>
		private Action loadFinishAction;

		public const string SHOW_MESSAGE = "AlertMediatorshow message";

		public const string SHOW_MESSAGE_MIDDLE = "AlertMediatorshow_message_middle";

		public const string SHOW_MESSAGE_PUBLIC = "AlertMediatorshow_message_public";

		public const string OPERATEFINISH = "AlertMediatoroperate finish";

		public const string DEALFINISHCALLBACK = "AlertMediatordealfinishcallback";

		public const string SHOWJIUJIJINALERT = "AlertMediatorshowjiujijinalert";

		public const string SENDTOSERVERSHOWJIUJIJINALERT = "AlertMediatorsend to server showjiujijinalert";

		/// <summary>
		/// Public completion hook. Func_Callback invokes it when an alert flow finishes, and so do
		/// the finish events of other mediators that are pointed at Func_Callback.
		/// </summary>
		public DealFinishCallBack dealFinish;

		/// <summary>
		/// Body text for the license alert. It is reset to text ID 130017 on each license message
		/// and replaced by the server text only when that text is non-empty and not "-".
		/// </summary>
		private string _licenseText = string.Empty;

		public const string SHOWAUTOTWEENALERT = "AlertMediatorshowautotweenalert";

		public const string SETAUTOTWEENALERTSTATE = "AlertMediatorset auto tween alert state";

		public const string SHOWMANUALTWEENALERT = "AlertMediatorshowmanualtweenalert";

		public const string HIDEAUTOTWEENALERT = "AlertMediatorhideautotweenalert";

		public const string HIDECURAUTOTWEENALER = "AlertMediatorhidecurautotweenaler";

		public const string PLAYGETCRABEFFECT = "AlertMediatorplaygetcrabeffect";

		public const string HIDEGETCRABEFFECT = "AlertMediatorhidegetcrabeffect";

		public const string EXITALERT = "AlertMediatorexitalert";

		public const string EXITALLALERT = "AlertMediatorexitallalert";

		public const string EXITALERTPUBLIC = "AlertMediatorexitalertpublic";

		/// <summary>
		/// These settlement and old-user names carry no "AlertMediator" prefix. The settlement
		/// strings are also the GAUIMask keys unlocked by the settlement close handlers.
		/// </summary>
		public const string SHOWSETTLEMENTRESULT = "showsettlementresult";

		public const string SHOWMATCHSETTLEMENTRESULT = "showmatchsettlementresult";

		public const string CLOSEPREGAMERESULT = "closepregameresult";

		public const string SHOWNOVICEPACKSCARBS = "show novice packs carbs";

		/// <summary>
		/// Not in ListNotificationInterests. It serves only as the GAUIMask key for the
		/// old-user-back panel, locked in Func_ShowLobbyMessageByType and unlocked by the award
		/// case and Func_CloseOldUserBack.
		/// </summary>
		public const string SHOWOLDUSERBACK = "show old user back";

		public const string SHOWOLDUSERBACKAWARD = "show old user back award";

		public const string CANCLEOLDUSERBACKINPUT = "cancle old user back input";

		public const string SHOWSHAREGETAWARD = "AlertMediatorshow share get award";

		public const string SHOWSHAREAWARD = "AlertMediatorshow share award";

		/// <summary>
		/// Picture name and version taken from the third and fourth comma fields of the
		/// novice-packs body. Func_PlayCarbAnimationComplete reads both and resets them to empty
		/// after use.
		/// </summary>
		private String novicePacksPicName = string.Empty;

		private String novicePacksVersion = string.Empty;

		public const string SHOWRECHARGEFAVOURABLE = "AlertMediatorshow recharge favourable";

		public const string GETJIUJIJIN = "AlertMediatorgetjiujijin";

		public const string CONNECTFAIL = "AlertMediatorconnectfail";

		public const string LOGINHALL_FAIL = "AlertMediatorloginhall_fail";

		public const string HALL_ROOM_LOGOUT = "AlertMediatorHALL_ROOM_LOGOUT";

		public const string LOGINROOM_FAIL = "AlertMediatorloginroom_fail";

		public const string NEWVERSION_NOTIFY = "AlertMediatornewversion_notify";

		public const string NEWVERSION_UPDATE = "AlertMediatornewversion_update";

		public const string SHOWALERTWITHBTNTIME = "AlertMediatorshowalertwithbtntime";

		public const string REMOVETIMEALERTSCRIPT = "AlertMediatorremovetimealertscript";

		public const string CHECKSAMEIP = "AlertMediatorcheck same ip";

		public const string HIDESAMEIP = "AlertMediatorhide same ip";

		/// <summary>
		/// GameProxy looked up in Func_Init. It stays null until Func_Init has run, and the
		/// settlement, waiting-flag and room-fail paths read it.
		/// </summary>
		private GAGameProxy _gProxy;

		public const string SHOWFRIENDTABLESIGN = "AlertMediatorshow friend table sign";

		/// <summary>
		/// Callbacks for the center, left and right buttons of the fallback default alert.
		/// InitPreAlertView replaces them for each alert it draws.
		/// </summary>
		private Action cancerClick;

		private Action leftClick;

		private Action rightClick;

		/// <summary>
		/// This class never assigns this field. InitPreAlertView registers whatever outside code
		/// stores here with InputMng for the default alert's exit button.
		/// </summary>
		public Action<GameObject> exitAlert;

		/// <summary>
		/// Username kept between Func_SubmitOldUserBack and its confirm callback, which sends it to
		/// UserRecallProxy.
		/// </summary>
		private String oldUser_userName = String.Empty;

		
		/// <summary>
		/// Subscription works without locks: it reads the current delegate, builds the combined or
		/// reduced delegate, and swaps it in with CompareExchange only if the field still holds the
		/// value it read. Otherwise it retries.
		/// </summary>
		public event Action loadFinish
		{
			add
			{
				Action action = this.loadFinishAction;
				Action action2;
				do
				{
					action2 = action;
					// If another thread changed the field after the read, CompareExchange returns
					// the newer delegate, which differs from action2, so the loop combines against
					// that newer value on the next pass.
					action = System.Threading.Interlocked.CompareExchange<Action>(ref this.loadFinishAction, (Action)Delegate.Combine(action2, value), action);
				}
				while (action != action2);
			}
			remove
			{
				Action action = this.loadFinishAction;
				Action action2;
				do
				{
					action2 = action;
					action = System.Threading.Interlocked.CompareExchange<Action>(ref this.loadFinishAction, (Action)Delegate.Remove(action2, value), action);
				}
				while (action != action2);
			}
		}

		
		/// <summary>
		/// Registers under "AlertMediator" and does nothing else. The view, the proxy lookup and
		/// all event wiring wait for Func_Init.
		/// </summary>
		public GAAlertMediator() : base("AlertMediator")
		{
		
		}

		
		/// <summary>
		/// Builds the alert view. It takes the UI asset from the assets manager, or builds one
		/// under GAEntry.getpath when none is registered, wires every view event to a handler,
		/// shows the view and only then runs the base initialisation.
		/// </summary>
		public override void Func_Init()
		{
			this._gProxy = (base.Facade.RetrieveProxy("GameProxy") as GAGameProxy);
			UIAsset uIAsset = GAAssetsManager.Instance.GetUIAsset(GAUILib.Alert);
			if (uIAsset == null)
			{
				uIAsset = new UIAsset(50000003u, "alert", GAEntry.getpath + "/ui/alert", -1);
			}

			this.ViewComponent = new GAAlertView(uIAsset);
			this.ViewComponent.loadFinish += new Action(this.Func_LoadFinish);
			// Removing before adding keeps at most one Func_ExitAlert subscription on this view.
			this.ViewComponent.exitAlertVar -= new Action<GameObject>(this.Func_ExitAlert);
			this.ViewComponent.exitAlertVar += new Action<GameObject>(this.Func_ExitAlert);
			this.ViewComponent.btnMoreVar += new GAAlertView.BtnMore(this.Func_BtnMore);
			this.ViewComponent.btnCzForSelt += new GAAlertView.BtnCzForSelt(this.Func_BtnCzForSelt);
			this.ViewComponent.exitLoginRoomFailAlertVar += new Action<GameObject>(this.Func_ExitLoginRoomFailAlert);
			this.ViewComponent.onSubmitBtnInVoteAlert += new GAAlertView.OnSubmitBtnInVoteAlert(this.Func_OnSubmitBtnInVoteAlert);
			this.ViewComponent.getJIujijin += new GAAlertView.GetJiujijin(this.Func_GetJiuJiJin);
			this.ViewComponent.BtnSubmitVar += new Action(this.Func_BtnSubmit);
			this.ViewComponent.CloseMatchResultVar += new Action(this.Func_CloseMatchResult);
			this.ViewComponent.CancleSettlementLockVar += new Action(this.Func_CancleSettlementLock);
			this.ViewComponent.getAwardCallBackVar += new Action(this.Func_GetAwardCallBack);
			this.ViewComponent.closeDescriptionCallBackVar += new Action(this.Func_CloseAwardDescription);
			this.ViewComponent.closeOldUserBackVar += new Action(this.Func_CloseOldUserBack);
			this.ViewComponent.submitOldUserBackVar += new Action<string>(this.Func_SubmitOldUserBack);
			this.ViewComponent.nobeanToSetMoble += new Action<GameObject>(this.Func_NobeanToSetMoble);
			this.ViewComponent.submitShareGetAwardVar += new Action(this.Func_ShareToFrientCircle);
			this.ViewComponent.toRecharge += new Action<Action<bool>>(this.Func_RechargeFavourableSubmit);
			this.ViewComponent.closeRechargeFavourable += new Action(this.Func_CloseRechargeFavourable);
			this.ViewComponent.TextureErrorCallBack += new Action<bool>(this.Func_Callback);
			// The view loads asynchronously. When it finishes, its loadFinish event calls
			// Func_LoadFinish, subscribed above.
			this.ViewComponent.Func_Show();
            base.Func_Init();
		}

		
		/// <summary>
		/// Unsubscribes the handlers wired in Func_Init. Any event added there needs a matching
		/// removal here, or the view keeps references to this mediator.
		/// </summary>
		public override void OnRemove()
		{
			this.ViewComponent.loadFinish -= new Action(this.Func_LoadFinish);
			this.ViewComponent.exitAlertVar -= new Action<GameObject>(this.Func_ExitAlert);
			this.ViewComponent.btnMoreVar -= new GAAlertView.BtnMore(this.Func_BtnMore);
			this.ViewComponent.btnCzForSelt -= new GAAlertView.BtnCzForSelt(this.Func_BtnCzForSelt);
			this.ViewComponent.exitLoginRoomFailAlertVar -= new Action<GameObject>(this.Func_ExitLoginRoomFailAlert);
			this.ViewComponent.onSubmitBtnInVoteAlert -= new GAAlertView.OnSubmitBtnInVoteAlert(this.Func_OnSubmitBtnInVoteAlert);
			this.ViewComponent.getJIujijin -= new GAAlertView.GetJiujijin(this.Func_GetJiuJiJin);
			this.ViewComponent.loadFinish -= new Action(this.Func_LoadFinish);
			this.ViewComponent.BtnSubmitVar -= new Action(this.Func_BtnSubmit);
			this.ViewComponent.CloseMatchResultVar -= new Action(this.Func_CloseMatchResult);
			this.ViewComponent.CancleSettlementLockVar -= new Action(this.Func_CancleSettlementLock);
			this.ViewComponent.getAwardCallBackVar -= new Action(this.Func_GetAwardCallBack);
			this.ViewComponent.closeDescriptionCallBackVar -= new Action(this.Func_CloseAwardDescription);
			this.ViewComponent.closeOldUserBackVar -= new Action(this.Func_CloseOldUserBack);
			this.ViewComponent.submitOldUserBackVar -= new Action<string>(this.Func_SubmitOldUserBack);
			this.ViewComponent.nobeanToSetMoble -= new Action<GameObject>(this.Func_NobeanToSetMoble);
			this.ViewComponent.submitShareGetAwardVar -= new Action(this.Func_ShareToFrientCircle);
			this.ViewComponent.toRecharge -= new Action<Action<bool>>(this.Func_RechargeFavourableSubmit);
			this.ViewComponent.closeRechargeFavourable -= new Action(this.Func_CloseRechargeFavourable);
			this.ViewComponent.TextureErrorCallBack -= new Action<bool>(this.Func_Callback);
			base.OnRemove();
		}


		/// <summary>
		/// Closes whichever alert panel owns the clicked button. It hides the button's parent and
		/// picks the mask key from the parent's name: "type0", "middlealert" and "base" map to
		/// their own keys, and any other name falls back to "AlertMediator". Func_CloseAlert then
		/// restarts input, unlocks "AlertMediator" and raises dealFinish.
		/// </summary>
		private void Func_ExitAlert(GameObject go)
		{
			go.transform.parent.gameObject.SetActive(false);
			if (go.transform.parent.name == "type0")
			{
				GAUIMask.InstanceVar.Func_UnLock("AlertMediatorSHOW_MESSAGE");
			}
			else if (go.transform.parent.name == "middlealert")
			{
				GAUIMask.InstanceVar.Func_UnLock("AlertMediatorSHOW_MESSAGE_MIDDLE");
			}
			else if (go.transform.parent.name == "base")
			{
				GAUIMask.InstanceVar.Func_UnLock("AlertMediatorSHOW_MESSAGE_PUBLIC");
			}
			else
			{
				GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
			}
			this.Func_CloseAlert();
		}
		/// <summary>
		/// Button-signature wrapper that ignores the GameObject and forwards to Func_ToScore.
		/// </summary>
		private void Func_ToGoToScore(GameObject go)
		{
			this.Func_ToScore();
		}

		
		/// <summary>
		/// Raises the external loadFinish subscribers before the base class's load handling runs.
		/// </summary>
		protected override void Func_LoadFinish()
		{
			if (this.loadFinishAction != null)
			{
				this.loadFinishAction.Invoke();
			}
			base.Func_LoadFinish();
		}

		
		/// <summary>
		/// Typed view over the base m_viewComponent field. The getter casts, and the setter accepts
		/// null, which the destroy case uses.
		/// </summary>
		public new GAAlertView ViewComponent
		{
			get
			{
				return (GAAlertView)m_viewComponent;
			}
			set
			{
				m_viewComponent = value;
			}
		}

		
		/// <summary>
		/// Each name here must also have a case in HandleNotification to do anything.
		/// "AlertMediatoroperate finish" is listed but has no case, so it reaches the default
		/// branch and is ignored.
		/// </summary>
		public override IList<string> ListNotificationInterests()
		{
			return new List<string>
			{
				"AlertMediatorshow",
				"AlertMediatorload",
				"AlertMediatorclose",
				"AlertMediatordestroy",
				"AlertMediatorshow message",
				"AlertMediatordeallobbymessage",
				"AlertMediatorshow_message_public",
				"AlertMediatoroperate finish",
				"AlertMediatordealfinishcallback",
				"AlertMediatorshowjiujijinalert",
				"AlertMediatorsend to server showjiujijinalert",
				"AlertMediatorshowautotweenalert",
				"AlertMediatorset auto tween alert state",
				"AlertMediatorhideautotweenalert",
				"AlertMediatorshowmanualtweenalert",
				"AlertMediatorplaygetcrabeffect",
				"AlertMediatorhidegetcrabeffect",
				"AlertMediatorexitalert",
				"AlertMediatorexitallalert",
				"showsettlementresult",
				"showmatchsettlementresult",
				"closepregameresult",
				"AlertMediatorhidecurautotweenaler",
				"show novice packs carbs",
				"show old user back award",
				"cancle old user back input",
				"AlertMediatorgetjiujijin",
				"AlertMediatorshow share get award",
				"AlertMediatorshow share award",
				"AlertMediatorshow_message_middle",
				"AlertMediatorconnectfail",
				"AlertMediatorHALL_ROOM_LOGOUT",
				"AlertMediatorloginhall_fail",
				"AlertMediatorloginroom_fail",
				"AlertMediatornewversion_notify",
				"AlertMediatornewversion_update",
				"AlertMediatorexitalertpublic",
				"AlertMediatorshow recharge favourable",
				"AlertMediatorshowalertwithbtntime",
				"AlertMediatorremovetimealertscript",
				"AlertMediatorcheck same ip",
				"AlertMediatorhide same ip",
				"AlertMediatorshow friend table sign"
			};
		}

		
		/// <summary>
		/// Two phases. While the base reports waiting or loading, show and load create the view,
		/// the "show message" notification is drawn right away on the default alert, and every
		/// other notification is handed to Func_Enqueue. Once ready, each name is dispatched by the
		/// switch.
		/// </summary>
		public override void HandleNotification(INotification notification)
		{
			if (this.waiting || this.isLoading)
			{
				if (notification.Name.Equals("AlertMediatorshow") || notification.Name.Equals("AlertMediatorload"))
				{
					// Func_Init creates the view here. The same show or load notification is still
					// passed to Func_Enqueue by the next branch.
					Func_Init();
				}
				if (!notification.Name.Equals("AlertMediatorshow message"))
				{
					base.Func_Enqueue(notification);
				}
				else
				{
					// The GAAlertView is not usable yet, so a plain message goes straight to the
					// prebuilt Main.instance.deaufltAlert.
					this.InitPreAlertView(notification);
				}
				return;
			}
			// Runs for every notification handled in the ready phase, before the switch.
			Main.instance.StopTimeOutCheck();
			string name = notification.Name;
			switch (name)
			{
			case "AlertMediatorload":
				this.ViewComponent.Func_Show();
				break;
			case "AlertMediatorshow":
				this.ViewComponent.Func_Show();
				break;
			case "AlertMediatorclose":
				this.ViewComponent.Func_Hide();
				GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
				break;
			// After this case ViewComponent is null. The null-checked cases then do nothing, while
			// the unchecked cases require a view to be present.
			case "AlertMediatordestroy":
			{
				if (this.ViewComponent != null)
				{
					this.ViewComponent.Func_Destroy();
					this.ViewComponent = null;
				}
				break;
			}
			case "AlertMediatorshow message":
			{
				// The `as` cast yields null for a body of any other type, and that null is passed
				// to the view unchanged.
				AlertInfo alertInfo = notification.Body as AlertInfo;
				this.ViewComponent.Func_ShowBaseMsg(alertInfo);
				break;
			}
			case "AlertMediatordeallobbymessage":
				this.Func_ShowLobbyMessageByType();
				break;
			case "AlertMediatorshow_message_public":
				if (this.ViewComponent != null)
				{
					this.ViewComponent.Func_ShowMsg(notification.Body as AlertInfo);
				}
				break;
			case "AlertMediatorshow_message_middle":
				if (this.ViewComponent != null)
				{
					this.ViewComponent.Func_ShowMsgMiddle(notification.Body as AlertInfo);
				}
				break;
			case "AlertMediatordealfinishcallback":
				this.Func_Callback(true);
				break;
			case "AlertMediatorshowjiujijinalert":
				this.Func_ShowJiuJiJinAlert();
				break;
			case "AlertMediatorsend to server showjiujijinalert":
				this.Func_SendToServerForJiuJiJinAlert();
				break;
			case "AlertMediatorshowautotweenalert":
				if (this.ViewComponent != null)
				{
					this.ViewComponent.ShowAutoTweenAlert();
				}
				break;
			case "AlertMediatorset auto tween alert state":
				if (this.ViewComponent != null)
				{
					// Convert.ToBoolean accepts a bool, the strings "True"/"False" and numbers
					// (non-zero is true). A null body gives false, and other strings throw
					// FormatException.
					this.ViewComponent.SetTweenAlertState(Convert.ToBoolean(notification.Body));
				}
				break;
			case "AlertMediatorhideautotweenalert":
				if (this.ViewComponent != null)
				{
					this.ViewComponent.HideAutoTweenAlertImmediate();
				}
				break;
			case "AlertMediatorshowmanualtweenalert":
				if (this.ViewComponent != null)
				{
					// A direct cast, so a body of the wrong type throws InvalidCastException here,
					// unlike the `as` casts elsewhere.
					this.ViewComponent.ShowManualTweenAlert((GAAlertTweenInfo)notification.Body);
				}
				break;
			case "AlertMediatorplaygetcrabeffect":
				this.ViewComponent.PlayGetCrabEffect((GAAward)notification.Body);
				break;
			case "AlertMediatorhidegetcrabeffect":
				this.ViewComponent.HideGetCrabEffect();
				break;
			case "AlertMediatorexitalert":
				if (this.ViewComponent != null)
				{
					this.ViewComponent.ExitAlertType0();
				}
				break;
			case "AlertMediatorexitallalert":
				if (this.ViewComponent != null)
				{
					this.ViewComponent.ExitAllAlert();
				}
				break;
			case "AlertMediatorexitalertpublic":
				if (this.ViewComponent != null)
				{
					this.ViewComponent.ExitAlertPublic();
				}
				break;
			// The current game is told first, when one exists, and then the view shows the result.
			// Func_BtnSubmit later unlocks the "showsettlementresult" key.
			case "showsettlementresult":
			{
				if (this._gProxy.CurGame != null)
				{
					this._gProxy.CurGame.Func_PreGameResult();
				}
				this.ViewComponent.ShowSettlementResult(notification.Body as PreGameResult);
				break;
			}
			case "showmatchsettlementresult":
			{
				if (this._gProxy.CurGame != null)
				{
					this._gProxy.CurGame.Func_PreGameResult();
				}
				// Inside a scene the match result is shown only once the current match reports
				// IsEnd. Outside a scene it is always shown.
				if (Main.instance.scene != null)
				{
					if (GameClient.GetCurMatchInfo().IsEnd)
					{
						this.ViewComponent.ShowMatchSettlementResult(notification.Body as PreMatchResult);
					}
				}
				else
				{
					this.ViewComponent.ShowMatchSettlementResult(notification.Body as PreMatchResult);
				}
				break;
			}
			case "closepregameresult":
				this.Func_ClosePreGameResult();
				break;
			case "AlertMediatorhidecurautotweenaler":
				if (this.ViewComponent != null)
				{
					this.ViewComponent.HideCurAlertTween();
				}
				break;
			case "show novice packs carbs":
			{
				// Body format is "amount,?,picName,version". For "500,x,gift,3", 500 crab are
				// played with Func_PlayCarbAnimationComplete as the completion, picName becomes
				// "gift" and version becomes "3". The second field is not read, and fewer than
				// four fields throws IndexOutOfRangeException.
				string[] array = notification.Body.ToString().Split(new char[]
				{
					','
				});
				this.ViewComponent.PlayGetCrabEffect(new GAAward(Convert.ToInt32(array[0]), AwardKinds.crab, new Action(this.Func_PlayCarbAnimationComplete), true));
				this.novicePacksPicName = array[2];
				this.novicePacksVersion = array[3];
				break;
			}
			case "show old user back award":
			{
				// Body format is "kind,amount". Kind "1" means coin and anything else means crab,
				// so "1,200" plays 200 coins. The old-user panel is then hidden and the "show old
				// user back" lock taken by the lobby message is released.
				string[] array2 = notification.Body.ToString().Split(new char[]
				{
					','
				});
				AwardKinds kind = AwardKinds.crab;
				if (array2[0] == "1")
				{
					kind = AwardKinds.coin;
				}
				this.ViewComponent.PlayGetCrabEffect(new GAAward(Convert.ToInt32(array2[1]), kind, new Action(this.Func_PlayAnimationCompleteOldUserBack), true));
				this.ViewComponent.HideOldUserBack();
				GAUIMask.InstanceVar.Func_UnLock("show old user back");
				break;
			}
			case "cancle old user back input":
				this.ViewComponent.CancleInput();
				break;
			case "AlertMediatorgetjiujijin":
				this.Func_ShowJiuJiJinAlert();
				break;
			case "AlertMediatorshow share get award":
			{
				// The lock key equals the notification name.
				GAUIMask.InstanceVar.Func_Lock("AlertMediatorshow share get award", 19);
				this.ViewComponent.ShowShareGetAward();
				break;
			}
			case "AlertMediatorshow share award":
			{
				// Body format is "kind,amount": "0" is coin, "1" crab, "2" dizmond, "3"
				// red_diamond, and any other value stays coin. The share panel always closes. For
				// "2,30" the effect plays 30 dizmond, while an amount of 0 skips the effect and
				// with it Func_PlayAnimationCompleteShareToFrientCircle.
				string[] array3 = notification.Body.ToString().Split(new char[]
				{
					','
				});
				AwardKinds awardKinds = AwardKinds.coin;
				if (array3[0] == "0")
				{
					awardKinds = AwardKinds.coin;
				}
				else if (array3[0] == "1")
				{
					awardKinds = AwardKinds.crab;
				}
				else if (array3[0] == "2")
				{
					awardKinds = AwardKinds.dizmond;
				}
				else if (array3[0] == "3")
				{
					awardKinds = AwardKinds.red_diamond;
				}
				this.ViewComponent.CloseShareGetAward(null);
				int num = Convert.ToInt32(array3[1]);
				if (num != 0)
				{
					this.ViewComponent.PlayGetCrabEffect(new GAAward(num, awardKinds, new Action(this.Func_PlayAnimationCompleteShareToFrientCircle), true));
				}
				break;
			}
			case "AlertMediatorconnectfail":
				// These five cases cast the body directly, so any body that is not a
				// GAAlertEventInfo throws InvalidCastException.
				this.Func_ConnectFail((GAAlertEventInfo)notification.Body);
				break;
			case "AlertMediatorHALL_ROOM_LOGOUT":
				this.Func_HallRoomLogout((GAAlertEventInfo)notification.Body);
				break;
			case "AlertMediatorloginhall_fail":
				this.Func_LoginHallFail((GAAlertEventInfo)notification.Body);
				break;
			case "AlertMediatorloginroom_fail":
				this.Func_LoginRoomFailBytype((GAAlertEventInfo)notification.Body);
				break;
			case "AlertMediatornewversion_notify":
				this.Func_NewversionNotify((GAAlertEventInfo)notification.Body);
				break;
			case "AlertMediatornewversion_update":
				this.Func_NewVersionUpdate((GAAlertEventInfo)notification.Body);
				break;
			case "AlertMediatorshow recharge favourable":
				// The favourable-recharge panel opens only while RechargeItem_Yh.pup_window is
				// set. Otherwise the notification is ignored.
				if (RechargeItem_Yh.pup_window)
				{
					this.Func_OpenRechargeFavourable();
				}
				break;
			case "AlertMediatorshowalertwithbtntime":
				this.ViewComponent.ShowMsgWithTime((AlertInfo)notification.Body);
				break;
			case "AlertMediatorremovetimealertscript":
				this.ViewComponent.ReMoveTimeAlertScript();
				break;
			case "AlertMediatorcheck same ip":
				this.ViewComponent.CheckSameIp();
				break;
			case "AlertMediatorhide same ip":
				this.ViewComponent.HideSameIp();
				break;
			case "AlertMediatorshow friend table sign":
			{
				// Returns early when a room proxy exists but is not in the friend-table view. A
				// missing proxy does not block the rest.
				GARoomProxy gARoomProxy = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
				if (gARoomProxy != null && !gARoomProxy.isFriendTableViewVar)
				{
					return;
				}
				// Shown only when FrdCenterClient has a banner. The banner is then cleared, so the
				// next notification does nothing until a new banner arrives, and the current local
				// time is saved in PlayerPrefs as a culture-formatted string.
				Friend_Pup_Adban pupAdBanner = FrdCenterClient.GetPupAdBanner();
				if (pupAdBanner != null)
				{
					this.ViewComponent.ShowFriendSpecialItem(new AlertInfo(GATextManager.Instance.GetByID("130090"), string.Empty, GATextManager.Instance.GetByID("260007"), new Action(this.Func_IKnow), false), (string)notification.Body, pupAdBanner.pic_vesion.ToString(), true);
					FrdCenterClient.ClearPupAdBanner();
					PlayerPrefs.SetString("last pop sign time", DateTime.Now.ToString());
					PlayerPrefs.Save();
				}
				break;
			}
			default:
				
				break;
			}
		}

		/// <summary>
		/// Single-button update prompt. It stores SparamVar as the proxy's NewVersionUrl and stops
		/// input under "AlertMediator". A text of "-" or empty switches to the texture layout with
		/// the title alone, and either layout's button runs Func_UpdateNewVersion.
		/// </summary>
		private void Func_NewVersionUpdate(GAAlertEventInfo ainfo)
		{
			MessageBoxType idtypeVar = (MessageBoxType)ainfo.IdtypeVar;
			int igradeVar = ainfo.IgradeVar;
			string stitleVar = ainfo.StitleVar;
			string stextVar = ainfo.StextVar;
			string icon_idVar = ainfo.Icon_idVar;
			string sparamVar = ainfo.SparamVar;
			GAAlertProxy gAAlertProxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;
			gAAlertProxy.NewVersionUrl = ainfo.SparamVar;
			InputMng.instance.Stop("AlertMediator");
			if (stextVar.Equals("-") || stextVar.Equals(string.Empty))
			{
				this.ViewComponent.Func_ShowMessageWithTexture(new AlertInfo(stitleVar, string.Empty, GATextManager.Instance.GetByID("130009"), new Action(this.Func_UpdateNewVersion), false));
			}
			else
			{
				this.ViewComponent.Func_ShowBaseMsg(new AlertInfo(stitleVar, stextVar, GATextManager.Instance.GetByID("130009"), new Action(this.Func_UpdateNewVersion), false));
			}
		}

		/// <summary>
		/// Same "-"/empty rule as Func_NewVersionUpdate, but with two buttons: the left one closes
		/// via Func_CloseNewVersionUptdateAlert and the right one updates. Input is not stopped
		/// here.
		/// </summary>
		private void Func_NewversionNotify(GAAlertEventInfo ainfo)
		{
			MessageBoxType idtypeVar = (MessageBoxType)ainfo.IdtypeVar;
			int igradeVar = ainfo.IgradeVar;
			string stitleVar = ainfo.StitleVar;
			string stextVar = ainfo.StextVar;
			string icon_idVar = ainfo.Icon_idVar;
			string sparamVar = ainfo.SparamVar;
			GAAlertProxy gAAlertProxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;
			gAAlertProxy.NewVersionUrl = ainfo.SparamVar;
			if (stextVar.Equals("-") || stextVar.Equals(string.Empty))
			{
				this.ViewComponent.Func_ShowMessageWithTexture(new AlertInfo(stitleVar, string.Empty, GATextManager.Instance.GetByID("130038"), GATextManager.Instance.GetByID("130009"), new Action(this.Func_CloseNewVersionUptdateAlert), new Action(this.Func_UpdateNewVersion), BtnColor.red, BtnColor.green, false));
			}
			else
			{
				this.ViewComponent.Func_ShowBaseMsg(new AlertInfo(stitleVar, stextVar, GATextManager.Instance.GetByID("130038"), GATextManager.Instance.GetByID("130009"), new Action(this.Func_CloseNewVersionUptdateAlert), new Action(this.Func_UpdateNewVersion), BtnColor.red, BtnColor.green, false));
			}
		}

		/// <summary>
		/// Entry for the login-room-fail notification. It always passes isactive false.
		/// </summary>
		private void Func_LoginRoomFailBytype(GAAlertEventInfo ainfo)
		{
			this.Func_DealLoginRoomFailBytype(ainfo, false);
		}

		/// <summary>
		/// Closes the type0 view alert and the default alert. Func_CloseAlert raises dealFinish
		/// before the default alert is hidden.
		/// </summary>
		private void Func_ExitAlertType0()
		{
			this.ViewComponent.ExitAlertType0();
			this.Func_CloseAlert();
			this.CloseDeaufltAlert();
			GAAlertProxy gAAlertProxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;
		}

		/// <summary>
		/// Configures the default alert's NGUI UIRoot for constrained scaling against a 640-unit
		/// manual height. Does nothing when no default alert exists.
		/// </summary>
		private void UptateDeaufltAlertMode()
		{
			if (Main.instance.deaufltAlert == null)
			{
				return;
			}
			Main.instance.deaufltAlert.GetComponent<UIRoot>().manualHeight = 640;
			Main.instance.deaufltAlert.GetComponent<UIRoot>().fitHeight = true;
			Main.instance.deaufltAlert.GetComponent<UIRoot>().scalingStyle = UIRoot.Scaling.Constrained;
			Main.instance.deaufltAlert.GetComponent<UIRoot>().shrinkPortraitUI = true;
			Main.instance.deaufltAlert.GetComponent<UIRoot>().adjustByDPI = true;
		}

		/// <summary>
		/// Counterpart of InitPreAlertView. It hides the default alert if present and always
		/// releases the "AlertMediator" mask lock.
		/// </summary>
		private void CloseDeaufltAlert()
		{
			if (Main.instance.deaufltAlert != null)
			{
				Main.instance.deaufltAlert.SetActive(false);
			}
			GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
		}

		/// <summary>
		/// The three confirm handlers run the stored callback and then close the default alert.
		/// When the callback is null, the press is ignored and the alert stays open.
		/// </summary>
		private void CenterConfirm(GameObject go)
		{
			if (this.cancerClick != null)
			{
				this.cancerClick();
				this.CloseDeaufltAlert();
			}
		}

		private void LeftConfirm(GameObject go)
		{
			if (this.leftClick != null)
			{
				this.leftClick();
				this.CloseDeaufltAlert();
			}
		}

		private void RightConfirm(GameObject go)
		{
			if (this.rightClick != null)
			{
				this.rightClick();
				this.CloseDeaufltAlert();
			}
		}

		/// <summary>
		/// Closes on the press-down event only (ispress true), not on release.
		/// </summary>
		private void Exit(GameObject go, bool ispress)
		{
			if (go != null && ispress)
			{
				this.CloseDeaufltAlert();
			}
		}

		/// <summary>
		/// Draws an AlertInfo on Main.instance.deaufltAlert before the real view exists. It
		/// re-parents the alert under Main at unit scale, wires the three buttons, fills the title,
		/// message and button labels, and then chooses buttons. Center shows when CenterEvent is
		/// set, and a LeftEvent or RightEvent hides it. For example, Left and Right both set shows
		/// only left and right.
		/// </summary>
		private void InitPreAlertView(INotification notification)
		{
			this.UptateDeaufltAlertMode();
			// Locked under "AlertMediator" and released by CloseDeaufltAlert.
			GAUIMask.InstanceVar.Func_Lock("AlertMediator", 199);
			GameObject gameObject = Main.instance.gameObject;
			GameObject gameObject2 = Main.instance.deaufltAlert;
			gameObject2.transform.parent = gameObject.transform;
			gameObject2.transform.localPosition = Vector3.zero;
			gameObject2.transform.localScale = Vector3.one;
			Transform transform = gameObject2.transform;
			AlertInfo alertInfo = notification.Body as AlertInfo;
			gameObject2.SetActive(true);
			GameObject gameObject3 = transform.Find("btn_center").gameObject;
			GameObject gameObject4 = transform.Find("btn_left").gameObject;
			GameObject gameObject5 = transform.Find("btn_right").gameObject;
			ButtonEvent.Get(gameObject3).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.CenterConfirm));
			ButtonEvent.Get(gameObject4).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.LeftConfirm));
			ButtonEvent.Get(gameObject5).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.RightConfirm));
			InputMng.instance.Add(gameObject4, new Action<GameObject>(this.LeftConfirm));
			GameObject gameObject6 = transform.Find("btn_exit").gameObject;
			gameObject6.gameObject.SetActive(false);
			// Clearing onPress before assigning leaves Exit as the only press handler, even when
			// the same default alert is reused.
			UIEventListener.Get(gameObject6).onPress = null;
			UIEventListener.Get(gameObject6).onPress = new UIEventListener.BoolDelegate(this.Exit);
			InputMng.instance.Add(gameObject6, this.exitAlert);
			UILabel component = transform.Find("Label_msg").GetComponent<UILabel>();
			UILabel component2 = transform.Find("Label_title").GetComponent<UILabel>();
			UILabel component3 = gameObject3.transform.Find("Sprite").GetComponent<UILabel>();
			UILabel component4 = gameObject4.transform.Find("Sprite").GetComponent<UILabel>();
			UILabel component5 = gameObject5.transform.Find("Sprite").GetComponent<UILabel>();
			string message = alertInfo.Message;
			component.text = message;
			component3.text = alertInfo.Btnokname;
			component4.text = alertInfo.Btnnameleft;
			component5.text = alertInfo.Btnnamelright;
			component2.text = alertInfo.Title;
			// The exit button is shown only for IsShowExitRt, and in that case the center button
			// is not registered with InputMng below.
			if (alertInfo.IsShowExitRt)
			{
				gameObject6.gameObject.SetActive(true);
				UIEventListener.Get(gameObject6).onPress = null;
				UIEventListener.Get(gameObject6).onPress = new UIEventListener.BoolDelegate(this.Exit);
				InputMng.instance.Add(gameObject6, this.exitAlert);
			}
			else
			{
				gameObject6.gameObject.SetActive(false);
			}
			if (alertInfo.CenterEvent != null)
			{
				gameObject3.gameObject.SetActive(true);
				GAAlertView.Func_setBtnCoror(gameObject3, alertInfo.Btncolorcenter);
				this.cancerClick = null;
				// Setting the field to null first drops the previous alert's callback. Combining
				// null with CenterEvent then yields CenterEvent alone.
				this.cancerClick = (Action)Delegate.Combine(this.cancerClick, alertInfo.CenterEvent);
				if (!alertInfo.IsShowExitRt)
				{
					InputMng.instance.Add(gameObject3, new Action<GameObject>(this.CenterConfirm));
				}
			}
			else
			{
				gameObject3.gameObject.SetActive(false);
			}
			if (alertInfo.LeftEvent != null)
			{
				gameObject3.gameObject.SetActive(false);
				gameObject4.SetActive(true);
				GAAlertView.Func_setBtnCoror(gameObject4, alertInfo.Btncolorleft);
				this.leftClick = null;
				this.leftClick = (Action)Delegate.Combine(this.leftClick, alertInfo.LeftEvent);
				InputMng.instance.Add(gameObject4, new Action<GameObject>(this.LeftConfirm));
			}
			else
			{
				gameObject4.gameObject.SetActive(false);
			}
			if (alertInfo.RightEvent != null)
			{
				gameObject3.gameObject.SetActive(false);
				gameObject5.gameObject.SetActive(true);
				GAAlertView.Func_setBtnCoror(gameObject5, alertInfo.Btncolorright);
				this.rightClick = null;
				this.rightClick = (Action)Delegate.Combine(this.rightClick, alertInfo.RightEvent);
			}
			else
			{
				gameObject5.gameObject.SetActive(false);
			}
			// With no event at all, the center button is shown by itself. Its callback is null, so
			// CenterConfirm ignores presses on it.
			if (alertInfo.CenterEvent == null && alertInfo.LeftEvent == null && alertInfo.RightEvent == null)
			{
				gameObject3.gameObject.SetActive(true);
				this.cancerClick = null;
				this.cancerClick = (Action)Delegate.Combine(this.cancerClick, alertInfo.CenterEvent);
				if (!alertInfo.IsShowExitRt)
				{
					InputMng.instance.Add(gameObject3, new Action<GameObject>(this.CenterConfirm));
				}
			}
		}

		/// <summary>
		/// Handles the message at the front of AlertProxy.qeventInfo. Peek leaves it queued and
		/// throws InvalidOperationException on an empty queue. It locks "AlertMediator" first.
		/// Types that only need skipping unlock and call Func_Callback(true) at once. Dialog types
		/// keep the lock until a button handler releases it.
		/// </summary>
		public void Func_ShowLobbyMessageByType()
		{
			GAAlertProxy gAAlertProxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;
			GAAlertEventInfo gAAlertEventInfo = gAAlertProxy.qeventInfo.Peek();
			MessageBoxType idtypeVar = (MessageBoxType)gAAlertEventInfo.IdtypeVar;
			int igradeVar = gAAlertEventInfo.IgradeVar;
			string stitleVar = gAAlertEventInfo.StitleVar;
			string stextVar = gAAlertEventInfo.StextVar;
			string icon_idVar = gAAlertEventInfo.Icon_idVar;
			string sparamVar = gAAlertEventInfo.SparamVar;
			GAUIMask.InstanceVar.Func_Lock("AlertMediator", 59);
			// Type 100 is tested as a raw int before the enum switch. It re-enters
			// HandleNotification as a "show message" whose button sends "open gift".
			if (gAAlertEventInfo.IdtypeVar == 100)
			{
				GameFacade.Instance.SendNotification("AlertMediatorshow message", new AlertInfo(GATextManager.Instance.GetByID("130145"), GATextManager.Instance.GetByID("130144"), GATextManager.Instance.GetByID("130146"), new Action(this.Func_OpenMall)));
				return;
			}
			switch (idtypeVar)
			{
			case MessageBoxType.msgtype_noon_text:
				this.ViewComponent.Func_ShowMsg(new AlertInfo(stitleVar, stextVar, GATextManager.Instance.GetByID("260005"), delegate
				{
					this.Func_CloseAlert();
				}, true));
				break;
			// Both update types unlock and raise dealFinish(true) before showing their prompt, so
			// the queue step is reported done before the user answers.
			case MessageBoxType.msgyype_check_forceupdate:
				GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
				this.Func_Callback(true);
				this.Func_NewVersionUpdate(gAAlertEventInfo);
				break;
			case MessageBoxType.msgyype_check_forcereinstall:
				GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
				this.Func_Callback(true);
				this.Func_NewversionNotify(gAAlertEventInfo);
				break;
			case MessageBoxType.msgtype_network_error:
				this.ViewComponent.Func_ShowBaseMsg(new AlertInfo(stitleVar, stextVar, GATextManager.Instance.GetByID("130006"), new Action(this.Func_ExitGameCallback), false));
				break;
			case MessageBoxType.msgtype_shangxianqiyong:
				GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
				this.Func_Callback(true);
				break;
			case MessageBoxType.msgtype_crabjjjjzhanghao:
				GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
				this.Func_Callback(true);
				break;
			case MessageBoxType.msgtype_crabjjjshangxian:
				GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
				this.Func_Callback(true);
				break;
			case MessageBoxType.msgtype_maintenance:
				GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
				this.Func_Callback(true);
				break;
			// Refusing sends "exit application" and agreeing calls AgreeLicence. Neither button
			// unlocks the mask from this class.
			case MessageBoxType.msgtype_license:
				this._licenseText = GATextManager.Instance.GetByID("130017");
				if (!string.IsNullOrEmpty(stextVar) && !stextVar.Equals("-"))
				{
					this._licenseText = stextVar;
				}
				this.ViewComponent.Func_ShowLicenseAlert(new AlertInfo(stitleVar, this._licenseText, GATextManager.Instance.GetByID("130018"), GATextManager.Instance.GetByID("130019"), new Action(this.Func_ExitGameCallback), new Action(this.Func_Agree), BtnColor.red, BtnColor.green, false));
				break;
			case MessageBoxType.msgtype_uppateoffline:
				GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
				this.Func_Callback(true);
				break;
			case MessageBoxType.msgtype_signinalert:
				// A sign-in alert with a non-empty SparamVar shows the special item with input
				// stopped, and Func_IKnow finishes it. Without SparamVar it is skipped.
				if (gAAlertEventInfo != null && !string.IsNullOrEmpty(gAAlertEventInfo.SparamVar))
				{
					InputMng.instance.Stop("AlertMediator");
					this.ViewComponent.ShowSpecialItem(new AlertInfo(GATextManager.Instance.GetByID("130090"), string.Empty, GATextManager.Instance.GetByID("260007"), new Action(this.Func_IKnow), false), gAAlertEventInfo, false);
				}
				else
				{
					GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
					this.Func_Callback(true);
				}
				break;
			case MessageBoxType.msgtype_bank_transfer_recharge:
				GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
				this.Func_Callback(true);
				break;
			// The view receives Func_Callback so that it can report completion itself. When
			// pup_window is off, the message is skipped.
			case MessageBoxType.msgtype_recharge_favourable_alert:
				if (RechargeItem_Yh.pup_window)
				{
					this.ViewComponent.ShowRechargeFavourable(new Action<bool>(this.Func_Callback));
				}
				else
				{
					GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
					this.Func_Callback(true);
				}
				break;
			case MessageBoxType.msgtype_wxcallback:
				GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
				this.Func_Callback(true);
				break;
			case MessageBoxType.msgtype_update_name:
			{
				// Text 130021 is formatted with the player's current username. The left button
				// closes and the right one opens the change-name flow.
				string id = GATextManager.Instance.GetByID("130021", XDataMessage.m_GameClient.GetMyUserName());
				this.ViewComponent.Func_ShowMsg(new AlertInfo(stitleVar, id, GATextManager.Instance.GetByID("130022"), GATextManager.Instance.GetByID("130023"), new Action(this.Func_CloseAlert), new Action(this.Func_ToModifyuserName), BtnColor.red, BtnColor.green, false));
				break;
			}
			case MessageBoxType.msgtype_update_idcard:
			{
				string id = GATextManager.Instance.GetByID("130025");
				this.ViewComponent.Func_ShowMsg(new AlertInfo(GATextManager.Instance.GetByID("130024"), id, GATextManager.Instance.GetByID("130026"), GATextManager.Instance.GetByID("130027"), new Action(this.Func_CloseAlert), new Action(this.Func_ToModifyIdCard), BtnColor.red, BtnColor.green, false));
				break;
			}
			case MessageBoxType.msgtype_id_error:
				GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
				this.Func_Callback(true);
				break;
			case MessageBoxType.msgtype_setphonenum:
			{
				string id = GATextManager.Instance.GetByID("130079");
				this.ViewComponent.Func_ShowMsg(new AlertInfo(stitleVar, id, GATextManager.Instance.GetByID("130022"), GATextManager.Instance.GetByID("130033"), new Action(this.Func_CloseAlert), new Action(this.Func_ToSetMobile), BtnColor.red, BtnColor.green, false));
				break;
			}
			
			// These two types take no action here. The lock taken above stays in place and
			// dealFinish is not raised from this method.
			case MessageBoxType.msgtype_login_xieyi2:
			case MessageBoxType.msgtype_login_xieyi3:
				break;
			case MessageBoxType.EXCHANGE_DETAIL_STATE:
				GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
				this.Func_Callback(true);
				break;
			// Completion comes later from the head-portrait mediator's finish event, which
			// Func_ToSetHeadImage hooks to Func_Callback.
			case MessageBoxType.msgtype_change_headimage:
				this.Func_ToSetHeadImage();
				GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
				break;
			// Releases the lock and takes it again under the same key with a different second
			// argument. Input is stopped under the "show novice packs carbs" key.
			case MessageBoxType.msgtype_novice_packs:
				GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
				GAUIMask.InstanceVar.Func_Lock("AlertMediator", 19);
				InputMng.instance.Stop("show novice packs carbs");
				this.ViewComponent.OpenNovicePacks();
				break;
			// Moves the lock from "AlertMediator" to "show old user back", which the award
			// notification and Func_CloseOldUserBack release.
			case MessageBoxType.msgtype_center_old_user:
				GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
				GAUIMask.InstanceVar.Func_Lock("show old user back", 19);
				this.ViewComponent.ShowOldUserBack(sparamVar);
				break;
			// Hands off to the lucky-card mediator with the server text. The mask alpha is set to
			// 255 before it shows.
			case MessageBoxType.msgtype_center_lucky_card:
				GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
				GAUIMask.InstanceVar.Func_SetMaskAlpha(255);
				base.SendNotification("LuckyCardMediatorshow", stextVar);
				break;
			case MessageBoxType.MONTH_CARD:
				this.Func_OpenMonthCard();
				break;
			// Unlisted types are skipped: unlock and report done.
			default:
				GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
				this.Func_Callback(true);
				break;
			}
		}

		private void Func_OpenMall()
		{
			base.SendNotification("open gift");
		}

		/// <summary>
		/// Hooks Func_Callback to the month-card mediator's finish with remove-then-add, so
		/// repeated opens keep one subscription, then shows that mediator.
		/// </summary>
		private void Func_OpenMonthCard()
		{
			GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
			GAMonthCardMediator gAMonthCardMediator = GameFacade.Instance.RetrieveMediator("MonthCardMediator") as GAMonthCardMediator;
			gAMonthCardMediator.finish -= new Action<bool>(this.Func_Callback);
			gAMonthCardMediator.finish += new Action<bool>(this.Func_Callback);
			base.SendNotification("MonthCardMediatorshow");
		}

		/// <summary>
		/// Finishing handler for the special-item alerts: it closes every view alert, unlocks,
		/// raises dealFinish(true) and restarts input.
		/// </summary>
		private void Func_IKnow()
		{
			this.ViewComponent.ExitAllAlert();
			GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
			this.Func_Callback(true);
			InputMng.instance.Start("AlertMediator");
		}

		/// <summary>
		/// Declining the update restarts input, unlocks and starts audio clip loading. dealFinish
		/// is not raised from here.
		/// </summary>
		private void Func_CloseNewVersionUptdateAlert()
		{
			InputMng.instance.Start("AlertMediator");
			GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
			GAAssetsManager.Instance.StartLoadingAudioClip();
		}

		/// <summary>
		/// Records SparamVar as the proxy's ConnectFailType unless it is empty or "-". The left
		/// button logs out to re-login and the right one reconnects.
		/// </summary>
		private void Func_ConnectFail(GAAlertEventInfo ainfo)
		{
			GAAlertProxy gAAlertProxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;
			if (!string.IsNullOrEmpty(ainfo.SparamVar) && ainfo.SparamVar != "-")
			{
				gAAlertProxy.ConnectFailType = ainfo.SparamVar;
			}
			InputMng.instance.Stop("AlertMediator");
			this.ViewComponent.Func_ShowBaseMsg(new AlertInfo(ainfo.StitleVar, ainfo.StextVar, GATextManager.Instance.GetByID("130104"), GATextManager.Instance.GetByID("130003"), new Action(this.Func_ReLogin), new Action(this.Func_ReConnectServer), BtnColor.red, BtnColor.green, false));
		}

		/// <summary>
		/// The hall session is logged out before the message appears. Its only button goes back to
		/// account login.
		/// </summary>
		private void Func_LoginHallFail(GAAlertEventInfo ainfo)
		{
			InputMng.instance.Stop("AlertMediator");
			this.Func_LogOutHall();
			this.ViewComponent.Func_ShowBaseMsg(new AlertInfo(ainfo.StitleVar, ainfo.StextVar, GATextManager.Instance.GetByID("130056"), new Action(this.Func_ReloginByAccount), false));
		}

		/// <summary>
		/// When a game room is current but no scene is loaded yet, the prompt is deferred to
		/// Func_WaitPopAlert until a scene exists. Otherwise it logs out and shows the
		/// find-password / login-again choice at once.
		/// </summary>
		private void Func_HallRoomLogout(GAAlertEventInfo ainfo)
		{
			InputMng.instance.Stop("AlertMediator");
			GameRoom curGameRoom = GameClient.GetCurGameRoom();
			if (curGameRoom != null && Main.instance.scene == null)
			{
				Main.instance.StartCoroutine(this.Func_WaitPopAlert(ainfo.StitleVar, ainfo.StextVar));
			}
			else
			{
				this.Func_LogOutHall();
				this.ViewComponent.Func_ShowBaseMsg(new AlertInfo(ainfo.StitleVar, ainfo.StextVar, GATextManager.Instance.GetByID("130055"), GATextManager.Instance.GetByID("130056"), new Action(this.Func_FindPassword), new Action(this.Func_ToLoginagain), BtnColor.red, BtnColor.green, false));
			}
		}

		/// <summary>
		/// Clears the proxy's waiting flag and TableMessageEvent.InitSceneComplete before asking
		/// the alert proxy to log in to the hall again.
		/// </summary>
		private void Func_ReConnectServer()
		{
			InputMng.instance.Start("AlertMediator");
			this._gProxy.IsWaiting = false;
			TableMessageEvent.InitSceneComplete = false;
			GAAlertProxy gAAlertProxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;
			gAAlertProxy.ReLoginHall();
		}

		private void Func_ExitGameCallback()
		{
			base.SendNotification("exit application");
		}

		private void Func_Agree()
		{
			GAAlertProxy gAAlertProxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;
			gAAlertProxy.AgreeLicence();
		}

		/// <summary>
		/// Common close path: restart input, release the "AlertMediator" lock and raise
		/// dealFinish(true).
		/// </summary>
		private void Func_CloseAlert()
		{
			InputMng.instance.Start("AlertMediator");
			GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
			this.Func_Callback(true);
		}

		/// <summary>
		/// Opens change-name with its back button disabled and reports completion through that
		/// mediator's finish event. The alert lock is not released here.
		/// </summary>
		private void Func_ToModifyuserName()
		{
			base.SendNotification("open change name");
			base.SendNotification("ChangeNameMediatorupdateisshowbtnback", false);
			GAChangeNameMediator gAChangeNameMediator = GameFacade.Instance.RetrieveMediator("ChangeNameMediator") as GAChangeNameMediator;
			gAChangeNameMediator.finish -= new Action<bool>(this.Func_Callback);
			gAChangeNameMediator.finish += new Action<bool>(this.Func_Callback);
		}

		private void Func_UpdateNewVersion()
		{
			InputMng.instance.Start("AlertMediator");
			GAAlertProxy gAAlertProxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;
			gAAlertProxy.UpDateGame();
		}

		/// <summary>
		/// Resets to login. It restarts input, closes other UI, empties the alert queue and all
		/// alerts, and leaves the scene when one is loaded. It then subscribes Func_LoginFinish
		/// before showing login, so the password flow starts once the login view has loaded.
		/// </summary>
		private void Func_FindPassword()
		{
			InputMng.instance.Start("AlertMediator");
			base.SendNotification("close all ui except lobby");
			GAAlertProxy gAAlertProxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;
			gAAlertProxy.ClearQuenevent();
			base.SendNotification("AlertMediatorexitallalert");
			if (Main.instance.scene != null)
			{
				base.SendNotification("back lobby", "noMoney");
			}
			GALoginMediator gALoginMediator = base.Facade.RetrieveMediator("LoginMediator") as GALoginMediator;
			gALoginMediator.loadFinishWithName -= new Action<string>(this.Func_LoginFinish);
			gALoginMediator.loadFinishWithName += new Action<string>(this.Func_LoginFinish);
			base.SendNotification("LoginMediatorshow");
			base.SendNotification("LobbyMediatorCloseSharePage");
		}

		/// <summary>
		/// One-shot: it unsubscribes itself first, so only the first login load after
		/// Func_FindPassword opens the phone-login and get-password views.
		/// </summary>
		private void Func_LoginFinish(string name)
		{
			GALoginMediator gALoginMediator = base.Facade.RetrieveMediator("LoginMediator") as GALoginMediator;
			gALoginMediator.loadFinishWithName -= new Action<string>(this.Func_LoginFinish);
			base.SendNotification("LoginMediatorshow phone login");
			GAGetPasswordMediator gAGetPasswordMediator = base.Facade.RetrieveMediator("GetPassworldMediator") as GAGetPasswordMediator;
			gAGetPasswordMediator.finish -= new Action<bool>(this.Func_Callback);
			gAGetPasswordMediator.finish += new Action<bool>(this.Func_Callback);
			base.SendNotification("open get password");
		}

		/// <summary>
		/// Clears client messages and the alert queue, closes all alerts, destroys game resources
		/// and resets the waiting flag before asking for the re-login view.
		/// </summary>
		private void Func_ToLoginagain()
		{
			InputMng.instance.Start("AlertMediator");
			ClientMessageEvent.ClearMessage();
			GAAlertProxy gAAlertProxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;
			gAAlertProxy.ClearQuenevent();
			base.SendNotification("AlertMediatorexitallalert");
			base.SendNotification("destorygamereresource");
			this._gProxy.IsWaiting = false;
			InputMng.instance.Start("AlertMediator");
			base.SendNotification("openrelogin");
		}

		private void Func_ToModifyIdCard()
		{
			base.SendNotification("open id verification");
			GAIDVerificationMediator gAIDVerificationMediator = base.Facade.RetrieveMediator("IDVersificationMediator") as GAIDVerificationMediator;
			gAIDVerificationMediator.dealfinish -= new Action<bool>(this.Func_Callback);
			gAIDVerificationMediator.dealfinish += new Action<bool>(this.Func_Callback);
		}

		private void Func_ToSetMobile()
		{
			base.SendNotification("BindingNumMediatorshow binding");
			GABindingNumMediator gABindingNumMediator = GameFacade.Instance.RetrieveMediator("BindingNumMediator") as GABindingNumMediator;
			gABindingNumMediator.finish -= new Action<bool>(this.Func_Callback);
			gABindingNumMediator.finish += new Action<bool>(this.Func_Callback);
		}

		/// <summary>
		/// Closes every alert before opening the phone-binding view.
		/// </summary>
		private void Func_NobeanToSetMoble(GameObject go)
		{
			base.SendNotification("AlertMediatorexitallalert");
			this.Func_ToSetMobile();
		}

		/// <summary>
		/// Uses the message at the front of the alert queue without removing it, so the queue must
		/// be non-empty.
		/// </summary>
		private void Func_ToScore()
		{
			GAAlertProxy gAAlertProxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;
			GAAlertEventInfo gAAlertEventInfo = gAAlertProxy.qeventInfo.Peek();
			gAAlertProxy.GoToscore(gAAlertEventInfo.SparamVar);
		}

		/// <summary>
		/// The single completion point: it raises dealFinish when set and always restarts input
		/// under "AlertMediator". Other mediators' finish events are pointed here so that their
		/// completion also ends the alert step.
		/// </summary>
		public void Func_Callback(bool flag)
		{
			if (this.dealFinish != null)
			{
				this.dealFinish(flag);
			}
			InputMng.instance.Start("AlertMediator");
		}

		/// <summary>
		/// Opens the mall's order view and reports completion through the mall mediator's finish
		/// event.
		/// </summary>
		public void Func_ToCheckOrder()
		{
			base.SendNotification("MallMediatorGenRateorders");
			GAMallMediator gAMallMediator = base.Facade.RetrieveMediator("MallMediator") as GAMallMediator;
			gAMallMediator.finish -= new Action<bool>(this.Func_Callback);
			gAMallMediator.finish += new Action<bool>(this.Func_Callback);
		}

		/// <summary>
		/// Chooses the room-fail dialog from SparamVar. "10000" shows the fail alert without a
		/// room. Any other value except null or "-" is parsed as a room index: an unknown room
		/// gives an error message, a room with alms available starts alms collection, and otherwise
		/// the fail alert shows for that room. A null or "-" value falls back to the JiuJiJin
		/// alert.
		/// </summary>
		private void Func_LoginRoomFaliAlert(GAAlertEventInfo ainfo, bool isactive)
		{
			this._gProxy.IsWaiting = false;
			PlayerProxy playerProxy = base.Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
			GAStoreProxy gAStoreProxy = base.Facade.RetrieveProxy("StoreProxy") as GAStoreProxy;
			if (Main.instance.scene != null)
			{
				base.SendNotification("back lobby", "noMoney");
			}
			if (ainfo.SparamVar == "10000")
			{
				this.ViewComponent.ShowLoginRoomFailAlert(ainfo, null, playerProxy, isactive);
			}
			else if (ainfo != null && ainfo.SparamVar != null && ainfo.SparamVar != "-")
			{
				// int.Parse throws FormatException for a non-numeric value, so SparamVar must hold
				// digits here.
				int index = int.Parse(ainfo.SparamVar);
				GameRoom roomByIndex = GameRoomList.GetRoomByIndex(index);
				if (roomByIndex == null)
				{
					this.ViewComponent.Func_ShowBaseMsg(new AlertInfo(GATextManager.Instance.GetByID("260008"), "未知错误,请联系客服4000000000", GATextManager.Instance.GetByID("260005"), new Action(this.Func_CloseAlert), true));
				}
				else if (MyTableInfo.GetAlmsMoneyState(GlobalVar.GAME_ID, roomByIndex.room_id))
				{
					MyTableInfo.StartGetAlmsMoney(true);
				}
				else
				{
					this.ViewComponent.ShowLoginRoomFailAlert(ainfo, roomByIndex, playerProxy, isactive);
				}
			}
			else
			{
				this.Func_ShowJiuJiJinAlert();
			}
		}

		/// <summary>
		/// Leaves any scene for the lobby, clears waiting, and shows the room-fail alert for a new
		/// GameRoom whose room_grade is 0 and with no event info.
		/// </summary>
		private void Func_ShowJiuJiJinAlert()
		{
			if (Main.instance.scene != null)
			{
				base.SendNotification("back lobby", "noMoney");
			}
			this._gProxy.IsWaiting = false;
			PlayerProxy playerProxy = base.Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
			GAStoreProxy gAStoreProxy = base.Facade.RetrieveProxy("StoreProxy") as GAStoreProxy;
			GameRoom gameRoom = new GameRoom();
			gameRoom.room_grade = 0;
			this.ViewComponent.ShowLoginRoomFailAlert(null, gameRoom, playerProxy, false);
		}

		private void Func_ShowCzActive(bool isactive, GAAlertEventInfo ainfo)
		{
			this.ViewComponent.ShowLoginRoomFailAlert(ainfo, null, null, isactive);
		}

		/// <summary>
		/// Func_ExitAlert closes the panel and raises dealFinish, then the store opens with
		/// argument -10 and its finish is hooked to Func_Callback.
		/// </summary>
		private void Func_BtnMore(GameObject go)
		{
			this.Func_ExitAlert(go);
			base.SendNotification("open store", -10);
			GAStoreMediator gAStoreMediator = base.Facade.RetrieveMediator("StoreMediator") as GAStoreMediator;
			gAStoreMediator.finish -= new Action<bool>(this.Func_Callback);
			gAStoreMediator.finish += new Action<bool>(this.Func_Callback);
		}

		/// <summary>
		/// Hides the button's grandparent panel rather than its parent, unlocks, and opens the
		/// store like Func_BtnMore.
		/// </summary>
		private void Func_BtnCzForSelt(GameObject go)
		{
			GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
			go.transform.parent.transform.parent.gameObject.SetActive(false);
			base.SendNotification("open store", -10);
			GAStoreMediator gAStoreMediator = base.Facade.RetrieveMediator("StoreMediator") as GAStoreMediator;
			gAStoreMediator.finish -= new Action<bool>(this.Func_Callback);
			gAStoreMediator.finish += new Action<bool>(this.Func_Callback);
		}

		/// <summary>
		/// Applies the same parent-name unlock rule as Func_ExitAlert, then hides the parent's
		/// grandparent, requests the JiuJiJin grant and asks for a role-info refresh.
		/// </summary>
		private void Func_GetJiuJiJin(GameObject go)
		{
			go.transform.parent.gameObject.SetActive(false);
			if (go.transform.parent.name == "type0")
			{
				GAUIMask.InstanceVar.Func_UnLock("AlertMediatorSHOW_MESSAGE");
			}
			else if (go.transform.parent.name == "middlealert")
			{
				GAUIMask.InstanceVar.Func_UnLock("AlertMediatorSHOW_MESSAGE_MIDDLE");
			}
			else if (go.transform.parent.name == "base")
			{
				GAUIMask.InstanceVar.Func_UnLock("AlertMediatorSHOW_MESSAGE_PUBLIC");
			}
			else
			{
				GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
			}
			go.transform.parent.transform.parent.parent.gameObject.SetActive(false);
			GAAlertProxy gAAlertProxy = base.Facade.RetrieveProxy("AlertProxy") as GAAlertProxy;
			gAAlertProxy.GetJiuJiJin();
			base.SendNotification("update role info");
		}

		/// <summary>
		/// When a scene is loaded, closing this alert also returns to the lobby and tells the table
		/// message handler to go back to the hall.
		/// </summary>
		private void Func_ExitLoginRoomFailAlert(GameObject go)
		{
			this.Func_ExitAlert(go);
			if (Main.instance.scene != null)
			{
				base.SendNotification("back lobby");
				XDataMessage.tblMessageEvent.BackToHall();
			}
		}

		/// <summary>
		/// The request list starts with id and adds the name of each active row whose "toglebtn"
		/// toggle is on. For id "7" with rows a (on, active) and b (off), it sends ["7","a"].
		/// </summary>
		private void Func_OnSubmitBtnInVoteAlert(List<GameObject> list, GameObject go, string id)
		{
			List<string> list2 = new List<string>();
			list2.Add(id);
			if (list != null && list.Count > 0)
			{
				foreach (GameObject current in list)
				{
					UIToggle component = current.transform.Find("toglebtn").GetComponent<UIToggle>();
					if (component.value && current.activeSelf)
					{
						list2.Add(current.name);
					}
				}
			}
			GAAlertProxy gAAlertProxy = base.Facade.RetrieveProxy("AlertProxy") as GAAlertProxy;
			gAAlertProxy.GoToVote_Invite(list2);
			this.Func_CloseVoteAlert(go);
		}

		/// <summary>
		/// Hides the vote panel and, for type0, its mask child. It releases the "enter lobby" and
		/// "AlertMediator" locks and stops input under "AlertMediator".
		/// </summary>
		private void Func_CloseVoteAlert(GameObject go)
		{
			go.transform.parent.gameObject.SetActive(false);
			if (go.transform.parent.gameObject.name.Equals("type0"))
			{
				go.transform.parent.Find("mask").gameObject.SetActive(false);
			}
			GAUIMask.InstanceVar.Func_UnLock("enter lobby");
			GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
			InputMng.instance.Stop("AlertMediator");
		}

		private void Func_ToSetHeadImage()
		{
			GAHeadPortraitMediator gAHeadPortraitMediator = base.Facade.RetrieveMediator("HeadPortraitMediator") as GAHeadPortraitMediator;
			GAHeadPortraitProxy gAHeadPortraitProxy = base.Facade.RetrieveProxy("HeadPortraitProxy") as GAHeadPortraitProxy;
			gAHeadPortraitProxy.InitData();
			gAHeadPortraitMediator.finish -= new Action<bool>(this.Func_Callback);
			gAHeadPortraitMediator.finish += new Action<bool>(this.Func_Callback);
		}

		private void Func_ReLogin()
		{
			this.Func_LogOutHall();
			InputMng.instance.Start("AlertMediator");
			base.SendNotification("openrelogin");
		}

		private void Func_LogOutHall()
		{
			XDataMessage.LogoutHall();
		}

		private void Func_ReloginByAccount()
		{
			InputMng.instance.Start("AlertMediator");
			if (Main.instance.scene != null)
			{
				base.SendNotification("back lobby");
			}
			GALoginMediator gALoginMediator = base.Facade.RetrieveMediator("LoginMediator") as GALoginMediator;
			if (!gALoginMediator.isNull)
			{
				XDataMessage.LogoutHall();
				ClientMessageEvent.ClearMessage();
				GAAlertProxy gAAlertProxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;
				gAAlertProxy.ClearQuenevent();
				base.SendNotification("AlertMediatorexitallalert");
			}
			base.SendNotification("LoginMediatorshow");
		}

		private void Func_SendToServerForJiuJiJinAlert()
		{
			GAAlertProxy gAAlertProxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;
			gAAlertProxy.GetJiujiJinAlert();
		}

		/// <summary>
		/// Switches on Icon_idVar: "0" is a single confirm, "1" logs out and offers find-password
		/// or login-again, "2" goes to the room/alms logic with isactive, and "3" shows a plain or
		/// phone-binding message. Any other value shows nothing.
		/// </summary>
		private void Func_DealLoginRoomFailBytype(GAAlertEventInfo ainfo, bool isactive)
		{
			this._gProxy.IsWaiting = false;
			if (ainfo.Icon_idVar == "0")
			{
				this.ViewComponent.Func_ShowBaseMsg(new AlertInfo(GATextManager.Instance.GetByID("110036"), ainfo.StextVar, GATextManager.Instance.GetByID("260005"), new Action(this.Func_ConfirmByLoginRoomFail), true));
			}
			else if (ainfo.Icon_idVar == "1")
			{
				this.Func_LogOutHall();
				this.ViewComponent.Func_ShowBaseMsg(new AlertInfo(GATextManager.Instance.GetByID("110036"), ainfo.StextVar, GATextManager.Instance.GetByID("130055"), GATextManager.Instance.GetByID("130056"), new Action(this.Func_FindPassword), new Action(this.Func_ToLoginagain), BtnColor.red, BtnColor.green, false));
			}
			else if (ainfo.Icon_idVar == "2")
			{
				this.Func_LoginRoomFaliAlert(ainfo, isactive);
			}
			else if (ainfo.Icon_idVar == "3")
			{
				// Text containing this phrase gets a cancel button and a phone-binding button. Any
				// other text gets a single button that leaves the scene.
				if (ainfo.StextVar.Contains("绑定手机"))
				{
					this.ViewComponent.Func_ShowBaseMsg(new AlertInfo(GATextManager.Instance.GetByID("330022"), ainfo.StextVar, GATextManager.Instance.GetByID("260006"), GATextManager.Instance.GetByID("330024"), new Action(this.Func_CancerBindding), new Action(this.Func_ToBindPhone), BtnColor.red, BtnColor.green, false));
				}
				else
				{
					this.ViewComponent.Func_ShowBaseMsg(new AlertInfo(GATextManager.Instance.GetByID("110036"), ainfo.StextVar, GATextManager.Instance.GetByID("260005"), new Action(this.Func_ClosePopAlert)));
				}
			}
		}

		private void Func_ToBindPhone()
		{
			base.SendNotification("BindingNumMediatorshow binding");
		}

		/// <summary>
		/// Cancelling the binding sends the lobby-messagebox notification with a null body and then
		/// "enter lobby".
		/// </summary>
		private void Func_CancerBindding()
		{
			base.SendNotification("deal lobby messagebox", null);
			base.SendNotification("enter lobby");
		}

		private void Func_ClosePopAlert()
		{
			if (Main.instance.scene != null)
			{
				base.SendNotification("back lobby");
			}
		}

		/// <summary>
		/// Inside a scene it only returns to the lobby. Outside one it sends "quick start waiting"
		/// and closes the alert.
		/// </summary>
		private void Func_ConfirmByLoginRoomFail()
		{
			if (Main.instance.scene != null)
			{
				base.SendNotification("back lobby");
			}
			else
			{
				base.SendNotification("quick start waiting");
				this.Func_CloseAlert();
			}
		}

		
		/// <summary>
		/// Polls every 0.1 s until Main.instance.scene is set, with no time limit, then logs out
		/// and shows the same prompt as Func_HallRoomLogout.
		/// </summary>
		private IEnumerator Func_WaitPopAlert(string title, string text)
		{
			while (Main.instance.scene == null)
			{
				yield return new WaitForSeconds(0.1f);
			}
			this.Func_LogOutHall();
			this.ViewComponent.Func_ShowBaseMsg(new AlertInfo(title, text, GATextManager.Instance.GetByID("130055"), GATextManager.Instance.GetByID("130056"), new Action(this.Func_FindPassword), new Action(this.Func_ToLoginagain), BtnColor.red, BtnColor.green, false));
			yield break;
		}

		/// <summary>
		/// Settlement OK: releases the "showsettlementresult" lock, hides the panel and tells the
		/// current game, when one exists.
		/// </summary>
		public void Func_BtnSubmit()
		{
			GAUIMask.InstanceVar.Func_UnLock("showsettlementresult");
			this.ViewComponent.HideSettlementUI();
			if (this._gProxy.CurGame != null)
			{
				this._gProxy.CurGame.Func_PreGameResultOk();
			}
		}

		private void Func_CancleSettlementLock()
		{
			GAUIMask.InstanceVar.Func_UnLock("showsettlementresult");
		}

		/// <summary>
		/// Match-result counterpart of Func_BtnSubmit, using the "showmatchsettlementresult" lock.
		/// </summary>
		public void Func_CloseMatchResult()
		{
			GAUIMask.InstanceVar.Func_UnLock("showmatchsettlementresult");
			this.ViewComponent.HideMatchSettlementResult();
			if (this._gProxy.CurGame != null)
			{
				this._gProxy.CurGame.Func_PreMatchResultOk();
			}
		}

		/// <summary>
		/// Closes both settlement panels and releases both locks whichever one is open, then
		/// re-enables the settlement mediator's button.
		/// </summary>
		public void Func_ClosePreGameResult()
		{
			GAUIMask.InstanceVar.Func_UnLock("showsettlementresult");
			this.ViewComponent.HideSettlementUI();
			GAUIMask.InstanceVar.Func_UnLock("showmatchsettlementresult");
			this.ViewComponent.HideMatchSettlementResult();
			base.SendNotification("SettlementMediatorbutton active", true);
		}

		private void Func_GetAwardCallBack()
		{
			GAAlertProxy gAAlertProxy = base.Facade.RetrieveProxy("AlertProxy") as GAAlertProxy;
			gAAlertProxy.GetNovicePacks();
		}

		/// <summary>
		/// After the crab animation it refreshes role info. When both picture fields were set by
		/// the novice-packs notification, it downloads the description picture and clears them for
		/// the next use; otherwise it finishes straight away.
		/// </summary>
		private void Func_PlayCarbAnimationComplete()
		{
			base.SendNotification("update role info");
			if (this.novicePacksVersion != string.Empty && this.novicePacksPicName != string.Empty)
			{
				this.ViewComponent.DownDescriptionPic(this.novicePacksPicName, this.novicePacksVersion);
				this.novicePacksVersion = string.Empty;
				this.novicePacksPicName = string.Empty;
			}
			else
			{
				this.Func_CloseAwardDescription();
			}
		}

		/// <summary>
		/// Ends the award flow: unlock "AlertMediator" and raise dealFinish(true).
		/// </summary>
		private void Func_CloseAwardDescription()
		{
			GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
			this.Func_Callback(true);
		}

		/// <summary>
		/// Remembers the username, then asks for confirmation through the public message alert.
		/// Only the confirm button sends the award request.
		/// </summary>
		private void Func_SubmitOldUserBack(string username)
		{
			this.oldUser_userName = username;
			string message = GATextManager.Instance.GetByID("130103", username);
			GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), message, "取消", "确定", new Action(this.Func_SubmitOldUserBackCancle), new Action(this.Func_SubmitOldUserBackConfirm), BtnColor.red, BtnColor.green, true));
		}

		private void Func_SubmitOldUserBackConfirm()
		{
			UserRecallProxy userRecallProxy = base.Facade.RetrieveProxy("UserRecallProxy") as UserRecallProxy;
			userRecallProxy.RequestGetAwardOldUserBack(this.oldUser_userName);
		}

		private void Func_SubmitOldUserBackCancle()
		{
		}

		/// <summary>
		/// After the old-user award animation it refreshes role info and reports completion.
		/// </summary>
		private void Func_PlayAnimationCompleteOldUserBack()
		{
			base.SendNotification("update role info");
			this.Func_Callback(true);
		}

		/// <summary>
		/// Releases both locks the old-user flow may hold, the general one and "show old user
		/// back", before reporting done.
		/// </summary>
		private void Func_CloseOldUserBack()
		{
			GAUIMask.InstanceVar.Func_UnLock("AlertMediator");
			GAUIMask.InstanceVar.Func_UnLock("show old user back");
			this.Func_Callback(true);
		}

		/// <summary>
		/// Title text depends on ShareGift.comefrom_type: 2 uses ID 160063 and every other value
		/// 160036. The link is wxshare_url + userId + "&amp;sid=" + cur_share_id +
		/// "&amp;comefrom_type=" + type. For type 2 and share id 5 it ends with
		/// "&lt;userId&gt;&amp;sid=5&amp;comefrom_type=2".
		/// </summary>
		private void Func_ShareToFrientCircle()
		{
			string title = GATextManager.Instance.GetByID("160036");
			if (ShareGift.comefrom_type == 1)
			{
				title = GATextManager.Instance.GetByID("160036");
			}
			else if (ShareGift.comefrom_type == 2)
			{
				title = GATextManager.Instance.GetByID("160063");
			}
			string description = string.Empty;
			string myUserId = XDataMessage.m_GameClient.GetMyUserId();
			string link = string.Concat(new object[]
			{
				ShareGift.wxshare_url,
				myUserId,
				"&sid=",
				ShareGift.cur_share_id,
				"&comefrom_type=",
				ShareGift.comefrom_type
			});
			// The icon must be a Texture2D, or the cast throws. Unity's EncodeToJPG needs the
			// texture to be readable.
			Texture2D texture = (Texture2D)GAShareIconResManager.InstanceVar.Func_GetCurTextureByName("share_09");
			GameFacade.Instance.SendNotification("opensharecodetocircle", new ShareWxData(title, link, description, texture.EncodeToJPG()));
		}

		/// <summary>
		/// Runs only when the share award amount was non-zero. It tells the alert proxy the daily
		/// share is done and refreshes role info.
		/// </summary>
		private void Func_PlayAnimationCompleteShareToFrientCircle()
		{
			GAAlertProxy gAAlertProxy = base.Facade.RetrieveProxy("AlertProxy") as GAAlertProxy;
			gAAlertProxy.EveryDayShareComplete();
			base.SendNotification("update role info");
		}

		/// <summary>
		/// Opens the favourable-recharge panel without a completion callback, unlike the
		/// lobby-message path, which passes Func_Callback.
		/// </summary>
		public void Func_OpenRechargeFavourable()
		{
			this.ViewComponent.ShowRechargeFavourable(null);
		}

		/// <summary>
		/// The view supplies the callback, and the store proxy receives it unchanged when it opens
		/// the favourable-recharge store.
		/// </summary>
		private void Func_RechargeFavourableSubmit(Action<bool> callback)
		{
			GAStoreProxy gAStoreProxy = GameFacade.Instance.RetrieveProxy("StoreProxy") as GAStoreProxy;
			gAStoreProxy.OpenStoreByRechargeFavourable(callback);
		}

		/// <summary>
		/// Closing the panel only clears the store proxy's isRechargeFavourableVar flag. The mask
		/// and dealFinish are left untouched.
		/// </summary>
		private void Func_CloseRechargeFavourable()
		{
			GAStoreProxy gAStoreProxy = base.Facade.RetrieveProxy("StoreProxy") as GAStoreProxy;
			gAStoreProxy.isRechargeFavourableVar = false;
		}
	}
}
