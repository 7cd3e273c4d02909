/*
 * Requests the pay link from the support server and blocks the UI while waiting. The reply handler
 * removes the block and then either shows an alert with the returned message or opens the VIP
 * view.
 */
using RenvoVio.GameHall;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using XLua;

namespace PelleVex
{
	[Hotfix]
	public class GAOpenVIPCmd : SimpleCommand
	{
		public GAOpenVIPCmd ()
		{
		}

		#region implemented abstract members of SimpleCommand
		[LuaCallCSharp]
		public override void Execute (INotification notification)
		{
			// Locked under the "OpenVIPCmd" key, which OnGetHallMessage releases.
			GAUILoading.InstanceVar.Func_Show ("OpenVIPCmd");
			GAUIMask.InstanceVar.Func_Lock ("OpenVIPCmd", 99);

			SupportConnect.SendToSupportServer (RenvoVio.BaseCom.DataCommand.C_GET_PAY_LINK, null, OnGetHallMessage);
		}

		[DoNotGen]
		public void OnGetHallMessage(char result, string msg)
		{
			// The block is released first, so it is cleared whichever result arrives.
			GAUILoading.InstanceVar.Func_Hide ("OpenVIPCmd");
			GAUIMask.InstanceVar.Func_UnLock ("OpenVIPCmd");

			// A result of '0' shows an alert titled with text "260008" and the server message, and
			// any other result opens the VIP view.
			if (result == '0') {				
				this.SendNotification ("AlertMediatorshow_message_public", new AlertInfo (GATextManager.Instance.GetByID ("260008"), msg));
			}else{
				this.SendNotification ("VipMediatorshow");
			}
		}
	}
		#endregion
}
