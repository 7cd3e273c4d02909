using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Core
{
	/// <summary>
	/// The one map of proxies by name. Every facade shares this instance.
	/// </summary>
	public class Model : IModel
	{
		protected static volatile IModel m_instance;

		protected static readonly object m_staticSyncRoot = new object();

		protected IDictionary<string, IProxy> m_proxyMap;

		protected readonly object m_syncRoot = new object();

		protected Model()
		{
			this.m_proxyMap = new Dictionary<string, IProxy>();
			this.InitializeModel();
		}

		public static IModel Instance
		{
			get
			{
				if (m_instance == null)
				{
					lock (m_staticSyncRoot)
					{
						if (m_instance == null)
						{
							m_instance = new Model();
						}
					}
				}
				return m_instance;
			}
		}

		protected virtual void InitializeModel()
		{
		}

		/// <summary>
		/// A proxy registered under a name already taken replaces the earlier one. OnRegister
		/// runs after the proxy can be retrieved.
		/// </summary>
		public virtual void RegisterProxy(IProxy proxy)
		{
			lock (this.m_syncRoot)
			{
				this.m_proxyMap[proxy.ProxyName] = proxy;
			}
			proxy.OnRegister();
		}

		/// <summary>
		/// Null when no proxy has that name.
		/// </summary>
		public virtual IProxy RetrieveProxy(string proxyName)
		{
			lock (this.m_syncRoot)
			{
				IProxy proxy;
				if (proxyName != null && this.m_proxyMap.TryGetValue(proxyName, out proxy))
				{
					return proxy;
				}
				return null;
			}
		}

		public virtual bool HasProxy(string proxyName)
		{
			lock (this.m_syncRoot)
			{
				return proxyName != null && this.m_proxyMap.ContainsKey(proxyName);
			}
		}

		/// <summary>
		/// Returns the removed proxy after its OnRemove, or null when none had that name.
		/// </summary>
		public virtual IProxy RemoveProxy(string proxyName)
		{
			IProxy proxy = null;
			lock (this.m_syncRoot)
			{
				if (proxyName != null && this.m_proxyMap.TryGetValue(proxyName, out proxy))
				{
					this.m_proxyMap.Remove(proxyName);
				}
			}
			if (proxy != null)
			{
				proxy.OnRemove();
			}
			return proxy;
		}
	}
}
