/*
 * Parses the notification body as a GALogProxy.LogType and passes it to the proxy registered under
 * GALogProxy.NAME.
 */
using RenvoVio;
using RenvoVio.GameHall;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    public class GAOpenLogCmd : SimpleCommand
    {
        /// <summary>
        /// 当发送者调用 SendNotification 时, Controller调用关联到该名子的Command的Execute方法
        /// </summary>
        /// <param name="notification"> 通知 </param>
        public override void Execute(INotification notification)
        {
            var proxy = GameFacade.Instance.RetrieveProxy(GALogProxy.NAME) as GALogProxy;
            // Enum.Parse accepts a name such as recharge or a number such as 0; anything else
            // throws.
            var type = (GALogProxy.LogType)System.Enum.Parse(typeof(GALogProxy.LogType), notification.Body.ToString());
            proxy.Send_Log_Reco_Message(type);
        }
    }
}
