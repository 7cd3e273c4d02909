namespace PureMVC.Interfaces
{
	/// <summary>
	/// A method to call with a notification, and the object that owns it. The owner is what an
	/// observer is removed by.
	/// </summary>
	public interface IObserver
	{
		void NotifyObserver(INotification notification);

		bool CompareNotifyContext(object obj);
	}
}
