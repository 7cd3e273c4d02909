using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
	/// <summary>
	/// The message that the facade hands to every observer of its name. Body and Type are
	/// whatever the sender gave; both may be null.
	/// </summary>
	public class Notification : INotification
	{
		private string m_name;

		private object m_body;

		private string m_type;

		public Notification(string name)
			: this(name, null, null)
		{
		}

		public Notification(string name, object body)
			: this(name, body, null)
		{
		}

		public Notification(string name, object body, string type)
		{
			this.m_name = name;
			this.m_body = body;
			this.m_type = type;
		}

		public virtual string Name
		{
			get
			{
				return this.m_name;
			}
		}

		public virtual object Body
		{
			get
			{
				return this.m_body;
			}
			set
			{
				this.m_body = value;
			}
		}

		public virtual string Type
		{
			get
			{
				return this.m_type;
			}
			set
			{
				this.m_type = value;
			}
		}

		public override string ToString()
		{
			return "Notification Name: " + this.Name
				+ "\nBody:" + ((this.Body == null) ? "null" : this.Body.ToString())
				+ "\nType:" + ((this.Type == null) ? "null" : this.Type);
		}
	}
}
