/*
 * Handles the result of a share. The body is either "-" for a cancelled share, or a
 * comma-separated string whose first field "0" means success and whose second field names the
 * target. On success a tween alert is shown, and for CircleFriend or CircleFriendmatch the share
 * award is requested; on failure the share proxy data is reset. Both branches end by telling the
 * current game, if there is one, that the share is finished, and by notifying the championship
 * mediator.
 */
using Common;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace PelleVex
{
    public class GAOpenWxShareResultCmd : SimpleCommand
    {
        /// <summary>
        /// 游戏分享结果处理， 通过类型判断， 分享成功分为分享到朋友圈和分享到朋友两种
        /// 返回值第一项为0表示分享成功
        /// </summary>
        public override void Execute(INotification notification)
        {
            string state = notification.Body as string;
            // Sent first on every path, before the result is examined.
            SendNotification(GAAlertMediator.NAME + Constant.STATETWEENALERT, true);
			GAShareProxy shareProxy = Facade.RetrieveProxy(GAShareProxy.NAME) as GAShareProxy;
            GAGameProxy gameProxy = Facade.RetrieveProxy(GAGameProxy.NAME) as GAGameProxy;
            if (state != "-")
            {
                // Example: "0,CircleFriend" succeeds with target CircleFriend, closing the mall
                // share tips and award tip and requesting the award; "0,Friend" only shows the
                // alert.
                string[] backValueString = state.Split(',');

                //成功
                if (backValueString[0].Equals("0"))
                {
                    SendNotification("deal auto tween alert", new GAAlertTweenInfo(GATextManager.Instance.GetByID("120143"), 3f, MsgType.Nomal));
                    if (backValueString[1].Equals("Friend"))
                    {
                    }
                    else if (backValueString[1].Equals("CircleFriend"))
                    {
                        SendNotification(GAMallMediator.NAME + Constant.CLOSESHARETIPS);
                        SendNotification(GAAwardMediator.NAME + Constant.HIDE + " tip");
                        shareProxy.GetShareAward();
                    }
                    if (backValueString[1].Equals("CircleFriendmatch"))
                    {
                        shareProxy.GetShareAward();
                    }
                    else if (backValueString[1].Equals("Friendmatch"))
                    {
                    }

                }
                //分享失败
                else
                {
                    shareProxy.InitData();
                }
                
                //告诉游戏分享完成
                if (gameProxy.CurGame != null)
                {
                    gameProxy.CurGame.Func_ShareFinish();
                }
                SendNotification(GAChampionshipMediator.NAME + Constant.SHARE_FINISH);
            }
            else //取消分享也要告诉游戏
            {
                // On cancel, InitData runs only when a current game exists.
                if (gameProxy.CurGame != null)
                {
                    gameProxy.CurGame.Func_ShareFinish();
                    shareProxy.InitData();
                }
                SendNotification(GAChampionshipMediator.NAME + Constant.SHARE_FINISH);
            }
        }
    }
}
