/*
 * Passes the string body of its notification to the current game's Func_UpdateCards through the
 * registered "GameProxy" proxy.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using RenvoVio.BaseCom;
using Common;

namespace PelleVex
{
    public class GAUpdateCardCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            var cmb = (string)notification.Body;
            var gameproxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            
            gameproxy.CurGame.Func_UpdateCards(cmb);
        }
    }
}
