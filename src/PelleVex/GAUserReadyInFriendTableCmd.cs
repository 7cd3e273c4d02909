/*
 * Reports a user-ready event to the current game, with the user id taken from the body and a type
 * parsed from the notification type string.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System;
using PelleVex;
using Common;
using RenvoVio;

namespace PelleVex
{
    public class GAUserReadyInFriendTableCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            // Both values default to 0 when the body is null or the type string is empty.
            int id = 0;
            int type = 0;
            if (notification.Body != null)
                id = (int)notification.Body;
            if (!string.IsNullOrEmpty(notification.Type))
                type = Convert.ToInt32(notification.Type);

            GAGameProxy gameProxy = (GAGameProxy)GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
            if (gameProxy.CurGame != null)
            {
                gameProxy.CurGame.Func_OnUserReady(id, type);
                // Id 0 with type 1 also asks the lucky box to update.
                if(id == 0 && type == 1)
                {
                    SendNotification("openluckybox", LuckyType.Update);
                }
            }
        }
    }
}
