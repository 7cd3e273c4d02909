/*
 * Asks the UserRecallProxy to request the user recall display.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PelleVex;
using XLua;

namespace PelleVex
{
	/// <summary>
	/// 显示用户召回
	/// </summary>
	[Hotfix]
	public class GAUserRecallCmd : SimpleCommand
	{
		public GAUserRecallCmd ()
		{
		}

		#region implemented abstract members of SimpleCommand

		[LuaCallCSharp]
		public override void Execute (INotification notification)
		{
			// The proxy is looked up by name, and a missing or different proxy leaves this null.
			UserRecallProxy userRecallProxy = (Facade.RetrieveProxy ("UserRecallProxy") as UserRecallProxy);

			userRecallProxy.RequestShowUserRecall ();
		}
		#endregion
	}
}
