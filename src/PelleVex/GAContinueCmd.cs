/*
 * Tells the current game to continue, passing a flag taken from the notification body that
 * defaults to false when the body is null.
 */
using Common;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using RenvoVio.GameHall;

namespace PelleVex
{
    /// <summary>
    /// 继续纸牌游戏
    /// </summary>
    public class GAContinueCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            PlayerProxy playerProxy = Facade.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy;
            bool ddd = false;
            if (notification.Body != null)
            {
                // A non-null body must be a boxed bool, or this cast throws.
                ddd = (bool)notification.Body;
            }
            GAGameProxy gameProxy = Facade.RetrieveProxy(GAGameProxy.NAME) as GAGameProxy;
            gameProxy.CurGame.Func_Continue(ddd);
        }
    }
}
