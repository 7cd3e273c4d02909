/*
 * Drives the poker-table view for a PureMVC mediator. Func_Init builds the GADdzPokerView from a
 * UI asset, hooks its callbacks and starts it hidden. HandleNotification either queues incoming
 * messages while the base class is waiting or routes each one to a view call. The view's callbacks
 * are turned into notifications for the menu and desk mediators. Every member first checks its
 * static DelegateBridge and, when one is set, hands the whole call to it instead of running its C#
 * body.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using PelleVex;
using PureMVC.Interfaces;
using UnityEngine;
using XLua;

namespace VelneRel
{
	public class GADdzPokerMediator : GAMediatorBase
	{
		/// <summary>
		/// Like each __Hotfix0_ field below, stays null unless assigned elsewhere; while null the
		/// C# body runs.
		/// </summary>
		private static DelegateBridge _c__Hotfix0_ctor;

		/// <summary>
		/// The registered name is NAME, the same literal Func_Exit passes to RemoveMediator, so the
		/// two must stay equal.
		/// </summary>
		public GADdzPokerMediator() : base(NAME)
		{
			DelegateBridge hotfix0_ctor = GADdzPokerMediator._c__Hotfix0_ctor;
			if (hotfix0_ctor != null)
			{
				hotfix0_ctor.__Gen_Delegate_Imp6(this);
			}
		}

		private static DelegateBridge __Hotfix0_add_loadFinish;
		private static DelegateBridge __Hotfix0_remove_loadFinish;

		public event Action loadFinish
		{
			add
			{
				DelegateBridge hotfix0_add_loadFinish = GADdzPokerMediator.__Hotfix0_add_loadFinish;
				if (hotfix0_add_loadFinish != null)
				{
					hotfix0_add_loadFinish.__Gen_Delegate_Imp17(this, value);
				}
				else
				{
					Action action = this.loadFinishHandler;
					Action action2;
					// Lock-free subscribe: it builds the combined delegate from a snapshot and
					// retries if another thread changed the field meanwhile, so no handler is lost
					// to a race.
					do
					{
						action2 = action;
						action = Interlocked.CompareExchange<Action>(ref this.loadFinishHandler, (Action)Delegate.Combine(action2, value), action);
					}
					while (action != action2);
				}
			}
			remove
			{
				DelegateBridge hotfix0_remove_loadFinish = GADdzPokerMediator.__Hotfix0_remove_loadFinish;
				if (hotfix0_remove_loadFinish != null)
				{
					hotfix0_remove_loadFinish.__Gen_Delegate_Imp17(this, value);
				}
				else
				{
					Action action = this.loadFinishHandler;
					Action action2;
					do
					{
						action2 = action;
						action = Interlocked.CompareExchange<Action>(ref this.loadFinishHandler, (Action)Delegate.Remove(action2, value), action);
					}
					while (action != action2);
				}
			}
		}

		private static DelegateBridge __Hotfix0_OnRegister;

		public override void OnRegister()
		{
			DelegateBridge hotfix0_OnRegister = GADdzPokerMediator.__Hotfix0_OnRegister;
			if (hotfix0_OnRegister != null)
			{
				hotfix0_OnRegister.__Gen_Delegate_Imp6(this);
			}
			else
			{
				base.OnRegister();
			}
		}

		private static DelegateBridge __Hotfix0_Func_Init;

		/// <summary>
		/// The view must exist before base.Func_Init runs; it is then shown with false so it loads
		/// hidden until a SHOW notification arrives.
		/// </summary>
		public override void Func_Init()
		{
			DelegateBridge hotfix0_Func_Init = GADdzPokerMediator.__Hotfix0_Func_Init;
			if (hotfix0_Func_Init != null)
			{
				hotfix0_Func_Init.__Gen_Delegate_Imp6(this);
			}
			else
			{
				this.ViewComponent = new GADdzPokerView(GAAssetsManager.Instance.GetUIAsset(GAUILib.DdzPoker));
				// Func_LoadFinish comes from the base class; every handler added here is removed
				// again in OnRemove.
				this.ViewComponent.loadFinish += this.Func_LoadFinish;
				this.ViewComponent.refreshPokerNumVar += this.Func_RefreshPokerNum;
				this.ViewComponent.showDipaiFinishVar += this.Func_ShowDipaiFinish;
				base.Func_Init();
				this.ViewComponent.Func_Show(false);
			}
		}

		private static DelegateBridge __Hotfix0_OnRemove;

		public override void OnRemove()
		{
			DelegateBridge hotfix0_OnRemove = GADdzPokerMediator.__Hotfix0_OnRemove;
			if (hotfix0_OnRemove != null)
			{
				hotfix0_OnRemove.__Gen_Delegate_Imp6(this);
			}
			else
			{
				// Unsubscribing here is why Func_Exit must clear ViewComponent only after
				// RemoveMediator, since PureMVC calls OnRemove during removal and this line needs
				// the view.
				this.ViewComponent.loadFinish -= this.Func_LoadFinish;
				this.ViewComponent.refreshPokerNumVar -= this.Func_RefreshPokerNum;
				this.ViewComponent.showDipaiFinishVar -= this.Func_ShowDipaiFinish;
				base.OnRemove();
			}
		}

		private static DelegateBridge __Hotfix0_Func_ShowDipaiFinish;

		/// <summary>
		/// Raised by the view; it tells the menu mediator to hide its top info by sending false.
		/// </summary>
		private void Func_ShowDipaiFinish()
		{
			DelegateBridge hotfix0_Func_ShowDipaiFinish = GADdzPokerMediator.__Hotfix0_Func_ShowDipaiFinish;
			if (hotfix0_Func_ShowDipaiFinish != null)
			{
				hotfix0_Func_ShowDipaiFinish.__Gen_Delegate_Imp6(this);
			}
			else
			{
				base.SendNotification("DdzMenuMediatorsettopinfoactive", false);
			}
		}

		private static DelegateBridge __Hotfix0_ListNotificationInterests;

		public override IList<string> ListNotificationInterests()
		{
			DelegateBridge hotfix0_ListNotificationInterests = GADdzPokerMediator.__Hotfix0_ListNotificationInterests;
			IList<string> result;
			if (hotfix0_ListNotificationInterests != null)
			{
				result = hotfix0_ListNotificationInterests.__Gen_Delegate_Imp29(this);
			}
			else
			{
				// Holds 15 names, one for each constant below and each switch case. A new message
				// needs both an entry here and a case, or PureMVC never delivers it. The entries
				// are literals, not the constants, so renaming a constant does not update this
				// list.
				result = new List<string>
				{
					"DdzPokerMediatorshow",
					"DdzPokerMediatorload",
					"DdzPokerMediatorclose",
					"DdzPokerMediatorhide",
					"DdzPokerMediatordestroy",
					"DdzPokerMediatorshowsendpokers",
					"DdzPokerMediatorclearsendpokerbysite",
					"DdzPokerMediatorcleardipai",
					"DdzPokerMediatorupdatedipai",
					"DdzPokerMediatorshowlastcards",
					"DdzPokerMediatorsettopdipaiactive",
					"DdzPokerMediatorplayzhadananmition",
					"DdzPokerMediatorplayfeijianmition",
					"DdzPokerMediatorshowdipaiback",
					"DdzPokerMediatorupdatedipaiwithoutanmition"
				};
			}
			return result;
		}

		private static DelegateBridge __Hotfix0_HandleNotification;

		public override void HandleNotification(INotification notification)
		{
			DelegateBridge hotfix0_HandleNotification = GADdzPokerMediator.__Hotfix0_HandleNotification;
			if (hotfix0_HandleNotification != null)
			{
				hotfix0_HandleNotification.__Gen_Delegate_Imp17(this, notification);
			}
			else
			{
				// While the base is waiting, every notification is queued, including the load one.
				// A load also triggers Func_Init first, so the view exists before the queue is
				// replayed.
				if (this.waiting)
				{
					if (notification.Name.Equals("DdzPokerMediatorload"))
					{
						this.Func_Init();
					}
					this.Func_Enqueue(notification);
				}
				else
				{
					switch (notification.Name)
					{
						// The casts below require matching body types: PokerInfo, string[], int,
						// bool or AnmitionInfo. A wrong type throws InvalidCastException, and a
						// null body for the int or bool cases throws on unboxing.
						case LOAD:
							this.ViewComponent.Func_Show(false);
							break;
						case SHOW:
							this.ViewComponent.Func_Show(true);
							break;
						// CLOSE is accepted but changes nothing.
						case CLOSE:
							break;
						case HIDE:
							this.ViewComponent.Func_Hide();
							break;
						// Func_Exit is safe to reach twice, since it does nothing once
						// ViewComponent is null.
						case DESTROY:
							this.Func_Exit();
							break;
						case SHOWSENDPOKERS:
							this.ViewComponent.Func_ShowCard((PokerInfo)notification.Body);
							break;
						case UPDATEDIPAI:
							this.ViewComponent.Func_UpdateDipai((string[])notification.Body);
							break;
						case CLEARSENDPOKERBYSITE:
							this.ViewComponent.Func_ClearPokerBySite((int)notification.Body);
							break;
						case CLEARDIPAI:
							this.ViewComponent.Func_ClearDipai();
							break;
						case SHOWLASTCARDS:
							// Any body is turned into a string, so a null body throws here.
							this.ViewComponent.Func_ShowLastCards(notification.Body.ToString());
							break;
						case SETTOPDIPAIACTIVE:
							this.ViewComponent.Func_SetTopDiPaiActive((bool)notification.Body);
							break;
						case PLAYZHADANANMITION:
							this.ViewComponent.Func_PlayZhaDanAnimition((AnmitionInfo)notification.Body);
							break;
						case PLAYFEIJIANMITION:
							this.ViewComponent.Func_PlayFeijiAnmition();
							break;
						case SHOWDIPAIBACK:
							this.ViewComponent.Func_ShowDipai();
							break;
						case UPDATEDIPAIWITHOUTANMITION:
							this.ViewComponent.Func_UpdateDipaiWithOutAnmition((string[])notification.Body);
							break;
					}
				}
			}
		}

		private static DelegateBridge __Hotfix0_get_ViewComponent;
		private static DelegateBridge __Hotfix0_set_ViewComponent;

		public GADdzPokerView ViewComponent
		{
			get
			{
				DelegateBridge hotfix0_get_ViewComponent = GADdzPokerMediator.__Hotfix0_get_ViewComponent;
				GADdzPokerView result;
				if (hotfix0_get_ViewComponent != null)
				{
					result = hotfix0_get_ViewComponent.__Gen_Delegate_Imp270(this);
				}
				else
				{
					// m_viewComponent lives in the base class; the cast throws if it holds
					// anything other than a GADdzPokerView.
					result = (GADdzPokerView)this.m_viewComponent;
				}
				return result;
			}
			set
			{
				DelegateBridge hotfix0_set_ViewComponent = GADdzPokerMediator.__Hotfix0_set_ViewComponent;
				if (hotfix0_set_ViewComponent != null)
				{
					hotfix0_set_ViewComponent.__Gen_Delegate_Imp17(this, value);
				}
				else
				{
					this.m_viewComponent = value;
				}
			}
		}

		private static DelegateBridge __Hotfix0_Func_Exit;

		private void Func_Exit()
		{
			DelegateBridge hotfix0_Func_Exit = GADdzPokerMediator.__Hotfix0_Func_Exit;
			if (hotfix0_Func_Exit != null)
			{
				hotfix0_Func_Exit.__Gen_Delegate_Imp6(this);
			}
			else
			{
				// The null check makes repeat DESTROY messages harmless. The order matters: the
				// view is destroyed, then the mediator is removed (running OnRemove against a
				// still-set view), then the field is cleared.
				if (this.ViewComponent != null)
				{
					this.ViewComponent.Func_Destroy();
					base.Facade.RemoveMediator("DdzPokerMediator");
					this.ViewComponent = null;
				}
			}
		}

		private static DelegateBridge __Hotfix0_Func_RefreshPokerNum;

		/// <summary>
		/// Sends the same count in two desk notifications whose first argument is 0 and 1; for n =
		/// 17 it sends GADeskInfo(0, 17) and then GADeskInfo(1, 17).
		/// </summary>
		private void Func_RefreshPokerNum(int n)
		{
			DelegateBridge hotfix0_Func_RefreshPokerNum = GADdzPokerMediator.__Hotfix0_Func_RefreshPokerNum;
			if (hotfix0_Func_RefreshPokerNum != null)
			{
				hotfix0_Func_RefreshPokerNum.__Gen_Delegate_Imp27(this, n);
			}
			else
			{
				base.SendNotification("DdzDeskMediatorsetpokernumner", new GADeskInfo(0, n));
				base.SendNotification("DdzDeskMediatorsetpokernumner", new GADeskInfo(1, n));
			}
		}

		/// <summary>
		/// These Base* methods let outside callers reach the base-class versions that the overrides
		/// above otherwise hide.
		/// </summary>
		public void BaseOnRegister()
		{
			base.OnRegister();
		}

		public void BaseFuncInit()
		{
			base.Func_Init();
		}

		public void BaseOnRemove()
		{
			base.OnRemove();
		}

		public IList<string> BaseListNotificationInterests()
		{
			return base.ListNotificationInterests();
		}

		public void BaseHandleNotification(INotification P0)
		{
			base.HandleNotification(P0);
		}

		/// <summary>
		/// Both the constructor and Func_Exit use this name.
		/// </summary>
		public const string NAME = "DdzPokerMediator";

		public const string LOAD = "DdzPokerMediatorload";

		public const string SHOW = "DdzPokerMediatorshow";

		public const string CLOSE = "DdzPokerMediatorclose";

		public const string HIDE = "DdzPokerMediatorhide";

		public const string DESTROY = "DdzPokerMediatordestroy";

		public const string SHOWSENDPOKERS = "DdzPokerMediatorshowsendpokers";

		public const string CLEARSENDPOKERBYSITE = "DdzPokerMediatorclearsendpokerbysite";

		public const string CLEARDIPAI = "DdzPokerMediatorcleardipai";

		public const string UPDATEDIPAI = "DdzPokerMediatorupdatedipai";

		public const string UPDATEDIPAIWITHOUTANMITION = "DdzPokerMediatorupdatedipaiwithoutanmition";

		public const string SHOWLASTCARDS = "DdzPokerMediatorshowlastcards";

		public const string SETTOPDIPAIACTIVE = "DdzPokerMediatorsettopdipaiactive";

		public const string PLAYZHADANANMITION = "DdzPokerMediatorplayzhadananmition";

		public const string PLAYFEIJIANMITION = "DdzPokerMediatorplayfeijianmition";

		public const string SHOWDIPAIBACK = "DdzPokerMediatorshowdipaiback";

		/// <summary>
		/// Backing store for the loadFinish event, changed only through the compare-exchange loops
		/// in add and remove.
		/// </summary>
		private Action loadFinishHandler;
	}
}
