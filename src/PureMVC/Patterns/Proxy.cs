/*
 * Base PureMVC proxy that holds a name and a data object. Each member first reads a static XLua
 * DelegateBridge field. When that field is set, the call is routed to the bridge, which for the
 * getters and setter replaces the field access. When it is null, the plain behaviour runs.
 */
using PureMVC.Interfaces;
using XLua;

namespace PureMVC.Patterns
{
	public class Proxy : Notifier, IProxy, INotifier
	{
		/// <summary>
		/// Public and not readonly, so changing it alters the default name of proxies built
		/// afterwards.
		/// </summary>
		public static string NAME = "Proxy";

		protected string m_proxyName;

		protected object m_data;

		private static DelegateBridge _c__Hotfix0_ctor;

		private static DelegateBridge _c__Hotfix1_ctor;

		private static DelegateBridge _c__Hotfix2_ctor;

		private static DelegateBridge __Hotfix0_OnRegister;

		private static DelegateBridge __Hotfix0_OnRemove;

		private static DelegateBridge __Hotfix0_get_ProxyName;

		private static DelegateBridge __Hotfix0_get_Data;

		private static DelegateBridge __Hotfix0_set_Data;

		public virtual string ProxyName
		{
			get
			{
				DelegateBridge delegateBridge = Proxy.__Hotfix0_get_ProxyName;
				if (delegateBridge != null)
				{
					return delegateBridge.__Gen_Delegate_Imp10(this);
				}
				return this.m_proxyName;
			}
		}

		public virtual object Data
		{
			get
			{
				DelegateBridge delegateBridge = Proxy.__Hotfix0_get_Data;
				if (delegateBridge != null)
				{
					return delegateBridge.__Gen_Delegate_Imp532(this);
				}
				return this.m_data;
			}
			set
			{
				DelegateBridge delegateBridge = Proxy.__Hotfix0_set_Data;
				if (delegateBridge != null)
				{
					delegateBridge.__Gen_Delegate_Imp17(this, value);
					return;
				}
				this.m_data = value;
			}
		}
		/// <summary>
		/// Chains to the two-argument constructor, whose body and hook run first; this
		/// constructor's own hook runs after, so both can fire.
		/// </summary>
		public Proxy()
			: this(NAME, null)
		{
			DelegateBridge delegateBridge = Proxy._c__Hotfix0_ctor;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp6(this);
			}
		}

		public Proxy(string proxyName)
			: this(proxyName, null)
		{
			DelegateBridge delegateBridge = Proxy._c__Hotfix1_ctor;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp17(this, proxyName);
			}
		}

		public Proxy(string proxyName, object data)
		{
			// A null name falls back to NAME, "Proxy", yet the hook below still receives the
			// proxyName passed in, even when it is null.
			this.m_proxyName = ((proxyName != null) ? proxyName : NAME);
			if (data != null)
			{
				this.m_data = data;
			}
			DelegateBridge delegateBridge = Proxy._c__Hotfix2_ctor;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp19(this, proxyName, data);
			}
		}

		/// <summary>
		/// Does nothing unless its bridge is set; the same holds for OnRemove.
		/// </summary>
		public virtual void OnRegister()
		{
			DelegateBridge delegateBridge = Proxy.__Hotfix0_OnRegister;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp6(this);
			}
		}

		public virtual void OnRemove()
		{
			DelegateBridge delegateBridge = Proxy.__Hotfix0_OnRemove;
			if (delegateBridge != null)
			{
				delegateBridge.__Gen_Delegate_Imp6(this);
			}
		}
	}
}
