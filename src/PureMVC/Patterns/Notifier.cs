using PureMVC.Interfaces;
using XLua;

namespace PureMVC.Patterns
{
	/// <summary>
	/// Base of proxies, mediators and commands: sends notifications through the shared facade.
	/// Each static DelegateBridge is a hot-patch hook that XLua may set; when a hook is set, it
	/// replaces the matching member body.
	/// </summary>
	public class Notifier : INotifier
	{
		private static DelegateBridge _c__Hotfix0_ctor;

		private static DelegateBridge __Hotfix0_SendNotification;

		private static DelegateBridge __Hotfix1_SendNotification;

		public Notifier()
		{
			DelegateBridge delegateBridge = Notifier._c__Hotfix0_ctor;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp6(this);
			}
		}

		/// <summary>
		/// The shared facade, read when used, so a notifier made while the facade is being built
		/// still reaches it.
		/// </summary>
		protected IFacade Facade
		{
			get
			{
				return PureMVC.Patterns.Facade.Instance;
			}
		}

		public virtual void SendNotification(string notificationName)
		{
			DelegateBridge delegateBridge = Notifier.__Hotfix0_SendNotification;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp17(this, notificationName);
				return;
			}
			this.Facade.SendNotification(notificationName);
		}

		public virtual void SendNotification(string notificationName, object body)
		{
			DelegateBridge delegateBridge = Notifier.__Hotfix1_SendNotification;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp19(this, notificationName, body);
				return;
			}
			this.Facade.SendNotification(notificationName, body);
		}

		public virtual void SendNotification(string notificationName, object body, string type)
		{
			this.Facade.SendNotification(notificationName, body, type);
		}
	}
}
