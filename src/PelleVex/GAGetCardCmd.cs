/*
 * Passes the string body of its notification to the current game's Func_GetCard, reaching the game
 * through the registered "GameProxy" proxy.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Common;

namespace PelleVex
{
    public class GAGetCardCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            string cmb = (string)notification.Body;
            GAGameProxy gameproxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            gameproxy.CurGame.Func_GetCard(cmb);
        }
    }
}
