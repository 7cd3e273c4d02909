/*
 * When a game is active, asks it to send its exit request and then starts the delayed return to
 * the lobby; with no current game it does nothing.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Common;
using PelleVex;
using RenvoVio.GameHall;
using UnityEngine;

namespace PelleVex
{
    public class GAExitGameDelayCmd : SimpleCommand
    {

        #region implemented abstract members of SimpleCommand
        public override void Execute (INotification notification)
        {
            GAGameProxy game_proxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            if (game_proxy.CurGame != null)
            {
                
                game_proxy.CurGame.Func_SendExitGame();
                    Main.instance.StartDelayBackLobby();
            }
        }
        #endregion
    }
}
