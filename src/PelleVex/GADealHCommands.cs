using PureMVC.Patterns;
using PureMVC.Interfaces;
using Common;

namespace PelleVex
{
    /// <summary>Hands the table's "H" command (the body) to the game at the table.</summary>
    public class GADealHCommands : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            string cmb = (string)notification.Body;
            GAGameProxy gameproxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            if (gameproxy.CurGame != null)
            {
                gameproxy.CurGame.Func_DealCommandsH(cmb);
            }
        }
    }
}
