using System;

namespace PureMVC.Interfaces
{
	/// <summary>
	/// Maps notification names to command types and runs a new command for each notification.
	/// </summary>
	public interface IController
	{
		void RegisterCommand(string notificationName, Type commandType);

		void ExecuteCommand(INotification notification);

		void RemoveCommand(string notificationName);

		bool HasCommand(string notificationName);
	}
}
