/*
 * Refreshes the championship UI from the state of the current match. It reads the match ID from
 * the game proxy and looks up the match object in the client's current match room. It returns when
 * there is no room and logs a warning when the match is missing. Match states up to joinup show
 * the wait screen and states from Free upward show settlement. States in between are handled by
 * the user's own match state in DealMyState, which also tells the current game that the match
 * state changed.
 */
using Common;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using RenvoVio.GameHall;
using RenvoVio.BaseCom;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// 更新比赛状态命令
    /// </summary>
    public class GAUpdateMatchStateCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            GAGameProxy gameProxy = Facade.RetrieveProxy(GAGameProxy.NAME) as GAGameProxy;
            int matchID = gameProxy.MatchID;
            MatchRoom room = XDataMessage.m_GameClient.curMatchRoom;
            if (room == null)
            {
                return;
            }
            ChampMatchObj matchObj = room.GetMatchObj(matchID);
            if (matchObj != null)
            {
                ChampMatch_State match_state = matchObj.match_state;
                UserChMatch_State user_mstate = matchObj.user_mstate;
                // Relies on the enum's order: joinup and Free bound the in-progress states handled
                // in DealMyState.
                if (match_state <= ChampMatch_State.joinup)
                {
                    SendNotification(GAChampionshipMediator.NAME + Constant.SHOW_WAIT, true);
                }
                else if (match_state >= ChampMatch_State.Free)
                {
                    SendNotification(GAChampionshipMediator.NAME + Constant.SHOW_SETTLEMENT);
                }
                else
                {
                    DealMyState(user_mstate, match_state, matchObj);
                }
            }
            else
            {
                Debug.LogWarning(" matchObj == null ");
            }
        }

        private void DealMyState(UserChMatch_State user_mstate, ChampMatch_State match_state, ChampMatchObj matchObj)
        {
            // The stage is the match state's numeric value minus 3; only stage 3 is treated as
            // final when the user's state is over.
            int stage = (int)match_state - 3;
            PlayerProxy playerProxy = Facade.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy;
            GAGameProxy gameProxy = Facade.RetrieveProxy(GAGameProxy.NAME) as GAGameProxy;
            // Called before the switch for every in-progress state, so CurGame must be non-null
            // here.
            gameProxy.CurGame.Func_MatchStateChange();
            switch (user_mstate)
            {
                case UserChMatch_State.apply:
                    SendNotification(GAChampionshipMediator.NAME + Constant.SHOW_WAIT, true);
                    break;
                case UserChMatch_State.wait:
                    // The wait state sends no notification.
                    break;
                case UserChMatch_State.stand:
                    SendNotification(GAChampionshipMediator.NAME + Constant.SET + Constant.TABLE + Constant.WAIT, true);
                    break;
                case UserChMatch_State.mtable:
                    SendNotification(GAChampionshipMediator.NAME + Constant.SHOW + Constant.STAGE + Constant.INFO, true);
                    break;
                case UserChMatch_State.exit:
                    SendNotification(GAChampionshipMediator.NAME + Constant.HIDE);
                    break;
                // Example: a match state with numeric value 6 gives stage 3 and shows settlement;
                // any other value shows the stage info.
                case UserChMatch_State.over:
                    if (stage == 3)
                    {
                        SendNotification(GAChampionshipMediator.NAME + Constant.SHOW_SETTLEMENT);
                    }
                    else
                    {
                        SendNotification(GAChampionshipMediator.NAME + Constant.SHOW + Constant.STAGE + Constant.INFO, true);
                    }
                    break;
                case UserChMatch_State.end:
                    SendNotification(GAChampionshipMediator.NAME + Constant.SHOW_SETTLEMENT);
                    break;
            }
        }
    }
}
