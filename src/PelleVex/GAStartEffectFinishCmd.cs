/*
 * Calls the current game's Func_GiveCards through the "GameProxy" proxy and ignores the
 * notification body.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Common;

namespace PelleVex
{
    public class GAStartEffectFinishCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            GAGameProxy gameproxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            
            gameproxy.CurGame.Func_GiveCards();
        }
    }
}
