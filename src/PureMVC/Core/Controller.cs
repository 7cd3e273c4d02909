using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PureMVC.Core
{
	/// <summary>
	/// The one map of notification names to command types. Every facade shares this instance.
	/// </summary>
	public class Controller : IController
	{
		protected static volatile IController m_instance;

		protected static readonly object m_staticSyncRoot = new object();

		protected IView m_view;

		protected IDictionary<string, Type> m_commandMap;

		protected readonly object m_syncRoot = new object();

		protected Controller()
		{
			this.m_commandMap = new Dictionary<string, Type>();
			this.InitializeController();
		}

		public static IController Instance
		{
			get
			{
				if (m_instance == null)
				{
					lock (m_staticSyncRoot)
					{
						if (m_instance == null)
						{
							m_instance = new Controller();
						}
					}
				}
				return m_instance;
			}
		}

		protected virtual void InitializeController()
		{
			this.m_view = View.Instance;
		}

		/// <summary>
		/// A new command of the mapped type is made for each notification and runs once.
		/// </summary>
		public virtual void ExecuteCommand(INotification notification)
		{
			Type commandType;
			lock (this.m_syncRoot)
			{
				if (notification.Name == null || !this.m_commandMap.TryGetValue(notification.Name, out commandType))
				{
					return;
				}
			}
			ICommand command = Activator.CreateInstance(commandType) as ICommand;
			if (command != null)
			{
				command.Execute(notification);
			}
		}

		/// <summary>
		/// Mapping a name again replaces the type; the controller observes each name once.
		/// </summary>
		public virtual void RegisterCommand(string notificationName, Type commandType)
		{
			bool observed;
			lock (this.m_syncRoot)
			{
				observed = this.m_commandMap.ContainsKey(notificationName);
				this.m_commandMap[notificationName] = commandType;
			}
			if (!observed)
			{
				this.m_view.RegisterObserver(notificationName, new Observer(this.ExecuteCommand, this));
			}
		}

		public virtual bool HasCommand(string notificationName)
		{
			lock (this.m_syncRoot)
			{
				return notificationName != null && this.m_commandMap.ContainsKey(notificationName);
			}
		}

		public virtual void RemoveCommand(string notificationName)
		{
			bool removed;
			lock (this.m_syncRoot)
			{
				removed = notificationName != null && this.m_commandMap.Remove(notificationName);
			}
			if (removed)
			{
				this.m_view.RemoveObserver(notificationName, this);
			}
		}
	}
}
