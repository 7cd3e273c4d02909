/*
 * Passes the notification body as a string to the current game's Func_DaGuoDi; this needs a loaded
 * game and a non-null body.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Common;

namespace RentaVelBar
{
    public class GARentaVelBarDaGuoDiCmd : SimpleCommand
    {
        #region implemented abstract members of SimpleCommand
        public override void Execute (INotification notification)
        {
            GAGameProxy game_proxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            game_proxy.CurGame.Func_DaGuoDi(notification.Body.ToString());
        }
        #endregion
    }
}
