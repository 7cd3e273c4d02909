using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    /// <summary>
    /// "deal auto tween alert": queues the sliding notice in the body; notices show one after
    /// the other.
    /// </summary>
    public class GAAlertTweenCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            GAAlertTweenInfo info = notification.Body as GAAlertTweenInfo;
            if (info == null)
            {
                return;
            }
            GAAlertProxy proxy = Facade.RetrieveProxy(GAAlertProxy.NAME) as GAAlertProxy;
            proxy.AddTweenInfo(info);
        }
    }
}
