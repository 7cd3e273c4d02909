/*
 * Reacts to a luck box callback by advancing the challenge-task UI or ending the current game,
 * then refreshes the luck box progress.
 */
using UnityEngine;
using PureMVC.Patterns;
using Common;
using PureMVC.Interfaces;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;
using RenvoVio;

namespace PelleVex
{
    public class GALuckBoxCallBackCmd : SimpleCommand , ICommand
    {
        public override void Execute(INotification notification)
        {
			GameRoom lpRoom = GameClient.GetCurGameRoom();
			// Rooms of type 5 return here, so neither the task handling nor the progress refresh
			// runs.
			if (null != lpRoom && lpRoom.room_Type == 5)
			{
				return;
			}

            GAGameProxy gameProxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            GAChallengTaskProxy proxy = GameFacade.Instance.RetrieveProxy("ChallengTaskProxy") as GAChallengTaskProxy;
            if (proxy.LpChallengReWu != null)
            {
                // With challenge data present, a positive rw_state shows task completion without
                // ending the game; otherwise the task bar is hidden and the game ends. Without
                // challenge data the game simply ends, when one exists.
                if (proxy.LpChallengReWu.rw_state > 0)
                {
                    SendNotification("ChallengTaskMediatorupdatetaskbar");
                    SendNotification("ChallengTaskMediatorshowchallengtasksucessover");
                }
                else if (gameProxy.CurGame != null)
                {
                    SendNotification("ChallengTaskMediatorsettaskbaractive", false);
                    gameProxy.CurGame.Func_End();
                }
            }
            else if (gameProxy.CurGame != null)
            {
                gameProxy.CurGame.Func_End();
            }
            SendNotification("LuckBoxMediatorupdatehuafeiprogress");
        }
    }
}
