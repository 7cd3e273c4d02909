/*
 * Passes a notification's string body to Func_ShowFirst on the current game of the "GameProxy"
 * proxy.
 */
using Common;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace VeltaVia
{
    public class GAJzdNumberOneCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            // The cast throws if the body is not a string.
            string body = (string)notification.Body;
            GAGameProxy gameProxy = base.Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            gameProxy.CurGame.Func_ShowFirst(body);
        }
    }
}
