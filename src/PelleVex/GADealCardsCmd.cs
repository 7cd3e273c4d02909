/*
 * Handles the deal-cards notification. It marks the local player as in game, collects any
 * partial-end award on the current LpRenWu, applies the mahjong auto-play setting, and then hands
 * the card string to the current game. It then sends notifications that clear the championship
 * table-wait and stage-info views and hide the same-IP alert and the challenge-task tips and task
 * bar. For room type 5 it also turns off the GPS light.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Common;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;
using RenvoVio.BaseCom;

namespace PelleVex
{
    /// <summary>
    /// 发牌命令
    /// </summary>
    public class GADealCardsCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            string cardsInfo = (string)notification.Body;
            Common.GAGameProxy gameProxy = Facade.RetrieveProxy(Common.GAGameProxy.NAME) as Common.GAGameProxy;
            PlayerProxy playerProxy = Facade.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy;
            playerProxy.MyInfo.StateVar = GAPlayerState.Game;
            LpRenWu task = GameClient.GetLpRenWu();
            if (task != null)
            {
                task.GetPartEndAward();
            }
            gameProxy.SetMajongAutoPlay();
            gameProxy.CurGame.Func_DealCards(cardsInfo);
            SendNotification(GAChampionshipMediator.NAME + Constant.SET + Constant.TABLE + Constant.WAIT, false);
            SendNotification(GAChampionshipMediator.NAME + Constant.SHOW + Constant.STAGE + Constant.INFO, false);
            SendNotification(GAAlertMediator.NAME + Constant.HIDE + Constant.SAME + Constant.IP);
            SendNotification(GAChallengTaskMediator.NAME + Constant.CLOSECHALLENGTIPS);
            SendNotification(GAChallengTaskMediator.NAME + Constant.CLOSETASKBAR);

            GameRoom pRoom = GameClient.GetCurGameRoom();
            if (pRoom != null && pRoom.room_Type == 5)
            {
                SendNotification(GPSMediator.NAME + Constant.OFFGPSLIGHT);
            }
            //游戏发牌后重置游戏加载状态
            Main.instance.IsLoadIngGameResouse = false;
        }
    }
}
