/*
 * Settlement mediator that picks the view class from the current room type. Initialisation and
 * notification handling are passed straight to GASettlementMediator.
 */
using System.Collections.Generic;
using PelleVex;
using RenvoVio.BaseCom;
using PureMVC.Interfaces;
using UnityEngine;

namespace CalneLor
{
	public class MengCunSettlementMediator : GASettlementMediator
	{
		public MengCunSettlementMediator()
		{
		}

		/// Function: Func_InitViewComponent
		public override void Func_InitViewComponent(Transform root)
		{
			ViewComponent = new YanShanSettlementView(root);
			var roomInfo = GameClient.GetCurGameRoom();
			// Room type 5 gets the friend view. Any other room type, or no room at all, gets
			// MengCunSettlementView, replacing the view assigned just above.
			if (roomInfo != null && roomInfo.room_Type == 5)
			{
				ViewComponent = new MengCunSettlementFriendView(root);
			}
			else
			{
				ViewComponent = new MengCunSettlementView(root);
			}

		}

		public override void Func_InitExtend()
		{
			base.Func_InitExtend();
		}

		public override IList<string> Func_ListNotificationInterestsExtend(IList<string> list)
		{
			return base.Func_ListNotificationInterestsExtend(list);
		}

		public override void HandleNotification(INotification notification)
		{
			base.HandleNotification(notification);
		}
		
		/// <summary>
		/// Typed access to the view. The cast succeeds for both views chosen above, because the
		/// friend view derives from MengCunSettlementView.
		/// </summary>
		public MengCunSettlementView Mc_ViewComponent
		{
			set { m_viewComponent = value; }
			get { return (MengCunSettlementView)m_viewComponent; }
		}
	}
}
