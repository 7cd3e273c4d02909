using System;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
	/// <summary>
	/// Calls one method with each notification it is given. The context is the object that
	/// registered it (a mediator or the controller), so its observers can be found and removed.
	/// </summary>
	public class Observer : IObserver
	{
		private Action<INotification> m_notifyMethod;

		private object m_notifyContext;

		public Observer(Action<INotification> notifyMethod, object notifyContext)
		{
			this.m_notifyMethod = notifyMethod;
			this.m_notifyContext = notifyContext;
		}

		public Action<INotification> NotifyMethod
		{
			get
			{
				return this.m_notifyMethod;
			}
			set
			{
				this.m_notifyMethod = value;
			}
		}

		public object NotifyContext
		{
			get
			{
				return this.m_notifyContext;
			}
			set
			{
				this.m_notifyContext = value;
			}
		}

		public virtual void NotifyObserver(INotification notification)
		{
			Action<INotification> method = this.m_notifyMethod;
			if (method != null)
			{
				method(notification);
			}
		}

		public virtual bool CompareNotifyContext(object obj)
		{
			return object.ReferenceEquals(this.m_notifyContext, obj);
		}
	}
}
