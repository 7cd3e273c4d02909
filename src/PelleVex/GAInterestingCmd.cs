/*
 * Sends notification text to the current game in one of two ways. One command hands it over as an
 * interactive play; the other hands it over as a translated result. Both do nothing when no game
 * is current and turn the body into a string first.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PelleVex;
using UnityEngine;
using RenvoVio.BaseCom;
using XLua;

namespace PelleVex
{
	/// <summary>
	/// 弹奏 互动游戏
	/// </summary>
	[Hotfix]
	public class GAInterestingCmd : SimpleCommand
	{
		public GAInterestingCmd ()
		{
		}

		#region implemented abstract members of SimpleCommand

		[LuaCallCSharp]
		public override void Execute (INotification notification)
		{
			var proxy = Facade.RetrieveProxy ("GameProxy") as Common.GAGameProxy;

			if (proxy.CurGame != null) {

				// ToString is called on the body, so a null body throws.
				string contain = notification.Body.ToString ();

				proxy.CurGame.Func_InterestingPlay (contain);

			}
		}
		#endregion
	}
	/// <summary>
	/// 弹奏 翻译 结果
	/// </summary>
	[Hotfix]
	public class GAInterestingTranslateCmd : SimpleCommand 
	{
		public GAInterestingTranslateCmd ()
		{
		}

		#region implemented abstract members of SimpleCommand
		[LuaCallCSharp]
		public override void Execute (INotification notification)
		{
			var proxy = Facade.RetrieveProxy ("GameProxy") as Common.GAGameProxy;

			if (proxy.CurGame != null) {

				// The translated result is passed unchanged to Func_InterestingTranslate.
				string contain = notification.Body.ToString ();

				proxy.CurGame.Func_InterestingTranslate (contain);

			}
		}
		#endregion
	}
}
