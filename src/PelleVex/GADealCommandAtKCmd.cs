/*
 * Converts the notification body to text with ToString and passes it to the current game's
 * Func_DealCommandAtK, reaching the game through the "GameProxy" proxy.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using RenvoVio.BaseCom;
using Common;

namespace PelleVex
{
    public class GADealCommandAtKCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            GAGameProxy gameproxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            
            gameproxy.CurGame.Func_DealCommandAtK(notification.Body.ToString());
        }
    }
}
