/*
 * Takes a string notification body and hands it to the current game's Func_DealCommandsAtH through
 * the GameProxy.
 */
using Common;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using XLua;

namespace PelleVex
{
	[Hotfix]
	public class GADealCommandsAtHCmd :SimpleCommand
	{
        public override void Execute(INotification notification)
        {
            string o = (string) notification.Body;
			GAGameProxy gameProxy =  Facade.RetrieveProxy("GameProxy") as GAGameProxy;
			gameProxy.CurGame.Func_DealCommandsAtH(o);
        }
	}
}
