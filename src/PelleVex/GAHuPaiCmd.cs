/*
 * Hands the string body to the current game's Func_CardShape. Only after that does it set the
 * local player's state in PlayerProxy to GameEnd.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Common;


namespace PelleVex
{
    public class GAHuPaiCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            string s = (string)notification.Body;
            GAGameProxy gameproxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            gameproxy.CurGame.Func_CardShape(s);
            PlayerProxy pproxy = Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
            pproxy.MyInfo.StateVar = GAPlayerState.GameEnd;
        }

    }
}
