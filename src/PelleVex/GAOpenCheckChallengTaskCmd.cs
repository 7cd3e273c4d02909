/*
 * Starts showing a challenge task. Given an LpRenWu body, it shows the empty desk on the current
 * game if one exists, then sends the task to the challenge-task mediator.
 */
using Common;
using RenvoVio.BaseCom;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    public class GAOpenCheckChallengTaskCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            LpRenWu renwu = (LpRenWu)notification.Body;
            // A null body makes the whole command do nothing.
            if (renwu != null)
            {
                var gameproxy = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;

                if (gameproxy.CurGame != null)
                {
                    gameproxy.CurGame.Func_ShowEmptyDesk(); //出现桌面背景
                }

                SendNotification("ChallengTaskMediatorshowchallengtaskbegin", renwu);
            }
        }
    }
}
