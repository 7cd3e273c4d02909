/*
 * Casts the notification body to a List<string> and hands that list to the current game's
 * Func_GameEnd, found through the "GameProxy" proxy.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Common;

namespace PelleVex
{
    public class GAGameEndCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            List<string> cmb = (List<string>)notification.Body;
            GAGameProxy gameproxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            
            gameproxy.CurGame.Func_GameEnd(cmb);
        }
    }
}
