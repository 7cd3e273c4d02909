/*
 * Shows the end-of-round settlement. It marks the local player as GameEnd, sets mahjong auto play,
 * passes the string body to Func_Settlement, then closes public alerts and disables the challenge
 * task bar.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Common;

namespace PelleVex
{
    public class GAShowScoreCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            string cmb = (string)notification.Body;
            GAGameProxy gameproxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            PlayerProxy pproxy = Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
            pproxy.MyInfo.StateVar = GAPlayerState.GameEnd;
            gameproxy.SetMajongAutoPlay();
            gameproxy.CurGame.Func_Settlement(cmb);
            SendNotification("AlertMediatorexitalertpublic");

            SendNotification("ChallengTaskMediatorsettaskbarenable", false);
        }

    }

}
