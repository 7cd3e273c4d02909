/*
 * Supports the daily share reward. GAEveryDayShareInfo carries a completion action. The first
 * command asks the alert proxy for the share reward and stores the info from the body, or null.
 * The second requests the reward for an integer id from the body and does nothing when the body is
 * null.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PelleVex;
using XLua;

namespace PelleVex
{
    [Hotfix]
    public class GAEveryDayShareInfo
    {
        /// <summary>
        /// Kept on the alert proxy by GAShareGetAwardCmd, and may be null.
        /// </summary>
        public Action complete = null;
        public GAEveryDayShareInfo(Action completeCallBack)
        {
            this.complete = completeCallBack;
        }
    }
	/// <summary>
	/// 每日分享
	/// </summary>
	[Hotfix]
	public class GAShareGetAwardCmd :SimpleCommand
	{
		public GAShareGetAwardCmd ()
		{
		}

		#region implemented abstract members of SimpleCommand
		[LuaCallCSharp]
		public override void Execute (INotification notification)
		{
			GAAlertProxy proxy = base.Facade.RetrieveProxy ("AlertProxy") as GAAlertProxy;

			// The request is sent before the info is stored on the proxy.
			proxy.RequestShareGetAward ();

            if (notification.Body != null)
            {
                // A body of another type is stored as null, the same as no body.
                proxy.everyDayShareInfo = notification.Body as GAEveryDayShareInfo;
            }
            else
            {
                proxy.everyDayShareInfo = null;
            }
		}
		#endregion
	}
	/// <summary>
	/// 请求领取每日分享奖励
	/// </summary>
	[Hotfix]
	public class GAShareRequestGetAwardCmd :SimpleCommand
	{
		public GAShareRequestGetAwardCmd ()
		{
		}

		#region implemented abstract members of SimpleCommand
		[LuaCallCSharp]
		public override void Execute (INotification notification)
		{
			// A null body sends no request.
			if (notification.Body == null) {
				return;
			}

			GAAlertProxy proxy = base.Facade.RetrieveProxy ("AlertProxy") as GAAlertProxy;

			// Convert.ToInt32 throws on text that is not a number.
			proxy.RequestAward (Convert.ToInt32(notification.Body));
		}
		#endregion
	}
}
