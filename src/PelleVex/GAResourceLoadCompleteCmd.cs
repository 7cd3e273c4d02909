/*
 * Marks game resources as loaded, then finishes the rest one frame later in a coroutine. That step
 * sets the mask alpha, completes and destroys the loading view, tells the current game that
 * loading is done, and sets the init flag. It then closes both playback views, resets the alert
 * queue and releases the "OpenWxLoginCmd" block.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections;
using UnityEngine;
using RenvoVio.GameHall;
using RenvoVio.BaseCom;
using XLua;

namespace PelleVex
{
	[Hotfix]
	public class GAResourceLoadCompleteCmd :  SimpleCommand
	{
		/// <summary>
		/// 资源加载完毕
		/// </summary>
		public GAResourceLoadCompleteCmd ()
		{
		}

		#region implemented abstract members of SimpleCommand


		[LuaCallCSharp]
		public override void Execute (INotification notification)
		{
			// Cleared at once, before the delay, so the fast playback command no longer sees
			// resources as loading.
			Main.instance.IsLoadIngGameResouse = false;

			Main.instance.StartCoroutine (this.DelayExecute ());
		}

		[DoNotGen]
		IEnumerator DelayExecute(){

			// Everything below runs only after the current frame has finished.
			yield return new WaitForEndOfFrame ();

			GAUIMask.InstanceVar.Func_SetMaskAlpha (200);

			var loadingMediator = this.Facade.RetrieveMediator ("LoadingMediator") as GALoadingMediator;

			// load complete 
			if (loadingMediator.ViewComponent != null) {
				
				// The loading view is set to full progress before it is destroyed, and this is
				// skipped when there is no view.
				loadingMediator.ViewComponent.SetProgressValue (1);
				
				this.SendNotification ("LoadingMediatordestroy");
			}

			var proxy = GameFacade.Instance.RetrieveProxy ("GameProxy") as Common.GAGameProxy;

			if (proxy.CurGame != null) {
				
				proxy.CurGame.Func_LoadComplete ();
			}

			// Set only after the game has been told, so readiness checks pass only from this point
			// on.
			ClientMessageEvent.InitComplete = true;

			SendNotification ("PokerPlayBackMediatordestroy");
			SendNotification ("MahjongPlayBackMediatordestroy");

			var proxyAlert = GameFacade.Instance.RetrieveProxy ("AlertProxy") as GAAlertProxy;

			proxyAlert.ClearQuenevent ();

			// The queue is emptied before pushing is enabled again, so old alerts are dropped.
			proxyAlert.bCanPushToMessageQueneVar = true;
		
			GameFacade.Instance.SendNotification ("AlertMediatorexitallalert");

			// Releases the block held under the "OpenWxLoginCmd" key.
			GAUIMask.InstanceVar.Func_UnLock ("OpenWxLoginCmd");
			GAUILoading.InstanceVar.Func_Hide ("OpenWxLoginCmd");
		}

		#endregion
	}
}
