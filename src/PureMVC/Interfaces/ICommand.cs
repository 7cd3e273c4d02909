/*
 * Declares one Execute method that receives an INotification to act on.
 */
namespace PureMVC.Interfaces
{
	public interface ICommand
	{
		void Execute(INotification notification);
	}
}
