/*
 * Connects the championship ranking view to PureMVC notifications. Notification names are NAME
 * plus a suffix, and NAME is also the key used to lock and unlock the UI mask. While the base
 * class is waiting, notifications are queued and LOAD builds the view. After that, each name maps
 * to a view call, and HIDE, DESTROY and CLOSERANKING release the mask lock the view took.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PelleVex
{
	public class GAChampinShipRankingMediator : GAMediatorBase
	{
		#region  改变该模块不同UI状态的消息常量

		public const string NAME = "ChampinShipRankingMediator";
		public const string LOAD = NAME + "load";               //加载UI
		public const string SHOW = NAME + "show";               //显示UI
		public const string HIDE = NAME + "hide";               //隐藏UI
		public const string DESTROY = NAME + "destroy";         //销毁UI

		public const string SHOWCHAMPINSHIPRANKING = NAME + "showchampinshipranking";
		public const string CLOSERANKING = NAME + "closeranking";
		#endregion


		public GAChampinShipRankingMediator() : base(NAME)
		{

		}

		#region 重载

		public override void OnRegister()
		{
			base.OnRegister();
		}

		public override void Func_Init()
		{
			// The view is created hidden, with Func_LoadFinish hooked to its loadFinish event;
			// OnRemove unhooks it.
			ViewComponent = new GAChampShipRankingView(GAAssetsManager.Instance.GetUIAsset(GAUILib.ChampinShipRanking));
			ViewComponent.loadFinish += Func_LoadFinish;
			ViewComponent.Func_Show(false);
			base.Func_Init();
		}

		public override void OnRemove()
		{
			ViewComponent.loadFinish -= Func_LoadFinish;
			base.OnRemove();
		}

		#endregion

		public new GAChampShipRankingView ViewComponent
		{
			set
			{
				m_viewComponent = value;
			}
			get
			{
				// The getter casts to the ranking view type, so only that view may be assigned.
				return (GAChampShipRankingView)m_viewComponent;
			}
		}

		/// <summary>
		/// Lists the notification interests.
		/// </summary>
		/// <returns>The notification interests.</returns>
		public override IList<string> ListNotificationInterests()
		{
			return new List<string> {
				LOAD,
				SHOW,
				HIDE,
				DESTROY,
				SHOWCHAMPINSHIPRANKING,
				CLOSERANKING
			};
		}

		/// <summary>
		/// Handles the notification.
		/// </summary>
		/// <param name="notification">Notification.</param>
		public override void HandleNotification(INotification notification)
		{
			if (waiting)
			{
				// LOAD builds the view even while waiting, and is still queued along with every
				// other notification.
				if (notification.Name.Equals(LOAD))
				{
					Func_Init();
				}
				Func_Enqueue(notification);
				return;
			}

			switch (notification.Name)
			{
				case LOAD:
					ViewComponent.Func_Show(false);
					break;
				case SHOW:
					ViewComponent.Func_Show(true);
					break;
				case HIDE:
					ViewComponent.Func_Hide();
					GAUIMask.InstanceVar.Func_UnLock(NAME);
					break;
				case DESTROY:
					if (ViewComponent != null)
					{
						ViewComponent.Func_Destroy();
						// Clearing the reference lets a later CLOSERANKING skip the view through
						// its null check.
						ViewComponent = null;
						GAUIMask.InstanceVar.Func_UnLock(NAME);
					}
					break;
				case SHOWCHAMPINSHIPRANKING:
					ViewComponent.Func_ShowRanking();
					break;
				case CLOSERANKING:
					if (ViewComponent != null)
					{
						ViewComponent.Func_CloseRanking();
						GAUIMask.InstanceVar.Func_UnLock(NAME);
					}
					break;
				default:
					break;
			}
		}
	}
}
