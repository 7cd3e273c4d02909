/*
 * Hands the notification body, converted to a string, to the current game's network handler
 * whenever a game is active.
 */
using UnityEngine;
using Common;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    public class GANetWorkCmd : SimpleCommand, ICommand
    {
        public override void Execute(INotification notification)
        {

            GAGameProxy gameProxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            if (gameProxy.CurGame != null)
            {
                gameProxy.CurGame.Func_NetWork(notification.Body.ToString());
            }
        }
    }
}
