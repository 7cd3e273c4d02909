/*
 * Forwards a luck box award callback to the current game when one is active; with no current game
 * the notification is ignored.
 */
using UnityEngine;
using PureMVC.Patterns;
using Common;
using PureMVC.Interfaces;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using RenvoVio;

namespace PelleVex
{
    public class GALuckBoxCrabCallBackCmd : SimpleCommand, ICommand
    {
        public override void Execute(INotification notification)
        {

            GAGameProxy gameProxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            if (gameProxy.CurGame != null)
            {
                gameProxy.CurGame.Func_LuckBoxAwardCallBack();
            }
        }
    }
}
