/*
 * Responds to its notification by calling GameClient.ClickQuitMatch and ignores the notification
 * body.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using RenvoVio.BaseCom;

namespace PelleVex
{
    public class GAExitMatchCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            GameClient.ClickQuitMatch();
        }
    }
}
