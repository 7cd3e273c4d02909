namespace PureMVC.Interfaces
{
	/// <summary>
	/// A named message with an optional payload and an optional type string.
	/// </summary>
	public interface INotification
	{
		string Name
		{
			 get;
		}

		object Body
		{
			 get;
			 set;
		}

		string Type
		{
			 get;
			 set;
		}

		string ToString();
	}
}
