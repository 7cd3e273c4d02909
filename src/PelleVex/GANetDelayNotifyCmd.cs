/*
 * Passes the body, as a string, to the current game's network-delay handler, but only when a game
 * is active and the connection reports ok.
 */
using UnityEngine;
using Common;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using RenvoVio.BaseCom;

namespace PelleVex
{
    public class GANetDelayNotifyCmd : SimpleCommand, ICommand
    {
        public override void Execute(INotification notification)
        {
            GAGameProxy gameProxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            if (gameProxy.CurGame != null)
            {
                if (!GameClient.IsConnectionOk())
                    return;
                gameProxy.CurGame.Func_NetWorkDelayNotify(notification.Body.ToString());
            }
        }
    }
}
