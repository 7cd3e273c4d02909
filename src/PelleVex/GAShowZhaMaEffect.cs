/*
 * Passes the string body of its notification to the current game's Func_ShowZhaMaEffect, reached
 * through the registered "GameProxy" proxy.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Common;
namespace PelleVex
{
    public class GAShowZhaMaEffect : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            string cmb = (string)notification.Body;
            GAGameProxy gameproxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            PlayerProxy pproxy = Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
            gameproxy.CurGame.Func_ShowZhaMaEffect(cmb);
        }
    }
}
