/*
 * Passes the card event string from the notification body straight to the current game's
 * Func_CardEvent; the body must be a string and a current game must exist.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Common;
using RenvoVio.GameHall;

namespace PelleVex
{
    /// <summary>
    /// 纸牌游戏事件命令
    /// </summary>
    public class GACardEventCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            string eventData = (string)notification.Body;
            GAGameProxy gameProxy = Facade.RetrieveProxy(GAGameProxy.NAME) as GAGameProxy;
            gameProxy.CurGame.Func_CardEvent(eventData);
        }
    }
}
