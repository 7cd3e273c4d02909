/*
 * Restores the game from the notification body through Func_Restitution. For room type 5 it hides
 * the same-IP alert when the friend game state is positive and turns off all GPS lights. Finally
 * it sets the local player back to the Game state and closes the challenge tips.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Common;
using RenvoVio.BaseCom;

namespace PelleVex
{
    public class GARestitutionCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            GAGameProxy gameproxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            
            gameproxy.CurGame.Func_Restitution(notification.Body.ToString());

            GameRoom grm = GameClient.GetCurGameRoom();
            if (grm.room_Type == 5)
            {
                int state = 0;
                // If GetFriendGameState throws, state stays 0, so the same-IP alert is left as it
                // is while the GPS lights are still turned off.
                try
                {
                    state = FriendTable.GetFriendGameState();
                }
                catch
                {
                }

                if (state > 0)
                {
                    SendNotification("AlertMediatorhide same ip");
                }
                SendNotification("GPSMediatoroff_all_light");
            }

            PlayerProxy pproxy = Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
            pproxy.MyInfo.StateVar = GAPlayerState.Game;

            SendNotification("ChallengTaskMediatorclosechallengtips");//  HideChallengeTips
        }
    }
}
