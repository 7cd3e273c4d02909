/*
 * Asks the current game to leave its table, and does nothing when no game is loaded.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Common;
using RenvoVio.GameHall;

namespace PelleVex
{
    public class GAExitGameTableCmd : SimpleCommand
    {
        #region implemented abstract members of SimpleCommand

        public override void Execute (INotification notification)
        {
            GAGameProxy game_proxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            if (game_proxy.CurGame != null)
            {
            game_proxy.CurGame.Func_ExitGameTable();
            }
        }
        #endregion
    }
}
