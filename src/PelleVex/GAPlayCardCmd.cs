/*
 * Passes the string body to the current game's Func_PlayCard, then sends "openluckybox" with
 * LuckyType.Update. This happens after every played card this command handles.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using RenvoVio.BaseCom;
using Common;

namespace PelleVex
{
    public class GAPlayCardCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            string cmb = (string)notification.Body;
            GAGameProxy gameproxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            
            gameproxy.CurGame.Func_PlayCard(cmb);
            SendNotification("openluckybox", LuckyType.Update);
        }
    }
}
