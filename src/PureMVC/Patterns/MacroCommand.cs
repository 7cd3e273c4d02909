using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using XLua;

namespace PureMVC.Patterns
{
	/// <summary>
	/// A command made of sub-commands. InitializeMacroCommand, run by the constructor, adds
	/// them; Execute makes each anew and runs it with the same notification, in the order
	/// added. Each static DelegateBridge is a hot-patch hook that XLua may set; when a hook is
	/// set, it replaces the matching member body.
	/// </summary>
	public class MacroCommand : Notifier, ICommand, INotifier
	{
		private IList<Type> m_subCommands;

		private static DelegateBridge _c__Hotfix0_ctor;

		private static DelegateBridge __Hotfix0_InitializeMacroCommand;

		private static DelegateBridge __Hotfix0_AddSubCommand;

		private static DelegateBridge __Hotfix0_Execute;

		public MacroCommand()
		{
			this.m_subCommands = new List<Type>();
			this.InitializeMacroCommand();
			DelegateBridge delegateBridge = MacroCommand._c__Hotfix0_ctor;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp6(this);
			}
		}

		protected virtual void InitializeMacroCommand()
		{
			DelegateBridge delegateBridge = MacroCommand.__Hotfix0_InitializeMacroCommand;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp6(this);
			}
		}

		protected void AddSubCommand(Type commandType)
		{
			DelegateBridge delegateBridge = MacroCommand.__Hotfix0_AddSubCommand;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp17(this, commandType);
				return;
			}
			this.m_subCommands.Add(commandType);
		}

		public void Execute(INotification notification)
		{
			DelegateBridge delegateBridge = MacroCommand.__Hotfix0_Execute;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp17(this, notification);
				return;
			}
			while (this.m_subCommands.Count > 0)
			{
				Type commandType = this.m_subCommands[0];
				this.m_subCommands.RemoveAt(0);
				ICommand command = Activator.CreateInstance(commandType) as ICommand;
				if (command != null)
				{
					command.Execute(notification);
				}
			}
		}
	}
}
