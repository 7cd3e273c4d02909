/*
 * Opens the identity-verification view by sending its show notification; the notification body is
 * not read.
 */
using RenvoVio.BaseCom;
using RenvoVio.GameHall;

using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    public class GAOpenIDVerificationCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            SendNotification(NotificationIndex.IDVersificationMediatorShow);
        }
    }
}
