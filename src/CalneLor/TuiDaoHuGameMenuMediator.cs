/*
 * Connects the game menu view to PureMVC notifications. It creates the view and, while registered,
 * subscribes to the view's refreshEventScore callback. It also listens for PLAYEVENTSCORE and
 * hands that data to the view for display, then relays the view's later callback as a
 * "DeskPlayerInfoMediatorupdate event score" notification.
 */
using System.Collections.Generic;
using System.Collections;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using PelleVex;
using System.Security;

namespace CalneLor
{
	public class TuiDaoHuGameMenuMediator : GAGameMenuMediator {

		/// <summary>
		/// Notification name added to this mediator's interests; its body must be a
		/// List&lt;int[]&gt; holding at least two arrays.
		/// </summary>
		public const string PLAYEVENTSCORE = "GameMenuMediatorplay event score";
		public static string[] wayNames = new string[]{"310029","310030","310030"};
		public static string[] wayShareNames = new string[]{"310040","310041","310041"};

       public override void Func_InitViewComponent(UnityEngine.Transform root) {
			
			ViewComponent = new TuiDaoHuGameMenuView (root);
			
		}
		
		public TuiDaoHuGameMenuView tdh_ViewComponent {
			get { return (m_viewComponent as TuiDaoHuGameMenuView); }
			set { m_viewComponent = value; }
		}

		public override void Func_InitExtend () {
			// The subscription pairs with the removal in Func_OnRemoveExtend, so a removed
			// mediator no longer relays view callbacks.
			tdh_ViewComponent.refreshEventScore += RefreshEventScore;
		}
		
		public override void Func_OnRemoveExtend () {
			tdh_ViewComponent.refreshEventScore -= RefreshEventScore;
		}
		
		public override IList<string> Func_ListNotificationInterestsExtend(IList<string> list) {
			list.Add (PLAYEVENTSCORE);

			return  list;
		}
		
		
		public override void HandleNotification (INotification notification)
		{
			// The base class handles its own notifications first; only PLAYEVENTSCORE is handled
			// here.
			base.HandleNotification (notification);
			switch (notification.Name) {
			
			case PLAYEVENTSCORE:
				// Element 0 is the per-seat change passed as cdata and element 1 is the score data
				// passed on as sdata; a list with fewer than two entries throws.
				List<int[]> param = (List<int[]>)notification.Body;
				tdh_ViewComponent.PlayEventScore (param[0],param[1]);
				break;
			}
		}

		private void RefreshEventScore (int[] sdata) {
			// Invoked by the view once its display delay ends, turning the score array into a
			// notification for the desk player info side.
			SendNotification ("DeskPlayerInfoMediatorupdate event score",sdata);
		}

		#region 邀请好友逻辑
        protected override void Func_InviteFriend(int type)
        {
            GAMahjongGameProxy iGAMahjongGameProxy = Facade.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
            string str;
            string str2 = string.Empty;
            string str3 = string.Empty;
            string str4 = string.Empty;
            // Builds a room link from the configured URL asset 100100026 plus the current friend
            // table id, then shows a public alert made from text entries 260008 and 280026.
            GAAssetsManager.Asset asset = GAAssetsManager.Instance.SvrConfig[100100026u];
            str = asset.url;
            str4 = str + "room=" + RenvoVio.BaseCom.FriendTable.GetCurFriendTableId();
            SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("280026")));
        }

            #endregion
        }
    }
