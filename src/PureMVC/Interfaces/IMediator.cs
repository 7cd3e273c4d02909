using System.Collections.Generic;

namespace PureMVC.Interfaces
{
	/// <summary>
	/// Owns a view component and reacts to the notifications it lists.
	/// </summary>
	public interface IMediator
	{
		string MediatorName
		{
			 get;
		}

		object ViewComponent
		{
			 get;
			 set;
		}

		IList<string> ListNotificationInterests();

		void HandleNotification(INotification notification);

		void OnRegister();

		void OnRemove();
	}
}
