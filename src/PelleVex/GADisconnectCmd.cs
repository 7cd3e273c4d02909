/*
 * Disconnects the current game and then hides the auto-tween alert. When the game proxy has no
 * current game, both steps are skipped and nothing happens.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Common;

namespace PelleVex
{
    public class GADisconnectCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            GAGameProxy gameproxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            if (gameproxy.CurGame != null)
            {
                gameproxy.CurGame.Func_DisConnect();
                SendNotification("AlertMediatorhideautotweenalert");
            }
        }
    }
}
