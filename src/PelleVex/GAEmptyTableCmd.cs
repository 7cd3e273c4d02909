/*
 * Resets the table after a round when a game is active. It re-initialises table messages, destroys
 * player effects and has the game clear its table. It disables the empty-table buttons while a
 * challenge task is being fetched, then sends the challenge, championship and task-bar
 * notifications. The luck-box callback goes out only when there is a current room that is not a
 * match room.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Common;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;
using RenvoVio.BaseCom;

namespace PelleVex
{
    public class GAEmptyTableCmd : SimpleCommand
    {
        #region implemented abstract members of Command
        public override void Execute (INotification notification)
        {

            GAGameProxy game_proxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            if (game_proxy.CurGame != null)
            {
                // Without braces, only InitMessage is guarded by this check; the following lines
                // run for every game type.
                if(game_proxy.GameType != 5)
                TableMessageEvent.InitMessage();
              SendNotification("PlayerCareMediatordestroy effect");
                game_proxy.CurGame.Func_CleatTable();
                GAChallengTaskProxy challeng_proxy = Facade.RetrieveProxy("ChallengTaskProxy") as GAChallengTaskProxy;

                if(challeng_proxy.IsGetChallenTaskIng)
                {
                game_proxy.CurGame.Func_SetEmptyTableButtons(false);
                }
                SendNotification("ChallengTaskMediatorsettaskbarenable", true);
                SendNotification("update championship state");
                SendNotification("ChallengTaskMediatorclosechallengtips");
                     SendNotification("ChallengTaskMediatorclosetaskbar");
                if(GameClient.GetCurGameRoom() != null && !GameClient.GetCurGameRoom().IsMatchRoom())
                    SendNotification("luckboxcallback");
            }


        }

        #endregion
    }
}
