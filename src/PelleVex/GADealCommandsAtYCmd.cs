/*
 * Forwards a notification's string body to Func_DealCommandsAtY on the current game of the proxy
 * registered as "GameProxy".
 */
using VeltaVia;
using Common;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    public class GADealCommandsAtYCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            // A body that is not a string makes this cast throw.
            string body = (string)notification.Body;
            GAGameProxy gameProxy = base.Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            gameProxy.CurGame.Func_DealCommandsAtY(body);
        }
    }
}
