/*
 * Passes a boolean setting, converted from the notification body, to the current game's give-up
 * tip when a game is active.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PelleVex;
using System;
using Common;

namespace PelleVex
{
    public class GAGiveUpTipCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            GAGameProxy gameProxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            // A null body returns before anything is converted.
            if (notification.Body == null)
                return;
            if (gameProxy.CurGame != null)
            {
                gameProxy.CurGame.Func_SetGiveUpTip(Convert.ToBoolean(notification.Body));
            }
        }
    }
}
