/*
 * Stops automatic playback by sending the mahjong playback stop notification and then the general
 * "stopautoplay" notification.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using XLua;

namespace PelleVex
{
	[Hotfix]
	public class GAStopPlaybackAutoCmd : SimpleCommand
	{
		/// <summary>
		/// 关闭回放器的自动播放
		/// </summary>
		public GAStopPlaybackAutoCmd ()
		{
		}

		#region implemented abstract members of SimpleCommand
		[LuaCallCSharp]
		public override void Execute (INotification notification)
		{
			this.SendNotification ("MahjongPlayBackMediatorstop auto play back");
	
			this.SendNotification ("stopautoplay");
		}
		#endregion
	}
}
