/*
 * Passes the notification body to the current game's Func_DealCommandsU through the "GameProxy"
 * proxy. The body must be a string, because a direct cast is used.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using RenvoVio.BaseCom;
using Common;

namespace PelleVex
{
    public class GADealUCommand : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            string cmb = (string)notification.Body;
            GAGameProxy gameproxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            
            gameproxy.CurGame.Func_DealCommandsU(cmb);
        }
    }
}
