namespace PureMVC.Interfaces
{
	/// <summary>
	/// Anything that can send a notification through the facade.
	/// </summary>
	public interface INotifier
	{
		void SendNotification(string notificationName);

		void SendNotification(string notificationName, object body);

		void SendNotification(string notificationName, object body, string type);
	}
}
