/*
 * Sends the "back lobby" notification only when Main's instance has a scene set. Otherwise the
 * command does nothing.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using RenvoVio.BaseCom;

namespace PelleVex
{
    public class GAExitWheelSignUpCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            if(Main.instance.scene != null)
            {
                SendNotification("back lobby");
            }
        }
    }
}
