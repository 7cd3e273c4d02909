using System.Collections.Generic;
using PureMVC.Interfaces;
using XLua;

namespace PureMVC.Patterns
{
	/// <summary>
	/// Base view owner. Each static DelegateBridge is a hot-patch hook that XLua may set; when a
	/// hook is set, it replaces the matching member body.
	/// </summary>
	public class Mediator : Notifier, IMediator, INotifier
	{
		/// <summary>
		/// Name used when no name, or a null name, is given to a constructor.
		/// </summary>
		public static string NAME = "Mediator";

		protected string m_mediatorName;

		protected object m_viewComponent;

		private static DelegateBridge _c__Hotfix0_ctor;

		private static DelegateBridge _c__Hotfix1_ctor;

		private static DelegateBridge _c__Hotfix2_ctor;

		private static DelegateBridge __Hotfix0_get_MediatorName;

		private static DelegateBridge __Hotfix0_get_ViewComponent;

		private static DelegateBridge __Hotfix0_set_ViewComponent;

		private static DelegateBridge __Hotfix0_ListNotificationInterests;

		private static DelegateBridge __Hotfix0_HandleNotification;

		private static DelegateBridge __Hotfix0_OnRegister;

		private static DelegateBridge __Hotfix0_OnRemove;

		public Mediator()
			: this(NAME, null)
		{
			DelegateBridge delegateBridge = Mediator._c__Hotfix0_ctor;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp6(this);
			}
		}

		public Mediator(string mediatorName)
			: this(mediatorName, null)
		{
			DelegateBridge delegateBridge = Mediator._c__Hotfix1_ctor;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp17(this, mediatorName);
			}
		}

		public Mediator(string mediatorName, object viewComponent)
		{
			// A null name falls back to NAME, so MediatorName is never null.
			this.m_mediatorName = ((mediatorName != null) ? mediatorName : NAME);
			this.m_viewComponent = viewComponent;
			DelegateBridge delegateBridge = Mediator._c__Hotfix2_ctor;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp19(this, mediatorName, viewComponent);
			}
		}

		/// <summary>
		/// Key the mediator is registered and looked up under.
		/// </summary>
		public virtual string MediatorName
		{
			get
			{
				DelegateBridge delegateBridge = Mediator.__Hotfix0_get_MediatorName;
				if (delegateBridge != null)
				{
					return delegateBridge.__Gen_Delegate_Imp10(this);
				}
				return this.m_mediatorName;
			}
		}

		/// <summary>
		/// The view the mediator owns; subclasses cast it to their view type.
		/// </summary>
		public virtual object ViewComponent
		{
			get
			{
				DelegateBridge delegateBridge = Mediator.__Hotfix0_get_ViewComponent;
				if (delegateBridge != null)
				{
					return delegateBridge.__Gen_Delegate_Imp532(this);
				}
				return this.m_viewComponent;
			}
			set
			{
				DelegateBridge delegateBridge = Mediator.__Hotfix0_set_ViewComponent;
				if (delegateBridge != null)
				{
					delegateBridge.__Gen_Delegate_Imp17(this, value);
					return;
				}
				this.m_viewComponent = value;
			}
		}

		/// <summary>
		/// Names this mediator observes from the moment it is registered. None by default.
		/// </summary>
		public virtual IList<string> ListNotificationInterests()
		{
			DelegateBridge delegateBridge = Mediator.__Hotfix0_ListNotificationInterests;
			if (delegateBridge != null)
			{
				return delegateBridge.__Gen_Delegate_Imp29(this);
			}
			return new List<string>();
		}

		public virtual void HandleNotification(INotification notification)
		{
			DelegateBridge delegateBridge = Mediator.__Hotfix0_HandleNotification;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp17(this, notification);
			}
		}

		public virtual void OnRegister()
		{
			DelegateBridge delegateBridge = Mediator.__Hotfix0_OnRegister;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp6(this);
			}
		}

		public virtual void OnRemove()
		{
			DelegateBridge delegateBridge = Mediator.__Hotfix0_OnRemove;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp6(this);
			}
		}
	}
}
