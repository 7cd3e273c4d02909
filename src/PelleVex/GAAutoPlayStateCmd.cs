/*
 * Forwards the auto-play state string from the notification body to the current game through the
 * game proxy, with no parsing or checks here.
 */
using Common;
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace PelleVex
{
    /// <summary>
    /// 更新托管状态
    /// </summary>
    public class GAAutoPlayStateCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            string autoPlay = (string)notification.Body;
            GAGameProxy gameProxy = Facade.RetrieveProxy(GAGameProxy.NAME) as GAGameProxy;
            gameProxy.CurGame.Func_AutoPlayState(autoPlay);
        }
    }
}
