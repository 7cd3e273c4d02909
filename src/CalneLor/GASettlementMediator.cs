/*
 * Runs the settlement screen as a PureMVC mediator, turning notifications into view calls and view
 * events into notifications for other mediators. A LOAD notification must come first: it builds
 * the view under the given root and subscribes the click handlers, and until then every other
 * notification is dropped. Later notifications show, hide, end or destroy the view. The handlers
 * update the shared game proxies. Sharing is tracked through the game proxy's IsShareProc flag: it
 * is set when a share or photo save starts, and Func_ShareFinish checks and clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PelleVex;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;
using PureMVC.Interfaces;
using UnityEngine;

namespace CalneLor
{
	/// <summary>
	/// Registered under NAME; each notification constant below starts with that same text.
	/// </summary>
	public class GASettlementMediator : GAMediatorLocalBase
	{
		/// <summary>
		/// Raised first in Func_Next, before the desk data is reset and the next round is
		/// triggered.
		/// </summary>
		public event Action effectFinish;

		/// <summary>
		/// Casts the base mediator's view field; a null value means the view is not loaded or has
		/// been torn down.
		/// </summary>
		public GASettlementBaseView ViewComponent
		{
			get
			{
				return (GASettlementBaseView)m_viewComponent;
			}
			set
			{
				m_viewComponent = value;
			}
		}

		/// <summary>
		/// False when no view exists as well as when the view reports itself inactive.
		/// </summary>
		public virtual bool IsViewActive
		{
			get
			{
				return ViewComponent != null && ViewComponent.GetActive();
			}
		}

		public GASettlementMediator() : base(NAME)
		{
		}

		public event Action loadFinish;

		public override void OnRegister()
		{
			base.OnRegister();
		}

		/// <summary>
		/// Proxy lookup and view creation come before the subscriptions, and the subscriptions come
		/// before Func_InitView, so handlers are attached when the view initialises.
		/// </summary>
		public void Func_Init(Transform t)
		{
			gProxy = Facade.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
			Func_InitViewComponent(t);
			ViewComponent.goOn += Func_Continue;
			ViewComponent.backHall += Func_BackHall;
			ViewComponent.next += Func_Next;
			ViewComponent.shareFriend += Func_ShareFriend;
			ViewComponent.shareCircle += Func_ShareCircle;
			ViewComponent.save += Func_SavePhoto;
			ViewComponent.exit += Func_QuitShare;
			ViewComponent.showEnd += Func_DestoryDeskModel;
			ViewComponent.clickReady += Func_ClickReady;
			ViewComponent.clickGiveUp += Func_GiveUpFriendTable;
			ViewComponent.showGiveUp += Func_ShowGiveUpButton;
			ViewComponent.Func_InitView();
		}

		/// <summary>
		/// Room type 5 gets the friend-table view; any other room, or no current room, gets the
		/// plain GASettlementView.
		/// </summary>
		public override void Func_InitViewComponent(Transform root)
		{
			base.Func_InitViewComponent(root);
			GameRoom curGameRoom = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
			if (curGameRoom != null && curGameRoom.room_Type == 5)
			{
				ViewComponent = new GASettlementFriendView(root);
			}
			else
			{
				ViewComponent = new GASettlementView(root);
			}
		}

		/// <summary>
		/// Detaches the same eleven handlers that Func_Init attached, so it reads ViewComponent
		/// before clearing it.
		/// </summary>
		public override void OnRemove()
		{
			ViewComponent.goOn -= Func_Continue;
			ViewComponent.backHall -= Func_BackHall;
			ViewComponent.next -= Func_Next;
			ViewComponent.shareFriend -= Func_ShareFriend;
			ViewComponent.shareCircle -= Func_ShareCircle;
			ViewComponent.save -= Func_SavePhoto;
			ViewComponent.exit -= Func_QuitShare;
			ViewComponent.showEnd -= Func_DestoryDeskModel;
			ViewComponent.clickReady -= Func_ClickReady;
			ViewComponent.clickGiveUp -= Func_GiveUpFriendTable;
			ViewComponent.showGiveUp -= Func_ShowGiveUpButton;
			Func_OnRemoveExtend();
			base.OnRemove();
		}

		/// <summary>
		/// The base list is passed through Func_ListNotificationInterestsExtend so subclasses can
		/// append names of their own.
		/// </summary>
		public override IList<string> ListNotificationInterests()
		{
			List<string> list = new List<string>();
			list.Add(SHOW);
			list.Add(LOAD);
			list.Add(CLOSE);
			list.Add(HIDE);
			list.Add(DESTROY);
			list.Add(UPDATE_BUTOTN_STATE);
			list.Add(CONTINUECURRENTGAME);
			list.Add(SHARE_FINISH);
			list.Add(SHARE);
			list.Add(TOGGLEFENBG);
			list.Add(BUTTON_ACTIVE);
			list.Add(SHOW_LIUJU);
			list.Add(SETGIVEUPTIP);
			return Func_ListNotificationInterestsExtend(list);
		}

		public override void HandleNotification(INotification notification)
		{
			// Only LOAD may arrive with no view; anything else before loading, or after DESTROY or
			// CLOSE, is ignored.
			if (!notification.Name.Equals(LOAD) && ViewComponent == null)
			{
				return;
			}
			switch (notification.Name)
			{
			case LOAD:
			{
				// The body is expected to be the Transform that parents the settlement UI.
				Transform t = notification.Body as Transform;
				Func_Init(t);
				proxy = Facade.RetrieveProxy("GameProxy") as Common.GAGameProxy;
				break;
			}
			case SHOW:
				// Only an explicit false body ends the settlement, so a null body or true shows
				// the normal UI.
				if (notification.Body != null && !(bool)notification.Body)
				{
					_isEnd = true;
					ViewComponent.Func_ShowEnd();
				}
				else
				{
					ViewComponent.Func_ShowUI();
				}
				break;
			// Drops the view reference and the end flag without hiding the view or removing the
			// mediator.
			case CLOSE:
				Exit();
				break;
			case HIDE:
				ViewComponent.Func_StopGiveUpUpdate();
				ViewComponent.Func_Hide();
				_isEnd = false;
				break;
			case DESTROY:
				ViewComponent.Func_StopGiveUpUpdate();
				ViewComponent.Func_Hide();
				// The mediator is removed while ViewComponent is still set, so OnRemove can
				// unsubscribe from it before the reference is cleared.
				Facade.RemoveMediator(NAME);
				ViewComponent = null;
				break;
			case UPDATE_BUTOTN_STATE:
				if (ViewComponent != null)
				{
					// Fen buttons are initialised from whether the player is currently standing
					// up.
					ViewComponent.Func_InitFenButton(gProxy.IsStandUp);
				}
				break;
			case CONTINUECURRENTGAME:
				Func_ContinueCurrentGame();
				break;
			case SHARE_FINISH:
				Func_ShareFinish();
				break;
			case SHARE:
				Func_ShowShare();
				break;
			case TOGGLEFENBG:
				// Convert.ToBoolean treats a null body as false and also accepts strings such as
				// "True".
				ViewComponent.Func_ToggleFenBg(Convert.ToBoolean(notification.Body));
				break;
			case BUTTON_ACTIVE:
			{
				// A direct unboxing cast, so this body has to be an actual bool.
				bool active = (bool)notification.Body;
				ViewComponent.SetButtonAlpha(active);
				break;
			}
			case SHOW_LIUJU:
				ViewComponent.Func_ShowLiuju();
				break;
			case SETGIVEUPTIP:
				ViewComponent.SetGiveUpButtonTip(Convert.ToBoolean(notification.Body));
				break;
			}
		}

		private void Exit()
		{
			_isEnd = false;
			ViewComponent = null;
		}

		/// <summary>
		/// Tells listeners to continue with false, then resets the fen buttons and hides the
		/// settlement.
		/// </summary>
		private void Func_Continue()
		{
			SendNotification("continue", false);
			ViewComponent.Func_InitFenButton(false);
			ViewComponent.Func_Hide();
			_isEnd = false;
		}

		private void Func_BackHall()
		{
			// A match room whose match info is missing or not yet ended only requests the
			// match-wait exit. Everywhere else the loading screen and a 30-unit input lock go up
			// before the return to the lobby.
			if (GameClient.GetCurGameRoom() != null && GameClient.GetCurGameRoom().IsMatchRoom() && (GameClient.GetCurMatchInfo() == null || !GameClient.GetCurMatchInfo().IsEnd))
			{
				SendNotification("exit match wait");
			}
			else
			{
				GAUILoading.InstanceVar.Func_Show("back lobby");
				GAUIMask.InstanceVar.Func_Lock("back lobby", 30);
				SendNotification("back lobby");
				XDataMessage.tblMessageEvent.BackToHall();
			}
		}

		/// <summary>
		/// Runs effectFinish, then resets the desk cards. A room of type 5 ends the current game
		/// instead of just hiding the view. The lucky-box effect is requested either way.
		/// </summary>
		private void Func_Next()
		{
			if (effectFinish != null)
			{
				effectFinish();
			}
			Func_DestoryDeskModel();
			GameRoom curGameRoom = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
			if (curGameRoom != null && curGameRoom.room_Type == 5)
			{
				proxy.CurGame.Func_End();
			}
			else
			{
				ViewComponent.Func_Hide();
			}
			SendNotification("openluckybox", LuckyType.ToPlayEffect);
		}

		/// <summary>
		/// Both proxies are fetched again here rather than trusting the cached fields. A standing
		/// player in a BASE game sees the end screen instead of continuing.
		/// </summary>
		protected virtual void Func_ContinueCurrentGame()
		{
			gProxy = Facade.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
			gProxy.SettlementPlaying = false;
			proxy = Facade.RetrieveProxy("GameProxy") as Common.GAGameProxy;
			if (gProxy.IsStandUp && proxy.GameType == GameType.BASE)
			{
				ViewComponent.Func_ShowEnd();
			}
			else
			{
				SendNotification("continue", true);
			}
			_isEnd = false;
		}

		private void Func_ShareFriend()
		{
			SendNotification("AlertMediatorhideautotweenalert");
			SendNotification("open wechat share to friend");
			// Marks a share as in progress so the later SHARE_FINISH is acted on.
			proxy = Facade.RetrieveProxy("GameProxy") as Common.GAGameProxy;
			proxy.IsShareProc = true;
		}

		private void Func_ShareCircle()
		{
			SendNotification("AlertMediatorhideautotweenalert");
			SendNotification("open wechat share");
			GameRoom curGameRoom = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
			if (curGameRoom != null)
			{
				GAShareProxy gashareProxy = GameFacade.Instance.RetrieveProxy("ShareProxy") as GAShareProxy;
				// Share parameters are set only when a current room exists; the room id is passed
				// as a string.
				gashareProxy.SetShareParam(Shareobjective.NomalGameShare, 1, curGameRoom.gameid, curGameRoom.room_id.ToString(), "4", "~~");
			}
			proxy = Facade.RetrieveProxy("GameProxy") as Common.GAGameProxy;
			proxy.IsShareProc = true;
		}

		/// <summary>
		/// The auto-tween alert is re-enabled even on the early return. Everything after that runs
		/// only while a share started here is still pending.
		/// </summary>
		private void Func_ShareFinish()
		{
			SendNotification("AlertMediatorset auto tween alert state", true);
			proxy = Facade.RetrieveProxy("GameProxy") as Common.GAGameProxy;
			if (ViewComponent == null || !proxy.IsShareProc)
			{
				return;
			}
			GameRoom curGameRoom = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
			if (curGameRoom != null)
			{
				if (curGameRoom.IsMatchRoom())
				{
					SendNotification("ZLSMediatorshow continue", true);
					SendNotification("WheelToSignUpMediatorHide");
					ViewComponent.Func_Hide();
				}
				else
				{
					// At a part end the fen animation is started on the next frame instead of
					// hiding the view.
					bool flag = GameClient.IsPartEnd();
					if (flag)
					{
						Main.instance.StartCoroutine(Func_WaitForPlayFan());
					}
					else
					{
						ViewComponent.Func_Hide();
					}
				}
			}
			// Cleared even when there is no current room, so a repeated SHARE_FINISH does nothing.
			proxy.IsShareProc = false;
		}

		/// <summary>
		/// Yielding 0 defers Func_PlayFen by one frame; it runs on Main.instance because the
		/// mediator is not a MonoBehaviour.
		/// </summary>
		private IEnumerator Func_WaitForPlayFan()
		{
			yield return 0;
			ViewComponent.Func_PlayFen();
		}

		private void Func_ShowShare()
		{
			ViewComponent.Func_ShareMatch();
		}

		private void Func_SavePhoto()
		{
			Main.instance.StartCoroutine(Func_StartNext());
		}

		private void Func_QuitShare()
		{
			SendNotification("ZLSMediatorshow continue", true);
			SendNotification("WheelToSignUpMediatorHide");
			ViewComponent.Func_Hide();
		}

		/// <summary>
		/// Hides the auto alert and waits a frame before asking for the picture save, with
		/// Func_ShareFinishAlert as its result callback.
		/// </summary>
		private IEnumerator Func_StartNext()
		{
			SendNotification("AlertMediatorhideautotweenalert");
			yield return 0;
			SendNotification("save picture to desktop", new PictureInfo(Func_ShareFinishAlert, null));
			proxy = Facade.RetrieveProxy("GameProxy") as Common.GAGameProxy;
			proxy.IsShareProc = true;
		}

		protected virtual void Func_DestoryDeskModel()
		{
			gProxy = Facade.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
			gProxy.Func_ResetCardData();
		}

		/// <summary>
		/// Closes out the share first. The state chooses between message texts 160017 and 160034;
		/// the title and button texts are the same in both cases.
		/// </summary>
		private void Func_ShareFinishAlert(bool state)
		{
			Func_ShareFinish();
			if (state)
			{
				GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("160016"), GATextManager.Instance.GetByID("160017"), GATextManager.Instance.GetByID("160018"), new Action(Func_AlertOk)));
			}
			else
			{
				GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("160016"), GATextManager.Instance.GetByID("160034"), GATextManager.Instance.GetByID("160018"), new Action(Func_AlertOk)));
			}
		}

		/// <summary>
		/// The same pattern as Func_ShareFinishAlert, with texts 160014 and 160033 as the two
		/// messages.
		/// </summary>
		private void ShareQQFinishAlert(bool state)
		{
			Func_ShareFinish();
			if (state)
			{
				GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("160016"), GATextManager.Instance.GetByID("160014"), GATextManager.Instance.GetByID("160018"), new Action(Func_AlertOk)));
			}
			else
			{
				GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("160016"), GATextManager.Instance.GetByID("160033"), GATextManager.Instance.GetByID("160018"), new Action(Func_AlertOk)));
			}
		}

		/// <summary>
		/// Empty callback for the alert's confirm button.
		/// </summary>
		private void Func_AlertOk()
		{
		}

		/// <summary>
		/// The desk data is reset for every game type, but only a NEW_FRIEND game also hides the
		/// view and re-enables the table UI via notifications.
		/// </summary>
		protected void Func_ClickReady()
		{
			Func_DestoryDeskModel();
			if (proxy.GameType == GameType.NEW_FRIEND)
			{
				gProxy.SettlementPlaying = false;
				ViewComponent.Func_Hide();
				SendNotification("ready friend table", true);
				SendNotification("ChatMediatorshow");
				SendNotification("DeskPlayerInfoMediatorcan click");
				SendNotification("LuckBoxMediatorsetbtnboxenable", true);
			}
		}

		protected void Func_GiveUpFriendTable()
		{
			SendNotification("give up friend table", true);
		}

		private void Func_ShowGiveUpButton(bool state)
		{
			SendNotification("GameMenuMediatorset give up button state", state);
		}

		public const string NAME = "SettlementMediator";

		public const string LOAD = "SettlementMediatorload";

		public const string SHOW = "SettlementMediatorshow";

		public const string SHOW_LIUJU = "SettlementMediatorshow liu ju";

		public const string CLOSE = "SettlementMediatorclose";

		public const string HIDE = "SettlementMediatorhide";

		public const string DESTROY = "SettlementMediatordestroy";

		public const string UPDATE_BUTOTN_STATE = "SettlementMediatorupdate button state";

		public const string CONTINUECURRENTGAME = "SettlementMediatorcontinuecurrentgame";

		public const string SHARE_FINISH = "SettlementMediatorcontinue cur effect";

		public const string SHARE = "SettlementMediatorshare match";

		public const string TOGGLEFENBG = "SettlementMediatortoggle fen bg";

		public const string BUTTON_ACTIVE = "SettlementMediatorbutton active";

		public const string SETGIVEUPTIP = "SettlementMediatorset give up tip";

		private bool flag;

		/// <summary>
		/// True once the settlement has reached its end state. HIDE, CLOSE, continue and
		/// continue-current-game reset it.
		/// </summary>
		protected bool _isEnd;

		/// <summary>
		/// Cached game proxies, reassigned from the facade in several handlers.
		/// </summary>
		protected GAMahjongGameProxy gProxy;

		protected Common.GAGameProxy proxy;

		private List<string> _curGameInfo;
	}

	/// <summary>
	/// Default settlement view used for every room whose type is not 5.
	/// </summary>
	public class GASettlementView : GASettlementBaseView {
		public GASettlementView(Transform root) : base(root) {
		}
	}
}
