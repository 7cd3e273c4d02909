/*
 * Gives one shared facade that forwards proxy calls to the Model, command calls to the Controller,
 * and mediator and notification calls to the View. Instance creates the facade lazily under a
 * lock, and the constructor fills model, controller and view from their singletons. Sending a
 * notification builds a Notification and passes it through NotifyObservers to the View. Most
 * registering methods, and the send paths, first check their static DelegateBridge. When a bridge
 * is set, they call it with this and the arguments instead of running the body.
 */
using System;
using PureMVC.Core;
using PureMVC.Interfaces;
using XLua;

namespace PureMVC.Patterns
{
	/// <summary>
	/// The one entry point to the shared model, view and controller. The first facade made
	/// becomes m_instance; a subclass's static constructor may also set it. Each static
	/// DelegateBridge is a hot-patch hook that XLua may set; when a hook is set, it replaces the
	/// matching member body.
	/// </summary>
	public class Facade : IFacade, INotifier
	{
		/// <summary>
		/// Declared volatile so that the unlocked null check in Instance sees a facade set by
		/// another thread.
		/// </summary>
		protected static volatile IFacade m_instance;

		/// <summary>
		/// The lock for the double-checked creation in Instance.
		/// </summary>
		protected static readonly object m_staticSyncRoot = new object();

		protected IModel m_model;

		protected IView m_view;

		protected IController m_controller;

		private static DelegateBridge __Hotfix0_InitializeModel;

		private static DelegateBridge __Hotfix0_InitializeController;

		private static DelegateBridge __Hotfix0_InitializeView;

		private static DelegateBridge __Hotfix0_RegisterProxy;

		private static DelegateBridge __Hotfix0_RegisterCommand;

		private static DelegateBridge __Hotfix0_RemoveCommand;

		private static DelegateBridge __Hotfix0_RegisterMediator;

		private static DelegateBridge __Hotfix0_NotifyObservers;

		private static DelegateBridge __Hotfix0_SendNotification;

		private static DelegateBridge __Hotfix1_SendNotification;

		/// <summary>
		/// Sets m_instance when none is set yet, so proxies and mediators registered by the
		/// Initialize methods already reach this facade, then initializes model, controller and
		/// view in that order.
		/// </summary>
		protected Facade()
		{
			// Only the first facade made claims the slot. Later facades still initialize
			// themselves, but Instance keeps returning the first one.
			if (m_instance == null)
			{
				m_instance = this;
			}
			this.InitializeFacade();
		}

		public static IFacade Instance
		{
			get
			{
				if (m_instance == null)
				{
					lock (m_staticSyncRoot)
					{
						if (m_instance == null)
						{
							// The new facade stores itself in m_instance from its constructor, so
							// the result does not need to be kept.
							new Facade();
						}
					}
				}
				return m_instance;
			}
		}

		/// <summary>
		/// Runs from the base constructor, so an override runs before the subclass's own
		/// constructor body and cannot rely on fields that body sets.
		/// </summary>
		protected virtual void InitializeFacade()
		{
			this.InitializeModel();
			this.InitializeController();
			this.InitializeView();
		}

		protected virtual void InitializeModel()
		{
			// The bridge is read once into a local, so the null check and the call use the same
			// bridge.
			DelegateBridge delegateBridge = Facade.__Hotfix0_InitializeModel;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp6(this);
				return;
			}
			// Only fills an empty slot, so a model assigned earlier is kept.
			if (this.m_model == null)
			{
				this.m_model = Model.Instance;
			}
		}

		protected virtual void InitializeController()
		{
			DelegateBridge delegateBridge = Facade.__Hotfix0_InitializeController;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp6(this);
				return;
			}
			if (this.m_controller == null)
			{
				this.m_controller = Controller.Instance;
			}
		}

		protected virtual void InitializeView()
		{
			DelegateBridge delegateBridge = Facade.__Hotfix0_InitializeView;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp6(this);
				return;
			}
			if (this.m_view == null)
			{
				this.m_view = View.Instance;
			}
		}

		public virtual void RegisterProxy(IProxy proxy)
		{
			DelegateBridge delegateBridge = Facade.__Hotfix0_RegisterProxy;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp17(this, proxy);
				return;
			}
			this.m_model.RegisterProxy(proxy);
		}

		/// <summary>
		/// Lookups, removals and Has checks go straight to the core and have no bridge.
		/// </summary>
		public virtual IProxy RetrieveProxy(string proxyName)
		{
			return this.m_model.RetrieveProxy(proxyName);
		}

		public virtual IProxy RemoveProxy(string proxyName)
		{
			return this.m_model.RemoveProxy(proxyName);
		}

		public virtual bool HasProxy(string proxyName)
		{
			return this.m_model.HasProxy(proxyName);
		}

		/// <summary>
		/// A new command of the type is made for each notification of that name.
		/// </summary>
		public virtual void RegisterCommand(string notificationName, Type commandType)
		{
			DelegateBridge delegateBridge = Facade.__Hotfix0_RegisterCommand;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp19(this, notificationName, commandType);
				return;
			}
			this.m_controller.RegisterCommand(notificationName, commandType);
		}

		public virtual void RemoveCommand(string notificationName)
		{
			DelegateBridge delegateBridge = Facade.__Hotfix0_RemoveCommand;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp17(this, notificationName);
				return;
			}
			this.m_controller.RemoveCommand(notificationName);
		}

		public virtual bool HasCommand(string notificationName)
		{
			return this.m_controller.HasCommand(notificationName);
		}

		/// <summary>
		/// The mediator's interests are observed as soon as it is registered.
		/// </summary>
		public virtual void RegisterMediator(IMediator mediator)
		{
			DelegateBridge delegateBridge = Facade.__Hotfix0_RegisterMediator;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp17(this, mediator);
				return;
			}
			this.m_view.RegisterMediator(mediator);
		}

		public virtual IMediator RetrieveMediator(string mediatorName)
		{
			return this.m_view.RetrieveMediator(mediatorName);
		}

		public virtual IMediator RemoveMediator(string mediatorName)
		{
			return this.m_view.RemoveMediator(mediatorName);
		}

		public virtual bool HasMediator(string mediatorName)
		{
			return this.m_view.HasMediator(mediatorName);
		}

		public virtual void NotifyObservers(INotification notification)
		{
			DelegateBridge delegateBridge = Facade.__Hotfix0_NotifyObservers;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp17(this, notification);
				return;
			}
			this.m_view.NotifyObservers(notification);
		}

		public virtual void SendNotification(string notificationName)
		{
			DelegateBridge delegateBridge = Facade.__Hotfix0_SendNotification;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp17(this, notificationName);
				return;
			}
			// Builds a Notification that has only a name and routes it through NotifyObservers, so
			// an override or bridge of that method sees every send.
			this.NotifyObservers(new Notification(notificationName));
		}

		public virtual void SendNotification(string notificationName, object body)
		{
			DelegateBridge delegateBridge = Facade.__Hotfix1_SendNotification;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp19(this, notificationName, body);
				return;
			}
			// Follows the same path, carrying whatever body the sender passes, null included.
			this.NotifyObservers(new Notification(notificationName, body));
		}

		public virtual void SendNotification(string notificationName, object body, string type)
		{
			// This overload has no bridge and always builds a Notification with name, body and
			// type.
			this.NotifyObservers(new Notification(notificationName, body, type));
		}
	}
}
