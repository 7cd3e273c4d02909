using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PureMVC.Core
{
	/// <summary>
	/// The one map of mediators by name and of observers by notification name. Every facade
	/// shares this instance.
	/// </summary>
	public class View : IView
	{
		protected static volatile IView m_instance;

		protected static readonly object m_staticSyncRoot = new object();

		protected IDictionary<string, IMediator> m_mediatorMap;

		protected IDictionary<string, IList<IObserver>> m_observerMap;

		protected readonly object m_syncRoot = new object();

		protected View()
		{
			this.m_mediatorMap = new Dictionary<string, IMediator>();
			this.m_observerMap = new Dictionary<string, IList<IObserver>>();
			this.InitializeView();
		}

		public static IView Instance
		{
			get
			{
				if (m_instance == null)
				{
					lock (m_staticSyncRoot)
					{
						if (m_instance == null)
						{
							m_instance = new View();
						}
					}
				}
				return m_instance;
			}
		}

		protected virtual void InitializeView()
		{
		}

		public virtual void RegisterObserver(string notificationName, IObserver observer)
		{
			lock (this.m_syncRoot)
			{
				IList<IObserver> observers;
				if (!this.m_observerMap.TryGetValue(notificationName, out observers))
				{
					observers = new List<IObserver>();
					this.m_observerMap[notificationName] = observers;
				}
				observers.Add(observer);
			}
		}

		/// <summary>
		/// Calls every observer of the notification's name, in the order they were registered.
		/// The list is copied first, so an observer that registers or removes others while it
		/// runs changes only later notifications.
		/// </summary>
		public virtual void NotifyObservers(INotification notification)
		{
			IObserver[] observers;
			lock (this.m_syncRoot)
			{
				IList<IObserver> list;
				if (notification.Name == null || !this.m_observerMap.TryGetValue(notification.Name, out list))
				{
					return;
				}
				observers = new IObserver[list.Count];
				list.CopyTo(observers, 0);
			}
			for (int i = 0; i < observers.Length; i++)
			{
				observers[i].NotifyObserver(notification);
			}
		}

		public virtual void RemoveObserver(string notificationName, object notifyContext)
		{
			lock (this.m_syncRoot)
			{
				IList<IObserver> observers;
				if (!this.m_observerMap.TryGetValue(notificationName, out observers))
				{
					return;
				}
				for (int i = 0; i < observers.Count; i++)
				{
					if (observers[i].CompareNotifyContext(notifyContext))
					{
						observers.RemoveAt(i);
						break;
					}
				}
				if (observers.Count == 0)
				{
					this.m_observerMap.Remove(notificationName);
				}
			}
		}

		/// <summary>
		/// A name already registered is left as it is. Otherwise the mediator is stored, its
		/// interests are observed at once, and then its OnRegister runs.
		/// </summary>
		public virtual void RegisterMediator(IMediator mediator)
		{
			lock (this.m_syncRoot)
			{
				if (this.m_mediatorMap.ContainsKey(mediator.MediatorName))
				{
					return;
				}
				this.m_mediatorMap[mediator.MediatorName] = mediator;
			}
			IList<string> interests = mediator.ListNotificationInterests();
			if (interests != null && interests.Count > 0)
			{
				IObserver observer = new Observer(mediator.HandleNotification, mediator);
				for (int i = 0; i < interests.Count; i++)
				{
					this.RegisterObserver(interests[i], observer);
				}
			}
			mediator.OnRegister();
		}

		public virtual IMediator RetrieveMediator(string mediatorName)
		{
			lock (this.m_syncRoot)
			{
				IMediator mediator;
				if (mediatorName != null && this.m_mediatorMap.TryGetValue(mediatorName, out mediator))
				{
					return mediator;
				}
				return null;
			}
		}

		public virtual bool HasMediator(string mediatorName)
		{
			lock (this.m_syncRoot)
			{
				return mediatorName != null && this.m_mediatorMap.ContainsKey(mediatorName);
			}
		}

		/// <summary>
		/// Stops observing the mediator's interests, forgets it and runs its OnRemove. Returns
		/// it, or null when none had that name.
		/// </summary>
		public virtual IMediator RemoveMediator(string mediatorName)
		{
			IMediator mediator;
			lock (this.m_syncRoot)
			{
				if (mediatorName == null || !this.m_mediatorMap.TryGetValue(mediatorName, out mediator))
				{
					return null;
				}
				this.m_mediatorMap.Remove(mediatorName);
			}
			IList<string> interests = mediator.ListNotificationInterests();
			if (interests != null)
			{
				for (int i = 0; i < interests.Count; i++)
				{
					this.RemoveObserver(interests[i], mediator);
				}
			}
			mediator.OnRemove();
			return mediator;
		}
	}
}
