using PureMVC.Interfaces;
using XLua;

namespace PureMVC.Patterns
{
	/// <summary>
	/// A command that does its work in Execute. Each static DelegateBridge is a hot-patch hook
	/// that XLua may set; when a hook is set, it replaces the matching member body.
	/// </summary>
	public class SimpleCommand : Notifier, ICommand, INotifier
	{
		private static DelegateBridge __Hotfix0_Execute;

		public virtual void Execute(INotification notification)
		{
			DelegateBridge delegateBridge = SimpleCommand.__Hotfix0_Execute;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp17(this, notification);
			}
		}
	}
}
