/*
 * Drives the month-card screen. A LOAD notification runs Func_Init, which builds the view,
 * attaches its loadFinish and function events and shows it. When the view reports it has loaded,
 * Func_LoadFinish locks the UI mask under NAME and uses the month-card proxy's remaining days to
 * choose between the purchase page and the daily-claim page. Button clicks come back through
 * Func_Function, keyed by the button's name. Each button path ends in Func_DestroyUI, which
 * releases the mask lock and clears ViewComponent. While the base class's waiting flag is set,
 * HandleNotification queues notifications instead of handling them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;

namespace PelleVex
{
	public class GAMonthCardMediator : GAMediatorBase
	{
		public const string NAME = "MonthCardMediator";
		public const string LOAD = NAME + "load";
		public const string SHOW = NAME + "show";
		public const string HIDE = NAME + "hide";
		public const string DESTROY = NAME + "destroy";

		#region Event

		/// <summary>
		/// 引导界面、Banner界面等资源加载完毕的委托
		/// </summary>
		public event Action loadFinish;

		/// <summary>
		/// 月卡界面功能完成回调
		/// </summary>
		public event Action<bool> finish;

		#endregion

		/// <summary>
		/// constructor for a class of GAMonthCardMediator
		/// </summary>
		public GAMonthCardMediator()
			: base(GAMonthCardMediator.NAME)
		{

		}

		public override void OnRegister()
		{
			base.OnRegister();
		}

		#region Override Method

		/// <summary>
		/// init
		/// </summary>
		public override void Func_Init()
		{
			// The view is built from the MonthCard UI asset, and both handlers are attached before
			// Func_Show is called. OnRemove detaches the same two handlers.
			ViewComponent = new GAMonthCardView(GAAssetsManager.Instance.GetUIAsset(GAUILib.MonthCard));
			ViewComponent.loadFinish += Func_LoadFinish;
			ViewComponent.function += Func_Function;
			ViewComponent.Func_Show ();

			base.Func_Init();
		}

		/// <summary>
		/// on remove
		/// </summary>
		public override void OnRemove()
		{
			ViewComponent.loadFinish -= Func_LoadFinish;
			ViewComponent.function -= Func_Function;

			base.OnRemove();
		}

		/// <summary>
		/// list notification interests of register
		/// </summary>
		/// <returns></returns>
		public override IList<string> ListNotificationInterests()
		{
			return new List<string> { 
				SHOW,
				LOAD,
				HIDE,
				DESTROY,
			};
		}

		/// <summary>
		/// loadFinish
		/// </summary>
		protected override void Func_LoadFinish()
		{
			// External listeners are told about the load before the base handler runs and before a
			// page is chosen.
			if (loadFinish != null)
			{
				loadFinish();
			}

			base.Func_LoadFinish();
			if (ViewComponent != null) 
			{
				// This lock uses the key NAME, which is the same key Func_DestroyUI passes to
				// Func_UnLock, so the two calls pair up.
				GAUIMask.InstanceVar.Func_Lock (NAME, 10);
				GAMonthCardProxy poxy = GameFacade.Instance.RetrieveProxy ("MonthCardProxy") as GAMonthCardProxy;
				// A null Vipcard falls to the else branch, just like any nonzero day count. For
				// example, left_day 0 opens the purchase page, while left_day 5 opens the
				// daily-claim page.
				if (poxy.Vipcard != null && poxy.Vipcard.left_day == 0) 
				{  			//如果剩余天数为0，判定为还没购买，并显示购买页面
					ViewComponent.Func_ShowMonthCardCz ();
				} else {
					ViewComponent.Func_ShowMonthCardGetMoney ();
				}
			}
		}


		/// <summary>
		/// handle
		/// </summary>
		/// <param name="notification"></param>
		public override void HandleNotification(INotification notification)
		{
			if (waiting)
			{
				// While the mediator is waiting, SHOW also triggers Func_Init when no view exists
				// yet, and every notification is queued to replay later.
				if (notification.Name.Equals (SHOW) && ViewComponent == null) 
				{
					this.Func_Init ();
				}
				Func_Enqueue(notification);
				return;
			}

			// SHOW calls Func_Show on the existing view without checking it, so it expects an
			// earlier LOAD to have created the view. HIDE and DESTROY both accept a missing view.
			switch (notification.Name)
			{
			case LOAD:
				Func_Init();
				break;
			case SHOW:
				ViewComponent.Func_Show();
				break;
			case HIDE:
				if (ViewComponent != null)
				{
					ViewComponent.Func_Hide ();
				}
				break;
			case DESTROY:
				Func_DestroyUI ();
				break;
			default:
				break;
			}
		}
		

		/// <summary>
		/// Func_DestroyUI
		/// </summary>
		private void Func_DestroyUI()
		{
			// Once ViewComponent is null, a repeated destroy does nothing. The null also lets a
			// later SHOW, arriving while waiting, call Func_Init again.
			if(ViewComponent != null)
			{
				GAUIMask.InstanceVar.Func_UnLock (GAMonthCardMediator.NAME);

				ViewComponent.Func_Destroy();
				ViewComponent = null;
			}
		}

		#endregion

		#region Property

		/// <summary>
		/// A reference to the viewComponent typed for the component
		/// </summary>
		public GAMonthCardView ViewComponent
		{
			// The typed view is stored in the base class's m_viewComponent field, and the getter
			// casts it back to GAMonthCardView.
			get { return (GAMonthCardView)m_viewComponent; }
			set { m_viewComponent = value; }
		}
		#endregion

		private void Func_Function(GameObject go)
		{
			// Any button name not listed here is ignored. Only btnExit raises finish, and it does
			// so before the view is destroyed.
			switch (go.name) 
			{
			case "btnCz":
					//销毁界面，去商城购买月卡
				Func_DestroyUI ();
				GAStoreProxy proxy = GameFacade.Instance.RetrieveProxy ("StoreProxy") as GAStoreProxy;
				proxy.OpenStoreWithMonthCard ();
				break;
			case "btnExit":
					//关闭界面，管理下级按钮状态
				Func_CallBackFinish ();
				Func_DestroyUI ();
				break;
			case "btnget":
					//销毁界面，领取今日月卡筹码
				Func_DestroyUI ();
				// The view is torn down first, and then the month-card proxy is asked for today's
				// reward.
				GAMonthCardProxy poxy = GameFacade.Instance.RetrieveProxy ("MonthCardProxy") as GAMonthCardProxy;
				poxy.GetEveryDayMoney ();
				break;
			}
		}

		private void Func_CallBackFinish()
		{
			// finish always receives true. It is raised only from the btnExit path.
			if (finish != null)
			{
				finish(true);
			}
		}
	}
}
