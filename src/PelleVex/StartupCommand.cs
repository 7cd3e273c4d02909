/*
 * Starts the application. It clears the init flag and then loads, in order, the game camera, the
 * loading display, the UI mask, the game font and the assets.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PelleVex;
using RenvoVio.GameHall;

using XLua;

namespace PelleVex
{
	[Hotfix]
	public class StartupCommand : MacroCommand
	{
		/// <summary>
		/// 游戏加载动画
		/// </summary>
		public StartupCommand ()
		{
		}

		#region implemented abstract members of MacroCommand
		/// <summary>
		/// Adds no subcommands, so all the startup work is done directly here.
		/// </summary>
		[GAMethon]
		protected override void InitializeMacroCommand ()
		{
			//信息是否全部初始化
			ClientMessageEvent.InitComplete = false;

			// The camera is loaded first, and later code reaches UICameraVar through it.
			GAGameCamera.InstanceVar.Func_Load ();

			GAUILoading.InstanceVar.Func_Load ();

			GAUIMask.InstanceVar.Func_Load ();

			GAGameFont.InstanceVar.Func_Load ();

			// Asset loading comes last, after the camera, loading display, mask and font are
			// loaded.
			GAAssetsManager.Instance.Loading ();
		}
		#endregion
	}
}
