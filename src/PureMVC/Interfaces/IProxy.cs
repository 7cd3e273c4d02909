/*
 * Declares a named proxy: a read-only name, read-write data, and register and remove callbacks.
 */
namespace PureMVC.Interfaces
{
	public interface IProxy
	{
		string ProxyName
		{
			 get;
		}

		object Data
		{
			 get;
			 set;
		}
		void OnRegister();

		void OnRemove();
	}
}
