/*
 * Opens the address-setting view by sending the show notification defined on GASetAddressMediator.
 */
using RenvoVio.BaseCom;
using RenvoVio.GameHall;

using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    public class GAOpenSetAddressCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            SendNotification(GASetAddressMediator.SHOW);
        }
    }
}
