/*
 * Reads the notification body as a string and takes no further action with it.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace PelleVex
{
    public class GAHelpTingMsgCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            string msg = (string)notification.Body;
        }
    }

}
