namespace PureMVC.Interfaces
{
	/// <summary>
	/// Holds the mediators by name and the observers by notification name, and delivers
	/// notifications to the observers.
	/// </summary>
	public interface IView
	{
		void RegisterObserver(string notificationName, IObserver observer);

		void RemoveObserver(string notificationName, object notifyContext);

		void NotifyObservers(INotification notification);

		void RegisterMediator(IMediator mediator);

		IMediator RetrieveMediator(string mediatorName);

		IMediator RemoveMediator(string mediatorName);

		bool HasMediator(string mediatorName);
	}
}
